/*
 * Shows the submit hint, with the submit button's current label substituted as btn_label, and
 * completes when the view controller raises OnSubmitClicked. It does not enable the blocker
 * itself.
 */
using System;
using System.Collections.Generic;
using Altetia.UGUI.Controls;
using Altetia.Util;

namespace DRAVAVAN.Lotto.Game.LottoCards
{
	public class TutorialSubmitCommand : BaseTutorialCommand
	{
		public TutorialSubmitCommand(ViewLottoCardsTutorialController _tutController) : base(_tutController)
		{
			HideContainer();
		}

		protected override void ExecuteActual()
		{
			base.ExecuteActual();

			AddListeners();
			ShowContainer();
		}

		protected override void DisposeSelf()
		{
			// Covers disposal before the user has submitted.
			RemoveListeners();

			base.DisposeSelf();
		}

		private void DoComplete()
		{
			// The listener is removed before completing so a later submit event does not run
			// DoComplete again.
			RemoveListeners();

			HideContainer();
			CompleteCommand();
		}

		private void ShowContainer()
		{
			// Update Button Label based off the current button
			var variables = new Dictionary<string, string>();
			variables.Add("btn_label", m_TutorialController.ViewContent.SubmitBtnLbl.text);
			var message = StringContextualizer.ParseVars(AppContent.Instance.LocaleManager.GetCopy("CP_LOTTO_CARDS_TUTORIAL_SUBMIT_MESSAGE"), variables);
			m_TutorialController.ViewContent.SubmitMessageLbl.text = message;

			m_TutorialController.ViewContent.SubmitContainer.gameObject.SetActive(true);
		}

		private void HideContainer()
		{
			m_TutorialController.ViewContent.SubmitContainer.gameObject.SetActive(false);
		}

		private void AddListeners()
		{
			m_TutorialController.ViewController.OnSubmitClicked += HandleUserInteraction;
		}

		private void RemoveListeners()
		{
			m_TutorialController.ViewController.OnSubmitClicked -= HandleUserInteraction;
		}

		private void HandleUserInteraction(object sender, EventArgs e)
		{
			DoComplete();
		}
	}
}
