/*
 * Starts the first guided draw on the game view. HUD interactions are disabled until MMTutorial11
 * re-enables them, and the tutorial manager is set to force a two-out-of-order result. A pending
 * forced blast-ball spin is cleared and saved. A press on the Blast button closes the step.
 */
using UnityEngine;
using Altetia.Util;

namespace DRAVAVAN.Lotto.UI
{
    public class MMTutorial03Controller : BaseTutorialController
    {
        private LottoGameViewController m_GameView;
        private LottoGameViewContent m_GameViewContent;

        public MMTutorial03Controller (object _data) : base("MMTutorial03_KProc.prefab")
        {
            m_GameView = (LottoGameViewController)_data;
        }

        public override void InitAfterPrefabLoadComplete ()
        {
            base.InitAfterPrefabLoadComplete();

            // The game view content is looked up here, after load, and kept so DisposeSelf can
            // detach from the same BlastBtn.
            m_GameViewContent = m_GameView.GetContent<LottoGameViewContent>();

            Subscriber.Instance.Issue("disable_all_hud_interactions");

            m_GameViewContent.BlastBtn.OnPressed += HandleBlastBtnOnPressed;

            m_ShouldShowMessage = true;
            m_ShouldShowNextBtn = false;            
            m_Message = "Tap here to draw the balls! You'll be playing for the <#c67140>$" + m_GameView.TutorialActiveJackpotVO.Amount.ToString("N0") + " Jackpot!</color>";

            // Stays true until MMTutorial04's Next press sets it back to false.
            AppContent.Instance.TutorialManager.ShouldForce2OutOfOrder = true;

			// if player is given a bonus, then this need to be resetted so player will not get bonus again
			if (AppContent.Instance.PendingLocalLoadUserData.ShouldForceBlastBallSpin)
			{
				// The local user data is saved only when the flag actually changes; MMTutorial11
				// sets the flag back to true when the tutorial completes.
				AppContent.Instance.PendingLocalLoadUserData.ShouldForceBlastBallSpin = false;

				DRAVAVAN.Lotto.Command.SaveLocalUserDataCommand cmd = new DRAVAVAN.Lotto.Command.SaveLocalUserDataCommand();
				cmd.Execute();
			}

			m_Content.Blocker.GetComponent<Renderer>().material.SetFloat("_Alpha", 0.0f);
        }

        private void HandleBlastBtnOnPressed (object sender, Altetia.TK2D.Interaction.InteractionEventArgs e)
        {
            m_GameViewContent.BlastBtn.OnPressed -= HandleBlastBtnOnPressed;

            ClearSelf();
        }

        protected override void DisposeSelf ()
        {
            m_GameViewContent.BlastBtn.OnPressed -= HandleBlastBtnOnPressed;

            m_GameViewContent = null;
            m_GameView = null;
            
            base.DisposeSelf();
        }
    }
    public class MMTutorial03Content : BaseTutorialContent{}
}
