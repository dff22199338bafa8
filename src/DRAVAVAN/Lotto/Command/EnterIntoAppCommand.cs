using System;
using Altetia.Command;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.UI;
using DRAVAVAN.Lotto.Util;

namespace DRAVAVAN.Lotto.Command
{
	/// <summary>
	/// Last step of the start-up: enters the app. A player with no local user gets the login screen,
	/// and the main menu once a login flow there succeeds. A returning player is signed in again with
	/// the saved user and goes straight to the main menu, or to the login screen when that fails.
	/// Completes as soon as the first screen is shown.
	/// </summary>
	public class EnterIntoAppCommand : AbstractCommand
	{
		public EnterIntoAppCommand() {}

		protected override void DisposeSelf()
		{
			RemoveLoginFlowListeners();
			base.DisposeSelf();
		}

		protected override void ExecuteActual()
		{
			LocalUserVO localUser = AppContent.Instance.PendingLocalLoadUserData;
			if (localUser == null || string.IsNullOrEmpty(localUser.UUID))
			{
				AppContent.Instance.TrackingManager.TrackEvent("EnterApp_NewUser", null, TrackingConstants.SDK_LOTTO_SET);
				ShowLogin();
				CompleteCommand();
				return;
			}

			AppContent.Instance.TrackingManager.TrackEvent("EnterApp_ReturningUser", null, TrackingConstants.SDK_LOTTO_SET);
			LottoBlastUserLoginUtil.OnLoginFlowSuccess += HandleReturningLoginSuccess;
			LottoBlastUserLoginUtil.OnLoginFlowFailure += HandleReturningLoginFailure;
			LottoBlastUserLoginUtil.LoginReturningUser();
		}

		private void HandleReturningLoginSuccess(object _sender, EventArgs _e)
		{
			RemoveLoginFlowListeners();
			ShowMainMenu();
			CompleteCommand();
		}

		private void HandleReturningLoginFailure(object _sender, EventArgs _e)
		{
			RemoveLoginFlowListeners();
			ShowLogin();
			CompleteCommand();
		}

		private void RemoveLoginFlowListeners()
		{
			LottoBlastUserLoginUtil.OnLoginFlowSuccess -= HandleReturningLoginSuccess;
			LottoBlastUserLoginUtil.OnLoginFlowFailure -= HandleReturningLoginFailure;
		}

		/// <summary>
		/// The login screen outlives this command, so it hands over to the main menu by itself.
		/// </summary>
		private static void ShowLogin()
		{
			ViewLoginController login = AppContent.Instance.ContentManager.Show(new ViewLoginController(), false);
			login.OnLoginComplete += HandleLoginComplete;
		}

		private static void HandleLoginComplete(object _sender, EventArgs _e)
		{
			((ViewLoginController)_sender).OnLoginComplete -= HandleLoginComplete;
			ShowMainMenu();
		}

		private static void ShowMainMenu()
		{
			new InitAdNetworksCommand().Execute();
			AppContent.Instance.ContentManager.Show(new LottoHUDController());
			AppContent.Instance.ContentManager.Show(new ViewMainMenuController(), false);
		}
	}
}
