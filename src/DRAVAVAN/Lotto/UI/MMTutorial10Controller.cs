/*
 * Asks the player to raise the bet to a larger jackpot. A BetBtn press opens MMTutorial11.
 * Disposal clears the tutorial-present flag only when that press never happened.
 */
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
    public class MMTutorial10Controller : BaseTutorialController
    {
        private LottoGameViewController m_GameView;
        private LottoGameViewContent m_GameViewContent;
        /// <summary>
        /// Set only by a bet press, right before MMTutorial11 is opened; DisposeSelf reads it to
        /// decide who clears IsTutorialPresent.
        /// </summary>
        private bool m_NextStepOpened;

        public MMTutorial10Controller (object _data) : base("MMTutorial10_KProc.prefab")
        {
            m_GameView = (LottoGameViewController)_data;
        }

        public override void InitAfterPrefabLoadComplete ()
        {
            base.InitAfterPrefabLoadComplete();

            m_GameViewContent = m_GameView.GetContent<LottoGameViewContent>();

            m_ShouldShowMessage = true;
            m_ShouldShowNextBtn = false;            
            // The amount is fixed text here, unlike the steps that format TutorialActiveJackpotVO.
            m_Message = "Let's increase to the <#ffe92d>$5,000 Jackpot!</color>";

            m_GameViewContent.BetBtn.OnPressed += HandleBetBtnOnPressed;

            m_Content.Blocker.GetComponent<Renderer>().material.SetFloat("_Alpha", 0.0f);
        }

        private void HandleBetBtnOnPressed (object sender, Altetia.TK2D.Interaction.InteractionEventArgs e)
        {
            m_GameViewContent.BetBtn.OnPressed -= HandleBetBtnOnPressed;

            // Set before ShowTutorial, so the flag is already true if showing the next step
            // disposes this one.
            m_NextStepOpened = true;
            AppContent.Instance.TutorialManager.ShowTutorial("MMTutorial11", "MMTutorial10", m_GameView);
        }

        protected override void DisposeSelf ()
        {
            m_GameViewContent.BetBtn.OnPressed -= HandleBetBtnOnPressed;

            m_GameViewContent = null;
            
            m_GameView = null;

            // Clears the tutorial-present flag as this step is disposed, unless step 11
            // follows and clears it itself.
            if (!m_NextStepOpened)
                AppContent.Instance.IsTutorialPresent = false;

            base.DisposeSelf();
        }
    }
    public class MMTutorial10Content : BaseTutorialContent{}
}
