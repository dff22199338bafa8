/*
 * Explains that in-position matches are worth more. On Next it turns off the forcing of two
 * in-position matches that MMTutorial06 turned on, then opens MMTutorial09 with the same game
 * view.
 */
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
    public class MMTutorial08Controller : BaseTutorialController
    {
        private LottoGameViewController m_GameView;

        public MMTutorial08Controller (object _data) : base("MMTutorial08_KProc.prefab")
        {
            m_GameView = (LottoGameViewController)_data;
        }

        public override void InitAfterPrefabLoadComplete ()
        {
            base.InitAfterPrefabLoadComplete();

            m_ShouldShowMessage = true;
            m_ShouldShowNextBtn = true;            
            m_Message = "Matching numbers <#72cd48>IN POSITION</color> is worth even more than matching them out of position!";
        }

        protected override void OnNextBtnPressed ()
        {
            // The forcing is cleared before the next step opens, so any draws made later in the
            // tutorial are not forced.
            AppContent.Instance.TutorialManager.ShouldForce2InOrder = false;

            AppContent.Instance.TutorialManager.ShowTutorial("MMTutorial09", "MMTutorial08", m_GameView);
        }

        protected override void DisposeSelf ()
        {
            m_GameView = null;
            
            base.DisposeSelf();
        }
    }
    public class MMTutorial08Content : BaseTutorialContent{}
}
