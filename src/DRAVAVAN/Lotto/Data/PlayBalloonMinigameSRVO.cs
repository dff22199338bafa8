/*
 * Reads the balloon minigame server response. The nested ScratchPrizeVO is read only when the
 * status is "ok" and stays null otherwise.
 */
using Altetia.Data;

namespace DRAVAVAN.Lotto.Data
{
    public class PlayBalloonMinigameSRVO : BaseServerDataVO
    {
        public ScratchPrizeVO ScratchPrize;

        public PlayBalloonMinigameSRVO() : base()
        {
        }
        #region IDataVO implementation
        public override void DeserializeProperties ()
        {
            // Runs the base deserialization first, before Status is tested below.
            base.DeserializeProperties ();

            if (Status == "ok")
            {
                ScratchPrize = Serialization.DeserializeElementVO<ScratchPrizeVO>("scratchPrize");
            }
        }
        #endregion
    }
}
