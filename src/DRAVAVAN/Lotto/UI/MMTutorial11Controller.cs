/*
 * Finishes the main tutorial sequence. It re-enables the HUD interactions that MMTutorial03
 * disabled. On Next it moves the Blast button to its post-tutorial position and shows its hold
 * hint. It then saves every main-sequence flag plus the completion flag, sends completion events
 * to the tracking manager and Facebook, and sets and saves the forced blast-ball spin. Disposal
 * clears the tutorial-present flag.
 */
using UnityEngine;
using Altetia.Util;
using DRAVAVAN.Lotto.Command;
using DRAVAVAN.Lotto.Facebook;

namespace DRAVAVAN.Lotto.UI
{
    public class MMTutorial11Controller : BaseTutorialController
    {
        private LottoGameViewController m_GameView;
        private LottoGameViewContent m_GameViewContent;

        public MMTutorial11Controller (object _data) : base("MMTutorial11_KProc.prefab")
        {
            m_GameView = (LottoGameViewController)_data;
        }

        public override void InitAfterPrefabLoadComplete ()
        {
            base.InitAfterPrefabLoadComplete();

            m_ShouldShowMessage = true;
            m_ShouldShowNextBtn = true;
            m_Message = "The larger the Jackpot, the more chips required to play. Good Luck!";

            m_GameViewContent = m_GameView.GetContent<LottoGameViewContent>();

            m_Content.Blocker.GetComponent<Renderer>().material.SetFloat("_Alpha", 0.0f);

            // Issued after load rather than on Next, so the HUD is usable while this last message
            // is still showing.
            Subscriber.Instance.Issue("enable_all_hud_interactions");
        }

        protected override void OnNextBtnPressed ()
        {
            // The container takes only the localPosition of PostTutorialPosition; its rotation and
            // scale are left unchanged.
            m_GameViewContent.BlastBtn.ObjContainer.transform.localPosition = m_GameViewContent.BlastBtn.PostTutorialPosition.localPosition;
            m_GameViewContent.BlastBtn.HoldInstructionsLbl.gameObject.SetActive(true);

            // All eleven step flags are saved together with MMTutorialCompleted, so a player who
            // reaches this step has every earlier step marked, even ones that were skipped or
            // never flagged themselves.
            AppContent.Instance.TutorialManager.SaveFlag("MMTutorial01", true);
            AppContent.Instance.TutorialManager.SaveFlag("MMTutorial02", true);
            AppContent.Instance.TutorialManager.SaveFlag("MMTutorial03", true);
            AppContent.Instance.TutorialManager.SaveFlag("MMTutorial04", true);
            AppContent.Instance.TutorialManager.SaveFlag("MMTutorial05", true);
            AppContent.Instance.TutorialManager.SaveFlag("MMTutorial06", true);
            AppContent.Instance.TutorialManager.SaveFlag("MMTutorial07", true);
            AppContent.Instance.TutorialManager.SaveFlag("MMTutorial08", true);
            AppContent.Instance.TutorialManager.SaveFlag("MMTutorial09", true);
            AppContent.Instance.TutorialManager.SaveFlag("MMTutorial10", true);
            AppContent.Instance.TutorialManager.SaveFlag("MMTutorial11", true);
            AppContent.Instance.TutorialManager.SaveFlag("MMTutorialCompleted", true);

			//Appflyer Tutorial-Complete 
			AppContent.Instance.TrackingManager.TrackEvent("Tutorial_Complete", null, Data.TrackingConstants.SDK_LOTTO_AF_SET);

            // Facebook event for Tutorial Completion
            FacebookManager.Instance.TrackEvent ("fb_mobile_tutorial_completion", 1f, null);

			// The flag is saved only when it flips from false to true, which undoes MMTutorial03's
			// reset and avoids an extra save.
			if (!AppContent.Instance.PendingLocalLoadUserData.ShouldForceBlastBallSpin)
			{
				AppContent.Instance.PendingLocalLoadUserData.ShouldForceBlastBallSpin = true;

				SaveLocalUserDataCommand cmd = new SaveLocalUserDataCommand ();
			    cmd.Execute ();
			}


            // ClearSelf runs last, after every flag and event above has been recorded.
            ClearSelf();
        }

        protected override void PlayOut ()
        {
            base.PlayOut();
        }

        protected override void DisposeSelf ()
        {
            m_GameView = null;

            // Clears the flag on every disposal of this step, which is why MMTutorial10 leaves it
            // alone once this step has been opened.
            AppContent.Instance.IsTutorialPresent = false;

            base.DisposeSelf();
        }
    }
    public class MMTutorial11Content : BaseTutorialContent{}
}
