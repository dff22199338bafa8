/*
 * Holds the string names of asset libraries and of the asset files grouped under each one, as
 * compile-time constants with no logic, no shared state and no required call order. Each group
 * starts with a constant whose value is a bare "Library…" name with no extension. The constants
 * that follow it have values that are file names ending in .wav, .prefab, .png, .anim or .mat. The
 * grouping exists only in the layout of the file: no value refers to another, so a file constant
 * is tied to its library constant only by where it sits.
 */
namespace DRAVAVAN.Lotto.Data
{
    /// <summary>
    /// Declared static, so it can't be created or inherited, and every member is a public const
    /// string, which C# also makes static, so callers write AssetConstants.NAME. Const values are
    /// copied into the compiled code of whatever uses them, so changing a value here reaches
    /// another assembly only after that assembly is rebuilt. Two constants can't share a name, but
    /// nothing stops two from sharing a value, so a new entry needs a check by hand against
    /// existing values.
    /// </summary>
    public static class AssetConstants
    {
        #region Library Name Constants and Assets

        /// <summary>
        /// First library group. Its file constants run through POWER_BALL_MUSIC_WAV and all have
        /// .wav values. All but the last two start with LB, so a caller that picks this group's
        /// sounds by that prefix would leave out PCHlottoVO5.wav and PowerBallMusic.wav. Entries
        /// are sorted alphabetically by value, which is why the numbered runs sit together.
        /// </summary>
        public const string LIBRARY_AUDIO_EXTERNAL_COMMON 						= "LibraryAudioExternalCommon";

        /// <summary>
        /// Numbered sound variants come in fixed runs: ALERT 1–2, BALL 1–2, BTN 1–3, BUMPER 1–3,
        /// BUMPERBONUS 1–2, BUY 1–2, CHIME 1–2, CHIP 1–3, CROWD 1–6, MATCH 1–5, WINMU 1–3, WOOSH
        /// 1–3, and SPRING with only 1. A name built as a base plus a number matches a constant
        /// only inside its run: "LBCROWD" + 4 + ".wav" gives LBCROWD4.wav, which is listed, while 7
        /// gives LBCROWD7.wav, which has no constant here.
        /// </summary>
        public const string LBALERT1_WAV                             = "LBALERT1.wav";
        public const string LBALERT2_WAV                             = "LBALERT2.wav";
        public const string LBBALL1_WAV                              = "LBBALL1.wav";
        public const string LBBALL2_WAV                              = "LBBALL2.wav";
        public const string LBBLSTTRGR_WAV                           = "LBBLSTTRGR.wav";
        public const string LBBOOST_WAV                              = "LBBOOST.wav";
        public const string LBBTN1_WAV                               = "LBBTN1.wav";
        public const string LBBTN2_WAV                               = "LBBTN2.wav";
        public const string LBBTN3_WAV                               = "LBBTN3.wav";
        public const string LBBUMPER1_WAV                            = "LBBUMPER1.wav";
        public const string LBBUMPER2_WAV                            = "LBBUMPER2.wav";
        public const string LBBUMPER3_WAV                            = "LBBUMPER3.wav";
        /// <summary>
        /// BUMPERBONUS is its own run of two and not part of the BUMPER run. Sorting puts
        /// LBBUMPER3.wav just before LBBUMPERBONUS1.wav because the digit 3 sorts ahead of the
        /// letter B.
        /// </summary>
        public const string LBBUMPERBONUS1_WAV                       = "LBBUMPERBONUS1.wav";
        public const string LBBUMPERBONUS2_WAV                       = "LBBUMPERBONUS2.wav";
        public const string LBBUY1_WAV                               = "LBBUY1.wav";
        public const string LBBUY2_WAV                               = "LBBUY2.wav";
        public const string LBCHIME1_WAV                             = "LBCHIME1.wav";
        public const string LBCHIME2_WAV                             = "LBCHIME2.wav";
        public const string LBCHIP1_WAV                              = "LBCHIP1.wav";
        public const string LBCHIP2_WAV                              = "LBCHIP2.wav";
        public const string LBCHIP3_WAV                              = "LBCHIP3.wav";
        public const string LBCLCT_WAV                               = "LBCLCT.wav";
        public const string LBCOPEN_WAV                              = "LBCOPEN.wav";
        public const string LBCROWD1_WAV                             = "LBCROWD1.wav";
        public const string LBCROWD2_WAV                             = "LBCROWD2.wav";
        public const string LBCROWD3_WAV                             = "LBCROWD3.wav";
        public const string LBCROWD4_WAV                             = "LBCROWD4.wav";
        public const string LBCROWD5_WAV                             = "LBCROWD5.wav";
        public const string LBCROWD6_WAV                             = "LBCROWD6.wav";
        public const string LBDRUM_WAV                               = "LBDRUM.wav";
        /// <summary>
        /// The HILO files are three numbered variants plus two named ones, CLAP and CROWD. The
        /// named ones don't follow the number pattern, so a loop over 1 to 3 reaches only the first
        /// three.
        /// </summary>
        public const string LBHILO1_WAV                              = "LBHILO1.wav";
        public const string LBHILO2_WAV                              = "LBHILO2.wav";
        public const string LBHILO3_WAV                              = "LBHILO3.wav";
        public const string LBHILOCLAP_WAV                           = "LBHILOCLAP.wav";
        public const string LBHILOCROWD_WAV                          = "LBHILOCROWD.wav";
        public const string LBLINEOFF_WAV                            = "LBLINEOFF.wav";
        /// <summary>
        /// The MATCH run has five numbered files, 1 to 5. LBTOKENMATCH.wav further down is a
        /// separate name and doesn't belong to this run.
        /// </summary>
        public const string LBMATCH1_WAV                             = "LBMATCH1.wav";
        public const string LBMATCH2_WAV                             = "LBMATCH2.wav";
        public const string LBMATCH3_WAV                             = "LBMATCH3.wav";
        public const string LBMATCH4_WAV                             = "LBMATCH4.wav";
        public const string LBMATCH5_WAV                             = "LBMATCH5.wav";
        public const string LBPOP_WAV                                = "LBPOP.wav";
        public const string LBPOPCHIME_WAV                           = "LBPOPCHIME.wav";
        public const string LBPOPMUS_WAV                             = "LBPOPMUS.wav";
        public const string LBRETURN_WAV                             = "LBRETURN.wav";
        public const string LBROWOFF_WAV                             = "LBROWOFF.wav";
        public const string LBROWON_WAV                              = "LBROWON.wav";
        public const string LBSCRATCH_WAV                            = "LBSCRATCH.wav";
        public const string LBSPRING1_WAV                            = "LBSPRING1.wav";
        public const string LBTALLY_WAV                              = "LBTALLY.wav";
        public const string LBTIKRDM_WAV                             = "LBTIKRDM.wav";
        public const string LBTOKENMATCH_WAV                         = "LBTOKENMATCH.wav";
        public const string LBTUBE_WAV                               = "LBTUBE.wav";
        public const string LBTUMBLE_WAV                             = "LBTUMBLE.wav";
        /// <summary>
        /// These three variants share the number 1 and differ by a trailing letter A, B or C
        /// instead of a number, so any scheme that adds a number to a base name can't reach them.
        /// LBWHMUS.wav sits beside them only because of alphabetical order.
        /// </summary>
        public const string LBWHL1A_WAV                              = "LBWHL1A.wav";
        public const string LBWHL1B_WAV                              = "LBWHL1B.wav";
        public const string LBWHL1C_WAV                              = "LBWHL1C.wav";
        public const string LBWHMUS_WAV                              = "LBWHMUS.wav";
        public const string LBWINMU1_WAV                             = "LBWINMU1.wav";
        public const string LBWINMU2_WAV                             = "LBWINMU2.wav";
        public const string LBWINMU3_WAV                             = "LBWINMU3.wav";
        public const string LBWOOSH1_WAV                             = "LBWOOSH1.wav";
        public const string LBWOOSH2_WAV                             = "LBWOOSH2.wav";
        public const string LBWOOSH3_WAV                             = "LBWOOSH3.wav";
        /// <summary>
        /// The value is mixed case, PCHlottoVO5.wav, while the constant name is all upper case.
        /// Callers get the value and not the name, so any text compared to this value exactly must
        /// use this casing.
        /// </summary>
        public const string PCHLOTTO_VO5_WAV                         = "PCHlottoVO5.wav";
        public const string POWER_BALL_MUSIC_WAV                     = "PowerBallMusic.wav";

