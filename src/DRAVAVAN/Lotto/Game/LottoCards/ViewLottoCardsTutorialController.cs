/*
 * Runs the lotto card screen's coaching tutorial as a SequentialCommand of six steps, from welcome
 * through submit. Each step is built with this controller, giving it access to the view
 * controller, the content and the blocker methods. The constructor fetches the content, hides the
 * blocker and builds the sequence, and Start runs it. Completion saves the coaching flag, while
 * disposal unhooks that handler and disposes the sequence.
 */
using Altetia.Command;
using UnityEngine;
using System;

namespace DRAVAVAN.Lotto.Game.LottoCards
{
    [Serializable]
    public class ViewLottoCardsTutorialController : Altetia.Core.KAbstractDisposable
    {
        #region Variables
        #region Private
        private ViewLottoCardsController m_ViewController;
        private ViewLottoCardsContent m_ViewContent;
        private SequentialCommand m_TutorialSequence;

        /// <summary>
        /// The IsDebug property returns false whatever this field holds.
        /// </summary>
        private bool m_IsDebug = true;
        #endregion Private
        #endregion Variables

        #region Properties
        #region Public

        public ViewLottoCardsController ViewController { get { return m_ViewController; } }
        public ViewLottoCardsContent ViewContent { get { return m_ViewContent; } }

        public bool IsDebug { get { return false; } }

        #endregion Public
        #endregion Properties

        #region Methods
        #region Constructor
        public ViewLottoCardsTutorialController(ViewLottoCardsController _controller)
        {
            m_ViewController = _controller;
            // Must come before DisableBlocker, which dereferences m_ViewContent.
            m_ViewContent = m_ViewController.GetContent<ViewLottoCardsContent>();

            DisableBlocker();

            // Append order is run order: welcome, jackpot, quick pick, continue, power number,
            // submit.
            m_TutorialSequence = new SequentialCommand();
            m_TutorialSequence.AppendCommand(new TutorialWelcomeCommand(this));
            m_TutorialSequence.AppendCommand(new TutorialJackpotCommand(this));
            m_TutorialSequence.AppendCommand(new TutorialQuickPickCommand(this));
            m_TutorialSequence.AppendCommand(new TutorialContinueCommand(this));
            m_TutorialSequence.AppendCommand(new TutorialPowerNumberCommand(this));
            m_TutorialSequence.AppendCommand(new TutorialSubmitCommand(this));

            m_TutorialSequence.OnComplete += HandleTutorialOnComplete;
        }

        protected override void DisposeSelf()
        {
            if(m_TutorialSequence != null)
            {
                // Unhooked before disposing so the sequence keeps no delegate pointing back at
                // this controller.
                m_TutorialSequence.OnComplete -= HandleTutorialOnComplete;
                m_TutorialSequence.Dispose();
                // Nulling the field makes a second DisposeSelf skip this block.
                m_TutorialSequence = null;
            }

            base.DisposeSelf();
        }

        /// <summary>
        /// Valid only between construction and disposal; after DisposeSelf the sequence is null and
        /// this throws NullReferenceException.
        /// </summary>
        public void Start()
        {
            m_TutorialSequence.Execute();
        }

        #endregion Constructor
        #region Public

        public void EnableBlocker()
        {
            m_ViewContent.TutorialBlocker.gameObject.SetActive(true);
        }

        public void DisableBlocker()
        {
            m_ViewContent.TutorialBlocker.gameObject.SetActive(false);

        }
#endregion Public

#region Private Methods

        /// <summary>
        /// The flag is saved only when the whole sequence completes, so leaving partway through
        /// leaves it unset.
        /// </summary>
        private void HandleTutorialOnComplete(object sender, EventArgs e)
        {
            AppContent.Instance.TutorialManager.SaveFlag(Data.TutorialConstants.TUTORIAL_LOTTO_CARD_COACHING, true);
        }
	#endregion Private Methods

        #endregion Methods
    }
}
