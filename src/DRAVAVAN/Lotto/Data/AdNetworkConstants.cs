/*
 * Holds the string keys for ad providers, sprite names, referers and placements, plus a heartbeat
 * interval, and builds a default ad network record from a provider key and a referer.
 * CreateFallback matches the key against the three provider constants, then picks the ad type from
 * the referer: the free-chips referer gets a rewarded video and any other an interstitial. The
 * offer-wall provider always gets an offer-wall context.
 */
namespace DRAVAVAN.Lotto.Data
{
	using DRAVAVAN.Common.AdNetworks;
	
	public static class AdNetworkConstants
	{
		public const float HEARTBEAT_TIME = 5f;
		
		public const string NONE = "none";
		public const string FACEBOOK_CONNECT = "facebook";
		public const string TOKEN_EXCHANGE_CONNECT = "token_exchange";
		public const string PRIZE_WHEEL = "prize_wheel";
		public const string LOTTO_PATH = "lotto_path";
		public const string GROUP_STORE	= "group_store";
		public const string GROUP_HIGH_LOW = "group_highlow";
		public const string GROUP_PRIZE_WHEEL = "group_prizewheel";
		public const string GROUP_SCRATCH_CARD = "group_scratchcard";
		
		/// <summary>
		/// The Tapjoy direct and AdColony sprites share the value "video", so the sprite name alone
		/// cannot tell those two providers apart.
		/// </summary>
		public const string SPRITE_TAPJOY = "manyChips";
		public const string SPRITE_TAPJOY_DIRECT = "video";
		public const string SPRITE_AD_COLONY = "video";
		public const string SPRITE_FACEBOOK_CONNECT = "facebookConnect";
		public const string SPRITE_TOKEN_EXCHANGE_CONNECT = "dravavanAccount";
		
		public const string NETWORK_FYBER = "fyber";
		public const string NETWORK_TAPJOY_OFFER_WALL = "tapjoy";
		public const string NETWORK_TAPJOY_VIDEO = "tapjoy_direct";
		
		public const string REFERER_RESCUE = "referer_rescue";
		public const string REFERER_PRIZE_WHEEL = "referer_prize_wheel";
		public const string REFERER_LOTTO_PATH = "referer_lotto_path";
		public const string REFERER_FREE_CHIPS = "referer_free_chips";
		public const string REFERER_OFFER_WALL	= "referer_offer_wall";
		/// <summary>
		/// Same value as NONE, so either constant matches a "none" string.
		/// </summary>
		public const string REFERER_NONE = "none";
		
		public const string PLACEMENT_FREE_CHIPS_DIRECT_VIDEO = "free_chips_directvideo";
		public const string PLACEMENT_NON_REWARDED_DIRECT_VIDEO = "non_rewarded_directvideo";
		public const string PLACEMENT_LOTTO_PATH_DIRECT_PLAY = "lotto_path_directplay";
		public const string PLACEMENT_LOBBY_LOAD = "lobby_load";
		public const string PLACEMENT_GAMEPLAY_LOAD = "gameplay_load";
		public const string PLACEMENT_POST_PRIZE_WHEEL = "post_prize_wheel";
		public const string PLACEMENT_POST_FREEDRAW = "post_freedraw";
		public const string PLACEMENT_POST_DOUBLEUP = "post_doubleup";
		public const string PLACEMENT_TIMED_INTERVAL = "timed_interval";
		public const string PLACEMENT_APP_LAUNCH = "app_launch";
		public const string PLACEMENT_COLLECT_ITEM = "collect_item";
		public const string PLACEMENT_COLLECTION_COMPLETE = "collection_complete";
		public const string PLACEMENT_LEVEL_UP = "level_up";
		public const string PLACEMENT_THEME_UNLOCK = "theme_unlock";
		public const string PLACEMENT_MAIN_MENU_RELOAD = "main_menu_reload";
		public const string PLACEMENT_MAIN_MENU_MORE_GAMES = "main_menu_mg";
		public const string PLACEMENT_ANDROID_QUIT_MORE_GAMES = "android_quit_mg";
		/// <summary>
		/// Unlike the other placements this value starts with a capital letter; it is passed
		/// unchanged to the offer-wall context.
		/// </summary>
		public const string PLACEMENT_OFFER_WALL = "Offer_wall";
		
		/// <summary>
		/// An unrecognised provider key, including null, falls through every branch and returns a
		/// record with only ProviderKey set.
		/// </summary>
		public static AdNetworkVO CreateFallback(string _providerKey, string _referer)
		{
			var _adNetwork = new AdNetworkVO();
			_adNetwork.ProviderKey = _providerKey;
			
			// String == compares by exact, case-sensitive value, so "Fyber" would not match.
			if (_adNetwork.ProviderKey == NETWORK_FYBER) 
			{
				// For example, ("fyber", "referer_free_chips") yields a rewarded video, while
				// ("fyber", "referer_rescue") yields an interstitial.
				if (_referer == REFERER_FREE_CHIPS)
				{
					_adNetwork.ContextVO = FyberAdNetworkContextVO.Create(AdTypeEnum.REWARDED_VIDEO, _referer);
				}
				else
				{
					// Fyber contexts take no placement name, only the ad type and referer.
					_adNetwork.ContextVO = FyberAdNetworkContextVO.Create(AdTypeEnum.INTERSTITIAL, _referer);	
				}
			} 
			else if (_adNetwork.ProviderKey == NETWORK_TAPJOY_VIDEO) 
			{
				if (_referer == REFERER_FREE_CHIPS)
				{
					_adNetwork.ContextVO = TapjoyAdNetworkContextVO.Create(PLACEMENT_FREE_CHIPS_DIRECT_VIDEO, AdTypeEnum.REWARDED_VIDEO, _referer);
				}
				else
				{
					_adNetwork.ContextVO = TapjoyAdNetworkContextVO.Create(PLACEMENT_NON_REWARDED_DIRECT_VIDEO, AdTypeEnum.INTERSTITIAL, _referer);
				}
			} 
			else if (_adNetwork.ProviderKey == NETWORK_TAPJOY_OFFER_WALL)
			{
				// The referer is stored but does not change the ad type here.
				_adNetwork.ContextVO =  TapjoyAdNetworkContextVO.Create(PLACEMENT_OFFER_WALL, AdTypeEnum.OFFER_WALL, _referer);
			}
			
			// ContextVO is left as the constructor set it when no provider branch ran.
			return _adNetwork;
		}
	}
}
