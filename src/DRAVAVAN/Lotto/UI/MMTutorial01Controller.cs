/*
 * Opens the main tutorial sequence by pointing at the play button passed in as _data. It marks a
 * tutorial as present, tracks a start event, and waits for that button to be pressed before
 * closing. The MMTutorial01 flag is saved on PlayOut, so it is recorded whenever the step closes.
 */
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
    public class MMTutorial01Controller : BaseTutorialController
    {
        private BaseLottoBlastButton m_btnPlay;

        public MMTutorial01Controller (object _data) : base("MMTutorial01_KProc.prefab")
        {
            m_btnPlay = (BaseLottoBlastButton)_data;
        }

        public override void InitAfterPrefabLoadComplete ()
        {
            base.InitAfterPrefabLoadComplete();

            AppContent.Instance.IsTutorialPresent = true;

            AppContent.Instance.TrackingManager.TrackEvent("Tutorial_Start", null, Data.TrackingConstants.SDK_LOTTO_SET);

            // These assignments run after base.InitAfterPrefabLoadComplete, overriding the
            // prefab's ShouldHostBeFull before PlayIn reads the fields.
            m_Content.ShouldHostBeFull = false;
            m_ShouldShowMessage = true;
            m_ShouldShowNextBtn = false;            
            m_Message = "Press <#ffe92d>Blast Game</color> to get started!";

            // Listens on the real game button rather than the tutorial's Next button, which stays
            // hidden for this step.
            m_btnPlay.OnPressed += HandlePlatBtnOnPressed;

            // Sets the blocker material's _Alpha to zero, which leaves the blocker fully
            // transparent.
            m_Content.Blocker.GetComponent<Renderer>().material.SetFloat("_Alpha", 0.0f);
        }

        private void HandlePlatBtnOnPressed (object sender, Altetia.TK2D.Interaction.InteractionEventArgs e)
        {
            // One-shot: the handler detaches before closing, and DisposeSelf detaches again
            // harmlessly.
            m_btnPlay.OnPressed -= HandlePlatBtnOnPressed;

            ClearSelf();
        }

        protected override void PlayOut ()
        {
            AppContent.Instance.TutorialManager.SaveFlag("MMTutorial01", true);

            base.PlayOut();
        }

        protected override void DisposeSelf ()
        {
            m_btnPlay.OnPressed -= HandlePlatBtnOnPressed;

            m_btnPlay = null;

            base.DisposeSelf();
        }
    }
    public class MMTutorial01Content : BaseTutorialContent{}
}
