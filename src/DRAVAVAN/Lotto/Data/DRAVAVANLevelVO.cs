/*
 * Reads one level entry from server data: a 64-bit amount under tokenAmount and a name string
 * under name.
 */
using System;
using Altetia.Data;

namespace DRAVAVAN.Lotto.Data {
    [Serializable]
    public class DRAVAVANLevelVO : KAbstractDataVO {
        public long TokenAmount;
        public string Name;
        
        public override void DeserializeProperties() {
            TokenAmount = Serialization.DeserializeElement<long>("tokenAmount");
            Name = Serialization.DeserializeElement<string>("name");
        }
    }
}
