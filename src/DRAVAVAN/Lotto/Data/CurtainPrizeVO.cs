/*
 * Reads a curtain prize result from server data: win and auto-claim flags, a chip amount, an error
 * flag, a UUID and a nested winner record.
 */
using Altetia.Data;

namespace DRAVAVAN.Lotto.Data
{
    public class CurtainPrizeVO : KAbstractDataVO
    {
        public bool IsWinner;
        public bool WasAutoClaimed;

        public int ChipAmount;

        public bool IsError;

        public string UUID;

        public DRAVAVANWinnerVO Winner;

        public CurtainPrizeVO()
        {
        }
        #region IDataVO implementation
        
        public override void DeserializeProperties ()
        {
            IsWinner = Serialization.DeserializeElement<bool>("isWinner");
            // The wire key is "autoClaim", which differs from the field name.
            WasAutoClaimed = Serialization.DeserializeElement<bool>("autoClaim");
            ChipAmount = Serialization.DeserializeElement<int>("chipAmount");
            IsError = Serialization.DeserializeElement<bool>("isError");
            UUID = Serialization.DeserializeElement<string>("uuid");
            // The winner is read as a nested DRAVAVANWinnerVO under the key "winner", so its own
            // DeserializeProperties fills it.
            Winner = Serialization.DeserializeElementVO<DRAVAVANWinnerVO>("winner");
        }
        #endregion
    }
}
