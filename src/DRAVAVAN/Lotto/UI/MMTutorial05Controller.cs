/*
 * Asks the player to raise the number of active lines. It listens to the game view's ticket
 * changes and opens MMTutorial06 once the total reaches exactly four.
 */
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
    public class MMTutorial05Controller : BaseTutorialController
    {
        private LottoGameViewController m_GameView;

        public MMTutorial05Controller (object _data) : base("MMTutorial05_KProc.prefab")
        {
            m_GameView = (LottoGameViewController)_data;
        }

        public override void InitAfterPrefabLoadComplete ()
        {
            base.InitAfterPrefabLoadComplete();

            m_ShouldShowMessage = true;
            m_ShouldShowNextBtn = false;            
            m_Message = "Increase the number of lines and see if you can earn more!";

            m_GameView.OnActiveTicketsChanged += HandleOnActiveTicketsChanged;

            m_Content.Blocker.GetComponent<Renderer>().material.SetFloat("_Alpha", 0.0f);
        }

        /// <summary>
        /// Only a Total of exactly 4 advances the step: stepping 1, 2, 3, 4 triggers on the fourth
        /// event, and other totals are ignored while the handler stays attached.
        /// </summary>
        private void HandleOnActiveTicketsChanged (object sender, ActiveTicketEventArgs _e)
        {
            if(_e.Total == 4)
            {
                // Detaching before ShowTutorial stops any later change to four from opening
                // MMTutorial06 a second time.
                m_GameView.OnActiveTicketsChanged -= HandleOnActiveTicketsChanged;

                AppContent.Instance.TutorialManager.ShowTutorial("MMTutorial06", "MMTutorial05", m_GameView);
            }
        }

        protected override void DisposeSelf ()
        {
            m_GameView.OnActiveTicketsChanged -= HandleOnActiveTicketsChanged;

            m_GameView = null;
            
            base.DisposeSelf();
        }
    }
    public class MMTutorial05Content : BaseTutorialContent{}
}
