/*
 * Shows the continue step of the tutorial behind the blocker and finishes only when the view
 * controller raises OnContinueClicked. On each show the message is rebuilt from localized copy,
 * with the submit button's current label substituted as btn_label.
 */
using System;
using System.Collections.Generic;
using Altetia.UGUI.Controls;
using Altetia.Util;

namespace DRAVAVAN.Lotto.Game.LottoCards
{
	public class TutorialContinueCommand : BaseTutorialCommand
	{
		public TutorialContinueCommand(ViewLottoCardsTutorialController _tutController) : base(_tutController)
		{
			// Hidden at construction so the step stays out of view until it is executed.
			HideContainer();
		}

		protected override void ExecuteActual()
		{
			base.ExecuteActual();

			EnableBlocker();
			AddListeners();
			ShowContainer();
		}

		protected override void DisposeSelf()
		{
			RemoveListeners();

			base.DisposeSelf();
		}

		/// <summary>
		/// The listener is removed first so a repeated continue event cannot complete the step
		/// twice.
		/// </summary>
		private void DoComplete()
		{
			RemoveListeners();

			HideContainer();
			DisableBlocker();
			CompleteCommand();
		}

		private void ShowContainer()
		{
			// Update Button Label based off the current button
			var variables = new Dictionary<string, string>();
			variables.Add("btn_label", m_TutorialController.ViewContent.SubmitBtnLbl.text);
			var message = StringContextualizer.ParseVars(AppContent.Instance.LocaleManager.GetCopy("CP_LOTTO_CARDS_TUTORIAL_CONTINUE_MESSAGE"), variables);
			m_TutorialController.ViewContent.ContinueMessageLbl.text = message;

			m_TutorialController.ViewContent.ContinueContainer.gameObject.SetActive(true);
		}

		private void HideContainer()
		{
			m_TutorialController.ViewContent.ContinueContainer.gameObject.SetActive(false);
		}

		private void AddListeners()
		{
			m_TutorialController.ViewController.OnContinueClicked += HandleUserInteraction;
		}

		private void RemoveListeners()
		{
			m_TutorialController.ViewController.OnContinueClicked -= HandleUserInteraction;
		}

		/// <summary>
		/// A blocker click hides the message and disables the blocker but does not complete the
		/// step. The OnContinueClicked listener stays attached.
		/// </summary>
		protected override void HandleBlockerOnClick(object sender, UGUIInteractionEventArgs e)
		{
			base.HandleBlockerOnClick(sender, e);

			HideContainer();
			DisableBlocker();
		}

		private void HandleUserInteraction(object sender, EventArgs e)
		{
			DoComplete();
		}
	}
}