        /// <summary>
        /// Holds one prefab and one .png. The processed group at the end has a separate
        /// BALLOON_POP_MINIGAME_PREFAB whose value is BalloonPopMinigame_KProc.prefab. That is a
        /// different string from BalloonPopMinigameUI.prefab here, so the two constants can't be
        /// swapped for each other.
        /// </summary>
        public const string LIBRARY_BALLOON_POP_MINIGAME 						= "LibraryBalloonPopMinigame";

        public const string BALLOON_POP_MINIGAME_UI_PREFAB           = "BalloonPopMinigameUI.prefab";
        /// <summary>
        /// This value is all lower case with underscores, unlike the PascalCase file names around
        /// it. It has to be used exactly as written.
        /// </summary>
        public const string BALLS_RENDERTEX_PNG                      = "balls_rendertex.png";

        /// <summary>
        /// Several groups from here on hold a single prefab. The library value and the file value
        /// share a stem, such as CashIcons, but differ in their endings (Assets against UI.prefab),
        /// so neither can be built from the other by a fixed rule.
        /// </summary>
        public const string LIBRARY_CASH_ICONS_ASSETS 							= "LibraryCashIconsAssets";

        public const string CASH_ICONS_UI_PREFAB                     = "CashIconsUI.prefab";

        public const string LIBRARY_COLLECTIONS_ANIMATIONS 						= "LibraryCollectionsAnimations";

        public const string COLLECTIONS_ANIMATION_ASSETS_PREFAB      = "CollectionsAnimationAssets.prefab";

        public const string LIBRARY_COLLECTIONS_PROMPT_ASSETS 					= "LibraryCollectionsPromptAssets";

        public const string COLLECTIONS_PROMPT_UI_PREFAB             = "CollectionsPromptUI.prefab";

        /// <summary>
        /// The largest mixed group: animation clips (.anim), materials (.mat), prefabs and one .png
        /// all sit under one library value. Entries are sorted by value ignoring case, so clips,
        /// materials and prefabs are interleaved and not grouped by type; Idle_1.anim comes before
        /// INT_fmle_dress_texture.mat because "idle" sorts before "int".
        /// </summary>
        public const string LIBRARY_COMMON_ASSETS 								= "LibraryCommonAssets";

        /// <summary>
        /// After_Pulled clips run 1 to 4 and put an underscore before Pulled and before the number.
        /// A name built from "After_Pulled_" plus an index and ".anim" matches only for indexes 1
        /// through 4.
        /// </summary>
        public const string AFTER_PULLED_1_ANIM                      = "After_Pulled_1.anim";
        public const string AFTER_PULLED_2_ANIM                      = "After_Pulled_2.anim";
        public const string AFTER_PULLED_3_ANIM                      = "After_Pulled_3.anim";
        public const string AFTER_PULLED_4_ANIM                      = "After_Pulled_4.anim";
        /// <summary>
        /// Celebrate has two clips and ChangingTheme has one. Both use the Name_Number.anim shape,
        /// so index 1 gives Celebrate_1.anim and ChangingTheme_1.anim, and Celebrate_3.anim has no
        /// constant.
        /// </summary>
        public const string CELEBRATE_1_ANIM                         = "Celebrate_1.anim";
        public const string CELEBRATE_2_ANIM                         = "Celebrate_2.anim";
        public const string CHANGING_THEME_1_ANIM                    = "ChangingTheme_1.anim";
        public const string COMMON_UI_PREFAB                         = "CommonUI.prefab";
        /// <summary>
        /// Idle clips run 1 to 6 with no gaps, so Idle_1.anim through Idle_6.anim are all listed
        /// and Idle_7.anim isn't.
        /// </summary>
        public const string IDLE_1_ANIM                              = "Idle_1.anim";
        public const string IDLE_2_ANIM                              = "Idle_2.anim";
        public const string IDLE_3_ANIM                              = "Idle_3.anim";
        public const string IDLE_4_ANIM                              = "Idle_4.anim";
        public const string IDLE_5_ANIM                              = "Idle_5.anim";
        public const string IDLE_6_ANIM                              = "Idle_6.anim";
        /// <summary>
        /// Six material values share the INT_ prefix: two with fmle, three with fmle2 and _v001,
        /// and one with prp_fm02. Casing varies between them (eyeLashes, Texture), so each must be
        /// copied character for character and not assembled from parts.
        /// </summary>
        public const string INT_FMLE_DRESS_TEXTURE_MAT               = "INT_fmle_dress_texture.mat";
        public const string INT_FMLE_EYE_LASHES_MAT                  = "INT_fmle_eyeLashes.mat";
        public const string INT_FMLE2_BODY_V001_MAT                  = "INT_fmle2_body_v001.mat";
        public const string INT_FMLE2_HAIR_V001_MAT                  = "INT_fmle2_hair_v001.mat";
        public const string INT_FMLE2_OUTFIT_V001_MAT                = "INT_fmle2_outfit_v001.mat";
        public const string INT_PRP_FM02_TEXTURE_MAT                 = "INT_prp_fm02_Texture.mat";
        public const string MAIN_SCREEN_1_ANIM                       = "MainScreen_1.anim";
        public const string NON_WINNING_IWECASH_IMAGE_PNG            = "NonWinningIWECashImage.png";
        /// <summary>
        /// This host prefab sits in the common library. The host prefab for each of the nine themes
        /// below lives in that theme's own library instead.
        /// </summary>
        public const string THEME_GAME_SHOW_HOST_PREFAB              = "ThemeGameShowHost.prefab";
        /// <summary>
        /// WhilePulled clips run 2 to 9 with no number 1, and unlike After_Pulled they have no
        /// underscore before Pulled. For index 1 the shape "WhilePulled_" + 1 + ".anim" gives a
        /// name with no constant here, while 2 gives WhilePulled_2.anim, which is listed.
        /// </summary>
        public const string WHILE_PULLED_2_ANIM                      = "WhilePulled_2.anim";
        public const string WHILE_PULLED_3_ANIM                      = "WhilePulled_3.anim";
        public const string WHILE_PULLED_4_ANIM                      = "WhilePulled_4.anim";
        public const string WHILE_PULLED_5_ANIM                      = "WhilePulled_5.anim";
        public const string WHILE_PULLED_6_ANIM                      = "WhilePulled_6.anim";
        public const string WHILE_PULLED_7_ANIM                      = "WhilePulled_7.anim";
        public const string WHILE_PULLED_8_ANIM                      = "WhilePulled_8.anim";
        public const string WHILE_PULLED_9_ANIM                      = "WhilePulled_9.anim";

        public const string LIBRARY_CURTAIN_MINIGAME_ASSETS 					= "LibraryCurtainMinigameAssets";

