/*
 * Points at the jackpot button passed as _data and waits for it to be pressed. A press closes the
 * step only when the MMTutorial03 flag is already passed. The MMTutorial02 flag is saved during
 * PlayOut.
 */
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
    public class MMTutorial02Controller : BaseTutorialController
    {
        private JackpotButton m_JackpotButton;

        public MMTutorial02Controller (object _data) : base("MMTutorial02_KProc.prefab")
        {
            // A null or non-JackpotButton _data fails either here or at the subscription in
            // InitAfterPrefabLoadComplete.
            m_JackpotButton = (JackpotButton)_data;
        }

        public override void InitAfterPrefabLoadComplete ()
        {
            base.InitAfterPrefabLoadComplete();

            m_Content.ShouldHostBeFull = false;
            m_ShouldShowMessage = true;
            m_ShouldShowNextBtn = false;            
            m_Message = "Are you ready to play? Tap here to enter the first room!";

            m_JackpotButton.OnPressed += HandleJackpotBtnOnPressed;

            m_Content.Blocker.GetComponent<Renderer>().material.SetFloat("_Alpha", 0.0f);
        }

        private void HandleJackpotBtnOnPressed (object sender, Altetia.TK2D.Interaction.InteractionEventArgs e)
        {
            // The handler detaches on the first press whatever the flag says. When MMTutorial03 is
            // not yet passed, the step stays open with nothing left listening on the button.
            m_JackpotButton.OnPressed -= HandleJackpotBtnOnPressed;

            // If the next bit is true, close out
            if(AppContent.Instance.TutorialManager.IsFlagPassed("MMTutorial03"))
            {
                ClearSelf();
            }
        }

        protected override void PlayOut ()
        {
            AppContent.Instance.TutorialManager.SaveFlag("MMTutorial02", true);
            
            base.PlayOut();
        }

        protected override void DisposeSelf ()
        {
            m_JackpotButton.OnPressed -= HandleJackpotBtnOnPressed;

            m_JackpotButton = null;
            
            base.DisposeSelf();
        }
    }
    public class MMTutorial02Content : BaseTutorialContent{}
}
