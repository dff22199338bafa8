/*
 * Turns the server's start-up reply into typed settings objects. AppDataVO.DeserializeProperties
 * reads each top-level key into its own value object, and each of those reads its own fields by
 * key, so the objects nest the way the reply does. AppConfigVO and AppApiVO hold flat switches,
 * strings and numbers. BlastModeGamePlayVO also reads lists of game tables, then walks its themes
 * to build lookups of themes, collection sets and collection items by ID. The wire keys are
 * written out as strings and do not always match the field names, so renaming a field leaves the
 * key it reads unchanged.
 */
using System.Collections.Generic;
using Altetia.Data;

namespace DRAVAVAN.Lotto.Data
{
    /// <summary>
    /// The app configuration the server hands out at start-up: launch settings, game settings,
    /// SDK settings, copy and the game play tables of both modes.
    /// </summary>
    public class AppDataVO : BaseServer20DataVO
    {
        /// <summary>
        /// Read from "maintenanceMode"; every other part of the reply is still read, whatever its
        /// value.
        /// </summary>
        public bool IsMaintenanceMode;
        public LaunchVO Launch;
        /// <summary>
        /// Game settings that the rest of the app reads through AppData.Config; the lotto card
        /// screen, for one, takes its rules and facts URLs from here.
        /// </summary>
        public AppConfigVO Config;
        /// <summary>
        /// SDK switches and keys, read in the same pass as the rest of the reply.
        /// </summary>
        public AppApiVO Api;
        /// <summary>
        /// Copy keys to their text, handed to the locale manager.
        /// </summary>
        public Dictionary<string, string> Copy;
        /// <summary>
        /// Each game mode has its own table type, and the two modes are read independently of each
        /// other.
        /// </summary>
        public BlastModeGamePlayVO GamePlayBlastMode;
        public LottoModeGamePlayVO GamePlayLottoMode;
        /// <summary>
        /// Read from "dravavanLevels" and kept apart from the blast mode's own Levels list.
        /// </summary>
        public DRAVAVANLevelsVO DRAVAVANLevels;

        public override void DeserializeProperties()
        {
            // The inherited fields are read first, and the keys below are then read from the same
            // Serialization object.
            base.DeserializeProperties();

            IsMaintenanceMode = Serialization.DeserializeElement<bool>("maintenanceMode");
            // A reply without a part leaves that part null.
            Launch = Serialization.DeserializeElementVO<LaunchVO>("launch");
            Config = Serialization.DeserializeElementVO<AppConfigVO>("config");
            Api = Serialization.DeserializeElementVO<AppApiVO>("api");
            // Read as a dictionary rather than as a value object, because copy keys are open-ended
            // and not fixed fields.
            Copy = Serialization.DeserializeDictionary<string>("copy");
            GamePlayBlastMode = Serialization.DeserializeElementVO<BlastModeGamePlayVO>("gamePlayBlastMode");
            GamePlayLottoMode = Serialization.DeserializeElementVO<LottoModeGamePlayVO>("gamePlayLottoMode");
            DRAVAVANLevels = Serialization.DeserializeElementVO<DRAVAVANLevelsVO>("dravavanLevels");
        }
    }

    /// <summary>
    /// Game settings: URLs, timers in seconds, bonuses and feature switches.
    /// </summary>
    public class AppConfigVO : KAbstractDataVO
    {
        public bool TutorialEnabled;
        public bool ScratchCardIsEnabled;
        public bool IsMainMenuDynamicImageEnabled;
        public bool IsBlastModeMoreGamesEnabled;

        /// <summary>
        /// URL strings are stored as sent; nothing in this class checks, joins or trims them.
        /// </summary>
        public string ExternalBundleHostURL;
        public string MainMenuDynamicImageURL;
        public string CashInfoUrl;
        public string PrivacyPolicyURL;
        public string AndroidGooglePlayStoreURL;
        /// <summary>
        /// The base URLs are kept apart from the day and night paths. The lotto card screen opens
        /// the base URL on its own, without either path.
        /// </summary>
        public string RulesBaseURL;
        public string RulesPathScratchCardDay;
        public string RulesPathScratchCardNight;
        public string FactsBaseURL;
        public string FactsPathScratchCardDay;
        public string FactsPathScratchCardNight;
        /// <summary>
        /// Comma-separated cash amounts shown on scratch cards that did not win cash.
        /// </summary>
        public string LottoPathScratchCardFakeCashValues;