        public const string CURTAIN_MINIGAME_UI_PREFAB               = "CurtainMinigameUI.prefab";

        /// <summary>
        /// The library value and the prefab value both contain DailyRewardsPromptAssets. The
        /// processed group's DailyRewardsPrompt_KProc.prefab is a separate string and is not this
        /// file.
        /// </summary>
        public const string LIBRARY_DAILY_REWARDS_PROMPT_ASSETS 				= "LibraryDailyRewardsPromptAssets";

        public const string DAILY_REWARDS_PROMPT_ASSETS_PREFAB       = "DailyRewardsPromptAssets.prefab";

        public const string LIBRARY_FRIENDS_MODAL_ASSETS 						= "LibraryFriendsModalAssets";

        public const string FRIENDS_MODAL_UI_PREFAB                  = "FriendsModalUI.prefab";

        public const string LIBRARY_HELP_MODAL_ASSETS 							= "LibraryHelpModalAssets";

        public const string HELP_MODAL_UI_PREFAB                     = "HelpModalUI.prefab";

        /// <summary>
        /// Two prefabs, a background and a UI, under one library. The processed group holds a third
        /// HighLowMinigame value, HighLowMinigame_KProc.prefab, with no Background or UI in it.
        /// </summary>
        public const string LIBRARY_HIGH_LOW_MINIGAME_ASSETS 					= "LibraryHighLowMinigameAssets";

        public const string HIGH_LOW_MINIGAME_BACKGROUND_PREFAB      = "HighLowMinigameBackground.prefab";
        public const string HIGH_LOW_MINIGAME_UI_PREFAB              = "HighLowMinigameUI.prefab";

        /// <summary>
        /// From here several groups pair a library value with prefab values ending in
        /// _KUSpriteLookup.prefab. Some of those file constants also start with LIBRARY_, as in
        /// this group. They are still file names and not library names, which only the .prefab
        /// ending in their value shows.
        /// </summary>
        public const string LIBRARY_L22DAILY_TOKEN_BONUS_ASSETS 				= "LibraryL22DailyTokenBonusAssets";

        public const string LIBRARY_L22DAILY_TOKEN_BONUS_ASSETS_KUSPRITE_LOOKUP_PREFAB = "LibraryL22DailyTokenBonusAssets_KUSpriteLookup.prefab";

        /// <summary>
        /// Holds two _KUSpriteLookup prefabs whose values differ only in BG against UI after
        /// GreatJob. The processed group's GreatJobModal_KProc.prefab is a different value again.
        /// </summary>
        public const string LIBRARY_L22GREAT_JOB_ASSETS 						= "LibraryL22GreatJobAssets";

        public const string LIBRARY_L22GREAT_JOB_BGASSETS_KUSPRITE_LOOKUP_PREFAB = "LibraryL22GreatJobBGAssets_KUSpriteLookup.prefab";
        public const string LIBRARY_L22GREAT_JOB_UIASSETS_KUSPRITE_LOOKUP_PREFAB = "LibraryL22GreatJobUIAssets_KUSpriteLookup.prefab";

        public const string LIBRARY_L22LOTTO_PATH_ASSETS 						= "LibraryL22LottoPathAssets";

        public const string LIBRARY_L22LOTTO_PATH_ASSETS_KUSPRITE_LOOKUP_PREFAB = "LibraryL22LottoPathAssets_KUSpriteLookup.prefab";

        public const string LIBRARY_L22PARTIAL_WIN_ASSETS 						= "LibraryL22PartialWinAssets";

        public const string LIBRARY_L22PARTIAL_WIN_ASSETS_KUSPRITE_LOOKUP_PREFAB = "LibraryL22PartialWinAssets_KUSpriteLookup.prefab";

        /// <summary>
        /// Like the GreatJob group, this pairs a main lookup and a BG lookup. Here the BG one adds
        /// BGAssets where the main one has Assets, so the two values share the stem
        /// LibraryL22UserLogin.
        /// </summary>
        public const string LIBRARY_L22USER_LOGIN_ASSETS 						= "LibraryL22UserLoginAssets";

        public const string LIBRARY_L22USER_LOGIN_ASSETS_KUSPRITE_LOOKUP_PREFAB = "LibraryL22UserLoginAssets_KUSpriteLookup.prefab";
        public const string LIBRARY_L22USER_LOGIN_BGASSETS_KUSPRITE_LOOKUP_PREFAB = "LibraryL22UserLoginBGAssets_KUSpriteLookup.prefab";

        /// <summary>
        /// The library value contains ViewAppMenu, but its one file value has AppMenu without View.
        /// The two strings don't come from each other, so renaming the library value leaves the
        /// file value as it is.
        /// </summary>
        public const string LIBRARY_L22VIEW_APP_MENU_ASSETS 					= "LibraryL22ViewAppMenuAssets";

        public const string LIBRARY_L22APP_MENU_ASSETS_KUSPRITE_LOOKUP_PREFAB = "LibraryL22AppMenuAssets_KUSpriteLookup.prefab";

        /// <summary>
        /// The Daytime and Nighttime groups mirror each other. Each holds one BG and one UI
        /// _KUSpriteLookup prefab, and the four values differ only in the Daytime/Nighttime and
        /// BG/UI parts. For example, Nighttime with UI gives
        /// LibraryLPCPowerBallNighttimeUI_KUSpriteLookup.prefab.
        /// </summary>
        public const string LIBRARY_LPCPOWER_BALL_DAYTIME 						= "LibraryLPCPowerBallDaytime";

        public const string LIBRARY_LPCPOWER_BALL_DAYTIME_BG_KUSPRITE_LOOKUP_PREFAB = "LibraryLPCPowerBallDaytimeBG_KUSpriteLookup.prefab";
        public const string LIBRARY_LPCPOWER_BALL_DAYTIME_UI_KUSPRITE_LOOKUP_PREFAB = "LibraryLPCPowerBallDaytimeUI_KUSpriteLookup.prefab";

        public const string LIBRARY_LPCPOWER_BALL_NIGHTTIME 					= "LibraryLPCPowerBallNighttime";

        public const string LIBRARY_LPCPOWER_BALL_NIGHTTIME_BG_KUSPRITE_LOOKUP_PREFAB = "LibraryLPCPowerBallNighttimeBG_KUSpriteLookup.prefab";
        public const string LIBRARY_LPCPOWER_BALL_NIGHTTIME_UI_KUSPRITE_LOOKUP_PREFAB = "LibraryLPCPowerBallNighttimeUI_KUSpriteLookup.prefab";

        public const string LIBRARY_LOTTO_CAROUSEL_VIEW_ASSETS 					= "LibraryLottoCarouselViewAssets";

        public const string LOTTO_CAROUSEL_VIEW_UI_PREFAB            = "LottoCarouselViewUI.prefab";

        /// <summary>
        /// Four prefabs under one library. COLLECTION_ITEM_ACHIEVED_PREFAB here has the value
        /// CollectionItemAchieved.prefab, while COLLECTION_ITEM_ACHIEVED_MODAL_PREFAB in the
        /// processed group has CollectionItemAchievedModal_KProc.prefab. The names are close but
        /// the values differ.
        /// </summary>
        public const string LIBRARY_LOTTO_GAME_VIEW_ASSETS 						= "LibraryLottoGameViewAssets";

        public const string COLLECTION_ITEM_ACHIEVED_PREFAB          = "CollectionItemAchieved.prefab";
        public const string LOTTO_GAME_VIEW_POPUPS_PREFAB            = "LottoGameViewPopups.prefab";
        public const string LOTTO_GAME_VIEW_UI_PREFAB                = "LottoGameViewUI.prefab";
        public const string LOTTO_NUMBER_CARD_FLIP_PREFAB            = "LottoNumberCardFlip.prefab";

