namespace DRAVAVAN.Lotto.Data
{
	/// <summary>
	/// DRAVAVAN server constants.
	/// </summary>
	public static class ServerConstants
	{
		/// <summary>
		/// Compared with == in DeserializeProperties, so a status must match exactly and case
		/// counts: "OK" or "ok " is treated as not ok.
		/// </summary>
		public const string STATUS_OK = "ok";
		/// <summary>
		/// The STATU s_ BAD.
		/// </summary>
		public const string STATUS_BAD = "bad";

		/// <summary>
		/// The SERVE r_ VERSION.
		/// </summary>
		public const string SERVER_VERSION = "1.5";
		/// <summary>
		/// Kept apart from SERVER_VERSION so the two can change on their own; the two values
		/// differ.
		/// </summary>
		public const string ASSET_BUNDLE_MANIFEST_VERSION = "2.2";

		// Error codes
		/// <summary>
		/// The ERRO r_ CODE _NONE.
		/// </summary>
		public const int ERROR_CODE_NONE = 0;
		/// <summary>
		/// The ERRO r_ CODE _ JSO n_ PARSE.
		/// </summary>
		public const int ERROR_CODE_JSON_PARSE = -1;

		public const string ENVIRONMENT_LOCAL = "https://local.lottery-backend.example:8080/";
		/// <summary>
		/// Keep the trailing slash. Without it, concatenation would run host and path together.
		/// </summary>
		public const string ENVIRONMENT_DEV = "https://dev.lottery-backend.example/";
		/// <summary>
		/// Same trailing-slash rule as the other environment bases.
		/// </summary>
		public const string ENVIRONMENT_STAGE = "https://stg.lottery-backend.example/";
		/// <summary>
		/// Same trailing-slash rule as the other environment bases.
		/// </summary>
		public const string ENVIRONMENT_QA = "https://qa.lottery-backend.example/";
		/// <summary>
		/// Same trailing-slash rule as the other environment bases.
		/// </summary>
		public const string ENVIRONMENT_PROD = "https://lottery-backend.example/";

		// SERVICE URL'S
		public const string URL_CHECK_GIFT_STATUS = "checkgiftstatus";
		/// <summary>
		/// Service paths are relative to an environment base and must not start with "/". Otherwise
		/// concatenation would give a double slash.
		/// </summary>
		public const string URL_CREATE_LOTTO_NUMBER = "createlottoticketnumber";
		/// <summary>
		/// These are C# const values, so they are copied into each calling assembly at compile
		/// time. Callers built elsewhere keep the old value until they are rebuilt.
		/// </summary>
		public const string URL_GET_TICKETS = "getlottoticketnumbers";
		/// <summary>
		/// Relative path with no version segment, unlike the "api/1.x/..." paths further down.
		/// </summary>
		public const string URL_GET_WINNERS = "winners";
		/// <summary>
		/// The value differs from the constant name, so search by value when tracing requests.
		/// </summary>
		public const string URL_PLAY_PRIZEWHEEL = "playprizewheelminigameservice";
		/// <summary>
		/// Relative path, joined to an environment base.
		/// </summary>
		public const string URL_PLAY_HIGHLOW = "playhighlowminigame";
		/// <summary>
		/// Unlike its neighbours this value is camel-cased. Keep the exact spelling.
		/// </summary>
		public const string URL_PLAY_BALLOON = "balloonGamePick";
		/// <summary>
		/// Relative path, joined to an environment base.
		/// </summary>
		public const string URL_PLAY_LOTTOGAME = "playlottogame";
		/// <summary>
		/// Contains an inner "/". It is still relative and has no leading slash.
		/// </summary>
		public const string URL_DEBUG_LOG_ERROR = "debug/log-error";
		/// <summary>
		/// Camel-cased value. Keep the exact spelling.
		/// </summary>
		public const string URL_REDEEM_FACEBOOK_BONUS = "redeemFacebookBonus";
		/// <summary>
		/// Camel-cased value. Keep the exact spelling.
		/// </summary>
		public const string URL_REDEEM_DRAVAVAN_BONUS = "redeemDravavanBonus";
		/// <summary>
		/// Relative path, joined to an environment base.
		/// </summary>
		public const string URL_REDEEM_GIFT = "redeemgift";
		/// <summary>
		/// Relative path, joined to an environment base.
		/// </summary>
		public const string URL_SEND_GIFT = "sendgift";
		/// <summary>
		/// The value ("redeemcollection") does not include the "set" in the constant name.
		/// </summary>
		public const string URL_REDEEM_COLLECTION_SET = "redeemcollection";

		/// <summary>
		/// Two-segment relative path with no version prefix.
		/// </summary>
		public const string URL_AD_NETWORK_HEARTBEAT = "adnetwork/heartbeat";
		
