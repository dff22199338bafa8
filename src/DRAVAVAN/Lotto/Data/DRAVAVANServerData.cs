using Altetia.Data;
using System.Collections.Generic;
using Altetia.Util;

namespace DRAVAVAN.Lotto.Data {
	/// <summary>
	/// Heartbeat response holding one credited-transaction list per ad network. Every list stays at
	/// its default (null) unless Status is "ok". Check for null before iterating.
	/// </summary>
	public class AdNetworkHeartBeatSRVO : BaseServerDataVO {
		public List<AdTransactionVO> TapjoyTransactions;
		public List<AdTransactionVO> AdColonyTransactions;
		public List<AdTransactionVO> VungleTransactions;
		public List<AdTransactionVO> AppLovinTransactions;
		public List<AdTransactionVO> FyberTransactions;

		/// <summary>
		/// Takes no arguments. Fields are filled only by DeserializeProperties.
		/// </summary>
		public AdNetworkHeartBeatSRVO():base()
		{
		}

		/// <summary>
		/// The base call runs first so that Status is populated before it is compared below. Moving
		/// it after the check would test an unset Status.
		/// </summary>
		public override void DeserializeProperties() {
			base.DeserializeProperties();
			// An exact, case-sensitive match against ServerConstants.STATUS_OK. Any other status,
			// including "bad", leaves all five lists untouched.
			if(Status == ServerConstants.STATUS_OK) {
				// The string keys must match the response field names. The C# field names are not
				// used for lookup.
				TapjoyTransactions = Serialization.DeserializeListVO<AdTransactionVO>("TapjoyTransactions");
				AdColonyTransactions = Serialization.DeserializeListVO<AdTransactionVO>("AdColonyTransactions");
				VungleTransactions = Serialization.DeserializeListVO<AdTransactionVO>("VungleTransactions");
				// The key is "ApplovinTransactions" with a lowercase "l", while the field is
				// AppLovinTransactions. Renaming the key to match the field would stop these
				// transactions from being read.
				AppLovinTransactions = Serialization.DeserializeListVO<AdTransactionVO>("ApplovinTransactions");
				// Each network is read on its own, so one network's list does not affect
				// another's.
				FyberTransactions = Serialization.DeserializeListVO<AdTransactionVO>("FyberTransactions");
			}
		}
	}
	
	/// <summary>
	/// A single credited transaction: an identifier plus a chip amount. It is written and read
	/// under the same two keys.
	/// </summary>
	public class AdTransactionVO : KAbstractDataVO {
		/// <summary>
		/// The identifier is passed through exactly as received. Nothing here checks it for
		/// duplicates.
		/// </summary>
		public string TransactionID;
		/// <summary>
		/// Held as int, so amounts are limited to the Int32 range.
		/// </summary>
		public int Chips;
		
		public AdTransactionVO() : base() {
		}
		
		/// <summary>
		/// The keys written here must stay identical to those read in DeserializeProperties, or a
		/// round trip loses the values.
		/// </summary>
		public override void SerializeProperties() {
			// Key "TransactionID", with a capital "ID". The matching read below uses the same key.
			Serialization.SerializeElement<string>("TransactionID", TransactionID);
			// The chip amount is written under "Chips".
			Serialization.SerializeElement<int>("Chips", Chips);
		}
		
		/// <summary>
		/// Reads both fields from the same keys that SerializeProperties writes.
		/// </summary>
		public override void DeserializeProperties() {	
			// Must use the same key spelling as the write above.
			TransactionID = Serialization.DeserializeElement<string>("TransactionID");
			// Must use the same key spelling as the write above.
			Chips = Serialization.DeserializeElement<int>("Chips");
		}
	}
	
	
	/// <summary>
	/// Names for analytics events, user attributes and SDK identifiers. Many values use a different
	/// style from their constant names, so search by value.
	/// </summary>
	public static class TrackingConstants {
		/// <summary>
		/// SDK identifiers share the "sdk_" prefix. SDK_LOTTO_SET and SDK_LOTTO_AF_SET are built
		/// from them.
		/// </summary>
		public const string SDK_LEANPLUM =  "sdk_leanplum";
		/// <summary>
		/// The SD k_ GROWMOBILE.
		/// </summary>
		public const string SDK_GROWMOBILE =  "sdk_growmobile";
		/// <summary>
		/// Not part of either SDK set array at the end of this class.
		/// </summary>
		public const string SDK_GOOGLE_ANALYTICS =  "sdk_googleanalytics";
		/// <summary>
		/// Included only in SDK_LOTTO_AF_SET, not in SDK_LOTTO_SET.
		/// </summary>
		public const string SDK_APPS_FLYER =  "sdk_appsflyer";

		/// <summary>
		/// Attribute keys mix UPPER_SNAKE, "U"-prefixed camel case and plain camel case. Use the
		/// value exactly as written.
		/// </summary>
		public const string ATTR_USER_LEVEL = "USER_LEVEL";
		/// <summary>
		/// The AT t r_ USE r_ FIRS t_ NAME.
		/// </summary>
		public const string ATTR_USER_FIRST_NAME = "UFirstName";
		/// <summary>
		/// The value uses the "U" prefix style, unlike USER_LEVEL above.
		/// </summary>
		public const string ATTR_USER_CURRENT_SEGMENTS = "UCurrentSegments";
		/// <summary>
		/// The value abbreviates differently from the constant name. Match on the value.
		/// </summary>
		public const string ATTR_USER_DRAVAVAN_REG_LEVEL = "UPCHRegLevel";
		/// <summary>
		/// The AT t r_ USE r_ I s_ FACEBOO k_ CONNECTED.
		/// </summary>
		public const string ATTR_USER_IS_FACEBOOK_CONNECTED = "USER_IS_FACEBOOK_CONNECTED";
		/// <summary>
		/// The AT t r_ USE r_ CHIPS.
		/// </summary>
		public const string ATTR_USER_CHIPS = "USER_CHIPS";
		/// <summary>
		/// The AT t r_ USE r_ DAY s_ RETURNED.
		/// </summary>
		public const string ATTR_USER_DAYS_RETURNED = "USER_DAYS_RETURNED";
		/// <summary>
		/// The value has no "U" prefix and no upper-snake form.
		/// </summary>
		public const string ATTR_USER_HAS_PUSH_NOTIFICATIONS_ENABLED = "HasPushNotificationsEnabled";
		/// <summary>
		/// The value drops the "USER" in the constant name.
		/// </summary>
		public const string ATTR_USER_LAST_POWER_NUMBER = "LAST_POWER_NUMBER";
		/// <summary>
		/// The value is "UCurrentTokens", not "USER_TOKENS".
		/// </summary>
		public const string ATTR_USER_TOKENS = "UCurrentTokens";
		/// <summary>
		/// A "U"-prefixed key, like UCurrentSegments.
		/// </summary>
		public const string ATTR_USER_CURRENT_DRAVAVAN_LEVEL = "UCurrentDRAVAVANLevel";

