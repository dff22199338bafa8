/*
 * Reads the high-low minigame server response: the payout, suit index, video offer bet and final
 * payout, all as integers.
 */
using Altetia.Data;

namespace DRAVAVAN.Lotto.Data
{
    public class PlayHighLowMinigameSRVO : BaseServerDataVO
    {
        public int Payout;
        public int SuitIndex;
        public int VideoOfferBet;
        public int FinalPayout;

        public PlayHighLowMinigameSRVO() : base()
        {
        }

        #region IDataVO implementation
        public override void DeserializeProperties ()
        {
            base.DeserializeProperties ();

            // Any status other than "ok" leaves all four values at zero, which looks the same as a
            // zero payout, so check Status before using them.
            if (Status == "ok")
            {
                Payout = Serialization.DeserializeElement<int>("Payout");
                SuitIndex = Serialization.DeserializeElement<int>("SuitIndex");
                VideoOfferBet = Serialization.DeserializeElement<int>("videoOfferBet");
                FinalPayout = Serialization.DeserializeElement<int>("finalPayout");
            }
        }

        #endregion
    }
}