		/// <summary>
		/// The value says "tokenbalance", while the constant name says "TOKENBANK".
		/// </summary>
		public const string URL_LOAD_USER_TOKENBANK_BALANCE = "loadusertokenbalance";
		/// <summary>
		/// Relative path, joined to an environment base.
		/// </summary>
		public const string URL_SET_TUTORIAL_FLAG = "settutorialflag";
		/// <summary>
		/// The value is "mini-register", while the constant name ends in LOGIN.
		/// </summary>
		public const string URL_MINI_REG_LOGIN = "mini-register";
		/// <summary>
		/// Hyphenated, unversioned path.
		/// </summary>
		public const string URL_VALIDATE_AUTH_TICKET = "validate-auth-ticket";
		/// <summary>
		/// From here on, paths carry an API version in the path itself. Changing one path's version
		/// does not move the others.
		/// </summary>
		public const string URL_LOAD_SETTINGS = "api/1.0/app/config";
		/// <summary>
		/// Versioned as 1.0, like the other auth loaders.
		/// </summary>
		public const string URL_LOAD_GUEST_USER = "api/1.0/auth/load-guest-user";
		/// <summary>
		/// Versioned as 1.0, like the other auth loaders.
		/// </summary>
		public const string URL_LOAD_FACEBOOK_USER = "api/1.0/auth/load-facebook-user";
		/// <summary>
		/// Versioned as 1.0, like the other auth loaders.
		/// </summary>
		public const string URL_LOAD_EMAIL_USER = "api/1.0/auth/load-email-user";
		/// <summary>
		/// Versioned as 1.0, under the lotto segment.
		/// </summary>
		public const string URL_PLAY_LOTTO_CARD = "api/1.0/lotto/play-lotto-card";
		/// <summary>
		/// The value is "play-bonus-game", without the "path" in the constant name.
		/// </summary>
		public const string URL_PLAY_LOTTO_PATH_BONUS_GAME = "api/1.0/lotto/play-bonus-game";
		/// <summary>
		/// Sits under "user", not "lotto". The value says "play" while the constant name says LOAD.
		/// </summary>
		public const string URL_LOAD_BONUS_SCRATCH_GAME = "api/1.0/user/play-bonus-scratch-card";
		/// <summary>
		/// Versioned as 1.0, under the lotto segment.
		/// </summary>
		public const string URL_CHECK_LOTTO_PATH = "api/1.0/lotto/check-lotto-path";
		
		// Spectrum URLs
		public const string URL_CONNECT_FACEBOOK = "api/1.0/auth/facebook-connect";
		/// <summary>
		/// Versioned as 1.0, under the user segment.
		/// </summary>
		public const string URL_CLAIM_DAILY_BONUS = "api/1.0/user/claim-daily-bonus";
		/// <summary>
		/// Version 1.1 while its neighbours use 1.0. Bump versions per constant, not across the
		/// group.
		/// </summary>
		public const string URL_LOAD_LOTTO_PATH = "api/1.1/lotto/load-lotto-path";
		/// <summary>
		/// Version 1.1. Results for power-prize and non-power-prize draws use separate paths.
		/// </summary>
		public const string URL_CHECK_POWER_PRIZE_LOTTO_RESULTS = "api/1.1/lotto/show-power-prize-lotto-results";
		/// <summary>
		/// Version 1.1. This is the non-power-prize counterpart of the path above.
		/// </summary>
		public const string URL_CHECK_NON_POWER_PRIZE_LOTTO_RESULTS = "api/1.1/lotto/show-non-power-prize-lotto-results";

		// ACCOUNT Types						
		public const int ACCOUNT_TYPE_DRAVAVAN = 0;
		/// <summary>
		/// The AC c_ TYP e_ FACEBOOK.
		/// </summary>
		public const int ACCOUNT_TYPE_FACEBOOK = 1;
		/// <summary>
		/// The AC c_ TYP e_ GUEST.
		/// </summary>
		public const int ACCOUNT_TYPE_GUEST = 2;
		
		// user types - USER_TYPE
		/// <summary>
		/// The USE r_ TYP e_ GUEST.
		/// </summary>
		public const int USER_TYPE_GUEST = 0;
		/// <summary>
		/// User types are a separate numbering from account types. Guest is 0 here but
		/// ACCOUNT_TYPE_GUEST is 2, so never pass one kind of code where the other is expected.
		/// </summary>
		public const int USER_TYPE_GOLD = 1;
		/// <summary>
		/// Within user types, this code is numbered after gold.
		/// </summary>
		public const int USER_TYPE_SILVER = 2;
		/// <summary>
		/// User types run 0 to 4 with no gaps.
		/// </summary>
		public const int USER_TYPE_MINIREG = 3;
		/// <summary>
		/// The USE r_ TYP e_ F b_ ONLY.
		/// </summary>
		public const int USER_TYPE_FB_ONLY = 4;

		/// <summary>
		/// The URL pc h_ SPECTRU m_ LOGIN.
		/// </summary>
		public const string URL_DRAVAVAN_SPECTRUM_LOGIN = "login";
		/// <summary>
		/// The URL pc h_ SPECTRU m_ REGISTER.
		/// </summary>
		public const string URL_DRAVAVAN_SPECTRUM_REGISTER = "register";
		/// <summary>
		/// Relative path with no version and no leading slash, like login and register above.
		/// </summary>
		public const string URL_DRAVAVAN_SPECTRUM_FORGOT_PASSWORD = "forgot-password";
		/// <summary>
		/// Relative path with no version and no leading slash.
		/// </summary>
		public const string URL_DRAVAVAN_MY_ACCOUNT = "my-account";
		/// <summary>
		/// The value is just "redeem". It shares no prefix with the other redeem endpoints.
		/// </summary>
		public const string URL_DRAVAVAN_REDEEM_TOKENS = "redeem";
		/// <summary>
		/// Relative path with no version and no leading slash.
		/// </summary>
		public const string URL_DRAVAVAN_REWARDS = "rewards";