		// init events		
		/// <summary>
		/// The TRACKIN g_ MANAGE r_ INIT.
		/// </summary>
		public const string TRACKING_MANAGER_INIT =  "TRACKING_MANAGER_INIT";
		/// <summary>
		/// Init event name; the value matches the constant name.
		/// </summary>
		public const string FACEBOOK_INIT =  "FACEBOOK_INIT";
		/// <summary>
		/// The GOOGL e_ CONVERSIO n_ INIT.
		/// </summary>
		public const string GOOGLE_CONVERSION_INIT =  "GOOGLE_CONVERSION_INIT";
		
		// catch alls
		public const string CATCH_ALL_BIG_WIN_CHIPS =  "CatchAll_BigWin_Chips";
		/// <summary>
		/// Token counterpart of CATCH_ALL_BIG_WIN_CHIPS.
		/// </summary>
		public const string CATCH_ALL_BIG_WIN_TOKENS =  "CatchAll_BigWin_Tokens";
		/// <summary>
		/// The CATC h_ AL l_ PC h_ ACCOUNT.
		/// </summary>
		public const string CATCH_ALL_DRAVAVAN_ACCOUNT =  "CatchAll_DRAVAVANAccount";
		/// <summary>
		/// The CATC h_ AL l_ FB_ ACCOUNT.
		/// </summary>
		public const string CATCH_ALL_FB_ACCOUNT =  "CatchAll_FBAccount";
		/// <summary>
		/// The CATC h_ AL l_ USE r_ REGISTERED.
		/// </summary>
		public const string CATCH_ALL_USER_REGISTERED =  "CatchAll_USERRegistered";
		/// <summary>
		/// A catch-all event with a fixed name.
		/// </summary>
		public const string CATCH_ALL_REDEEM =  "CatchAll_Redeem";
		/// <summary>
		/// A catch-all event with a fixed name.
		/// </summary>
		public const string CATCH_ALL_WIN_CASH =  "CatchAll_WinCash";
		/// <summary>
		/// A catch-all event with a fixed name.
		/// </summary>
		public const string CATCH_ALL_MONETIZED =  "CatchAll_Monetized";
		/// <summary>
		/// The CATC h_ AL l_ GUES t_ REGISTERED.
		/// </summary>
		public const string CATCH_ALL_GUEST_REGISTERED =  "CatchAll_GuestRegistered";
		/// <summary>
		/// The CATC h_ AL l_ ACCOUN t_ MERGED.
		/// </summary>
		public const string CATCH_ALL_ACCOUNT_MERGED =  "CatchAll_AccountMerged";
		/// <summary>
		/// The CATC h_ AL l_ GUES t_ UPGRADED.
		/// </summary>
		public const string CATCH_ALL_GUEST_UPGRADED =  "CatchAll_GuestUpgraded";

		/// <summary>
		/// The BI g_ WI n_ COLLECTE d_ CHIPS.
		/// </summary>
		public const string BIG_WIN_COLLECTED_CHIPS =  "BIG_WIN_COLLECTED_CHIPS";
		/// <summary>
		/// The BI g_ WI n_ COLLECTE d_ TOKENS.
		/// </summary>
		public const string BIG_WIN_COLLECTED_TOKENS =  "BIG_WIN_COLLECTED_TOKENS";
		
		/// <summary>
		/// The ACTIVAT e_ OPEN.
		/// </summary>
		public const string ACTIVATE_OPEN =  "Activate_Open";

		/// <summary>
		/// Click and success are separate events, so a click without a matching success can be
		/// counted.
		/// </summary>
		public const string ACTIVATE_FBCONNECT_CLICK =  "Activate_FBConnect_Click";
		/// <summary>
		/// The ACTIVAT e_ FBCONNEC t_ SUCCESS.
		/// </summary>
		public const string ACTIVATE_FBCONNECT_SUCCESS =  "Activate_FBConnect_Success";
		
		/// <summary>
		/// The constant name says DRAVAVAN, while the value says DRAVAVANAccount.
		/// </summary>
		public const string ACTIVATE_PCHACCOUNT_CLICK =  "Activate_DRAVAVANAccount_Click";
		/// <summary>
		/// The ACTIVAT e_ PCHACCOUN t_ SUCCESS.
		/// </summary>
		public const string ACTIVATE_PCHACCOUNT_SUCCESS =  "Activate_DRAVAVANAccount_Success";
		/// <summary>
		/// The ACTIVAT e_ PCHACCOUN t_ PASSWOR d_ FAIL.
		/// </summary>
		public const string ACTIVATE_PCHACCOUNT_PASSWORD_FAIL =  "Activate_DRAVAVANAccount_PasswordFail";
		/// <summary>
		/// The ACTIVAT e_ PCHACCOUN t_ FORG o_ PASSWORD.
		/// </summary>
		public const string ACTIVATE_PCHACCOUNT_FORGOT_PASSWORD =  "Activate_DRAVAVANAccount_ForgotPassword";
		/// <summary>
		/// The ACTIVAT e_ PCHACCOUN t_ REGISTER.
		/// </summary>
		public const string ACTIVATE_PCHACCOUNT_REGISTER =  "Activate_DRAVAVANAccount_Register";
		
		/// <summary>
		/// The ACTIVAT e_ TRUST e_ CLICK.
		/// </summary>
		public const string ACTIVATE_TRUSTE_CLICK =  "Activate_TRUSTe_Click";
		
		/// <summary>
		/// The ACTIVAT e_ GUES t_ CLICK.
		/// </summary>
		public const string ACTIVATE_GUEST_CLICK =  "Activate_Guest_Click";
		/// <summary>
		/// The ACTIVAT e_ GUES t_ CANCELLED.
		/// </summary>
		public const string ACTIVATE_GUEST_CANCELLED =  "Activate_Guest_Cancelled";
		/// <summary>
		/// The ACTIVAT e_ GUES t_ SUCCESS.
		/// </summary>
		public const string ACTIVATE_GUEST_SUCCESS =  "Activate_Guest_Success";
		
		/// <summary>
		/// The DAIL y_ BONU s_ COLLECTED.
		/// </summary>
		public const string DAILY_BONUS_COLLECTED =  "DailyBonus_Collected";
		/// <summary>
		/// The DAIL y_ BONU s_ CONNECT.
		/// </summary>
		public const string DAILY_BONUS_CONNECT =  "DailyBonus_Connect";
		
