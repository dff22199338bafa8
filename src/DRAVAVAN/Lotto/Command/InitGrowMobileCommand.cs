/*
 * Creates the GrowMobile manager and registers it with the tracking manager under sdk_growmobile,
 * completing synchronously with no connectivity check.
 */
using DRAVAVAN.Common.SDK;
using DRAVAVAN.Lotto.Data;

namespace DRAVAVAN.Lotto.Command
{
	public class InitGrowMobileCommand : Altetia.Command.AbstractCommand
	{
		public InitGrowMobileCommand() {}
		
		protected override void DisposeSelf()
		{
			base.DisposeSelf();
		}
		
		protected override void ExecuteActual()
		{
			bool shouldTrack = false;
			shouldTrack = AppContent.Instance.AppData.Api.ShouldTrackGrowMobileAndroid;
			
			// The manager is enabled only when both flags are true. For example,
			// IsGrowMobileEnabled true with ShouldTrackGrowMobileAndroid false gives a disabled
			// manager.
			AppContent.Instance.GrowMobileManager = new GrowMobileSDKManager(AppContent.Instance.AppData.Api.IsGrowMobileEnabled && shouldTrack);
			AppContent.Instance.TrackingManager.RegisterTrackableSDK("sdk_growmobile", AppContent.Instance.GrowMobileManager);
			
			CompleteCommand();
		}
	}
}
