namespace DRAVAVAN.Lotto.Command
{
	//This command determines whether the app was opened via a push notification, and if so, it will
	//set the data for the pending user login to be the UUID and Email address etc.. needed to log this
	//user in.
	public class HandlePushLoginCommand : Altetia.Command.AbstractCommand
	{
		public HandlePushLoginCommand() {}
			
		protected override void DisposeSelf()
		{
			base.DisposeSelf();
		}

		protected override void ExecuteActual()
		{
			// While offline, this re-runs itself every 5 seconds and does not complete, so
			// anything waiting on this command stays blocked until a connection appears.
			if(DRAVAVAN.Lotto.Net.InternetConnectionManager.Instance.IsConnectedToInternet == false)
			{	
				DRAVAVAN.Lotto.Net.InternetConnectionManager.Instance.UpdateHandle.CallLaterSeconds(5, ExecuteActual);
				return;
			}

			// Requires the push notification manager to exist already, so push setup must have run
			// before this command.
			string LaunchPayload = AppContent.Instance.PushNotificationManager.PeekForNotification("promo");
			string UUID;
			string Email;
			DRAVAVAN.Common.Promo.PromoUtil.GetGMTandEmailFromPayload(LaunchPayload, out UUID, out Email);
			
			DRAVAVAN.Common.Promo.PromoUtil.AddPotentialPromoKey(LaunchPayload);
			AppContent.Instance.CheckIfShouldBypassFacebook(LaunchPayload);
			
			// Only a payload with both UUID and email replaces the pending login, and the same
			// UUID is not set again.
			if(string.IsNullOrEmpty(UUID) == false &&
				string.IsNullOrEmpty(Email) == false &&
				UUID != AppContent.Instance.PendingLocalLoadUserData.UUID)
			{
				DRAVAVAN.Lotto.Data.LocalUserVO UserVO = new DRAVAVAN.Lotto.Data.LocalUserVO();
				UserVO.UUID = UUID;
				UserVO.EmailAddress = Email;
				
				AppContent.Instance.PendingLocalLoadUserData = UserVO;
			}
			
			CompleteCommand();
		}
	}
}