		/// <summary>
		/// The MAI n_ MENU_ OPEN.
		/// </summary>
		public const string MAIN_MENU_OPEN =  "MainMenu_Open";
		/// <summary>
		/// The MAI n_ MENU_ PLAY.
		/// </summary>
		public const string MAIN_MENU_PLAY =  "MainMenu_Play";
		/// <summary>
		/// The MAI n_ MENU_ RECEN t_ WINNERS.
		/// </summary>
		public const string MAIN_MENU_RECENT_WINNERS =  "MainMenu_RecentWinners";
		/// <summary>
		/// The MAI n_ MENU_ INBOX.
		/// </summary>
		public const string MAIN_MENU_INBOX =  "MainMenu_Inbox";
		/// <summary>
		/// The MAI n_ MENU_ GE t_ FREE_ CHIPS.
		/// </summary>
		public const string MAIN_MENU_GET_FREE_CHIPS =  "MainMenu_GetFreeChips";
		/// <summary>
		/// The MAI n_ MENU_ BONU s_ SPIN.
		/// </summary>
		public const string MAIN_MENU_BONUS_SPIN =  "MainMenu_BonusSpin";
		/// <summary>
		/// The MAI n_ MENU_ PC h_ LOT t_ CO m_.
		/// </summary>
		public const string MAIN_MENU_DRAVAVAN_LOTTO_COM =  "MainMenu_DRAVAVANLottoCom";
		/// <summary>
		/// The MAI n_ MENU_ LOTT o_ PATH.
		/// </summary>
		public const string MAIN_MENU_LOTTO_PATH =  "MainMenu_LottoPath";
		/// <summary>
		/// The MAI n_ MENU_ DI d_ I_ WIN.
		/// </summary>
		public const string MAIN_MENU_DID_I_WIN =  "MainMenu_DidIWin";
		/// <summary>
		/// The MAI n_ MENU_ DAIL y_ BONU s_ OPEN.
		/// </summary>
		public const string MAIN_MENU_DAILY_BONUS_OPEN =  "MainMenu_DailyBonusOpen";
		/// <summary>
		/// The MAI n_ MENU_ DAIL y_ BONU s_ COLLECTED.
		/// </summary>
		public const string MAIN_MENU_DAILY_BONUS_COLLECTED =  "MainMenu_DailyBonusCollected";

		/// <summary>
		/// The CAROUSE l_ OPEN.
		/// </summary>
		public const string CAROUSEL_OPEN =  "Carousel_Open";

		/// <summary>
		/// The SETTING s_ OPEN.
		/// </summary>
		public const string SETTINGS_OPEN =  "Settings_Open";
		/// <summary>
		/// The SETTING s_ VIE w_ ACCOUNT.
		/// </summary>
		public const string SETTINGS_VIEW_ACCOUNT =  "Settings_ViewAccount";
		/// <summary>
		/// The SETTING s_ LO g_ OUT.
		/// </summary>
		public const string SETTINGS_LOG_OUT =  "Settings_LogOut";
		/// <summary>
		/// The SETTING s_ FBCONNECT.
		/// </summary>
		public const string SETTINGS_FBCONNECT =  "Settings_FBConnect";
		/// <summary>
		/// The SETTING s_ FBCONNEC t_ SUCCESS.
		/// </summary>
		public const string SETTINGS_FBCONNECT_SUCCESS =  "Settings_FBConnect_Success";
		/// <summary>
		/// The SETTING s_ TOKE n_ EXCHANGE.
		/// </summary>
		public const string SETTINGS_TOKEN_EXCHANGE =  "Settings_TokenExchange";
		/// <summary>
		/// The SETTING s_ TOKE n_ EXCHAN g_ SUCCESS.
		/// </summary>
		public const string SETTINGS_TOKEN_EXCHANGE_SUCCESS =  "Settings_TokenExchange_Success";
		/// <summary>
		/// The SETTING s_ LANGUAGE.
		/// </summary>
		public const string SETTINGS_LANGUAGE =  "Settings_Language";
		/// <summary>
		/// The SETTING s_ SFX.
		/// </summary>
		public const string SETTINGS_SFX =  "Settings_SFX";
		/// <summary>
		/// The SETTING s_ MUSIC.
		/// </summary>
		public const string SETTINGS_MUSIC =  "Settings_Music";
		/// <summary>
		/// The SETTING s_ SUPPORT.
		/// </summary>
		public const string SETTINGS_SUPPORT =  "Settings_Support";
		/// <summary>
		/// The SETTING s_ TUTORIAL.
		/// </summary>
		public const string SETTINGS_TUTORIAL =  "Settings_Tutorial";
		/// <summary>
		/// The SETTING s_ HELP.
		/// </summary>
		public const string SETTINGS_HELP =  "Settings_Help";
		/// <summary>
		/// The SETTING s_ PRIVAC y_ POLICY.
		/// </summary>
		public const string SETTINGS_PRIVACY_POLICY =  "Settings_PrivacyPolicy";
		/// <summary>
		/// The SETTING s_ TER m_ O f_ USE.
		/// </summary>
		public const string SETTINGS_TERMS_OF_USE =  "Settings_TermsOfUse";
		/// <summary>
		/// The SETTING s_ TRUSTE.
		/// </summary>
		public const string SETTINGS_TRUSTE =  "Settings_TRUSTe";
		
		/// <summary>
		/// The FRE e_ CHIP s_ OPEN.
		/// </summary>
		public const string FREE_CHIPS_OPEN =  "FreeChips_Open";
		/// <summary>
		/// The FRE e_ CHIP s_ FBCONNECT.
		/// </summary>
		public const string FREE_CHIPS_FBCONNECT =  "FreeChips_FBConnect";
		/// <summary>
		/// The FRE e_ CHIP s_ TOKE n_ EXCHANGE.
		/// </summary>
		public const string FREE_CHIPS_TOKEN_EXCHANGE =  "FreeChips_TokenExchange";
		/// <summary>
		/// The FRE e_ CHIP s_ TJ.
		/// </summary>
		public const string FREE_CHIPS_TJ =  "FreeChips_TJ";
		/// <summary>
		/// The FRE e_ CHIP s_ WATC h_ VIDEO.
		/// </summary>
		public const string FREE_CHIPS_WATCH_VIDEO =  "FreeChips_WatchVideo";
		/// <summary>
		/// The FRE e_ CHIP s_ PCHCONNECT.
		/// </summary>
		public const string FREE_CHIPS_PCHCONNECT =  "FreeChips_DRAVAVANConnect";
		
		/// <summary>
		/// The FYBE r_ DIRECTPLA y_ VIDE o_ DISPLAYED.
		/// </summary>
		public const string FYBER_DIRECTPLAY_VIDEO_DISPLAYED =  "FYBER_DirectPlay_Video_Displayed";
		/// <summary>
		/// The T j_ DIRECTPLA y_ VIDE o_ DISPLAYED.
		/// </summary>
		public const string TJ_DIRECTPLAY_VIDEO_DISPLAYED =  "TJ_DirectPlay_Video_Displayed";
		/// <summary>
		/// The T j_ PLACEMEN t_ COMPLETE.
		/// </summary>
		public const string TJ_PLACEMENT_COMPLETE =  "TJ_Placement_Complete";
		/// <summary>
		/// The UPSIGH t_ PLACEMEN t_ COMPLETE.
		/// </summary>
		public const string UPSIGHT_PLACEMENT_COMPLETE =  "Upsight_Placement_Complete";
		
