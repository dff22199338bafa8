/*
 * Reports the chips won by the forced two-out-of-order draw. On Next it turns that forcing off and
 * asks the tutorial manager to open MMTutorial05 with the same game view.
 */
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
    public class MMTutorial04Controller : BaseTutorialController
    {
        private LottoGameViewController m_GameView;

        public MMTutorial04Controller (object _data) : base("MMTutorial04_KProc.prefab")
        {
            m_GameView = (LottoGameViewController)_data;
        }

        public override void InitAfterPrefabLoadComplete ()
        {
            base.InitAfterPrefabLoadComplete();

            m_ShouldShowMessage = true;
            m_ShouldShowNextBtn = true;
            // TutorialLastPayout is formatted with N0, so 1500 shows as "1,500".
            m_Message = "Nice! You matched <#81acfd>2 OUT OF POSITION</color> numbers and earned " + m_GameView.TutorialLastPayout.ToString("N0") + " chips!";
        }

        protected override void OnNextBtnPressed ()
        {
            AppContent.Instance.TutorialManager.ShouldForce2OutOfOrder = false;

            // The step does not clear itself here; the game view passed along becomes
            // MMTutorial05's _data.
            AppContent.Instance.TutorialManager.ShowTutorial("MMTutorial05", "MMTutorial04", m_GameView);
        }

        protected override void DisposeSelf ()
        {
            m_GameView = null;
            
            base.DisposeSelf();
        }
    }
    public class MMTutorial04Content : BaseTutorialContent{}
}