        /// <summary>
        /// This library and its lookup prefab share the text LibraryLottoHUDAssets, with
        /// _KUSpriteLookup.prefab added for the file. Other groups, such as
        /// MyDailyProgressBarDefaultAssets below, leave out the Library prefix in the file value,
        /// so there is no single rule for building one from the other.
        /// </summary>
        public const string LIBRARY_LOTTO_HUDASSETS 							= "LibraryLottoHUDAssets";

        public const string LIBRARY_LOTTO_HUDASSETS_KUSPRITE_LOOKUP_PREFAB = "LibraryLottoHUDAssets_KUSpriteLookup.prefab";

        public const string LIBRARY_MAIN_VIEW_ASSETS 							= "LibraryMainViewAssets";

        public const string MAIN_VIEW_REVISED_BG_PREFAB              = "MainViewRevisedBG.prefab";
        public const string MAIN_VIEW_UI_PREFAB                      = "MainViewUI.prefab";

        /// <summary>
        /// The library value starts with Library, but its file value,
        /// MyDailyProgressBarDefaultAssets_KUSpriteLookup.prefab, doesn't. Code that builds file
        /// names by adding a suffix to the library value would get the wrong string here.
        /// </summary>
        public const string LIBRARY_MY_DAILY_PROGRESS_BAR_DEFAULT_ASSETS 		= "LibraryMyDailyProgressBarDefaultAssets";

        public const string MY_DAILY_PROGRESS_BAR_DEFAULT_ASSETS_KUSPRITE_LOOKUP_PREFAB = "MyDailyProgressBarDefaultAssets_KUSpriteLookup.prefab";

        /// <summary>
        /// This library holds PrizeWheelAssets.prefab. It is a separate library value from
        /// LibraryViewPrizeWheelDefaultAssets further down, which holds the three prize wheel
        /// _KUSpriteLookup prefabs.
        /// </summary>
        public const string LIBRARY_PRIZE_WHEEL 								= "LibraryPrizeWheel";

        public const string PRIZE_WHEEL_ASSETS_PREFAB                = "PrizeWheelAssets.prefab";

        /// <summary>
        /// This lookup prefab, RewardError_KUSpriteLookup.prefab, and REWARD_ERROR_PREFAB in the
        /// processed group, RewardError_KProc.prefab, share the stem RewardError but are different
        /// files.
        /// </summary>
        public const string LIBRARY_REWARD_ERROR_ASSETS 						= "LibraryRewardErrorAssets";

        public const string REWARD_ERROR_KUSPRITE_LOOKUP_PREFAB      = "RewardError_KUSpriteLookup.prefab";

        public const string LIBRARY_SEGMENTATION_MODAL_ASSETS 					= "LibrarySegmentationModalAssets";

        public const string SEGMENTATION_MODAL_UI_PREFAB             = "SegmentationModalUI.prefab";

        public const string LIBRARY_SPECIAL_COMMON_ASSETS 						= "LibrarySpecialCommonAssets";

        public const string SPECIAL_COMMON_ASSETS_PREFAB             = "SpecialCommonAssets.prefab";

        public const string LIBRARY_STORE_MODAL_ASSETS 							= "LibraryStoreModalAssets";

        public const string STORE_ASSETS_UI_PREFAB                   = "StoreAssetsUI.prefab";

        /// <summary>
        /// Nine themes follow one layout in the same order. First a base library with bonus music,
        /// game music and a host prefab. Then a Carousel library with a ThemeCard prefab, a
        /// Collections library with one prefab, and a Game library with Background and UI prefabs.
        /// For Beach the library values are LibraryThemeBeach, LibraryThemeBeachCarousel,
        /// LibraryThemeBeachCollections and LibraryThemeBeachGame. Every other theme puts its own
        /// word in the same place.
        /// </summary>
        public const string LIBRARY_THEME_BEACH 								= "LibraryThemeBeach";

        public const string THEME_BEACH_BONUS_MUSIC_WAV              = "ThemeBeachBonusMusic.wav";
        public const string THEME_BEACH_GAME_MUSIC_WAV               = "ThemeBeachGameMusic.wav";
        public const string THEME_BEACH_HOST_PREFAB                  = "ThemeBeachHost.prefab";
        public const string LIBRARY_THEME_BEACH_CAROUSEL 						= "LibraryThemeBeachCarousel";

        /// <summary>
        /// The ThemeCard prefab here differs from THEME_BEACH_CAROUSEL_CARD_PREFAB in the processed
        /// group, whose value is ThemeBeachCarouselCard_KProc.prefab. Each theme has both values,
        /// so the two constants aren't interchangeable.
        /// </summary>
        public const string THEME_BEACH_THEME_CARD_PREFAB            = "ThemeBeachThemeCard.prefab";

        public const string LIBRARY_THEME_BEACH_COLLECTIONS 					= "LibraryThemeBeachCollections";

        public const string THEME_BEACH_COLLECTIONS_PREFAB           = "ThemeBeachCollections.prefab";

        public const string LIBRARY_THEME_BEACH_GAME 							= "LibraryThemeBeachGame";

        public const string THEME_BEACH_BACKGROUND_PREFAB            = "ThemeBeachBackground.prefab";
        public const string THEME_BEACH_UI_PREFAB                    = "ThemeBeachUI.prefab";
        /// <summary>
        /// Casino repeats the Beach layout exactly: three base files, then Carousel, Collections
        /// and Game libraries. The same holds for Egypt, Farm, Medieval, RedBaron, RobinHood,
        /// Sherlock and Wonderland below.
        /// </summary>
        public const string LIBRARY_THEME_CASINO 								= "LibraryThemeCasino";

        public const string THEME_CASINO_BONUS_MUSIC_WAV             = "ThemeCasinoBonusMusic.wav";
        public const string THEME_CASINO_GAME_MUSIC_WAV              = "ThemeCasinoGameMusic.wav";
        public const string THEME_CASINO_HOST_PREFAB                 = "ThemeCasinoHost.prefab";
        public const string LIBRARY_THEME_CASINO_CAROUSEL 						= "LibraryThemeCasinoCarousel";

        public const string THEME_CASINO_THEME_CARD_PREFAB           = "ThemeCasinoThemeCard.prefab";

        public const string LIBRARY_THEME_CASINO_COLLECTIONS 					= "LibraryThemeCasinoCollections";

        public const string THEME_CASINO_COLLECTIONS_PREFAB          = "ThemeCasinoCollections.prefab";

        public const string LIBRARY_THEME_CASINO_GAME 							= "LibraryThemeCasinoGame";

        public const string THEME_CASINO_BACKGROUND_PREFAB           = "ThemeCasinoBackground.prefab";
        public const string THEME_CASINO_UI_PREFAB                   = "ThemeCasinoUI.prefab";
        public const string LIBRARY_THEME_EGYPT 								= "LibraryThemeEgypt";

        public const string THEME_EGYPT_BONUS_MUSIC_WAV              = "ThemeEgyptBonusMusic.wav";
        public const string THEME_EGYPT_GAME_MUSIC_WAV               = "ThemeEgyptGameMusic.wav";
        public const string THEME_EGYPT_HOST_PREFAB                  = "ThemeEgyptHost.prefab";
        public const string LIBRARY_THEME_EGYPT_CAROUSEL 						= "LibraryThemeEgyptCarousel";

        public const string THEME_EGYPT_THEME_CARD_PREFAB            = "ThemeEgyptThemeCard.prefab";

