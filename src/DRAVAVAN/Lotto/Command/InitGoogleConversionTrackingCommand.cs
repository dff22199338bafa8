/*
 * After waiting for an internet connection, creates the Google conversion tracking manager and
 * stores it on AppContent. It initializes the manager with the conversion ID, turns on automated
 * usage tracking and reports the on-start conversion, then logs an init event and completes.
 */
using DRAVAVAN.Common.SDK;
using DRAVAVAN.Lotto.Data;

namespace DRAVAVAN.Lotto.Command
{
	public class InitGoogleConversionTrackingCommand : Altetia.Command.AbstractCommand
	{
		public InitGoogleConversionTrackingCommand() {}
		
		protected override void DisposeSelf()
		{
			base.DisposeSelf();
		}
		
		protected override void ExecuteActual()
		{
			// While offline, ExecuteActual is scheduled again in five seconds and the command
			// stays pending.
			if(DRAVAVAN.Lotto.Net.InternetConnectionManager.Instance.IsConnectedToInternet == false)
			{	
				DRAVAVAN.Lotto.Net.InternetConnectionManager.Instance.UpdateHandle.CallLaterSeconds(5, ExecuteActual);
				return;
			}
			
			GoogleConversionTrackingManager gctm = AppContent.Instance.GoogleConversionTrackingManager = new GoogleConversionTrackingManager(AppContent.Instance.AppData.Api.IsGoogleConversionTrackingEnabled);
			gctm.Init(AppContent.Instance.AppData.Api.GoogleTrackingConversionId);
			gctm.EnableAutomatedUsageTracker();
			// The on-start conversion uses a fixed value string of 1.00, and its repeatable flag
			// comes from the API settings.
			gctm.ReportConversion(AppContent.Instance.AppData.Api.GoogleTrackingConversionLabel_OnStart, "1.00", null, AppContent.Instance.AppData.Api.GoogleTrackingConversionIsRepeatable_OnStart);
			AppContent.Instance.TrackingManager.TrackEvent("GOOGLE_CONVERSION_INIT", null, TrackingConstants.SDK_LOTTO_SET);
			
			CompleteCommand();
		}
	}
}
