/*
 * Sets up the second guided draw with no message bubble. It sets the tutorial manager to force two
 * in-position matches and closes when the Blast button is pressed. The forcing stays on until
 * MMTutorial08's Next press.
 */
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
    public class MMTutorial06Controller : BaseTutorialController
    {
        private LottoGameViewController m_GameView;
        private LottoGameViewContent m_GameViewContent;

        public MMTutorial06Controller (object _data) : base("MMTutorial06_KProc.prefab")
        {
            m_GameView = (LottoGameViewController)_data;
        }

        public override void InitAfterPrefabLoadComplete ()
        {
            base.InitAfterPrefabLoadComplete();

            m_GameViewContent = m_GameView.GetContent<LottoGameViewContent>();

            m_GameViewContent.BlastBtn.OnPressed += HandleBlastBtnOnPressed;

            // With the bubble off, PlayIn never shows m_Message and PlayOut finishes without
            // waiting for a scale-out tween.
            m_ShouldShowMessage = false;
            m_ShouldShowNextBtn = false;            
            m_Message = "Tap here to draw the balls! You'll be playing for the <#c67140>$" + m_GameView.TutorialActiveJackpotVO.Amount.ToString("N0") + " Jackpot!</color>";

            // Set before the draw, so the Blast press this step waits for happens with the forcing
            // already active.
            AppContent.Instance.TutorialManager.ShouldForce2InOrder = true;

            m_Content.Blocker.GetComponent<Renderer>().material.SetFloat("_Alpha", 0.0f);
        }

        private void HandleBlastBtnOnPressed (object sender, Altetia.TK2D.Interaction.InteractionEventArgs e)
        {
            // One-shot: after the first press the handler is gone, and ClearSelf starts the
            // teardown.
            m_GameViewContent.BlastBtn.OnPressed -= HandleBlastBtnOnPressed;

            ClearSelf();
        }        

        protected override void DisposeSelf ()
        {
            m_GameViewContent.BlastBtn.OnPressed -= HandleBlastBtnOnPressed;

            m_GameView = null;
            
            base.DisposeSelf();
        }
    }
    public class MMTutorial06Content : BaseTutorialContent{}
}