        public const string LIBRARY_THEME_EGYPT_COLLECTIONS 					= "LibraryThemeEgyptCollections";

        public const string THEME_EGYPT_COLLECTIONS_PREFAB           = "ThemeEgyptCollections.prefab";

        public const string LIBRARY_THEME_EGYPT_GAME 							= "LibraryThemeEgyptGame";

        public const string THEME_EGYPT_BACKGROUND_PREFAB            = "ThemeEgyptBackground.prefab";
        public const string THEME_EGYPT_UI_PREFAB                    = "ThemeEgyptUI.prefab";
        public const string LIBRARY_THEME_FARM 									= "LibraryThemeFarm";

        public const string THEME_FARM_BONUS_MUSIC_WAV               = "ThemeFarmBonusMusic.wav";
        public const string THEME_FARM_GAME_MUSIC_WAV                = "ThemeFarmGameMusic.wav";
        public const string THEME_FARM_HOST_PREFAB                   = "ThemeFarmHost.prefab";
        public const string LIBRARY_THEME_FARM_CAROUSEL 						= "LibraryThemeFarmCarousel";

        public const string THEME_FARM_THEME_CARD_PREFAB             = "ThemeFarmThemeCard.prefab";

        public const string LIBRARY_THEME_FARM_COLLECTIONS 						= "LibraryThemeFarmCollections";

        public const string THEME_FARM_COLLECTIONS_PREFAB            = "ThemeFarmCollections.prefab";

        public const string LIBRARY_THEME_FARM_GAME 							= "LibraryThemeFarmGame";

        public const string THEME_FARM_BACKGROUND_PREFAB             = "ThemeFarmBackground.prefab";
        public const string THEME_FARM_UI_PREFAB                     = "ThemeFarmUI.prefab";
        public const string LIBRARY_THEME_MEDIEVAL 								= "LibraryThemeMedieval";

        public const string THEME_MEDIEVAL_BONUS_MUSIC_WAV           = "ThemeMedievalBonusMusic.wav";
        public const string THEME_MEDIEVAL_GAME_MUSIC_WAV            = "ThemeMedievalGameMusic.wav";
        public const string THEME_MEDIEVAL_HOST_PREFAB               = "ThemeMedievalHost.prefab";
        public const string LIBRARY_THEME_MEDIEVAL_CAROUSEL 					= "LibraryThemeMedievalCarousel";

        public const string THEME_MEDIEVAL_THEME_CARD_PREFAB         = "ThemeMedievalThemeCard.prefab";

        public const string LIBRARY_THEME_MEDIEVAL_COLLECTIONS 					= "LibraryThemeMedievalCollections";

        public const string THEME_MEDIEVAL_COLLECTIONS_PREFAB        = "ThemeMedievalCollections.prefab";

        public const string LIBRARY_THEME_MEDIEVAL_GAME 						= "LibraryThemeMedievalGame";

        public const string THEME_MEDIEVAL_BACKGROUND_PREFAB         = "ThemeMedievalBackground.prefab";
        public const string THEME_MEDIEVAL_UI_PREFAB                 = "ThemeMedievalUI.prefab";
        /// <summary>
        /// Red Baron and Robin Hood are the two themes with two-word names. Their constants put an
        /// underscore between the words (RED_BARON), while their values join them in PascalCase
        /// (RedBaron). A value therefore can't be made by changing the case of the constant name:
        /// LIBRARY_THEME_RED_BARON holds LibraryThemeRedBaron.
        /// </summary>
        public const string LIBRARY_THEME_RED_BARON 							= "LibraryThemeRedBaron";

        public const string THEME_RED_BARON_BONUS_MUSIC_WAV          = "ThemeRedBaronBonusMusic.wav";
        public const string THEME_RED_BARON_GAME_MUSIC_WAV           = "ThemeRedBaronGameMusic.wav";
        public const string THEME_RED_BARON_HOST_PREFAB              = "ThemeRedBaronHost.prefab";
        public const string LIBRARY_THEME_RED_BARON_CAROUSEL 					= "LibraryThemeRedBaronCarousel";

        public const string THEME_RED_BARON_THEME_CARD_PREFAB        = "ThemeRedBaronThemeCard.prefab";

        public const string LIBRARY_THEME_RED_BARON_COLLECTIONS 				= "LibraryThemeRedBaronCollections";

        public const string THEME_RED_BARON_COLLECTIONS_PREFAB       = "ThemeRedBaronCollections.prefab";

        public const string LIBRARY_THEME_RED_BARON_GAME 						= "LibraryThemeRedBaronGame";

        public const string THEME_RED_BARON_BACKGROUND_PREFAB        = "ThemeRedBaronBackground.prefab";
        public const string THEME_RED_BARON_UI_PREFAB                = "ThemeRedBaronUI.prefab";
        public const string LIBRARY_THEME_ROBIN_HOOD 							= "LibraryThemeRobinHood";

        public const string THEME_ROBIN_HOOD_BONUS_MUSIC_WAV         = "ThemeRobinHoodBonusMusic.wav";
        public const string THEME_ROBIN_HOOD_GAME_MUSIC_WAV          = "ThemeRobinHoodGameMusic.wav";
        public const string THEME_ROBIN_HOOD_HOST_PREFAB             = "ThemeRobinHoodHost.prefab";
        public const string LIBRARY_THEME_ROBIN_HOOD_CAROUSEL 					= "LibraryThemeRobinHoodCarousel";

        public const string THEME_ROBIN_HOOD_THEME_CARD_PREFAB       = "ThemeRobinHoodThemeCard.prefab";

        public const string LIBRARY_THEME_ROBIN_HOOD_COLLECTIONS 				= "LibraryThemeRobinHoodCollections";

        public const string THEME_ROBIN_HOOD_COLLECTIONS_PREFAB      = "ThemeRobinHoodCollections.prefab";

        public const string LIBRARY_THEME_ROBIN_HOOD_GAME 						= "LibraryThemeRobinHoodGame";

        public const string THEME_ROBIN_HOOD_BACKGROUND_PREFAB       = "ThemeRobinHoodBackground.prefab";
        public const string THEME_ROBIN_HOOD_UI_PREFAB               = "ThemeRobinHoodUI.prefab";
        public const string LIBRARY_THEME_SHERLOCK 								= "LibraryThemeSherlock";

        public const string THEME_SHERLOCK_BONUS_MUSIC_WAV           = "ThemeSherlockBonusMusic.wav";
        public const string THEME_SHERLOCK_GAME_MUSIC_WAV            = "ThemeSherlockGameMusic.wav";
        public const string THEME_SHERLOCK_HOST_PREFAB               = "ThemeSherlockHost.prefab";
        public const string LIBRARY_THEME_SHERLOCK_CAROUSEL 					= "LibraryThemeSherlockCarousel";

        public const string THEME_SHERLOCK_THEME_CARD_PREFAB         = "ThemeSherlockThemeCard.prefab";

        public const string LIBRARY_THEME_SHERLOCK_COLLECTIONS 					= "LibraryThemeSherlockCollections";

        public const string THEME_SHERLOCK_COLLECTIONS_PREFAB        = "ThemeSherlockCollections.prefab";

        public const string LIBRARY_THEME_SHERLOCK_GAME 						= "LibraryThemeSherlockGame";

        public const string THEME_SHERLOCK_BACKGROUND_PREFAB         = "ThemeSherlockBackground.prefab";
        public const string THEME_SHERLOCK_UI_PREFAB                 = "ThemeSherlockUI.prefab";
        public const string LIBRARY_THEME_WONDERLAND 							= "LibraryThemeWonderland";