        /// <summary>
        /// Read as float, so a timer can hold a fractional number of seconds.
        /// </summary>
        public float PrizeWheelResetTime;
        public float ScratchCardResetTime;
        public float UpsightTimedInterval;
        /// <summary>
        /// Minutes an auth ticket stays valid.
        /// </summary>
        public float AuthTicketExpiration;
        /// <summary>
        /// Day of the week of the power prize draw, as System.DayOfWeek numbers it (0 is Sunday).
        /// </summary>
        public int PowerPrizeDrawDay;

        public int BigHitThreshold;
        public int BigHitThresholdTokens;
        public int FacebookConnectionBonus;
        public int TokenExchangeConnectionBonus;
        public int TapjoyDirectVideoReward;
        /// <summary>
        /// Token bonus by consecutive day; the daily bonus prompt reads days from index 1.
        /// </summary>
        public List<int> DailyRewardTokenBonus;
        /// <summary>
        /// Placement name to the ad network that serves it, e.g. "level_up" to "tapjoy".
        /// </summary>
        public Dictionary<string, string> Placements;

        /// <summary>
        /// Each field is read by its own key. In this class a key is the field name in lower camel
        /// case, with a leading "Is" dropped and "URL" written "Url". For example,
        /// IsMainMenuDynamicImageEnabled reads "mainMenuDynamicImageEnabled" and
        /// ExternalBundleHostURL reads "externalBundleHostUrl".
        /// </summary>
        public override void DeserializeProperties()
        {
            TutorialEnabled = Serialization.DeserializeElement<bool>("tutorialEnabled");
            ScratchCardIsEnabled = Serialization.DeserializeElement<bool>("scratchCardIsEnabled");
            IsMainMenuDynamicImageEnabled = Serialization.DeserializeElement<bool>("mainMenuDynamicImageEnabled");
            IsBlastModeMoreGamesEnabled = Serialization.DeserializeElement<bool>("blastModeMoreGamesEnabled");

            ExternalBundleHostURL = Serialization.DeserializeElement<string>("externalBundleHostUrl");
            MainMenuDynamicImageURL = Serialization.DeserializeElement<string>("mainMenuDynamicImageUrl");
            CashInfoUrl = Serialization.DeserializeElement<string>("cashInfoUrl");
            PrivacyPolicyURL = Serialization.DeserializeElement<string>("privacyPolicyUrl");
            AndroidGooglePlayStoreURL = Serialization.DeserializeElement<string>("androidGooglePlayStoreUrl");
            RulesBaseURL = Serialization.DeserializeElement<string>("rulesBaseUrl");
            RulesPathScratchCardDay = Serialization.DeserializeElement<string>("rulesPathScratchCardDay");
            RulesPathScratchCardNight = Serialization.DeserializeElement<string>("rulesPathScratchCardNight");
            FactsBaseURL = Serialization.DeserializeElement<string>("factsBaseUrl");
            FactsPathScratchCardDay = Serialization.DeserializeElement<string>("factsPathScratchCardDay");
            FactsPathScratchCardNight = Serialization.DeserializeElement<string>("factsPathScratchCardNight");
            // The value is not split here; the field keeps the raw comma-separated text exactly as
            // sent.
            LottoPathScratchCardFakeCashValues = Serialization.DeserializeElement<string>("lottoPathScratchCardFakeCashValues");

            PrizeWheelResetTime = Serialization.DeserializeElement<float>("prizeWheelResetTime");
            ScratchCardResetTime = Serialization.DeserializeElement<float>("scratchCardResetTime");
            UpsightTimedInterval = Serialization.DeserializeElement<float>("upsightTimedInterval");
            AuthTicketExpiration = Serialization.DeserializeElement<float>("authTicketExpiration");
            PowerPrizeDrawDay = Serialization.DeserializeElement<int>("powerPrizeDrawDay");

            BigHitThreshold = Serialization.DeserializeElement<int>("bigHitThreshold");
            BigHitThresholdTokens = Serialization.DeserializeElement<int>("bigHitThresholdTokens");
            FacebookConnectionBonus = Serialization.DeserializeElement<int>("facebookConnectionBonus");
            TokenExchangeConnectionBonus = Serialization.DeserializeElement<int>("tokenExchangeConnectionBonus");
            TapjoyDirectVideoReward = Serialization.DeserializeElement<int>("tapjoyDirectVideoReward");
            // The list keeps the order of the reply's array, so a list index is the position the
            // server sent.
            DailyRewardTokenBonus = Serialization.DeserializeList<int>("dailyRewardTokenBonus");
            // Both the key and the value are strings. A placement that is absent from the
            // dictionary has no network listed here.
            Placements = Serialization.DeserializeDictionary<string>("placements");
        }
    }

