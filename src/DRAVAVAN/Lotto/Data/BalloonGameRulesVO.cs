/*
 * Holds balloon game rules read from serialized data: a pick count and a list of integer rewards,
 * both filled by DeserializeProperties from fixed keys.
 */
using System.Collections.Generic;

using Altetia.Data;

namespace DRAVAVAN.Lotto.Data
{
    public class BalloonGameRulesVO : KAbstractDataVO
    {
        public int Picks;
        public List<int> Rewards;

        #region IDataVO implementation
        public override void DeserializeProperties ()
        {
            Picks = Serialization.DeserializeElement<int>("pics");
            Rewards = Serialization.DeserializeList<int>("rewards");
        }
        #endregion

        public BalloonGameRulesVO() {}
    }
}