		/// <summary>
		/// The PROFIL e_ OPEN.
		/// </summary>
		public const string PROFILE_OPEN =  "Profile_Open";
		/// <summary>
		/// The PROFIL e_ REDEEM.
		/// </summary>
		public const string PROFILE_REDEEM =  "Profile_Redeem";
		/// <summary>
		/// The PROFIL e_ TREASURES.
		/// </summary>
		public const string PROFILE_TREASURES =  "Profile_Treasures";
		/// <summary>
		/// The PROFIL e_ DI d_ I_ WIN.
		/// </summary>
		public const string PROFILE_DID_I_WIN =  "Profile_DidIWin";
		/// <summary>
		/// The PROFIL e_ GE t_ MOR e_ BOOSTS.
		/// </summary>
		public const string PROFILE_GET_MORE_BOOSTS =  "Profile_GetMoreBoosts";
		
		/// <summary>
		/// The GLOBA l_ U i_ NA v_ REDEE m_ TOKENS.
		/// </summary>
		public const string GLOBAL_UI_NAV_REDEEM_TOKENS =  "Global_UI_Nav_Redeem_Tokens";
		/// <summary>
		/// The GLOBA l_ U i_ GE t_ CHIPS.
		/// </summary>
		public const string GLOBAL_UI_GET_CHIPS =  "Global_UI_GetChips";
		/// <summary>
		/// The GLOBA l_ U i_ PROFILE.
		/// </summary>
		public const string GLOBAL_UI_PROFILE =  "Global_UI_Profile";
		
		/// <summary>
		/// The LOBB y_ LOAD.
		/// </summary>
		public const string LOBBY_LOAD =  "Lobby_Load";
		/// <summary>
		/// The LOBB y_ VIE w_ TREASURES.
		/// </summary>
		public const string LOBBY_VIEW_TREASURES =  "Lobby_View_Treasures";
		
		/// <summary>
		/// The G p_ START.
		/// </summary>
		public const string GP_START =  "GP_Start";
		/// <summary>
		/// The G p_ DRAW.
		/// </summary>
		public const string GP_DRAW =  "GP_Draw";
		/// <summary>
		/// The G p_ CHANG e_ BET.
		/// </summary>
		public const string GP_CHANGE_BET =  "GP_ChangeBet";
		/// <summary>
		/// The G p_ HELP.
		/// </summary>
		public const string GP_HELP =  "GP_Help";
		/// <summary>
		/// The G p_ ADD_ LINE.
		/// </summary>
		public const string GP_ADD_LINE =  "GP_Add_Line";
		/// <summary>
		/// The G p_ REMOV e_ LINE.
		/// </summary>
		public const string GP_REMOVE_LINE =  "GP_Remove_Line";
		/// <summary>
		/// The G p_ BOOS t_ CLICK.
		/// </summary>
		public const string GP_BOOST_CLICK =  "GP_BoostClick";
		/// <summary>
		/// The G p_ ACTIV e_ BOOS t_ BONU s_ BALL.
		/// </summary>
		public const string GP_ACTIVE_BOOST_BONUS_BALL =  "GP_ActiveBoost_BonusBall";
		/// <summary>
		/// The G p_ ACTIV e_ BOOS t_ WIL d_ BALL.
		/// </summary>
		public const string GP_ACTIVE_BOOST_WILD_BALL =  "GP_ActiveBoost_WildBall";
		/// <summary>
		/// The G p_ ACTIV e_ BOOS t_ MULTIPLIER.
		/// </summary>
		public const string GP_ACTIVE_BOOST_MULTIPLIER =  "GP_ActiveBoost_Multiplier";
		/// <summary>
		/// The G p_ MATCH.
		/// </summary>
		public const string GP_MATCH =  "GP_Match";
		/// <summary>
		/// The G p_ OU t_ O f_ CHIPS.
		/// </summary>
		public const string GP_OUT_OF_CHIPS =  "GP_OutofChips";
		/// <summary>
		/// The G p_ GE t_ MOR e_ CHIPS.
		/// </summary>
		public const string GP_GET_MORE_CHIPS =  "GP_GetMoreChips";

		/// <summary>
		/// The G p_ BLASTMOD e_ START.
		/// </summary>
		public const string GP_BLASTMODE_START =  "GP_BlastMode_Start";
		/// <summary>
		/// The G p_ BLASTMOD e_ POP.
		/// </summary>
		public const string GP_BLASTMODE_POP =  "GP_BlastMode_BalloonPop";
		/// <summary>
		/// The G p_ BLASTMOD e_ SCRAC h_ FOUND.
		/// </summary>
		public const string GP_BLASTMODE_SCRATCH_FOUND =  "GP_BlastMode_ScratchFound";
		/// <summary>
		/// The G p_ BLASTMOD e_ SCRAC h_ DRAWS.
		/// </summary>
		public const string GP_BLASTMODE_SCRATCH_DRAWS =  "GP_BlastMode_ScratchOff_Draws";
		/// <summary>
		/// The G p_ BLASTMOD e_ SCRAC h_ CASH.
		/// </summary>
		public const string GP_BLASTMODE_SCRATCH_CASH =  "GP_BlastMode_ScratchOff_Cash";

		/// <summary>
		/// The G p_ CURTAI n_ GAM e_ START.
		/// </summary>
		public const string GP_CURTAIN_GAME_START =  "GP_CurtainGame_Start";
		/// <summary>
		/// The G p_ CURTAI n_ GAM e_ RESUL t_ CASH.
		/// </summary>
		public const string GP_CURTAIN_GAME_RESULT_CASH =  "GP_CurtainGame_Result_Cash";
		/// <summary>
		/// The G p_ CURTAI n_ GAM e_ RESUL t_ CHIPS.
		/// </summary>
		public const string GP_CURTAIN_GAME_RESULT_CHIPS =  "GP_CurtainGame_Result_Chips";

		/// <summary>
		/// The G p_ TREASUR e_ UNLOCKED.
		/// </summary>
		public const string GP_TREASURE_UNLOCKED =  "GP_Treasure_Unlocked";

		/// <summary>
		/// The G p_ NUMBERPICKE r_ OPEN.
		/// </summary>
		public const string GP_NUMBERPICKER_OPEN = "GP_NumberPicker_Open";
		/// <summary>
		/// The G p_ NUMBERPICKE r_ RANDOMIZE.
		/// </summary>
		public const string GP_NUMBERPICKER_RANDOMIZE = "GP_NumberPicker_Randomize";
		/// <summary>
		/// The G p_ NUMBERPICKE r_ SUBMIT.
		/// </summary>
		public const string GP_NUMBERPICKER_SUBMIT = "GP_NumberPicker_Submit";