    /// <summary>
    /// Switches and keys of the third-party SDKs.
    /// </summary>
    public class AppApiVO : KAbstractDataVO
    {
        /// <summary>
        /// Each SDK group pairs an enable switch with the IDs and keys that SDK needs. Every value
        /// is read whether or not its switch is on, so a disabled SDK can still carry keys.
        /// </summary>
        public bool IsTapJoyEnabled;
        public bool IsFyberEnabled;
        public string FyberAppIdAndroid;
        public string FyberSecurityTokenAndroid;

        public bool IsLeanplumEnabled;
        public string LeanplumAppID;
        public string LeanplumProdKey;
        public string LeanplumGcmSenderId;

        public bool IsAppsFlyerEnabled;
        public string AppsFlyeriOSDevKey;
        public string AppsFlyerAndroidDevKey;
        public string AppleID;

        public bool IsGoogleAnalyticsEnabled;
        public string GoogleAnalyticsTrackingID;

        public bool IsGoogleConversionTrackingEnabled;
        public string GoogleTrackingConversionId;
        /// <summary>
        /// Each conversion event has a label plus a flag for whether it may be reported more than
        /// once: one pair is for start and one for theme unlock.
        /// </summary>
        public string GoogleTrackingConversionLabel_OnStart;
        public bool GoogleTrackingConversionIsRepeatable_OnStart;
        public string GoogleTrackingConversionLabel_OnThemeUnlock;
        public bool GoogleTrackingConversionIsRepeatable_OnThemeUnlock;

        public bool IsGrowMobileEnabled;
        public bool ShouldTrackGrowMobileAndroid;

        /// <summary>
        /// This group reads only values with the Prod suffix; no other environment's values are
        /// read here.
        /// </summary>
        public bool IsTRUSTeEnabled;
        public string TRUSTeAccessTokenProd;
        public string TRUSTeRefreshTokenProd;
        public string TRUSTeAppIdProd;
        public string TRUSTeSignedClientIdProd;
        public bool TRUSTeHasClientPrefUrlProd;

        /// <summary>
        /// Keys mostly follow the field names in lower camel case with "Is" dropped and "ID"
        /// written "Id", as in GoogleAnalyticsTrackingID reading "googleAnalyticsTrackingId".
        /// Underscores are dropped and some casing changes, as in IsTapJoyEnabled reading
        /// "tapjoyEnabled", so check the string when renaming a field.
        /// </summary>
        public override void DeserializeProperties()
        {
            IsTapJoyEnabled = Serialization.DeserializeElement<bool>("tapjoyEnabled");
            IsFyberEnabled = Serialization.DeserializeElement<bool>("fyberEnabled");
            FyberAppIdAndroid = Serialization.DeserializeElement<string>("fyberAppIdAndroid");
            FyberSecurityTokenAndroid = Serialization.DeserializeElement<string>("fyberSecurityTokenAndroid");

            IsLeanplumEnabled = Serialization.DeserializeElement<bool>("leanplumEnabled");
            LeanplumAppID = Serialization.DeserializeElement<string>("leanplumAppId");
            LeanplumProdKey = Serialization.DeserializeElement<string>("leanplumProdKey");
            LeanplumGcmSenderId = Serialization.DeserializeElement<string>("leanplumGcmSenderId");

            IsAppsFlyerEnabled = Serialization.DeserializeElement<bool>("appsFlyerEnabled");
            AppsFlyeriOSDevKey = Serialization.DeserializeElement<string>("appsFlyeriOSDevKey");
            AppsFlyerAndroidDevKey = Serialization.DeserializeElement<string>("appsFlyerAndroidDevKey");
            AppleID = Serialization.DeserializeElement<string>("appleId");

            IsGoogleAnalyticsEnabled = Serialization.DeserializeElement<bool>("googleAnalyticsEnabled");
            GoogleAnalyticsTrackingID = Serialization.DeserializeElement<string>("googleAnalyticsTrackingId");

            IsGoogleConversionTrackingEnabled = Serialization.DeserializeElement<bool>("googleConversionTrackingEnabled");
            GoogleTrackingConversionId = Serialization.DeserializeElement<string>("googleTrackingConversionId");
            GoogleTrackingConversionLabel_OnStart = Serialization.DeserializeElement<string>("googleTrackingConversionLabelOnStart");
            GoogleTrackingConversionIsRepeatable_OnStart = Serialization.DeserializeElement<bool>("googleTrackingConversionIsRepeatableOnStart");
            GoogleTrackingConversionLabel_OnThemeUnlock = Serialization.DeserializeElement<string>("googleTrackingConversionLabelOnThemeUnlock");
            GoogleTrackingConversionIsRepeatable_OnThemeUnlock = Serialization.DeserializeElement<bool>("googleTrackingConversionIsRepeatableOnThemeUnlock");

            IsGrowMobileEnabled = Serialization.DeserializeElement<bool>("growMobileEnabled");
            ShouldTrackGrowMobileAndroid = Serialization.DeserializeElement<bool>("shouldTrackGrowMobileAndroid");

            IsTRUSTeEnabled = Serialization.DeserializeElement<bool>("trusteEnabled");
            TRUSTeAccessTokenProd = Serialization.DeserializeElement<string>("trusteAccessTokenProd");
            TRUSTeRefreshTokenProd = Serialization.DeserializeElement<string>("trusteRefreshTokenProd");
            TRUSTeAppIdProd = Serialization.DeserializeElement<string>("trusteAppIdProd");
            TRUSTeSignedClientIdProd = Serialization.DeserializeElement<string>("trusteSignedClientIdProd");
            TRUSTeHasClientPrefUrlProd = Serialization.DeserializeElement<bool>("trusteHasClientPrefUrlProd");
        }
    }

