/*
 * Shows the first five-match tutorial step. The step marks a tutorial as present and tells the
 * player which jackpot is now in play. On Next it opens the curtain game on the view it was given
 * and closes itself.
 */
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
    public class M5Tutorial01Controller : BaseTutorialController
    {
        private LottoGameViewController m_GameView;

        public M5Tutorial01Controller (object _data) : base("M5Tutorial01_KProc.prefab")
        {
            // _data must be a LottoGameViewController: any other type throws InvalidCastException,
            // and null fails one line later when the message reads TutorialActiveJackpotVO.
            m_GameView = (LottoGameViewController)_data;

            AppContent.Instance.IsTutorialPresent = true;

            m_ShouldShowMessage = true;
            m_ShouldShowNextBtn = true;
            // N0 formats the amount without decimals and with group separators from the current
            // culture, so 250000 gives "250,000".
            m_Message = "WOW! You matched 5 numbers and now have a shot at the $" + m_GameView.TutorialActiveJackpotVO.Amount.ToString("N0") + " Jackpot!";
        }

        protected override void OnNextBtnPressed ()
        {
            m_GameView.ActualShowCurtainGame();
            ClearSelf();
        }

        protected override void DisposeSelf ()
        {
            m_GameView = null;

            base.DisposeSelf();
        }
    }
    public class M5Tutorial01Content : BaseTutorialContent{}
}