		/// <summary>
		/// The G p_ TOKENBAL l_ FOUND.
		/// </summary>
		public const string GP_TOKENBALL_FOUND = "GP_TokenBall_Found";

		/// <summary>
		/// The DOUBL e ู_ UP_ OPEN.
		/// </summary>
		public const string DOUBLE_UP_OPEN =  "DoubleUp_Open";
		/// <summary>
		/// The DOUBL e ู_ U p_ RED.
		/// </summary>
		public const string DOUBLE_UP_RED =  "DoubleUp_Red";
		/// <summary>
		/// The DOUBL e ู_ U p_ BLACK.
		/// </summary>
		public const string DOUBLE_UP_BLACK =  "DoubleUp_Black";
		/// <summary>
		/// The DOUBL e ู_ U p_ DIAMOND.
		/// </summary>
		public const string DOUBLE_UP_DIAMOND =  "DoubleUp_Diamond";
		/// <summary>
		/// The DOUBL e ู_ U p_ SPADE.
		/// </summary>
		public const string DOUBLE_UP_SPADE =  "DoubleUp_Spade";
		/// <summary>
		/// The DOUBL e ู_ U p_ HEART.
		/// </summary>
		public const string DOUBLE_UP_HEART =  "DoubleUp_Heart";
		/// <summary>
		/// The DOUBL e ู_ U p_ CLUB.
		/// </summary>
		public const string DOUBLE_UP_CLUB =  "DoubleUp_Club";
		/// <summary>
		/// The DOUBL e ู_ U p_ RESUL t_ SUCCESS.
		/// </summary>
		public const string DOUBLE_UP_RESULT_SUCCESS =  "DoubleUp_Result_Success";
		/// <summary>
		/// The DOUBL e ู_ U p_ RESUL t_ FAIL.
		/// </summary>
		public const string DOUBLE_UP_RESULT_FAIL =  "DoubleUp_Result_Fail";
		
		/// <summary>
		/// The LOTT o_ PAT h_ START.
		/// </summary>
		public const string LOTTO_PATH_START =  "LP_LottoPath_Start";
		
		/// <summary>
		/// The LOTT o_ PAT h_ CAR d_ START.
		/// </summary>
		public const string LOTTO_PATH_CARD_START =  "LP_LottoCard_TRACKING_NAME_start";
		/// <summary>
		/// The LOTT o_ PAT h_ CAR d_ SUBMI t_ SUCCESS.
		/// </summary>
		public const string LOTTO_PATH_CARD_SUBMIT_SUCCESS =  "LP_LottoCard_TRACKING_NAME_submit_success";
		/// <summary>
		/// Unlike the neighbouring card events, this name has no "TRACKING_NAME" text. It stays one
		/// fixed event for every card.
		/// </summary>
		public const string LOTTO_PATH_CARD_SUBMIT_SUCCESS_CATCH_ALL =  "LP_LottoCard_submit_success_catch_all";
		/// <summary>
		/// The LOTT o_ PAT h_ CAR d_ SUBMI t_ FAIL.
		/// </summary>
		public const string LOTTO_PATH_CARD_SUBMIT_FAIL =  "LP_LottoCard_TRACKING_NAME_submit_fail";
		
		/// <summary>
		/// The LOTT o_ PAT h_ SCRAC h_ START.
		/// </summary>
		public const string LOTTO_PATH_SCRATCH_START =  "LP_ScratchCard_TRACKING_NAME_start";
		/// <summary>
		/// The LOTT o_ PAT h_ SCRAC h_ SUBMI t_ SUCCESS.
		/// </summary>
		public const string LOTTO_PATH_SCRATCH_SUBMIT_SUCCESS =  "LP_ScratchCard_TRACKING_NAME_submit_success";
		/// <summary>
		/// Fixed-name counterpart for scratch cards. It also has no "TRACKING_NAME" text.
		/// </summary>
		public const string LOTTO_PATH_SCRATCH_SUBMIT_SUCCESS_CATCH_ALL =  "LP_ScratchCard_submit_success_catch_all";
		/// <summary>
		/// The LOTT o_ PAT h_ SCRAC h_ SUBMI t_ FAIL.
		/// </summary>
		public const string LOTTO_PATH_SCRATCH_SUBMIT_FAIL =  "LP_ScratchCard_TRACKING_NAME_submit_fail";
		
		/// <summary>
		/// The LOTT o_ PAT h_ POWERPRIZEBONUSGAM e_ START.
		/// </summary>
		public const string LOTTO_PATH_POWERPRIZEBONUSGAME_START =  "LP_PowerPrizeBonusGame_TRACKING_NAME_start";
		/// <summary>
		/// The LOTT o_ PAT h_ POWERPRIZEBONUSGAM e_ SUBMI t_ SUCCESS.
		/// </summary>
		public const string LOTTO_PATH_POWERPRIZEBONUSGAME_SUBMIT_SUCCESS =  "LP_PowerPrizeBonusGame_TRACKING_NAME_submit_success";
		/// <summary>
		/// The LOTT o_ PAT h_ POWERPRIZEBONUSGAM e_ SUBMI t_ FAIL.
		/// </summary>
		public const string LOTTO_PATH_POWERPRIZEBONUSGAME_SUBMIT_FAIL =  "LP_PowerPrizeBonusGame_TRACKING_NAME_submit_fail";
		
		/// <summary>
		/// The LOTT o_ PAT h_ SWEEP s_ ENTERED.
		/// </summary>
		public const string LOTTO_PATH_SWEEPS_ENTERED =  "LP_LottoCard_TRACKING_NAME_sweeps_entered";

		/// <summary>
		/// The LOTT o_ PAT h_ POWE r_ BAL l_ START.
		/// </summary>
		public const string LOTTO_PATH_POWER_BALL_START =  "GP_PMGame_Start";
		/// <summary>
		/// The LOTT o_ PAT h_ POWE r_ BAL l_ CASH.
		/// </summary>
		public const string LOTTO_PATH_POWER_BALL_CASH =  "GP_PMGame_Result_Cash";
		/// <summary>
		/// The LOTT o_ PAT h_ POWE r_ BAL l_ TOKENS.
		/// </summary>
		public const string LOTTO_PATH_POWER_BALL_TOKENS =  "GP_PMGame_Result_Tokens";

		/// <summary>
		/// The POWE r_ NUMBE r_ PICKED.
		/// </summary>
		public const string POWER_NUMBER_PICKED =  "POWER_NUMBER_PICKED";
		/// <summary>
		/// The LOTT o_ PAT h_ CLEAR.
		/// </summary>
		public const string LOTTO_PATH_CLEAR =  "LottoPath_Clear";
		/// <summary>
		/// The LOTT o_ PAT h_ QUICKPICK.
		/// </summary>
		public const string LOTTO_PATH_QUICKPICK =  "LottoPath_Quickpick";
		