    /// <summary>
    /// Blast mode tables: the ball total it inherits, levels, themes with their collections,
    /// payouts, balloon rules, incentive packs, prize wheel prizes and Facebook gifts. The lookups
    /// are keyed by ID.
    /// </summary>
    public class BlastModeGamePlayVO : ServerDataVO
    {
        /// <summary>
        /// Blast mode levels, in the order the reply lists them.
        /// </summary>
        public List<LevelVO> Levels;
        public PaytableVO PaytableOdd;
        /// <summary>
        /// Balloon game rules by the number of BLAST letters collected.
        /// </summary>
        public List<BalloonGameRulesVO> BalloonGameRules;
        public List<IncentivePackVO> IncentivePacks;
        /// <summary>
        /// The prizes on the arcade prize wheel, one per segment.
        /// </summary>
        public List<RewardVO> PrizeWheelRewards;
        /// <summary>
        /// Read from "facebookGifts"; the field name differs from the key.
        /// </summary>
        public List<GiftDataVO> FacebookGiftDataVOs;
        /// <summary>
        /// These lookups are filled from "themes" rather than read directly. After deserialization
        /// they are never null, even when the reply has no themes.
        /// </summary>
        public Dictionary<string, ThemeVO> ThemeLookupByID;
        public Dictionary<string, CollectionSetVO> CollectionSetLookupByID;
        public Dictionary<string, CollectionItemVO> CollectionItemLookupByID;

        public override void DeserializeProperties()
        {
            // Inherited fields come first, then the mode's own tables.
            base.DeserializeProperties();

            Levels = Serialization.DeserializeListVO<LevelVO>("levels");
            PaytableOdd = Serialization.DeserializeElementVO<PaytableVO>("paytableOdd");
            BalloonGameRules = Serialization.DeserializeListVO<BalloonGameRulesVO>("balloonGameRules");
            IncentivePacks = Serialization.DeserializeListVO<IncentivePackVO>("incentivePacks");
            PrizeWheelRewards = Serialization.DeserializeListVO<RewardVO>("prizeWheelRewards");
            FacebookGiftDataVOs = Serialization.DeserializeListVO<GiftDataVO>("facebookGifts");

            // Each theme carries its collection set, and each set its items, so the lookups are
            // filled from the themes.
            ThemeLookupByID = new Dictionary<string, ThemeVO>();
            CollectionSetLookupByID = new Dictionary<string, CollectionSetVO>();
            CollectionItemLookupByID = new Dictionary<string, CollectionItemVO>();
            // The theme list itself is not kept. Each theme is reachable only through
            // ThemeLookupByID, which is keyed and keeps no order.
            List<ThemeVO> themes = Serialization.DeserializeListVO<ThemeVO>("themes");
            // A reply without "themes" leaves all three lookups empty.
            if (themes != null)
            {
                foreach (ThemeVO theme in themes)
                {
                    // The indexer overwrites, so when two themes share an ID the later one wins,
                    // where Add would throw instead.
                    ThemeLookupByID[theme.ID] = theme;
                    // A theme without a collection set is still in the theme lookup but adds
                    // nothing to the other two.
                    if (theme.CollectionSet == null)
                    {
                        continue;
                    }
                    // Set and item IDs are treated as unique across all themes, and a repeated ID
                    // replaces the earlier entry. For example, if two themes both list item "x",
                    // only the second theme's item is left under "x".
                    CollectionSetLookupByID[theme.CollectionSet.ID] = theme.CollectionSet;
                    foreach (CollectionItemVO item in theme.CollectionSet.Items)
                    {
                        CollectionItemLookupByID[item.ID] = item;
                    }
                }
            }
        }
    }
}
