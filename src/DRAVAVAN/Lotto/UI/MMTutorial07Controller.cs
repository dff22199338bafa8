/*
 * Shows the result of the forced in-position draw. On Next it opens MMTutorial08, passing the same
 * game view along as data.
 */
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
    public class MMTutorial07Controller : BaseTutorialController
    {
        private LottoGameViewController m_GameView;

        public MMTutorial07Controller (object _data) : base("MMTutorial07_KProc.prefab")
        {
            m_GameView = (LottoGameViewController)_data;
        }

        public override void InitAfterPrefabLoadComplete ()
        {
            base.InitAfterPrefabLoadComplete();

            m_ShouldShowMessage = true;
            m_ShouldShowNextBtn = true;            
            // The message is fixed text; it does not read the actual draw result.
            m_Message = "Wow! You matched <#72cd48>2 IN POSITION</color> numbers on 2 different lines!";
        }

        protected override void OnNextBtnPressed ()
        {
            // This step does not call ClearSelf; closing it is left to whatever ShowTutorial does
            // with the current step.
            AppContent.Instance.TutorialManager.ShowTutorial("MMTutorial08", "MMTutorial07", m_GameView);
        }

        protected override void DisposeSelf ()
        {
            m_GameView = null;
            
            base.DisposeSelf();
        }
    }
    public class MMTutorial07Content : BaseTutorialContent{}
}