		/// <summary>
		/// The S w_ SPI n_ WHEEL.
		/// </summary>
		public const string SW_SPIN_WHEEL =  "SW_Spin_Wheel";
		/// <summary>
		/// The S w_ RESUL t_ CHIPS.
		/// </summary>
		public const string SW_RESULT_CHIPS =  "SW_Result_Chips";
		/// <summary>
		/// The S w_ RESUL t_ CASH.
		/// </summary>
		public const string SW_RESULT_CASH =  "SW_Result_Cash";
		/// <summary>
		/// The S w_ EXI t_ PRIZEWHEEL.
		/// </summary>
		public const string SW_EXIT_PRIZEWHEEL =  "SW_EXIT_PRIZEWHEEL";
		
		/// <summary>
		/// The INBO x_ INVITE.
		/// </summary>
		public const string INBOX_INVITE =  "Inbox_Invite";
		/// <summary>
		/// The INBO x_ SEN d_ GIFT.
		/// </summary>
		public const string INBOX_SEND_GIFT =  "Inbox_SendGift";
		/// <summary>
		/// The INBO x_ ACCEP t_ GIFT.
		/// </summary>
		public const string INBOX_ACCEPT_GIFT =  "Inbox_AcceptGift";
		
		/// <summary>
		/// The TUTORIA l_ START.
		/// </summary>
		public const string TUTORIAL_START =  "Tutorial_Start";
		/// <summary>
		/// The TUTOTIA l_ COMPLETE.
		/// </summary>
		public const string TUTORIAL_COMPLETE =  "Tutorial_Complete";
		/// <summary>
		/// The value uses a different style ("Monetize_Tuto_") from TUTORIAL_START/COMPLETE. Match
		/// on the value.
		/// </summary>
		public const string TUTORIAL_MONETIZATION_START = "Monetize_Tuto_start";
		/// <summary>
		/// Paired with TUTORIAL_MONETIZATION_START.
		/// </summary>
		public const string TUTORIAL_MONETIZATION_COMPLETE = "Monetize_Tuto_complete";
		
		/// <summary>
		/// The USE r_ LEVE l_ UP.
		/// </summary>
		public const string USER_LEVEL_UP =  "USER_LevelUp";
		
		/// <summary>
		/// The ANDRO i d_ QUIT.
		/// </summary>
		public const string ANDROID_QUIT =  "Android_Quit";
		/// <summary>
		/// The ANDRO i d_ QUI t_ NO.
		/// </summary>
		public const string ANDROID_QUIT_NO =  "Android_Quit_No";
		/// <summary>
		/// The ANDRO i d_ QUI t_ YES.
		/// </summary>
		public const string ANDROID_QUIT_YES =  "Android_Quit_Yes";
		/// <summary>
		/// The ANDRO i d_ QUI t_ MOREGAMES.
		/// </summary>
		public const string ANDROID_QUIT_MOREGAMES =  "Android_Quit_MoreGames";
		
		/// <summary>
		/// The OU t_ O f_ SYN c_ ERROR.
		/// </summary>
		public const string OUT_OF_SYNC_ERROR =  "OutofSync_Error";
		/// <summary>
		/// The UNABL e_ T o_ LOA d_ USE r_ DAT a_ ERROR.
		/// </summary>
		public const string UNABLE_TO_LOAD_USER_DATA_ERROR =  "UnabletoLoadUserData_Error";
		/// <summary>
		/// The LOTT o_ PAT h_ ERROR.
		/// </summary>
		public const string LOTTO_PATH_ERROR =  "LottoPath_Error";
		
		/// <summary>
		/// The LOTT o_ PAT h_ GAM e_ ERROR.
		/// </summary>
		public const string LOTTO_PATH_GAME_ERROR =  "LottoPathGame_Error";
		
		/// <summary>
		/// The LOADIN g_ START.
		/// </summary>
		public const string LOADING_START =  "Loading_Start";
		/// <summary>
		/// The LOADIN g_ COMPLETE.
		/// </summary>
		public const string LOADING_COMPLETE =  "Loading_Complete";
		
		/// <summary>
		/// The D b l_ RESCUE_ YES.
		/// </summary>
		public const string DBL_RESCUE_YES =  "dblRescue_YES";
		/// <summary>
		/// The D b l_ RESCUE_ NO.
		/// </summary>
		public const string DBL_RESCUE_NO =  "dblRescue_NO";
		/// <summary>
		/// The D b l_ RESCU e_ VI d_ COMPLETE.
		/// </summary>
		public const string DBL_RESCUE_VID_COMPLETE =  "dblRescueVidComplete";
		
		/// <summary>
		/// The EXTRASPI n_ YES.
		/// </summary>
		public const string EXTRASPIN_YES =  "ExtraSpin_YES";
		/// <summary>
		/// The EXTRASPI n_ NO.
		/// </summary>
		public const string EXTRASPIN_NO =  "ExtraSpin_NO";
		
		/// <summary>
		/// The CHECKIN g_ BUIL d_ NUMBERS.
		/// </summary>
		public const string CHECKING_BUILD_NUMBERS = "CheckBuildNumbers";
		/// <summary>
		/// The STAR t_ APPSFLYER.
		/// </summary>
		public const string START_APPSFLYER = "StartAppsFlyer";
		/// <summary>
		/// The STAR t_ GOOGL e_ ANALYTICS.
		/// </summary>
		public const string START_GOOGLE_ANALYTICS = "StartGoogleAnalytics";
		/// <summary>
		/// The LOA d_ LOCA l_ USER.
		/// </summary>
		public const string LOAD_LOCAL_USER = "LoadLocalUser";
		/// <summary>
		/// The LOA d_ MAI n_ SCENE.
		/// </summary>
		public const string LOAD_MAIN_SCENE = "LoadMainScene";
		/// <summary>
		/// The INTERNE t_ CONNECTIO n_ LOST.
		/// </summary>
		public const string INTERNET_CONNECTION_LOST = "InternetConnectionLost";
		/// <summary>
		/// The INTERNE t_ CONNECTIO n_ RESTORED.
		/// </summary>
		public const string INTERNET_CONNECTION_RESTORED = "InternetConnectionRestored";
		/// <summary>
		/// The SHOWIN g_ CAROUSEL.
		/// </summary>
		public const string SHOWING_CAROUSEL = "ShowingCarousel";
		
		/// <summary>
		/// The USE r_ NO t_ RECOGNIZED.
		/// </summary>
		public const string USER_NOT_RECOGNIZED =  "UserNotRecognized";

