/*
 * Points the player at the bet button to change the jackpot. It listens on the game view's BetBtn,
 * and the first press opens MMTutorial10 with the same game view. No Next button is shown, so the
 * press is the only way forward.
 */
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
    public class MMTutorial09Controller : BaseTutorialController
    {
        private LottoGameViewController m_GameView;
        private LottoGameViewContent m_GameViewContent;

        public MMTutorial09Controller (object _data) : base("MMTutorial09_KProc.prefab")
        {
            m_GameView = (LottoGameViewController)_data;
        }

        public override void InitAfterPrefabLoadComplete ()
        {
            base.InitAfterPrefabLoadComplete();

            // Kept in a field so DisposeSelf can detach from the same BetBtn it subscribed to.
            m_GameViewContent = m_GameView.GetContent<LottoGameViewContent>();

            m_ShouldShowMessage = true;
            m_ShouldShowNextBtn = false;            
            m_Message = "If you want to change which cash jackpot you are playing for, just tap here.";

            m_GameViewContent.BetBtn.OnPressed += HandleBetBtnOnPressed;

            // The blocker is left fully transparent, as in the other steps that wait on a game
            // button.
            m_Content.Blocker.GetComponent<Renderer>().material.SetFloat("_Alpha", 0.0f);
        }

        /// <summary>
        /// Detaches before advancing, so only one MMTutorial10 is opened even if the bet button is
        /// pressed again.
        /// </summary>
        protected void HandleBetBtnOnPressed (object sender, Altetia.TK2D.Interaction.InteractionEventArgs e)
        {
            m_GameViewContent.BetBtn.OnPressed -= HandleBetBtnOnPressed;

            AppContent.Instance.TutorialManager.ShowTutorial("MMTutorial10", "MMTutorial09", m_GameView);
        }

        protected override void DisposeSelf ()
        {
            m_GameViewContent.BetBtn.OnPressed -= HandleBetBtnOnPressed;

            m_GameViewContent = null;
            
            m_GameView = null;

            base.DisposeSelf();
        }
    }
    public class MMTutorial09Content : BaseTutorialContent{}
}