		/// <summary>
		/// The SHARE d_ KEY.
		/// </summary>
		public const string SHARED_KEY = "YOUR_SHARED_KEY";
		/// <summary>
		/// The SHARE d_ KE y_ HEX.
		/// </summary>
		public const string SHARED_KEY_HEX = "594f55525f5348415245445f4b4559";
		/// <summary>
		/// The SHARE d_ APPSFLYE r_ KEY.
		/// </summary>
		public const string SHARED_APPSFLYER_KEY = "YOUR_APPSFLYER_KEY";
		/// <summary>
		/// The SHARE d_ APPSFLYE r_ KE y_ HEX.
		/// </summary>
		public const string SHARED_APPSFLYER_KEY_HEX = "594f55525f41505053464c5945525f4b4559";

		/// <summary>
		/// The RESPONS e_ DECRYPT.
		/// </summary>
		public static Blowfish RESPONSE_DECRYPT = new Blowfish(ServerConstants.SHARED_KEY_HEX);
		/// <summary>
		/// The A p p s f l y e r_ DECRYPT.
		/// </summary>
		public static Blowfish APPSFLYER_DECRYPT = new Blowfish(ServerConstants.SHARED_APPSFLYER_KEY_HEX);

		// Invoke Listener Names
		public const string IL_EMAIL_ACCOUNT_EXISTS = "emailAccountExists";
		/// <summary>
		/// The I l_ SILVE r_ EMAI l_ ACCOUN t_ EXISTS.
		/// </summary>
		public const string IL_SILVER_EMAIL_ACCOUNT_EXISTS = "silverEmailAccountExists";
		/// <summary>
		/// The I l_ INVALI d_ EMAIL.
		/// </summary>
		public const string IL_INVALID_EMAIL = "invalidEmail";

		/// <summary>
		/// The numeric codes run 203 to 206, then restart at negative values below. They have
		/// string counterparts above with similar names.
		/// </summary>
		public const int IL_20_USER_RECOGNIZED = 203; //203
		/// <summary>
		/// Numeric counterpart of the string IL_EMAIL_ACCOUNT_EXISTS. The two have different types
		/// and cannot be compared directly.
		/// </summary>
		public const int IL_20_EMAIL_ACCOUNT_EXISTS = 204; //204
		/// <summary>
		/// The I l_2 0_ SILVE r_ EMAI l_ ACCOUN t_ EXISTS.
		/// </summary>
		public const int IL_20_SILVER_EMAIL_ACCOUNT_EXISTS = 205; //205
		/// <summary>
		/// The I l_2 0_ AUTH_ TICKET.
		/// </summary>
		public const int IL_20_AUTH_TICKET = 206; //206
		/// <summary>
		/// The negative codes are consecutive, counting down from -8192 to -8194.
		/// </summary>
		public const int IL_20_ACCOUNT_SUGGESTION = -8192; //-8192
		/// <summary>
		/// Despite the "_20" suffix, this is a different value (-8193) from
		/// IL_20_EMAIL_ACCOUNT_EXISTS (204).
		/// </summary>
		public const int IL_20_EMAIL_ACCOUNT_EXISTS_20 = -8193; //-8193
		/// <summary>
		/// Last of the consecutive negative codes.
		/// </summary>
		public const int IL_20_ACCOUNT_MERGE = -8194; //-8194

		// Invoke Message Names
		/// <summary>
		/// The I m_ N o_ GAME s_ SCHEDULED.
		/// </summary>
		public const string IM_NO_GAMES_SCHEDULED = "pathGameSchedule";
		/// <summary>
		/// The I m_ LOTT o_ CAR d_ GAM e_ ERROR.
		/// </summary>
		public const string IM_LOTTO_CARD_GAME_ERROR = "pathGame";
		/// <summary>
		/// The I m_ LOTT o_ CAR d_ GAM e_ NO_ INFO.
		/// </summary>
		public const string IM_LOTTO_CARD_GAME_NO_INFO = "pathGameLottoCard";
		/// <summary>
		/// The I m_ AUTO_ LOGIN.
		/// </summary>
		public const string IM_AUTO_LOGIN = "autoLogin";

		// Invoke Global Names
		/// <summary>
		/// The I g_ TICKE t_ IDS.
		/// </summary>
		public const string IG_TICKET_IDS = "ticketIDs";

		/// <summary>
		/// IWE error.
		/// </summary>
		public const int IWE_ERROR = 310;
		
		/// <summary>
		/// Parameter name used for webview requests. It is not a path and is not joined to an
		/// environment base.
		/// </summary>
		public const string WEBVIEW_PARAM_APP_INFO = "appinfo";
	}
}