		/// <summary>
		/// The PROM o_ LAUNCH.
		/// </summary>
		public const string PROMO_LAUNCH =  "PROMO_LAUNCH";
		/// <summary>
		/// The PROM o_ SUCCESS.
		/// </summary>
		public const string PROMO_SUCCESS =  "PROMO_SUCCESS";
		/// <summary>
		/// The PROM o_ NOTSUPPORTED.
		/// </summary>
		public const string PROMO_NOTSUPPORTED =  "PROMO_NOTSUPPORTED";
		/// <summary>
		/// The PROM o_ FAIL.
		/// </summary>
		public const string PROMO_FAIL =  "PROMO_FAIL";
		/// <summary>
		/// The PUS h_ NOTIFICATION.
		/// </summary>
		public const string PUSH_NOTIFICATION =  "Push_Notification";
		
		/// <summary>
		/// The AP p_ PAUSE.
		/// </summary>
		public const string APP_PAUSE =  "App_Pause";
		/// <summary>
		/// The AP p_ RESUME.
		/// </summary>
		public const string APP_RESUME =  "App_Resume";
		/// <summary>
		/// The AP p_ QUIT.
		/// </summary>
		public const string APP_QUIT =  "App_Quit";
		
		/// <summary>
		/// The LEANPUL m_ FULL y_ COMPLETE.
		/// </summary>
		public const string LEANPLUM_FULLY_COMPLETE = "Leanplum_FullyComplete";
		
		/// <summary>
		/// The UPDAT e_ REQUIRED.
		/// </summary>
		public const string UPDATE_REQUIRED =  "Update_Required";
		/// <summary>
		/// The UPDAT e_ RECOMMENDED.
		/// </summary>
		public const string UPDATE_RECOMMENDED =  "Update_Recommended";
		/// <summary>
		/// The UPDAT e_ CHOSEN.
		/// </summary>
		public const string UPDATE_CHOSEN = "Update_Chosen";
		/// <summary>
		/// The PROMOTION s_ ERROR.
		/// </summary>
		public const string PROMOTIONS_ERROR =  "Promotions_Error";
		
		/// <summary>
		/// The APP s_ FLYER_ START.
		/// </summary>
		public const string APPS_FLYER_START = "APPS_FLYER_START";
		/// <summary>
		/// The APP s_ FLYE r_ CONTINUE.
		/// </summary>
		public const string APPS_FLYER_CONTINUE = "APPS_FLYER_CONTINUE";
		/// <summary>
		/// The APP s_ FLYE r_ AUT o_ LOGI n_ REQUIRED.
		/// </summary>
		public const string APPS_FLYER_AUTO_LOGIN_REQUIRED = "APPS_FLYER_AUTO_LOGIN_REQUIRED";
		/// <summary>
		/// The APP s_ FLYE r_ AUT o_ LOGI n_ SUCCESS.
		/// </summary>
		public const string APPS_FLYER_AUTO_LOGIN_SUCCESS = "APPS_FLYER_AUTO_LOGIN_SUCCESS";
		/// <summary>
		/// The APP s_ FLYE r_ AUT o_ LOGI n_ FAILURE.
		/// </summary>
		public const string APPS_FLYER_AUTO_LOGIN_FAILURE = "APPS_FLYER_AUTO_LOGIN_FAILURE";
		
		/// <summary>
		/// The LP_ POWERPRIZ e_ NOREG.
		/// </summary>
		public const string LP_POWERPRIZE_NOREG = "LP_PowerPrize_NOREG";
		/// <summary>
		/// The LP_ POWERPRIZ e_ CONTINUE.
		/// </summary>
		public const string LP_POWERPRIZE_CONTINUE = "LP_PowerPrize_Continue";
		/// <summary>
		/// The LP_ POWERPRIZ e_ REGISTER.
		/// </summary>
		public const string LP_POWERPRIZE_REGISTER = "LP_PowerPrize_Register";
		/// <summary>
		/// The LP_ POWERPRIZ e_ RE g_ SUCCESS.
		/// </summary>
		public const string LP_POWERPRIZE_REG_SUCCESS = "LP_PowerPrize_Reg_Success";
		
		/// <summary>
		/// The LP_ FULLSCREE n_ DIALO g_ OPEN.
		/// </summary>
		public const string LP_FULLSCREEN_DIALOG_OPEN = "LP_FULLSCREEN_DIALOG_OPEN_{TAG}";
		/// <summary>
		/// The LP_ FULLSCREE n_ DIALO g_ CTA.
		/// </summary>
		public const string LP_FULLSCREEN_DIALOG_CTA = "LP_FULLSCREEN_DIALOG_CTA_{TAG}";
		/// <summary>
		/// The LP_ FULLSCREE n_ DIALO g_ CLOSE.
		/// </summary>
		public const string LP_FULLSCREEN_DIALOG_CLOSE = "LP_FULLSCREEN_DIALOG_CLOSE_{TAG}";
		/// <summary>
		/// The LP_ FULLSCREE n_ DIALO g_ ERROR.
		/// </summary>
		public const string LP_FULLSCREEN_DIALOG_ERROR = "LP_FULLSCREEN_DIALOG_ERROR_{TAG}";
		
		/// <summary>
		/// The BS p_ SCRATC h_ BONU s_ SUBMI t_ SUCCESS.
		/// </summary>
		public const string BSP_SCRATCH_BONUS_SUBMIT_SUCCESS = "BSP_SCRATCH_BONUS_SUBMIT_SUCCESS_TRACKING_NAME";
		/// <summary>
		/// The BS p_ SCRATC h_ SUBMI t_ SUCCESS.
		/// </summary>
		public const string BSP_SCRATCH_SUBMIT_SUCCESS = "BSP_SCRATCH_SUBMIT_SUCCESS_TRACKING_NAME";
		/// <summary>
		/// The BS p_ BONU s_ VIDE o_ YES.
		/// </summary>
		public const string BSP_BONUS_VIDEO_YES = "BSP_BONUS_VIDEO_YES";
		/// <summary>
		/// The BS p_ BONU s_ VIDE o_ SUCCESS.
		/// </summary>
		public const string BSP_BONUS_VIDEO_SUCCESS = "BSP_BONUS_VIDEO_SUCCESS";
		/// <summary>
		/// The BS p_ BONU s_ VIDE o_ FAIL.
		/// </summary>
		public const string BSP_BONUS_VIDEO_FAIL = "BSP_BONUS_VIDEO_FAIL";
		/// <summary>
		/// The BS p_ BONU s_ NO.
		/// </summary>
		public const string BSP_BONUS_NO = "BSP_BONUS_NO";
		/// <summary>
		/// The BS p_ BONU s_ COMPLETE.
		/// </summary>
		public const string BSP_BONUS_COMPLETE = "BSP_BONUS_COMPLETE";
		/// <summary>
		/// The BS p_ SCRATC h_ BONU s_ SUBMI t_ FAIL.
		/// </summary>
		public const string BSP_SCRATCH_BONUS_SUBMIT_FAIL = "BSP_SCRATCH_BONUS_SUBMIT_FAIL_TRACKING_NAME";
		/// <summary>
		/// The BS p_ SCRATC h_ SUBMI t_ FAIL.
		/// </summary>
		public const string BSP_SCRATCH_SUBMIT_FAIL = "BSP_SCRATCH_SUBMIT_FAIL_TRACKING_NAME";
		/// <summary>
		/// The BS p_ START.
		/// </summary>
		public const string BSP_START = "BSP_START";
		
