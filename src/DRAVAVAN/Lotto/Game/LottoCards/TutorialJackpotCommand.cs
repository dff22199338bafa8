/*
 * Shows the jackpot message behind the blocker, and the step completes on whichever comes first: a
 * blocker click or a four-second timer. The label text is set once at construction.
 */
using UnityEngine;
using Altetia.DelayedExecution;

namespace DRAVAVAN.Lotto.Game.LottoCards
{
	public class TutorialJackpotCommand : BaseTutorialCommand
	{
		private UpdateHandle m_UpdateHandle;
		private uint m_DelayedComplete;

		public TutorialJackpotCommand(ViewLottoCardsTutorialController _tutController) : base(_tutController)
		{
			HideContainer();
			m_TutorialController.ViewContent.JackpotMessageLbl.text = AppContent.Instance.LocaleManager.GetCopy("CP_LOTTO_CARDS_TUTORIAL_JACKPOT_MESSAGE");
		}

		protected override void ExecuteActual()
		{
			base.ExecuteActual();

			ShowContainer();
			EnableBlocker();

			m_UpdateHandle = UpdateHandle.Create("TutorialJackpotCommand");
			// The returned id is kept so DoComplete and DisposeSelf can cancel the pending call.
			m_DelayedComplete = m_UpdateHandle.CallLaterSeconds(4f, DoComplete);
		}

		protected override void DisposeSelf()
		{
			// Null when ExecuteActual never ran or when disposal has already happened.
			if (m_UpdateHandle != null)
			{
				m_UpdateHandle.CancelCall(m_DelayedComplete);
				m_UpdateHandle.Dispose();
				m_UpdateHandle = null;
			}

			base.DisposeSelf();
		}

		private void DoComplete()
		{
			// Cancelling here stops the timer from completing the step again after a click already
			// did.
			m_UpdateHandle.CancelCall(m_DelayedComplete);
			HideContainer();

			CompleteCommand();
			DisableBlocker();
		}

		private void ShowContainer()
		{
			m_TutorialController.ViewContent.JackpotContainer.gameObject.SetActive(true);
		}

		private void HideContainer()
		{
			m_TutorialController.ViewContent.JackpotContainer.gameObject.SetActive(false);
		}

		protected override void HandleBlockerOnClick(object sender, Altetia.UGUI.Controls.UGUIInteractionEventArgs e)
		{
			base.HandleBlockerOnClick(sender, e);
			DoComplete();
		}
	}
}