        public const string THEME_WONDERLAND_BONUS_MUSIC_WAV         = "ThemeWonderlandBonusMusic.wav";
        public const string THEME_WONDERLAND_GAME_MUSIC_WAV          = "ThemeWonderlandGameMusic.wav";
        public const string THEME_WONDERLAND_HOST_PREFAB             = "ThemeWonderlandHost.prefab";
        public const string LIBRARY_THEME_WONDERLAND_CAROUSEL 					= "LibraryThemeWonderlandCarousel";

        public const string THEME_WONDERLAND_THEME_CARD_PREFAB       = "ThemeWonderlandThemeCard.prefab";

        public const string LIBRARY_THEME_WONDERLAND_COLLECTIONS 				= "LibraryThemeWonderlandCollections";

        public const string THEME_WONDERLAND_COLLECTIONS_PREFAB      = "ThemeWonderlandCollections.prefab";

        public const string LIBRARY_THEME_WONDERLAND_GAME 						= "LibraryThemeWonderlandGame";

        public const string THEME_WONDERLAND_BACKGROUND_PREFAB       = "ThemeWonderlandBackground.prefab";
        public const string THEME_WONDERLAND_UI_PREFAB               = "ThemeWonderlandUI.prefab";

        /// <summary>
        /// Two prefabs, a BG and a UI, under this library. The processed group's
        /// ViewBlastMainMenu_KProc.prefab is a third value that shares their ViewBlastMainMenu
        /// stem.
        /// </summary>
        public const string LIBRARY_VIEW_BLAST_MAIN_MENU_ASSETS 				= "LibraryViewBlastMainMenuAssets";

        public const string VIEW_BLAST_MAIN_MENU_BG_PREFAB           = "ViewBlastMainMenuBG.prefab";
        public const string VIEW_BLAST_MAIN_MENU_UI_PREFAB           = "ViewBlastMainMenuUI.prefab";

        public const string LIBRARY_VIEW_LOTTO_CARDS_DEFAULT_ASSETS 			= "LibraryViewLottoCardsDefaultAssets";

        public const string VIEW_LOTTO_CARDS_DEFAULT_ASSETS_KUSPRITE_LOOKUP_PREFAB = "ViewLottoCardsDefaultAssets_KUSpriteLookup.prefab";

        /// <summary>
        /// Holds a main lookup and a BG lookup, and both file values start with the same text as
        /// the library value. That differs from LibraryViewLottoCardsDefaultAssets just above,
        /// whose file value leaves out Library.
        /// </summary>
        public const string LIBRARY_VIEW_MAIN_MENU_ASSETS 						= "LibraryViewMainMenuAssets";

        public const string LIBRARY_VIEW_MAIN_MENU_ASSETS_KUSPRITE_LOOKUP_PREFAB = "LibraryViewMainMenuAssets_KUSpriteLookup.prefab";
        public const string LIBRARY_VIEW_MAIN_MENU_BGASSETS_KUSPRITE_LOOKUP_PREFAB = "LibraryViewMainMenuBGAssets_KUSpriteLookup.prefab";

        public const string LIBRARY_VIEW_POWER_BALL_GLOW_DEFAULT_ASSETS 		= "LibraryViewPowerBallGlowDefaultAssets";

        public const string LIBRARY_VIEW_POWER_BALL_GLOW_DEFAULT_ASSETS_KUSPRITE_LOOKUP_PREFAB = "LibraryViewPowerBallGlowDefaultAssets_KUSpriteLookup.prefab";

        /// <summary>
        /// The three lookups differ only in what follows ViewPrizeWheel: BGDefault, Default or
        /// WheelBGDefault. For example,
        /// VIEW_PRIZE_WHEEL_WHEEL_BGDEFAULT_ASSETS_KUSPRITE_LOOKUP_PREFAB holds
        /// ViewPrizeWheelWheelBGDefaultAssets_KUSpriteLookup.prefab, and the word Wheel appears
        /// twice in it.
        /// </summary>
        public const string LIBRARY_VIEW_PRIZE_WHEEL_DEFAULT_ASSETS 			= "LibraryViewPrizeWheelDefaultAssets";

        public const string VIEW_PRIZE_WHEEL_BGDEFAULT_ASSETS_KUSPRITE_LOOKUP_PREFAB = "ViewPrizeWheelBGDefaultAssets_KUSpriteLookup.prefab";
        public const string VIEW_PRIZE_WHEEL_DEFAULT_ASSETS_KUSPRITE_LOOKUP_PREFAB = "ViewPrizeWheelDefaultAssets_KUSpriteLookup.prefab";
        public const string VIEW_PRIZE_WHEEL_WHEEL_BGDEFAULT_ASSETS_KUSPRITE_LOOKUP_PREFAB = "ViewPrizeWheelWheelBGDefaultAssets_KUSpriteLookup.prefab";

        public const string LIBRARY_VIEW_SCRATCH_CARDS_DEFAULT_ASSETS 			= "LibraryViewScratchCardsDefaultAssets";

        public const string VIEW_SCRATCH_CARDS_DEFAULT_ASSETS_KUSPRITE_LOOKUP_PREFAB = "ViewScratchCardsDefaultAssets_KUSpriteLookup.prefab";

        public const string LIBRARY_WINNERS_MODAL_ASSETS 						= "LibraryWinnersModalAssets";

        public const string WINNERS_MODAL_UI_PREFAB                  = "WinnersModalUI.prefab";
        /// <summary>
        /// This library holds only MenuMusic.wav and is a different value from
        /// LibraryAudioExternalCommon at the top. Moving a sound between the two groups also means
        /// changing which library constant is paired with it wherever both are used.
        /// </summary>
        public const string LIBRARY_AUDIO_COMMON 								= "LibraryAudioCommon";

        public const string MENU_MUSIC_WAV                           = "MenuMusic.wav";

        public const string LIBRARY_GENERIC_ERROR_ASSETS 						= "LibraryGenericErrorAssets";

        public const string GENERIC_ERROR_KUSPRITE_LOOKUP_PREFAB     = "GenericError_KUSpriteLookup.prefab";

        public const string LIBRARY_GENERIC_LOADER_ASSETS 						= "LibraryGenericLoaderAssets";

        public const string GENERIC_LOADER_KUSPRITE_LOOKUP_PREFAB    = "GenericLoader_KUSpriteLookup.prefab";

        /// <summary>
        /// The library value and the BG file value both spell the word as Intial, while
        /// INITIAL_PRELOADER_ASSETS_KUSPRITE_LOOKUP_PREFAB spells it Initial. Each is a separate
        /// literal, so text compared to one of them must use that value's own spelling.
        /// </summary>
        public const string LIBRARY_INTIAL_PRELOADER_ASSETS 					= "LibraryIntialPreloaderAssets";

        public const string INITIAL_PRELOADER_ASSETS_KUSPRITE_LOOKUP_PREFAB = "InitialPreloaderAssets_KUSpriteLookup.prefab";
        public const string LIBRARY_INTIAL_PRELOADER_BGASSETS_KUSPRITE_LOOKUP_PREFAB = "LibraryIntialPreloaderBGAssets_KUSpriteLookup.prefab";

        /// <summary>
        /// The last and largest group. Every value in it ends in _KProc.prefab, and the constant
        /// names leave that suffix out, so it shows only in the values. Many values share a stem
        /// with a prefab in an earlier group: CurtainMinigame_KProc.prefab here against
        /// CurtainMinigameUI.prefab under LibraryCurtainMinigameAssets. Entries are sorted by value
        /// ignoring case, so BigWinnerCell comes before BMTutorial01.
        /// </summary>
        public const string LIBRARY_PROCESSED_PREFABS 							= "LibraryProcessedPrefabs";

