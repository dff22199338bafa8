/*
 * Reads the level table from the info key as a list of DRAVAVANLevelVO, each built by that type's
 * own DeserializeProperties.
 */
using System;
using Altetia.Data;
using System.Collections.Generic;

namespace DRAVAVAN.Lotto.Data {
    [Serializable]
    public class DRAVAVANLevelsVO : KAbstractDataVO {
        public List<DRAVAVANLevelVO> Levels;
        
        public override void DeserializeProperties() {
            Levels = Serialization.DeserializeListVO<DRAVAVANLevelVO>("info");
        }
    }
}
