/*
 * Hints at picking the power number without enabling the blocker. The message appears one second
 * after execution and hides at five seconds. Picking a power number or pressing quick pick
 * completes the step at any time.
 */
using System;
using UnityEngine;
using Altetia.DelayedExecution;

namespace DRAVAVAN.Lotto.Game.LottoCards
{
	public class TutorialPowerNumberCommand : BaseTutorialCommand
	{
		private UpdateHandle m_UpdateHandle;
		private uint m_DelayedShow;
		private uint m_DelayedHide;

		public TutorialPowerNumberCommand(ViewLottoCardsTutorialController _tutController) : base(_tutController)
		{
			HideContainer();
			m_TutorialController.ViewContent.PowerNumberMessageLbl.text = AppContent.Instance.LocaleManager.GetCopy("CP_LOTTO_CARDS_TUTORIAL_POWER_NUMBER_MESSAGE");
		}

		protected override void ExecuteActual()
		{
			base.ExecuteActual();

			AddListeners();

			m_UpdateHandle = UpdateHandle.Create("TutorialPowerNumberCommand");
			m_DelayedShow = m_UpdateHandle.CallLaterSeconds(1f, ShowContainer);
			// Both timers start together, so the message is visible from about one to five
			// seconds. Example: a pick at half a second cancels the show, so the message never
			// appears.
			m_DelayedHide = m_UpdateHandle.CallLaterSeconds(5f, HideContainer);
		}

		protected override void DisposeSelf()
		{
			// Removing the listeners here covers disposal before any user interaction.
			RemoveListeners();

			if (m_UpdateHandle != null)
			{
				m_UpdateHandle.CancelCall(m_DelayedShow);
				m_UpdateHandle.CancelCall(m_DelayedHide);
				m_UpdateHandle.Dispose();
				m_UpdateHandle = null;
			}

			base.DisposeSelf();
		}

		/// <summary>
		/// Requires ExecuteActual to have created m_UpdateHandle. Both pending calls are cancelled
		/// so neither fires after completion.
		/// </summary>
		private void DoComplete()
		{
			m_UpdateHandle.CancelCall(m_DelayedShow);
			m_UpdateHandle.CancelCall(m_DelayedHide);

			RemoveListeners();
			HideContainer();
			CompleteCommand();
		}

		private void ShowContainer()
		{
			m_TutorialController.ViewContent.PowerNumberContainer.gameObject.SetActive(true);
		}

		private void HideContainer()
		{
			m_TutorialController.ViewContent.PowerNumberContainer.gameObject.SetActive(false);
		}

		private void AddListeners()
		{
			m_TutorialController.ViewController.OnPowerNumberPicked += HandleUserInteraction;
			m_TutorialController.ViewController.OnQuickPickClicked += HandleUserInteraction;
		}

		private void RemoveListeners()
		{
			m_TutorialController.ViewController.OnPowerNumberPicked -= HandleUserInteraction;
			m_TutorialController.ViewController.OnQuickPickClicked -= HandleUserInteraction;
		}

		private void HandleUserInteraction(object sender, EventArgs e)
		{
			DoComplete();
		}
	}
}
