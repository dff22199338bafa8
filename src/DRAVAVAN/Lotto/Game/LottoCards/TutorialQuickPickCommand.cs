/*
 * Shows the quick pick hint at once, with the quick pick button's current label substituted into
 * the copy, and hides it after four seconds. Any number pick or quick pick click hides the hint.
 * The step completes only once the view controller reports the full pick total.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Altetia.DelayedExecution;
using Altetia.UGUI.Controls;
using Altetia.Util;

namespace DRAVAVAN.Lotto.Game.LottoCards
{
	public class TutorialQuickPickCommand : BaseTutorialCommand
	{
		private UpdateHandle m_UpdateHandle;
		private uint m_DelayedHide;

		public TutorialQuickPickCommand(ViewLottoCardsTutorialController _tutController) : base(_tutController)
		{
			HideContainer();
		}

		protected override void ExecuteActual()
		{
			base.ExecuteActual();

			AddListeners();
			ShowContainer();

			m_UpdateHandle = UpdateHandle.Create("TutorialQuickPickCommand");
			// This timer only hides the hint and never completes the step.
			m_DelayedHide = m_UpdateHandle.CallLaterSeconds(4f, HideContainer);
		}

		protected override void DisposeSelf()
		{
			RemoveListeners();

			if (m_UpdateHandle != null)
			{
				m_UpdateHandle.CancelCall(m_DelayedHide);
				m_UpdateHandle.Dispose();
				m_UpdateHandle = null;
			}

			base.DisposeSelf();
		}

		private void DoComplete()
		{
			// Cancels the pending hide; the container was already hidden by the interaction
			// handler.
			m_UpdateHandle.CancelCall(m_DelayedHide);

			RemoveListeners();
			CompleteCommand();
		}

		private void ShowContainer()
		{
			// Update Button Label based off the current button
			var variables = new Dictionary<string, string>();
			variables.Add("btn_label", m_TutorialController.ViewContent.QuickPickBtnLbl.text);
			var message = StringContextualizer.ParseVars(AppContent.Instance.LocaleManager.GetCopy("CP_LOTTO_CARDS_TUTORIAL_QUICK_PICK_MESSAGE"), variables);
			m_TutorialController.ViewContent.QuickPickMessageLbl.text = message;

			m_TutorialController.ViewContent.QuickPickContainer.gameObject.SetActive(true);
		}

		private void HideContainer()
		{
			m_TutorialController.ViewContent.QuickPickContainer.gameObject.SetActive(false);
		}

		private void AddListeners()
		{
			m_TutorialController.ViewController.OnNumberPicked += HandleUserInteraction;
			m_TutorialController.ViewController.OnQuickPickClicked += HandleUserInteraction;
		}

		private void RemoveListeners()
		{
			m_TutorialController.ViewController.OnNumberPicked -= HandleUserInteraction;
			m_TutorialController.ViewController.OnQuickPickClicked -= HandleUserInteraction;
		}

		/// <summary>
		/// Example with six numbers required: picks one to five only hide the hint and keep the
		/// listeners attached. The first event after which IsPickTotal is true completes the step.
		/// </summary>
		private void HandleUserInteraction(object sender, EventArgs e)
		{
			HideContainer();

			if (m_TutorialController.ViewController.IsPickTotal)
			{
				DoComplete();
			}
		}
	}
}
