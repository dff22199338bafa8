/*
 * Initializes tracking in a fixed order once the device is online. It creates the shared
 * TrackingManager, then runs the Leanplum, AppsFlyer, Google Analytics and GrowMobile init
 * commands one after another. Each child is started from the previous child's completion handler.
 * After the last child finishes, it logs an init event and completes.
 */
namespace DRAVAVAN.Lotto.Command
{
	public class InitTrackingManagerCommand : Altetia.Command.AbstractCommand
	{
		/// <summary>
		/// Each child field is set just before that child runs, and the child is disposed in its
		/// own completion handler.
		/// </summary>
		InitLeanplumCommand m_LeanplumCommand;
		InitAppsFlyerCommand m_AppsFlyerCommand;
		InitGoogleAnalyticsCommand m_GoogleAnalyticsCommand;
		InitGrowMobileCommand m_GrowMobileCommand;
		
		public InitTrackingManagerCommand() {}
		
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
			
			// The manager is created before any child starts, because Leanplum and AppsFlyer
			// register with it and Google Analytics tracks an event on it right away.
			AppContent.Instance.TrackingManager = new DRAVAVAN.Common.Tracking.TrackingManager();
			
			m_LeanplumCommand = new InitLeanplumCommand();
			m_LeanplumCommand.OnComplete += HandleLeanplumCommandComplete;
			m_LeanplumCommand.Execute();
		}
		
		private void HandleLeanplumCommandComplete(object sender, System.EventArgs e)
		{
			m_LeanplumCommand.Dispose();
			m_AppsFlyerCommand = new InitAppsFlyerCommand();
			m_AppsFlyerCommand.OnComplete += HandleAppsFlyerComplete;
			m_AppsFlyerCommand.Execute();
		}
		
		private void HandleAppsFlyerComplete(object sender, System.EventArgs e)
		{
			m_AppsFlyerCommand.Dispose();
			m_GoogleAnalyticsCommand = new InitGoogleAnalyticsCommand();
			m_GoogleAnalyticsCommand.OnComplete += HandleGoogleAnalyticsComplete;
			m_GoogleAnalyticsCommand.Execute();
		}
		
		private void HandleGoogleAnalyticsComplete(object sender, System.EventArgs e)
		{
			m_GoogleAnalyticsCommand.Dispose();
			m_GrowMobileCommand = new InitGrowMobileCommand();
			m_GrowMobileCommand.OnComplete += HandleGrowMobileComplete;
			m_GrowMobileCommand.Execute();
		}
		
		private void HandleGrowMobileComplete(object sender, System.EventArgs e)
		{
			m_GrowMobileCommand.Dispose();
			// PreComplete runs only after all four children have finished, so
			// TRACKING_MANAGER_INIT is the last event logged here.
			PreComplete();
		}
		
		private void PreComplete()
		{
			AppContent.Instance.TrackingManager.TrackEvent("TRACKING_MANAGER_INIT", null, DRAVAVAN.Lotto.Data.TrackingConstants.SDK_LOTTO_SET);
			CompleteCommand();
		}
	}
}