		/// <summary>
		/// The CAC h_ CLEARIN g_ START.
		/// </summary>
		public const string CACHE_CLEARING_START = "CACHE_CLEARING_START";
		/// <summary>
		/// The CAC h_ CLEARIN g_ COMPLETE.
		/// </summary>
		public const string CACHE_CLEARING_COMPLETE = "CACHE_CLEARING_COMPLETE";

		/// <summary>
		/// The SD k_ LOT t_ SET.
		/// </summary>
		public static string[] SDK_LOTTO_SET = { SDK_LEANPLUM, SDK_GROWMOBILE};
		/// <summary>
		/// The SD k_ LOT t_ A f_ SE t_.
		/// </summary>
		public static string[] SDK_LOTTO_AF_SET = { SDK_LEANPLUM, SDK_GROWMOBILE, SDK_APPS_FLYER };
	}
	
	/// <summary>
	/// Keys for tutorial steps. Most are const, but a few at the end are mutable static fields, so
	/// they can change at run time and are not inlined into callers.
	/// </summary>
	public static class TutorialConstants {
		/// <summary>
		/// Step keys follow the pattern prefix + "Tutorial" + two-digit number, e.g. MM and 01 give
		/// "MMTutorial01".
		/// </summary>
		public const string TUTORIAL_MM_01 = "MMTutorial01";
		/// <summary>
		/// Keep the two-digit zero padding, so step 2 is "02", not "2".
		/// </summary>
		public const string TUTORIAL_MM_02 = "MMTutorial02";
		/// <summary>
		/// The TUTORIA l_ M m_03.
		/// </summary>
		public const string TUTORIAL_MM_03 = "MMTutorial03";
		/// <summary>
		/// The TUTORIA l_ M m_04.
		/// </summary>
		public const string TUTORIAL_MM_04 = "MMTutorial04";
		/// <summary>
		/// The TUTORIA l_ M m_05.
		/// </summary>
		public const string TUTORIAL_MM_05 = "MMTutorial05";
		/// <summary>
		/// The TUTORIA l_ M m_06.
		/// </summary>
		public const string TUTORIAL_MM_06 = "MMTutorial06";
		/// <summary>
		/// The TUTORIA l_ M m_07.
		/// </summary>
		public const string TUTORIAL_MM_07 = "MMTutorial07";
		/// <summary>
		/// The TUTORIA l_ M m_08.
		/// </summary>
		public const string TUTORIAL_MM_08 = "MMTutorial08";
		/// <summary>
		/// The TUTORIA l_ M m_09.
		/// </summary>
		public const string TUTORIAL_MM_09 = "MMTutorial09";
		/// <summary>
		/// The TUTORIA l_ M m_10.
		/// </summary>
		public const string TUTORIAL_MM_10 = "MMTutorial10";
		/// <summary>
		/// The TUTORIA l_ M m_11.
		/// </summary>
		public const string TUTORIAL_MM_11 = "MMTutorial11";
		/// <summary>
		/// The value ends in "Completed" rather than a step number, so code that parses the number
		/// out of a step key would not find one here.
		/// </summary>
		public const string TUTORIAL_COMPLETED_MM = "MMTutorialCompleted";
		
		/// <summary>
		/// The TUTORIA l_ B m_01.
		/// </summary>
		public const string TUTORIAL_BM_01 = "BMTutorial01";
		/// <summary>
		/// The TUTORIA l_ B m_02.
		/// </summary>
		public const string TUTORIAL_BM_02 = "BMTutorial02";

		/// <summary>
		/// The TUTORIA l_ M5_01.
		/// </summary>
		public const string TUTORIAL_M5_01 = "M5Tutorial01";
		/// <summary>
		/// The TUTORIA l_ M5_02.
		/// </summary>
		public const string TUTORIAL_M5_02 = "M5Tutorial02";
		
		/// <summary>
		/// The TUTORIA l_ T b_01.
		/// </summary>
		public const string TUTORIAL_TB_01 = "TBTutorial01";
		/// <summary>
		/// The TUTORIA l_ T b_02.
		/// </summary>
		public const string TUTORIAL_TB_02 = "TBTutorial02";
		/// <summary>
		/// The TUTORIA l_ T b_03.
		/// </summary>
		public const string TUTORIAL_TB_03 = "TBTutorial03";
		/// <summary>
		/// The TUTORIA l_ T c_01.
		/// </summary>
		public const string TUTORIAL_TC_01 = "TCTutorial01";
		/// <summary>
		/// The TUTORIA l_ T c_02.
		/// </summary>
		public const string TUTORIAL_TC_02 = "TCTutorial02";
		/// <summary>
		/// The TUTORIA l_ P w_01.
		/// </summary>
		public const string TUTORIAL_PW_01 = "PWTutorial01";
		
		/// <summary>
		/// The TUTORIA l_ OO c_01.
		/// </summary>
		public const string TUTORIAL_OOC_01 = "OOCTutorial01";
		/// <summary>
		/// The TUTORIA l_ OO c_02.
		/// </summary>
		public const string TUTORIAL_OOC_02 = "OOCTutorial02";
		/// <summary>
		/// The TUTORIA l_ OO c_03.
		/// </summary>
		public const string TUTORIAL_OOC_03 = "OOCTutorial03";
		/// <summary>
		/// The TUTORIA l_ OO c_04.
		/// </summary>
		public const string TUTORIAL_OOC_04 = "OOCTutorial04";
		/// <summary>
		/// The TUTORIA l_ OO c_05.
		/// </summary>
		public const string TUTORIAL_OOC_05 = "OOCTutorial05";
		/// <summary>
		/// The TUTORIA l_ OO c_06.
		/// </summary>
		public const string TUTORIAL_OOC_06 = "OOCTutorial06";

		/// <summary>
		/// The TUTOTIA l_ SCRATC h_ CAR d_ 7_ 15.
		/// </summary>
		public static string TUTORIAL_SCRATCH_CARD_7_15 = "TutorialScratchCard7of15";
		/// <summary>
		/// The TUTOTIA l_ SCRATC h_ CAR d_ 3_ 6.
		/// </summary>
		public static string TUTORIAL_SCRATCH_CARD_3_6 = "TutorialScratchCard3of6";

		/// <summary>
		/// The TUTOTIA l_ LOT t o_ CAR d_ COACHING.
		/// </summary>
		public static string TUTORIAL_LOTTO_CARD_COACHING = "TUTORIAL_LOTTO_CARD_COACHING";
	}
}
