/*
 * Logs a start event, then creates the Google Analytics manager with its enabled flag from the API
 * settings. It registers the manager with the tracking manager under sdk_googleanalytics and
 * completes synchronously.
 */
namespace DRAVAVAN.Lotto.Command
{
	public class InitGoogleAnalyticsCommand : Altetia.Command.AbstractCommand
	{
		public InitGoogleAnalyticsCommand() {}
		
		protected override void DisposeSelf()
		{
			base.DisposeSelf();
		}
		
		protected override void ExecuteActual()
		{
			AppContent.Instance.TrackingManager.TrackEvent("StartGoogleAnalytics", null, DRAVAVAN.Lotto.Data.TrackingConstants.SDK_LOTTO_SET);
			
			// The manager is created and registered even when the flag is false, because the flag
			// is passed to it rather than used to skip creation.
			AppContent.Instance.GoogleAnalyticsManager = new DRAVAVAN.Lotto.SDK.GoogleAnalyticsSDKManager(AppContent.Instance.AppData.Api.IsGoogleAnalyticsEnabled);
			AppContent.Instance.TrackingManager.RegisterTrackableSDK("sdk_googleanalytics", AppContent.Instance.GoogleAnalyticsManager);
			
			CompleteCommand();
		}
	}
}
