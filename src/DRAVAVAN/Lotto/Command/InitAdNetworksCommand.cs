/*
 * Builds settings for the Fyber and Tapjoy ad networks from the server-supplied API settings and
 * the current user, then registers each one with the shared AdNetworkManager under one or more
 * string keys. It completes synchronously right after both registrations and does not check for a
 * connection. AppData.Api and UserData must already be loaded before it runs.
 */
namespace DRAVAVAN.Lotto.Command
{
	public class InitAdNetworksCommand : Altetia.Command.AbstractCommand
	{
		public InitAdNetworksCommand() {}
			
		protected override void DisposeSelf()
		{
			base.DisposeSelf();
		}
		
		protected override void ExecuteActual()
		{
			DRAVAVAN.Common.AdNetworks.FyberAdNetworkProviderVO FyberData = new DRAVAVAN.Common.AdNetworks.FyberAdNetworkProviderVO();
			FyberData.IsEnabled = AppContent.Instance.AppData.Api.IsFyberEnabled;
			// Users of type USER_TYPE_FB_ONLY are identified to the network by their Facebook ID,
			// and every other user type by UUID. Tapjoy below uses the same rule.
			FyberData.UserID = (AppContent.Instance.UserData.UserType == DRAVAVAN.Lotto.Data.ServerConstants.USER_TYPE_FB_ONLY) ? AppContent.Instance.UserData.FacebookID : AppContent.Instance.UserData.UUID;
			// Only the Android app ID and security token are read here, and there is no platform
			// branch.
			FyberData.AppID = AppContent.Instance.AppData.Api.FyberAppIdAndroid;
			FyberData.SecurityToken = AppContent.Instance.AppData.Api.FyberSecurityTokenAndroid;
			FyberData.CallbackPreOnSuccess = AppContent.Instance.HandleFyberCallbackPreOnSuccess;
			AppContent.Instance.AdNetworkManager.AddProvider<DRAVAVAN.Common.AdNetworks.FyberAdNetworkProvider>(FyberData, new string[]{"fyber"});
			
			DRAVAVAN.Common.AdNetworks.TapjoyAdNetworkProviderVO TapjoyData = new DRAVAVAN.Common.AdNetworks.TapjoyAdNetworkProviderVO();
			TapjoyData.IsEnabled = AppContent.Instance.AppData.Api.IsTapJoyEnabled;
			TapjoyData.UserID = (AppContent.Instance.UserData.UserType == DRAVAVAN.Lotto.Data.ServerConstants.USER_TYPE_FB_ONLY) ? AppContent.Instance.UserData.FacebookID : AppContent.Instance.UserData.UUID;
			// A fresh list is built on every run, so the placements handed to Tapjoy are exactly
			// the eighteen names added below.
			TapjoyData.Placements = new System.Collections.Generic.List<string>();
			TapjoyData.Placements.Add("free_chips_directvideo");
			TapjoyData.Placements.Add("non_rewarded_directvideo");
			TapjoyData.Placements.Add("lotto_path_directplay");
			TapjoyData.Placements.Add("lobby_load");
			TapjoyData.Placements.Add("gameplay_load");
			TapjoyData.Placements.Add("post_prize_wheel");
			TapjoyData.Placements.Add("post_freedraw");
			TapjoyData.Placements.Add("post_doubleup");
			TapjoyData.Placements.Add("timed_interval");
			TapjoyData.Placements.Add("app_launch");
			TapjoyData.Placements.Add("collect_item");
			TapjoyData.Placements.Add("collection_complete");
			TapjoyData.Placements.Add("level_up");
			TapjoyData.Placements.Add("theme_unlock");
			TapjoyData.Placements.Add("main_menu_reload");
			TapjoyData.Placements.Add("main_menu_mg");
			TapjoyData.Placements.Add("android_quit_mg");
			TapjoyData.Placements.Add("Offer_wall");
			TapjoyData.CallbackPreOnSuccess = AppContent.Instance.HandleTapjoyCallbackPreOnSuccess;
			// Tapjoy is registered under two keys, tapjoy_direct and tapjoy, while Fyber above
			// gets only the single key fyber.
			AppContent.Instance.AdNetworkManager.AddProvider<DRAVAVAN.Common.AdNetworks.TapjoyAdNetworkProvider>(TapjoyData, new string[]{"tapjoy_direct", "tapjoy"});
			
			CompleteCommand();
		}
	}
}
