/*
 * Once online, creates the push notification manager with the single key promo, which is the same
 * key HandlePushLoginCommand peeks for. It stores the manager on AppContent and refreshes
 * notifications before completing.
 */
namespace DRAVAVAN.Lotto.Command
{
	public class InitPushNotificationsCommand : Altetia.Command.AbstractCommand
	{
		public InitPushNotificationsCommand() {}
		
		protected override void DisposeSelf()
		{
			base.DisposeSelf();
		}
		
		protected override void ExecuteActual()
		{
			if(DRAVAVAN.Lotto.Net.InternetConnectionManager.Instance.IsConnectedToInternet == false)
			{	
				DRAVAVAN.Lotto.Net.InternetConnectionManager.Instance.UpdateHandle.CallLaterSeconds(5, ExecuteActual);
				return;
			}
			
			AppContent.Instance.PushNotificationManager = new DRAVAVAN.Lotto.SDK.PushNotificationManager(true,
				new string[]{"promo"});
			// RefreshNotifications is called before completing, so commands that run after this
			// one can peek at notifications on the stored manager.
			AppContent.Instance.PushNotificationManager.RefreshNotifications();
			CompleteCommand();
		}
	}
}
