/*
 * Holds a gift received from a friend: its ID, the sender's friend ID and a nested RewardVO. All
 * three are written and read under the same keys, so the gift round-trips.
 */
using Altetia.Data;

namespace DRAVAVAN.Lotto.Data
{
    public class GiftVO:KAbstractDataVO
    {
        public string ID;
        public string FromFriendID;
        public RewardVO Reward;

        #region IDataVO implementation
        public override void SerializeProperties ()
        {
            Serialization.SerializeElement<string>("ID",ID);
            Serialization.SerializeElement<string>("FromFriendID",FromFriendID);
            // The reward is nested as its own data object, so RewardVO writes its fields rather
            // than this method.
            Serialization.SerializeElementVO<RewardVO>("Reward",Reward);
        }

        public override void DeserializeProperties ()
        {
            ID = Serialization.DeserializeElement<string>("ID");
            FromFriendID = Serialization.DeserializeElement<string>("FromFriendID");
            Reward = Serialization.DeserializeElementVO<RewardVO>("Reward");
        }
        #endregion

        public GiftVO():base(){}
    }
}