        public const string ACCOUNT_SUGGESTION_CELL_PREFAB     = "AccountSuggestionCell_KProc.prefab";
        public const string ACCOUNT_SUGGESTION_MODAL_PREFAB    = "AccountSuggestionModal_KProc.prefab";
        public const string APP_MENU_CELL_CHILD_PREFAB         = "AppMenuCellChild_KProc.prefab";
        public const string APP_MENU_CELL_CHILD_TOGGLE_PREFAB  = "AppMenuCellChildToggle_KProc.prefab";
        public const string APP_MENU_CELL_HEADER_PREFAB        = "AppMenuCellHeader_KProc.prefab";
        public const string APP_MENU_CELL_ITEM_PREFAB          = "AppMenuCellItem_KProc.prefab";
        public const string APP_MENU_CELL_PARENT_PREFAB        = "AppMenuCellParent_KProc.prefab";
        public const string APP_MENU_CELL_SPACER_PREFAB        = "AppMenuCellSpacer_KProc.prefab";
        public const string BALLOON_POP_MINIGAME_PREFAB        = "BalloonPopMinigame_KProc.prefab";
        public const string BIG_WINNER_CELL_PREFAB             = "BigWinnerCell_KProc.prefab";
        /// <summary>
        /// Tutorial prefabs use two-digit numbers with a leading zero, in fixed runs: BM 01–02, M5
        /// 01–02, MM 01–11, OOC 01–06, PW 01, TB 01–03 and TC 01–02. Index 3 with MM must be
        /// written as 03 to match MMTutorial03_KProc.prefab; MMTutorial3_KProc.prefab has no
        /// constant.
        /// </summary>
        public const string BMTUTORIAL01_PREFAB                = "BMTutorial01_KProc.prefab";
        public const string BMTUTORIAL02_PREFAB                = "BMTutorial02_KProc.prefab";
        public const string COLLECTION_ITEM_ACHIEVED_MODAL_PREFAB = "CollectionItemAchievedModal_KProc.prefab";
        public const string COLLECTIONS_PROMPT_PREFAB         = "CollectionsPrompt_KProc.prefab";
        public const string CURTAIN_MINIGAME_PREFAB            = "CurtainMinigame_KProc.prefab";
        public const string CUSTOM_NUMBER_MODAL_PREFAB         = "CustomNumberModal_KProc.prefab";
        public const string DAILY_REWARDS_PROMPT_PREFAB        = "DailyRewardsPrompt_KProc.prefab";
        public const string DAILY_TOKEN_BONUS_PROMPT_PREFAB    = "DailyTokenBonusPrompt_KProc.prefab";
        public const string DID_IWIN_PROMPT_PREFAB             = "DidIWinPrompt_KProc.prefab";
        /// <summary>
        /// Two disclaimer bar values differ only in TK2D against UGUI before _KProc. Each is its
        /// own constant and neither is derived from the other.
        /// </summary>
        public const string DISCLAIMER_BAR_TK2D_PREFAB         = "DisclaimerBarTK2D_KProc.prefab";
        public const string DISCLAIMER_BAR_UGUI_PREFAB         = "DisclaimerBarUGUI_KProc.prefab";
        public const string EMAIL_CONFIRMATION_PROMPT_PREFAB   = "EmailConfirmationPrompt_KProc.prefab";
        public const string EMAIL_ENTRY_PROMPT_PREFAB          = "EmailEntryPrompt_KProc.prefab";
        public const string FBCONNECT_INCENTIVIZED_CELL_PREFAB = "FBConnectIncentivizedCell_KProc.prefab";
        public const string FEATURE_CELL_PREFAB                = "FeatureCell_KProc.prefab";
        public const string FREE_BLASTS_ACHIEVED_MODAL_PREFAB  = "FreeBlastsAchievedModal_KProc.prefab";
        public const string FRIENDS_INBOX_GIFT_CELL_PREFAB     = "FriendsInboxGiftCell_KProc.prefab";
        public const string FRIENDS_MODAL_PREFAB               = "FriendsModal_KProc.prefab";
        public const string FRIENDS_SEND_GIFT_CELL_PREFAB      = "FriendsSendGiftCell_KProc.prefab";
        public const string FULLSCREEN_LPDIALOG_PREFAB         = "FullscreenLPDialog_KProc.prefab";
        public const string GENERIC_BLOCKER_PREFAB             = "GenericBlocker_KProc.prefab";
        public const string GENERIC_ERROR_PREFAB               = "GenericError_KProc.prefab";
        public const string GENERIC_LOADER_PREFAB              = "GenericLoader_KProc.prefab";
        /// <summary>
        /// Three ball element prefabs exist in this group: GenericLoaderBallElement,
        /// LottoCarouselBallElement and PreloaderBallElement. They have separate values and can't
        /// be swapped for one another.
        /// </summary>
        public const string GENERIC_LOADER_BALL_ELEMENT_PREFAB = "GenericLoaderBallElement_KProc.prefab";
        public const string GREAT_JOB_MODAL_PREFAB             = "GreatJobModal_KProc.prefab";
        public const string GROUP_STORE_INCENTIVIZED_CELL_PREFAB = "GroupStoreIncentivizedCell_KProc.prefab";
        public const string GUEST_UPGRADE_ERROR_PREFAB         = "GuestUpgradeError_KProc.prefab";
        public const string HELP_MODAL_PREFAB                  = "HelpModal_KProc.prefab";
        public const string HIGH_LOW_MINIGAME_PREFAB           = "HighLowMinigame_KProc.prefab";
        public const string HOST_HUD_PREFAB                    = "HostHUD_KProc.prefab";
        public const string INCENTIVIZED_CELL_PREFAB           = "IncentivizedCell_KProc.prefab";
        public const string LEVEL_UP_PROMPT_PREFAB             = "LevelUpPrompt_KProc.prefab";
        public const string LOTTO_CAROUSEL_BALL_ELEMENT_PREFAB = "LottoCarouselBallElement_KProc.prefab";
        public const string LOTTO_GAME_VIEW_PREFAB             = "LottoGameView_KProc.prefab";
        public const string LOTTO_HUD_PREFAB                   = "LottoHUD_KProc.prefab";
        public const string LOTTO_PATH_REGISTRATION_MODAL_PREFAB = "LottoPathRegistrationModal_KProc.prefab";
        public const string M5TUTORIAL01_PREFAB                = "M5Tutorial01_KProc.prefab";
        public const string M5TUTORIAL02_PREFAB                = "M5Tutorial02_KProc.prefab";
        public const string MAIN_HUD_PREFAB                    = "MainHUD_KProc.prefab";
        public const string MERGE_ACCOUNT_ERROR_PREFAB         = "MergeAccountError_KProc.prefab";
        public const string MINI_REG_ENTRY_PROMPT_PREFAB       = "MiniRegEntryPrompt_KProc.prefab";
        /// <summary>
        /// The MM run is the longest numbered run in the file, eleven prefabs from
        /// MMTutorial01_KProc.prefab to MMTutorial11_KProc.prefab, with no gaps.
        /// </summary>
        public const string MMTUTORIAL01_PREFAB                = "MMTutorial01_KProc.prefab";
        public const string MMTUTORIAL02_PREFAB                = "MMTutorial02_KProc.prefab";
        public const string MMTUTORIAL03_PREFAB                = "MMTutorial03_KProc.prefab";
        public const string MMTUTORIAL04_PREFAB                = "MMTutorial04_KProc.prefab";
        public const string MMTUTORIAL05_PREFAB                = "MMTutorial05_KProc.prefab";
        public const string MMTUTORIAL06_PREFAB                = "MMTutorial06_KProc.prefab";
        public const string MMTUTORIAL07_PREFAB                = "MMTutorial07_KProc.prefab";
        public const string MMTUTORIAL08_PREFAB                = "MMTutorial08_KProc.prefab";
        public const string MMTUTORIAL09_PREFAB                = "MMTutorial09_KProc.prefab";
        public const string MMTUTORIAL10_PREFAB                = "MMTutorial10_KProc.prefab";
        public const string MMTUTORIAL11_PREFAB                = "MMTutorial11_KProc.prefab";
        public const string NEW_ROOM_PROMPT_PREFAB             = "NewRoomPrompt_KProc.prefab";
        public const string NICE_BLAST_MODAL_PREFAB            = "NiceBlastModal_KProc.prefab";
        public const string OOCTUTORIAL01_PREFAB               = "OOCTutorial01_KProc.prefab";
        public const string OOCTUTORIAL02_PREFAB               = "OOCTutorial02_KProc.prefab";
        public const string OOCTUTORIAL03_PREFAB               = "OOCTutorial03_KProc.prefab";
        public const string OOCTUTORIAL04_PREFAB               = "OOCTutorial04_KProc.prefab";
        public const string OOCTUTORIAL05_PREFAB               = "OOCTutorial05_KProc.prefab";
        public const string OOCTUTORIAL06_PREFAB               = "OOCTutorial06_KProc.prefab";
        public const string OUT_OF_CHIPS_PROMPT_PREFAB         = "OutOfChipsPrompt_KProc.prefab";
        public const string PARTIAL_WIN_PROMPT_PREFAB          = "PartialWinPrompt_KProc.prefab";
        public const string PARTICLE_LAUNCHER_PREFAB           = "ParticleLauncher_KProc.prefab";
        public const string POWER_PRIZE_ENCOURAGEMENT_PROMPT_PREFAB = "PowerPrizeEncouragementPrompt_KProc.prefab";
        public const string PRELOADER_BALL_ELEMENT_PREFAB      = "PreloaderBallElement_KProc.prefab";
        public const string PRIZE_WHEEL_CELL_PREFAB            = "PrizeWheelCell_KProc.prefab";
        public const string PRIZE_WHEEL_MINIGAME_PREFAB        = "PrizeWheelMinigame_KProc.prefab";
        public const string PRIZE_WHEEL_WIN_MODAL_PREFAB       = "PrizeWheelWinModal_KProc.prefab";
        public const string PROFILE_MODAL_PREFAB               = "ProfileModal_KProc.prefab";
        public const string PROGRESS_BAR_HUD_PREFAB            = "ProgressBarHUD_KProc.prefab";
        public const string PWTUTORIAL01_PREFAB                = "PWTutorial01_KProc.prefab";
        public const string RECENT_WINNER_CELL_PREFAB          = "RecentWinnerCell_KProc.prefab";
        public const string RESCUE_VIDEO_ERROR_PREFAB          = "RescueVideoError_KProc.prefab";
        public const string REWARD_ERROR_PREFAB                = "RewardError_KProc.prefab";
        public const string SCRATCH_CARD_MINIGAME_PREFAB       = "ScratchCardMinigame_KProc.prefab";
        public const string SEGMENTATION_MODAL_PREFAB          = "SegmentationModal_KProc.prefab";
        public const string STORE_MODAL_PREFAB                 = "StoreModal_KProc.prefab";
        public const string TAPJOY_OFFER_INCENTIVIZED_CELL_PREFAB = "TapjoyOfferIncentivizedCell_KProc.prefab";
        public const string TBTUTORIAL01_PREFAB                = "TBTutorial01_KProc.prefab";
        public const string TBTUTORIAL02_PREFAB                = "TBTutorial02_KProc.prefab";
        public const string TBTUTORIAL03_PREFAB                = "TBTutorial03_KProc.prefab";
        public const string TCTUTORIAL01_PREFAB                = "TCTutorial01_KProc.prefab";
        public const string TCTUTORIAL02_PREFAB                = "TCTutorial02_KProc.prefab";
        /// <summary>
        /// One carousel card prefab per theme, nine in total, matching the nine themes above. Each
        /// value is Theme + theme word + CarouselCard_KProc.prefab, so Wonderland gives
        /// ThemeWonderlandCarouselCard_KProc.prefab.
        /// </summary>
        public const string THEME_BEACH_CAROUSEL_CARD_PREFAB   = "ThemeBeachCarouselCard_KProc.prefab";
        public const string THEME_CASINO_CAROUSEL_CARD_PREFAB  = "ThemeCasinoCarouselCard_KProc.prefab";
        public const string THEME_EGYPT_CAROUSEL_CARD_PREFAB   = "ThemeEgyptCarouselCard_KProc.prefab";
        public const string THEME_FARM_CAROUSEL_CARD_PREFAB    = "ThemeFarmCarouselCard_KProc.prefab";
        public const string THEME_MEDIEVAL_CAROUSEL_CARD_PREFAB = "ThemeMedievalCarouselCard_KProc.prefab";
        public const string THEME_RED_BARON_CAROUSEL_CARD_PREFAB = "ThemeRedBaronCarouselCard_KProc.prefab";
        public const string THEME_ROBIN_HOOD_CAROUSEL_CARD_PREFAB = "ThemeRobinHoodCarouselCard_KProc.prefab";
        public const string THEME_SHERLOCK_CAROUSEL_CARD_PREFAB = "ThemeSherlockCarouselCard_KProc.prefab";
        public const string THEME_WONDERLAND_CAROUSEL_CARD_PREFAB = "ThemeWonderlandCarouselCard_KProc.prefab";
        public const string TOKEN_EXCHANGE_INCENTIVIZED_CELL_PREFAB = "TokenExchangeIncentivizedCell_KProc.prefab";
        public const string VIEW_APP_MENU_PREFAB               = "ViewAppMenu_KProc.prefab";
        public const string VIEW_BLAST_MAIN_MENU_PREFAB        = "ViewBlastMainMenu_KProc.prefab";
        public const string VIEW_LOGIN_PREFAB                  = "ViewLogin_KProc.prefab";
        public const string VIEW_LOTTO_CARDS_PREFAB            = "ViewLottoCards_KProc.prefab";
        public const string VIEW_LOTTO_CAROUSEL_PREFAB         = "ViewLottoCarousel_KProc.prefab";
        public const string VIEW_MAIN_MENU_PREFAB              = "ViewMainMenu_KProc.prefab";
        public const string VIEW_POWER_BALL_PREFAB             = "ViewPowerBall_KProc.prefab";
        public const string VIEW_PRELOADER_PREFAB              = "ViewPreloader_KProc.prefab";
        public const string VIEW_PRIZE_WHEEL_PREFAB            = "ViewPrizeWheel_KProc.prefab";
        /// <summary>
        /// The two scratch card prefabs differ only in 3of6 against 7of15 in the value. The
        /// constant names keep those parts as 3OF6 and 7OF15 with no separator.
        /// </summary>
        public const string VIEW_SCRATCH_CARDS3OF6_PREFAB      = "ViewScratchCards3of6_KProc.prefab";
        public const string VIEW_SCRATCH_CARDS7OF15_PREFAB     = "ViewScratchCards7of15_KProc.prefab";
        /// <summary>
        /// The final entry. WinnersModal_KProc.prefab here and WinnersModalUI.prefab under
        /// LibraryWinnersModalAssets are separate files with separate constants.
        /// </summary>
        public const string WINNERS_MODAL_PREFAB               = "WinnersModal_KProc.prefab";
        #endregion
    }
}
