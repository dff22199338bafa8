/*
 * Declares the string keys used to look up display copy and the placeholder names that appear
 * inside that copy, and supplies built-in English text for part of those keys. Each constant is a
 * compile-time string, and its value is the key: the identifier and the stored string do not
 * always match. InitDefaultCopy gets the locale manager from AppContent.Instance once and passes
 * it one key and text pair per SetCopy call. AppContent.Instance and its LocaleManager must exist
 * before that method runs. Many keys declared here get no text from this file at all.
 */
namespace DRAVAVAN.Lotto.Data
{
    /// <summary>
    /// Because every member is a const, callers compile the string value into their own code, so
    /// changing a value here only reaches another assembly after that assembly is rebuilt.
    /// </summary>
    public static class CopyConstants {

        #region DOPPLER INIT
        /// <summary>
        /// CP_ constants name a piece of display text. Every key from here through the number match
        /// group gets no default from InitDefaultCopy, apart from the three CP_20_PRELOADER_ keys
        /// below, so their text must come from somewhere else.
        /// </summary>
        public const string CP_PRELOADER_MESSAGE = "CP_PRELOADER_MESSAGE";
        public const string CP_20_PRELOADER_ABOVE_HEADER = "CP_20_PRELOADER_ABOVE_HEADER";
        public const string CP_20_PRELOADER_HEADER = "CP_20_PRELOADER_HEADER";
        public const string CP_20_PRELOADER_BELOW_HEADER = "CP_20_PRELOADER_BELOW_HEADER";

        public const string CP_CASH_INFO_BTN_CANCEL = "CP_CASH_INFO_BTN_CANCEL";
        public const string CP_CASH_INFO_BTN_OK = "CP_CASH_INFO_BTN_OK";
        public const string CP_CASH_INFO_HEADER = "CP_CASH_INFO_HEADER";
        public const string CP_CASH_INFO_BODY = "CP_CASH_INFO_BODY";

        public const string CP_DIW_YourNumbersLbl = "CP_DIW_YourNumbersLbl";
        public const string CP_DIW_SignInOrRegisterLbl = "CP_DIW_SignInOrRegisterLbl";
        public const string CP_DIW_MVPInfoTitleLbl = "CP_DIW_MVPInfoTitleLbl";
        public const string CP_DIW_MVPInfoBodyLbl = "CP_DIW_MVPInfoBodyLbl";
        public const string CP_DIW_SignedInButNoPlayLbl = "CP_DIW_SignedInButNoPlayLbl";
        public const string CP_DIW_CalculatingHeader = "CP_DIW_CalculatingHeader";
        public const string CP_DIW_CalculatingMessage = "CP_DIW_CalculatingMessage";
        public const string CP_DIW_LottoCardsTabLbl = "CP_DIW_LottoCardsTabLbl";
        public const string CP_DIW_MVPLottoCardsTabLbl = "CP_DIW_MVPLottoCardsTabLbl";

        public const string CP_DIW_HIW_TITLE = "CP_DIW_HIW_TITLE";
        public const string CP_DIW_HIW_PARAGRAPH_1 = "CP_DIW_HIW_PARAGRAPH_1";
        public const string CP_DIW_HIW_PARAGRAPH_2 = "CP_DIW_HIW_PARAGRAPH_2";
        public const string CP_DIW_HIW_PARAGRAPH_3 = "CP_DIW_HIW_PARAGRAPH_3";

        /// <summary>
        /// From here on many values use a mixed-case spelling that differs from the identifier; for
        /// example CP_PLAYERS_CLUB_REWARD_BTN is stored as CP_PlayersClubRewardBtn. When searching
        /// copy data, search for the value, not the constant's name.
        /// </summary>
        public const string CP_PLAYERS_CLUB_REWARD_BTN = "CP_PlayersClubRewardBtn";
        public const string CP_PLAYERS_CLUB_REWARD_MSG_HEADER = "CP_PlayersClubRewardMsgHeader";
        public const string CP_PLAYERS_CLUB_REWARD_MSG_HEADER_NO_NAME = "CP_PlayersClubRewardMsgHeaderNoName";
        public const string CP_PLAYERS_CLUB_REWARD_MSG_BODY = "CP_PlayersClubRewardMsgBody";
        public const string CP_PLAYERS_CLUB_REWARD_MSG_HEADER_FIRST_TIME = "CP_PlayersClubRewardMsgHeaderFirstTime";
        /// <summary>
        /// CV_ constants name placeholders rather than copy keys. This one is declared inside the
        /// players club group, and its lower-case value follows the same pattern as CV_NAME further
        /// down.
        /// </summary>
        public const string CV_PLAYERS_CLUB_REWARD = "cv_players_club_reward";

        public const string CP_DRAW_BUTTON_NO_AUTO_SPIN_TXT = "CP_DrawButtonNoAutoSpinTxt";

        public const string CP_SPIN_PUSH_NOTIFICATION_MSG_HEADER = "CP_SpinPushNotificationMsgHeader";
        public const string CP_SPIN_PUSH_NOTIFICATION_MSG_BODY = "CP_SpinPushNotificationMsgBody";
        public const string CP_SPIN_PUSH_NOTIFICATION_MSG_BODY_NO_NAME = "CP_SpinPushNotificationMsgBodyNoName";

        /// <summary>
        /// Each day and night push message has a separate no-name body key next to its named one.
        /// Nothing in this file chooses between them.
        /// </summary>
        public const string CP_LOTTO_PATH_PUSH_NOTIFICATION_MSG_HEADER_DAY = "CP_LottoPathPushNotificationMsgHeaderDay";
        public const string CP_LOTTO_PATH_PUSH_NOTIFICATION_MSG_BODY_DAY = "CP_LottoPathPushNotificationMsgBodyDay";
        public const string CP_LOTTO_PATH_PUSH_NOTIFICATION_MSG_BODY_NO_NAME_DAY = "CP_LottoPathPushNotificationMsgBodyNoNameDay";
        public const string CP_LOTTO_PATH_PUSH_NOTIFICATION_MSG_HEADER_NIGHT = "CP_LottoPathPushNotificationMsgHeaderNight";
        public const string CP_LOTTO_PATH_PUSH_NOTIFICATION_MSG_BODY_NIGHT = "CP_LottoPathPushNotificationMsgBodyNight";
        public const string CP_LOTTO_PATH_PUSH_NOTIFICATION_MSG_BODY_NO_NAME_NIGHT = "CP_LottoPathPushNotificationMsgBodyNoNameNight";

        public const string CP_LOTTO_PATH_REGISTRATION_PUSH_MODAL_BODY = "CP_LottoPathRegistrationPushModalBody";
        public const string CP_LOTTO_PATH_REGISTRATION_PUSH_MODAL_BTN = "CP_LottoPathRegistrationPushModalBtn";
        /// <summary>
        /// Unlike the two keys before it in this modal, this value keeps the upper-case identifier
        /// form, so the modal's three keys do not share one spelling pattern.
        /// </summary>
        public const string CP_LOTTO_PATH_REGISTRATION_PUSH_MODAL_FOOTER = "CP_LOTTO_PATH_REGISTRATION_PUSH_MODAL_FOOTER";

        public const string CP_LOTTO_PATH_BTN_NIGHT_ACTIVE = "CP_LottoPathBtnNightActive";
        public const string CP_LOTTO_PATH_BTN_NIGHT_INACTIVE = "CP_LottoPathBtnNightInactive";
        public const string CP_LOTTO_PATH_BTN_DAY_ACTIVE = "CP_LottoPathBtnDayActive";
        public const string CP_LOTTO_PATH_BTN_DAY_INACTIVE = "CP_LottoPathBtnDayInactive";
        public const string CP_LOTTO_PATH_NOT_ACTIVE_HEADER = "CP_LottoPathNotActiveHeader";
        public const string CP_LOTTO_PATH_NOT_ACTIVE_BODY = "CP_LottoPathNotActiveBody";
        public const string CP_LOTTO_PATH_NOT_ACTIVE_BTN = "CP_LottoPathNotActiveBtn";

        public const string CP_LOTTO_CARDS_CLOSE_CONFIRMATION_HEADER = "CP_LottoCardsCloseConfirmationHeader";
        public const string CP_LOTTO_CARDS_CLOSE_CONFIRMATION_BODY = "CP_LottoCardsCloseConfirmationBody";
        public const string CP_LOTTO_CARDS_CLOSE_CONFIRMATION_YES_BTN = "CP_LottoCardsCloseConfirmationYesBtn";
        public const string CP_LOTTO_CARDS_CLOSE_CONFIRMATION_NO_BTN = "CP_LottoCardsCloseConfirmationNoBtn";

        public const string CP_COLLECT_CHIPS_MSG_HEADER = "CP_CollectChipsMsgHeader";
        public const string CP_COLLECT_CHIPS_MSG_BODY = "CP_CollectChipsMsgBody";
        public const string CP_COLLECT_TOKENS_MSG_HEADER = "CP_CollectTokensMsgHeader";
        public const string CP_COLLECT_TOKENS_MSG_BODY = "CP_CollectTokensMsgBody";
        public const string CP_COLLECT_CHIP_TOKEN_BTN = "CP_CollectChipTokenBtn";
        public const string CV_COLLECT_CHIP_REWARD = "cv_collect_chip_reward";
        public const string CV_COLLECT_TOKEN_REWARD = "cv_collect_tokens_reward";

        public const string CP_FACEBOOK_CONNECT_REWARD_MSG_HEADER = "CP_FacebookConnectRewardMsgHeader";
        public const string CP_FACEBOOK_CONNECT_REWARD_MSG_BODY = "CP_FacebookConnectRewardMsgBody";
        public const string CP_FACEBOOK_CONNECT_REWARD_BTN = "CP_FacebookConnectRewardBtn";
        public const string CV_FACEBOOK_CONNECT_REWARD = "cv_facebook_connect_reward";

        public const string CP_DRAVAVAN_CONNECT_REWARD_MSG_HEADER = "CP_DRAVAVANConnectRewardMsgHeader";
        public const string CP_DRAVAVAN_CONNECT_REWARD_MSG_BODY = "CP_DRAVAVANConnectRewardMsgBody";
        public const string CP_DRAVAVAN_CONNECT_REWARD_BTN = "CP_DRAVAVANConnectRewardBtn";
        public const string CV_DRAVAVAN_CONNECT_REWARD = "cv_dravavan_connect_reward";

        public const string CP_RESCUE_VIDEO_HEADER = "CP_RescueVideoHeader";
        public const string CP_RESCUE_VIDEO_BODY = "CP_RescueVideoBody";
        public const string CP_RESCUE_VIDEO_NO_BTN = "CP_RescueVideoNoBtn";
        public const string CP_RESCUE_VIDEO_YES_BTN = "CP_RescueVideoYesBtn";

        public const string CP_HIGH_LOW_GAME_OVER_HEADER = "CP_HighLowGameOverHeader";
        public const string CP_HIGH_LOW_GAME_OVER_BODY = "CP_HighLowGameOverBody";
        public const string CP_HIGH_LOW_GAME_OVER_BTN = "CP_HighLowGameOverBtn";

        public const string CP_SERVER_DATA_FATAL_ERROR_HEADER = "CP_ServerDataFatalErrorHeader";
        public const string CP_SERVER_DATA_FATAL_ERROR_BODY = "CP_ServerDataFatalErrorBody";

        public const string CP_PRIZE_WHEEL_BONUS_SPIN_HEADER = "CP_PrizeWheelBonusSpinHeader";
        public const string CP_PRIZE_WHEEL_BONUS_SPIN_BODY = "CP_PrizeWheelBonusSpinBody";
        public const string CP_PRIZE_WHEEL_BONUS_SPIN_YES_BTN = "CP_PrizeWheelBonusSpinYesBtn";
        public const string CP_PRIZE_WHEEL_BONUS_SPIN_NO_BTN = "CP_PrizeWheelBonusSpinNoBtn";

        public const string CP_ACCOUNT_LOCKED_HEADER = "CP_AccountLockedHeader";
        public const string CP_ACCOUNT_LOCKED_BODY = "CP_AccountLockedBody";
        public const string CP_ACCOUNT_LOCKED_BTN = "CP_AccountLockedBtn";

        public const string CP_NUMBER_MATCH_SERVER_STATUS_BODY = "CP_NumberMatchServerStatusBody";
        public const string CP_NUMBER_MATCH_SERVER_STATUS_CONFIRM_BTN = "CP_NumberMatchServerStatusConfirmBtn";
        public const string CP_NUMBER_MATCH_SERVER_STATUS_HEADER = "CP_NumberMatchServerStatusHeader";
        public const string CP_NUMBER_MATCH_TOKEN = "CP_NumberMatchToken";
        public const string CP_NUMBER_MATCH_PREVIOUS_DAY_CONFIRM_BTN = "CP_NumberMatchPreviousDayConfirmBtn";
        public const string CP_NUMBER_MATCH_PREVIOUS_DAY_HEADER = "CP_NumberMatchPreviousDayHeader";
        public const string CP_NUMBER_MATCH_PREVIOUS_DAY_LUCK_PICK_MATCH = "CP_NumberMatchPreviousDayLuckPickMatch";
        public const string CP_NUMBER_MATCH_PREVIOUS_DAY_LUCK_PICK_MATCH_NO_WIN = "CP_NumberMatchPreviousDayLuckPickMatchNoWin";
        public const string CP_NUMBER_MATCH_PREVIOUS_DAY_MATCHED_NUMBERS = "CP_NumberMatchPreviousDayMatchedNumbers";
        /// <summary>
        /// These two values stay in upper case while the rest of the number match group is mixed
        /// case. Only the stored string has to match the copy data.
        /// </summary>
        public const string CP_NUMBER_MATCH_PREVIOUS_DAY_CASH_MATCH = "CP_NUMBER_MATCH_PREVIOUS_DAY_CASH_MATCH";
        public const string CP_NUMBER_MATCH_PREVIOUS_DAY_POWER_PRIZE = "CP_NUMBER_MATCH_PREVIOUS_DAY_POWER_PRIZE";

        public const string CP_NUMBER_MATCH_PLAY_TODAY_CONFIRM_BTN = "CP_NumberMatchPlayTodayConfirmBtn";
        public const string CP_NUMBER_MATCH_PLAY_TODAY_HEADER = "CP_NumberMatchPlayTodayHeader";
        public const string CP_NUMBER_MATCH_PLAY_TODAY_MSG = "CP_NumberMatchPlayTodayMsg";
        public const string CP_NUMBER_MATCH_PLAY_TODAY_TOKENS = "CP_NumberMatchPlayTodayTokens";

        /// <summary>
        /// The CP_20_GREAT_JOB_ keys are all given text near the end of InitDefaultCopy. Each of
        /// the 2X, VIP and TOKENS variants gets its own header and message.
        /// </summary>
        public const string CP_20_GREAT_JOB_HEADER_2X = "CP_20_GREAT_JOB_HEADER_2X";
        public const string CP_20_GREAT_JOB_HEADER_VIP = "CP_20_GREAT_JOB_HEADER_VIP";
        public const string CP_20_GREAT_JOB_HEADER_TOKENS = "CP_20_GREAT_JOB_HEADER_TOKENS";
        public const string CP_20_GREAT_JOB_SUB_HEADER_VIP = "CP_20_GREAT_JOB_SUB_HEADER_VIP";
        public const string CP_20_GREAT_JOB_MESSAGE_2X = "CP_20_GREAT_JOB_MESSAGE_2X";
        public const string CP_20_GREAT_JOB_MESSAGE_VIP = "CP_20_GREAT_JOB_MESSAGE_VIP";
        public const string CP_20_GREAT_JOB_MESSAGE_TOKENS = "CP_20_GREAT_JOB_MESSAGE_TOKENS";
        public const string CP_20_GREAT_JOB_DISCLAIMER = "CP_20_GREAT_JOB_DISCLAIMER";

        public const string CP_404_ERROR_HEADER = "CP_404ErrorHeader";
        public const string CP_404_ERROR_BODY = "CP_404ErrorBody";
        public const string CP_ERROR_SERVER_MAINTENANCE_BODY = "CP_ErrorServerMaintenanceBody";
        public const string CP_ERROR_SERVER_MAINTENANCE_HEADER = "CP_ErrorServerMaintenanceHeader";
        /// <summary>
        /// CP_ERROR_CLOSE_BTN, CP_ERROR_RESTART_BTN and the ticker text key below get no default
        /// here, unlike the 404 and maintenance header and body keys beside them.
        /// </summary>
        public const string CP_ERROR_CLOSE_BTN = "CP_ErrorCloseBtn";
        public const string CP_ERROR_RESTART_BTN = "CP_ErrorRestartBtn";

        public const string CP_LOTTO_PATH_MINI_GAME_UPDATING_TICKER_TEXT = "CP_LottoPathMinigameUpdatingTickerText";

        public const string CP_MAIN_MENU_DAILY_REWARDS_HEADER = "CP_MAIN_MENU_DAILY_REWARDS_HEADER";
        public const string CP_MAIN_MENU_DAILY_REWARDS_BODY = "CP_MAIN_MENU_DAILY_REWARDS_BODY";
        public const string CP_MAIN_MENU_DAILY_REWARDS_SUB_BODY = "CP_MAIN_MENU_DAILY_REWARDS_SUB_BODY";
        public const string CP_MAIN_MENU_DAILY_REWARDS_BUTTON = "CP_MAIN_MENU_DAILY_REWARDS_BUTTON";

        public const string CP_MAIN_MENU_LOTTO_GAME_PLAY = "CP_MAIN_MENU_LOTTO_GAME_PLAY";
        public const string CP_MAIN_MENU_BLAST_GAME_PLAY = "CP_MAIN_MENU_BLAST_GAME_PLAY";

        /// <summary>
        /// The scratch card help keys do not follow the CP_ pattern: each value is a short code
        /// unrelated to the identifier, and only that code reaches SetCopy.
        /// </summary>
        public const string CP_SCRATCH_CARDS_V1_HELP_HEADER = "25scHTP_header";
        public const string CP_SCRATCH_CARDS_V1_HELP_BODY = "25scHTP_body";
        public const string CP_SCRATCH_CARDS_V1_HELP_BUTTON = "25scHTP_button";

        public const string CP_SCRATCH_CARDS_V2_HELP_HEADER = "5scHTP_header";
        public const string CP_SCRATCH_CARDS_V2_HELP_BODY = "5scHTP_body";
        public const string CP_SCRATCH_CARDS_V2_HELP_BUTTON = "5scHTP_button";
        
        public const string CP_LOTTO_CARDS_TUTORIAL_WELCOME_MESSAGE   = "CP_LOTTO_CARDS_TUTORIAL_WELCOME_MESSAGE";
        public const string CP_LOTTO_CARDS_TUTORIAL_WELCOME_BUTTON_BEGIN = "CP_LOTTO_CARDS_TUTORIAL_WELCOME_BUTTON_BEGIN";
        public const string CP_LOTTO_CARDS_TUTORIAL_JACKPOT_MESSAGE = "CP_LOTTO_CARDS_TUTORIAL_JACKPOT_MESSAGE";
        public const string CP_LOTTO_CARDS_TUTORIAL_QUICK_PICK_MESSAGE = "CP_LOTTO_CARDS_TUTORIAL_QUICK_PICK_MESSAGE";
        public const string CP_LOTTO_CARDS_TUTORIAL_CONTINUE_MESSAGE   = "CP_LOTTO_CARDS_TUTORIAL_CONTINUE_MESSAGE";
        public const string CP_LOTTO_CARDS_TUTORIAL_POWER_NUMBER_MESSAGE = "CP_LOTTO_CARDS_TUTORIAL_POWER_NUMBER_MESSAGE";
        public const string CP_LOTTO_CARDS_TUTORIAL_SUBMIT_MESSAGE    = "CP_LOTTO_CARDS_TUTORIAL_SUBMIT_MESSAGE";
        public const string CP_LOTTO_CARDS_TUTORIAL_PLAY_ALL_MESSAGE   = "CP_LOTTO_CARDS_TUTORIAL_PLAY_ALL_MESSAGE";

        /// <summary>
        /// The POWERPRIZE_POPUP_ identifiers map to values without that part, so
        /// CP_LOTTO_CARDS_TUTORIAL_POWERPRIZE_POPUP_HEADER is stored under
        /// CP_LOTTO_CARDS_TUTORIAL_HEADER. A new constant whose value is
        /// CP_LOTTO_CARDS_TUTORIAL_HEADER would share the same key.
        /// </summary>
        public const string CP_LOTTO_CARDS_TUTORIAL_POWERPRIZE_POPUP_HEADER  = "CP_LOTTO_CARDS_TUTORIAL_HEADER";
        public const string CP_LOTTO_CARDS_TUTORIAL_POWERPRIZE_POPUP_MESSAGE  = "CP_LOTTO_CARDS_TUTORIAL_MESSAGE";
        public const string CP_LOTTO_CARDS_TUTORIAL_POWERPRIZE_POPUP_BUTTON_OKAY = "CP_LOTTO_CARDS_TUTORIAL_BUTTON_OKAY";

        public const string CP_REWARD_ERROR_TOKENS_HEADER = "CP_REWARD_ERROR_TOKENS_HEADER";
        public const string CP_REWARD_ERROR_TOKENS_MESSAGE = "CP_REWARD_ERROR_TOKENS_MESSAGE";
        public const string CP_REWARD_ERROR_TOKENS_SUBMESSAGE = "CP_REWARD_ERROR_TOKENS_SUBMESSAGE";
        public const string CP_REWARD_ERROR_CASH_HEADER = "CP_REWARD_ERROR_CASH_HEADER";
        public const string CP_REWARD_ERROR_CASH_MESSAGE = "CP_REWARD_ERROR_CASH_MESSAGE";
        public const string CP_REWARD_ERROR_CASH_SUBMESSAGE = "CP_REWARD_ERROR_CASH_SUBMESSAGE";
        /// <summary>
        /// The autoclaim message is declared with the other reward error keys, but InitDefaultCopy
        /// sets it later, after the LP keys. Its default text carries the {cv_cash} placeholder.
        /// </summary>
        public const string CP_REWARD_ERROR_CASH_AUTOCLAIM_MESSAGE = "CP_REWARD_ERROR_CASH_AUTOCLAIM_MESSAGE";
        public const string CP_REWARD_ERROR_BUTTON_CLAIM = "CP_REWARD_ERROR_BUTTON_CLAIM";
        public const string CP_REWARD_ERROR_BUTTON_CONTINUE = "CP_REWARD_ERROR_BUTTON_CONTINUE";
        public const string CP_REWARD_ERROR_BUTTON_OKAY = "CP_REWARD_ERROR_BUTTON_OKAY";

        /// <summary>
        /// The two main menu welcome mode keys get no default in this file.
        /// </summary>
        public const string CP_MAIN_MENU_WELCOME_CARDS_MODE = "CP_MAIN_MENU_WELCOME_CARDS_MODE";
        public const string CP_MAIN_MENU_WELCOME_BLAST_MODE = "CP_MAIN_MENU_WELCOME_BLAST_MODE";

        public const string CP_USER_NEEDS_UPGRADE_HEADER = "CP_USER_NEEDS_UPGRADE_HEADER";
        public const string CP_USER_NEEDS_UPGRADE_BODY = "CP_USER_NEEDS_UPGRADE_BODY";
        public const string CP_USER_NEEDS_UPGRADE_BTN_YES = "CP_USER_NEEDS_UPGRADE_BTN_YES";
        public const string CP_USER_NEEDS_UPGRADE_BTN_NO = "CP_USER_NEEDS_UPGRADE_BTN_NO";

        public const string CP_LP_SUBMISSION_CARDS = "CP_LP_SUBMISSION_CARDS";
        public const string CP_LP_SUBMISSION_POWERMATCH = "CP_LP_SUBMISSION_POWERMATCH";
        public const string CP_LP_SUBMISSION_SCRATCH = "CP_LP_SUBMISSION_SCRATCH";
        public const string CP_LP_AFTER_REGISTER_ALREADY_PLAYED_HEADER = "CP_LP_AFTER_REGISTER_ALREADY_PLAYED_HEADER";
        public const string CP_LP_AFTER_REGISTER_ALREADY_PLAYED_BODY = "CP_LP_AFTER_REGISTER_ALREADY_PLAYED_BODY";
        public const string CP_LP_AFTER_REGISTER_ALREADY_PLAYED_BTN = "CP_LP_AFTER_REGISTER_ALREADY_PLAYED_BTN";
        public const string CP_LP_ENTRY_CONFIRMATION = "CP_LP_ENTRY_CONFIRMATION";

        public const string CP_SCRATCH_CARD_BONUS_PLAY_HEADER = "CP_SCRATCH_CARD_BONUS_PLAY_HEADER";
        public const string CP_SCRATCH_CARD_BONUS_PLAY_BODY = "CP_SCRATCH_CARD_BONUS_PLAY_BODY";
        public const string CP_SCRATCH_CARD_BONUS_PLAY_YES_BTN = "CP_SCRATCH_CARD_BONUS_PLAY_YES_BTN";
        public const string CP_SCRATCH_CARD_BONUS_PLAY_NO_BTN = "CP_SCRATCH_CARD_BONUS_PLAY_NO_BTN";

        public const string CP_20_PW_PROCESSING_HEADER = "CP_20_PW_PROCESSING_HEADER";
        public const string CP_20_PW_PROCESSING_SUB_HEADER = "CP_20_PW_PROCESSING_SUB_HEADER";
        public const string CP_20_PW_PROCESSING_BODY = "CP_20_PW_PROCESSING_BODY";
        public const string CP_20_PW_TODAY_BODY = "CP_20_PW_TODAY_BODY";
        public const string CP_20_PW_TODAY_BTN = "CP_20_PW_TODAY_BTN";
        public const string CP_20_PW_MATCHED_POWER_PRIZE = "CP_20_PW_MATCHED_POWER_PRIZE";
        public const string CP_20_PW_MATCHED_CARDS = "CP_20_PW_MATCHED_CARDS";
        public const string CP_20_EMAIL_CONFIRMATION_BODY = "CP_20_EMAIL_CONFIRMATION_BODY";
        public const string CP_20_DAILY_TOKEN_BONUS_MESSAGE = "CP_20_DAILY_TOKEN_BONUS_MESSAGE";

        public const string CP_LOGIN_NEED_RESTART_HEADER = "CP_LOGIN_NEED_RESTART_HEADER";
        public const string CP_LOGIN_NEED_RESTART_MESSAGE = "CP_LOGIN_NEED_RESTART_MESSAGE";
        public const string CP_LOGIN_NEED_RESTART_BUTTON = "CP_LOGIN_NEED_RESTART_BUTTON";
        /// <summary>
        /// The default for this key is the fixed text $100.00. It is a literal string, not an
        /// amount formatted at runtime.
        /// </summary>
        public const string CP_MAIN_MENU_SCRATCH_CARD_AMOUNT = "CP_MAIN_MENU_SCRATCH_CARD_AMOUNT";
        public const string CP_MAIN_MENU_SCRATCH_CARD_UNLOCK_DESC = "CP_MAIN_MENU_SCRATCH_CARD_UNLOCK_DESC";

        /// <summary>
        /// The unlock and unlocked descriptions are separate keys. The unlock default contains a
        /// \n, so UNLOCKS IN: starts on a second line.
        /// </summary>
        public const string CP_MAIN_MENU_SCRATCH_CARD_UNLOCKED_DESC = "CP_MAIN_MENU_SCRATCH_CARD_UNLOCKED_DESC";

        public const string CP_GLOBAL_AD_FAILURE_HEADER = "CP_GLOBAL_AD_FAILURE_HEADER";
        public const string CP_GLOBAL_AD_FAILURE_MESSAGE = "CP_GLOBAL_AD_FAILURE_MESSAGE";
        public const string CP_GLOBAL_AD_FAILURE_BTN = "CP_GLOBAL_AD_FAILURE_BTN";

        // Common Variables
        public const string CV_NAME = "cv_name";
        /// <summary>
        /// CV_ values are the words written inside braces in the default copy: {cv_name},
        /// {cv_number}, {cv_contest_name}, {cv_cash} and {btn_label} all appear in InitDefaultCopy.
        /// Changing a value here without changing those strings leaves the two out of step.
        /// </summary>
        public const string CV_NUMBER = "cv_number";
        /// <summary>
        /// CV_PLURAL_S and CV_BTN_LABEL lack the cv_ prefix of their siblings. No default string in
        /// this file contains {plural_s}.
        /// </summary>
        public const string CV_PLURAL_S = "plural_s";
        public const string CV_BTN_LABEL = "btn_label";
        public const string CV_CONTEST_NAME = "cv_contest_name";
        public const string CV_CASH = "cv_cash";
        
        #endregion

        #region Default Copy
        /// <summary>
        /// Initializes the default copy.
        /// </summary>
        public static void InitDefaultCopy()
        {
            // The manager is read once and reused for every call. If AppContent.Instance is null
            // this line throws NullReferenceException, and if LocaleManager is null the first
            // SetCopy call throws instead, so AppContent must be set up before InitDefaultCopy is
            // called.
            var manager = AppContent.Instance.LocaleManager;

            // Each call pairs one key constant with its default text, and no key is passed twice
            // in this method, so each default lives in exactly one place. The method writes
            // nothing for the keys it skips.
            manager.SetCopy(CopyConstants.CP_GLOBAL_AD_FAILURE_BTN, "OK");

            manager.SetCopy(CopyConstants.CP_GLOBAL_AD_FAILURE_HEADER, "OOPS!");

            manager.SetCopy(CopyConstants.CP_GLOBAL_AD_FAILURE_MESSAGE, "There are no ads available at this time.");

            manager.SetCopy(CopyConstants.CP_MAIN_MENU_SCRATCH_CARD_AMOUNT, "$100.00");

            manager.SetCopy(CopyConstants.CP_MAIN_MENU_SCRATCH_CARD_UNLOCK_DESC, "INSTANT WIN\nUNLOCKS IN:");

            manager.SetCopy(CopyConstants.CP_MAIN_MENU_SCRATCH_CARD_UNLOCKED_DESC, "UNLOCKED!");

            manager.SetCopy(CopyConstants.CP_LOGIN_NEED_RESTART_HEADER, "ALMOST DONE");

            manager.SetCopy(CopyConstants.CP_LOGIN_NEED_RESTART_MESSAGE, "Login successful! Restarting to ensure the best experience.");

            manager.SetCopy(CopyConstants.CP_LOGIN_NEED_RESTART_BUTTON, "OK");

            // The literal has no $ prefix, so C# does not interpolate it and {cv_contest_name} is
            // stored with its braces. The word inside matches the value of CV_CONTEST_NAME.
            manager.SetCopy(CopyConstants.CP_LP_ENTRY_CONFIRMATION, "Entry Confirmed! You're entered to win {cv_contest_name}!");

            manager.SetCopy(CopyConstants.CP_SCRATCH_CARD_BONUS_PLAY_HEADER, "FREE BONUS PLAY!");

            manager.SetCopy(CopyConstants.CP_SCRATCH_CARD_BONUS_PLAY_BODY, "Would you like to watch a short video and earn a bonus play? You can only use this option once per day!");

            manager.SetCopy(CopyConstants.CP_SCRATCH_CARD_BONUS_PLAY_YES_BTN, "Yes");

            manager.SetCopy(CopyConstants.CP_SCRATCH_CARD_BONUS_PLAY_NO_BTN, "No");

            manager.SetCopy(CopyConstants.CP_404_ERROR_HEADER, "Error!");

            manager.SetCopy(CopyConstants.CP_404_ERROR_BODY, "404 File not found.");

            manager.SetCopy(CopyConstants.CP_ERROR_SERVER_MAINTENANCE_HEADER, "Down For Maintenance");

            manager.SetCopy(CopyConstants.CP_ERROR_SERVER_MAINTENANCE_BODY, "We are currently updating our servers to provide you with the best possible experience.\n\nPlease check back later.");

            // {cv_name} is literal text that matches CV_NAME. If nothing replaces it before
            // display, the braces appear on screen as written.
            manager.SetCopy(CopyConstants.CP_MAIN_MENU_DAILY_REWARDS_HEADER, "Welcome Back {cv_name}");

            manager.SetCopy(CopyConstants.CP_MAIN_MENU_DAILY_REWARDS_BODY, "Here is your daily token bonus.");

            manager.SetCopy(CopyConstants.CP_MAIN_MENU_DAILY_REWARDS_SUB_BODY, "Come back consecutive days for bigger bonuses!");

            manager.SetCopy(CopyConstants.CP_MAIN_MENU_DAILY_REWARDS_BUTTON, "Collect Bonus");

            manager.SetCopy(CopyConstants.CP_MAIN_MENU_LOTTO_GAME_PLAY, "Play Your Numbers!");

            manager.SetCopy(CopyConstants.CP_MAIN_MENU_BLAST_GAME_PLAY, "PLAY NOW!");

            manager.SetCopy(CopyConstants.CP_SCRATCH_CARDS_V1_HELP_HEADER, "How To Play");

            manager.SetCopy(CopyConstants.CP_SCRATCH_CARDS_V1_HELP_BODY, "Scratch to reveal all prizes.\nMatch 3 of the same prize to win that prize!");

            manager.SetCopy(CopyConstants.CP_SCRATCH_CARDS_V1_HELP_BUTTON, "OK");

            manager.SetCopy(CopyConstants.CP_SCRATCH_CARDS_V2_HELP_HEADER, "How To Play");

            // Each \n is a line break stored in the text, so this help body shows as three lines.
            // The V1 body above shows as two.
            manager.SetCopy(CopyConstants.CP_SCRATCH_CARDS_V2_HELP_BODY, "Scratch to reveal all prizes.\nMatch any of YOUR NUMBERS to the\nMATCH NUMBERS to win that prize!");

            manager.SetCopy(CopyConstants.CP_SCRATCH_CARDS_V2_HELP_BUTTON, "OK");

            manager.SetCopy(CopyConstants.CP_REWARD_ERROR_TOKENS_HEADER, "Nice Job!");

            manager.SetCopy(CopyConstants.CP_REWARD_ERROR_TOKENS_MESSAGE, "You've Earned:");

            manager.SetCopy(CopyConstants.CP_REWARD_ERROR_TOKENS_SUBMESSAGE, "Don't forget to redeem your tokens for MORE chances to WIN!");

            manager.SetCopy(CopyConstants.CP_REWARD_ERROR_CASH_HEADER, "Congratulations!");

            manager.SetCopy(CopyConstants.CP_REWARD_ERROR_CASH_MESSAGE, "You won:");

            // This subheading gets an entry set with string.Empty, so the key has a default even
            // though it shows no text.
            manager.SetCopy(CopyConstants.CP_REWARD_ERROR_CASH_SUBMESSAGE, string.Empty);

            manager.SetCopy(CopyConstants.CP_REWARD_ERROR_BUTTON_CLAIM, "CLAIM");

            manager.SetCopy(CopyConstants.CP_REWARD_ERROR_BUTTON_CONTINUE, "CONTINUE");

            manager.SetCopy(CopyConstants.CP_REWARD_ERROR_BUTTON_OKAY, "OK");

            // The two \n escapes split this welcome into three lines, with the {cv_name}
            // placeholder on the first.
            manager.SetCopy(CopyConstants.CP_LOTTO_CARDS_TUTORIAL_WELCOME_MESSAGE, "Welcome, {cv_name}\nDRAVAVANLotto Now Features\nPowerPrize!");

            manager.SetCopy(CopyConstants.CP_LOTTO_CARDS_TUTORIAL_WELCOME_BUTTON_BEGIN, "Let's Begin!");

            manager.SetCopy(CopyConstants.CP_LOTTO_CARDS_TUTORIAL_JACKPOT_MESSAGE, "Our Largest Jackpot Ever!");

            // {btn_label} matches CV_BTN_LABEL, and the escaped quotes put quote marks around it.
            // The continue and submit messages below use the exact same "Tap" text, so those two
            // keys differ only by whatever label is put in place of the token.
            manager.SetCopy(CopyConstants.CP_LOTTO_CARDS_TUTORIAL_QUICK_PICK_MESSAGE, "Pick 8 Numbers or Tap \"{btn_label}\"");

            manager.SetCopy(CopyConstants.CP_LOTTO_CARDS_TUTORIAL_CONTINUE_MESSAGE, "Tap \"{btn_label}\"");

            manager.SetCopy(CopyConstants.CP_LOTTO_CARDS_TUTORIAL_POWER_NUMBER_MESSAGE, "Pick Your Daily Power Number");

            manager.SetCopy(CopyConstants.CP_LOTTO_CARDS_TUTORIAL_SUBMIT_MESSAGE, "Tap \"{btn_label}\"");

            manager.SetCopy(CopyConstants.CP_LOTTO_CARDS_TUTORIAL_PLAY_ALL_MESSAGE, "Play all of your\nDRAVAVANLotto Cards to Unlock the\nPower # Bonus Game.\nYou Could Win $10k Instantly!");

            manager.SetCopy(CopyConstants.CP_LOTTO_CARDS_TUTORIAL_POWERPRIZE_POPUP_HEADER, "Keep Going!");

            manager.SetCopy(CopyConstants.CP_LOTTO_CARDS_TUTORIAL_POWERPRIZE_POPUP_MESSAGE, "Play all your lotto cards today to take a shot with your power number for up to $10,000.00!");

            manager.SetCopy(CopyConstants.CP_LOTTO_CARDS_TUTORIAL_POWERPRIZE_POPUP_BUTTON_OKAY, "OK");

            manager.SetCopy(CopyConstants.CP_USER_NEEDS_UPGRADE_HEADER, "UPGRADE REQUIRED");

            manager.SetCopy(CopyConstants.CP_USER_NEEDS_UPGRADE_BODY, "In order to take advantage of this promotion, you need to upgrade your account.");

            manager.SetCopy(CopyConstants.CP_USER_NEEDS_UPGRADE_BTN_YES, "OK");

            manager.SetCopy(CopyConstants.CP_USER_NEEDS_UPGRADE_BTN_NO, "NO THANKS");

            // The power match and scratch submissions share the text "Processing..." while cards
            // use "Submitting...". Each is its own key, so one can be changed without touching the
            // others.
            manager.SetCopy(CopyConstants.CP_LP_SUBMISSION_CARDS, "Submitting...");

            manager.SetCopy(CopyConstants.CP_LP_SUBMISSION_POWERMATCH, "Processing...");

            manager.SetCopy(CopyConstants.CP_LP_SUBMISSION_SCRATCH, "Processing...");

            manager.SetCopy(CopyConstants.CP_LP_AFTER_REGISTER_ALREADY_PLAYED_HEADER, "Oops");

            manager.SetCopy(CopyConstants.CP_LP_AFTER_REGISTER_ALREADY_PLAYED_BODY, "Looks like you already played this card today!");

            manager.SetCopy(CopyConstants.CP_LP_AFTER_REGISTER_ALREADY_PLAYED_BTN, "OK");

            // Here the $ is a character inside a plain literal, not interpolation, so it stays
            // directly before the {cv_cash} token. For example, if the token becomes 50.00 the
            // line reads "You won $50.00", and a value that already carries a currency sign would
            // show two. The \n moves the email sentence to its own line.
            manager.SetCopy(CopyConstants.CP_REWARD_ERROR_CASH_AUTOCLAIM_MESSAGE, "You won ${cv_cash}\nPlease check your email for more details.");

            manager.SetCopy(CopyConstants.CP_20_PW_PROCESSING_HEADER, "Welcome, {cv_name}!");

            manager.SetCopy(CopyConstants.CP_20_PW_PROCESSING_SUB_HEADER, "Yesterday's PCHlotto Nightly Drawing is Underway!");

            // This text carries rich-text tags (a <#...> colour tag closed by </color>, and <u>
            // for underline), stored exactly as written. They only take effect if the text
            // component that shows the string interprets them; otherwise the tags show as text.
            manager.SetCopy(CopyConstants.CP_20_PW_PROCESSING_BODY, "Very soon, YOU could become a Millionaire!\nCheck back on the <#FFDE00FF><u>Did I Win?</u></color> page to see if you earned tokens or won money!");

            manager.SetCopy(CopyConstants.CP_20_PW_TODAY_BODY, "PLAY ALL of today's PCHlotto Cards and we'll <#FFDE00FF>DOUBLE</color> your tokens AND give you a <#FFDE00FF>FREE SUPERPRIZE ENTRY!</color>");

            manager.SetCopy(CopyConstants.CP_20_PW_TODAY_BTN, "PLAY NOW!");

            // {cv_number} sits inside a colour tag, so whatever replaces it takes that colour.
            // This string and CP_20_PW_MATCHED_CARDS differ only in the card wording and the time
            // word at the end.
            manager.SetCopy(CopyConstants.CP_20_PW_MATCHED_POWER_PRIZE, "You matched numbers of <#FFDE00FF>{cv_number}</color> PowerPrize Cards this week!");

            manager.SetCopy(CopyConstants.CP_20_PW_MATCHED_CARDS, "You matched numbers of <#FFDE00FF>{cv_number}</color> PCHlotto Cards yesterday!");

            // These three preloader defaults read as one sentence split over
            // CP_20_PRELOADER_ABOVE_HEADER, CP_20_PRELOADER_HEADER and
            // CP_20_PRELOADER_BELOW_HEADER, so changing one may leave the other two reading oddly.
            manager.SetCopy(CopyConstants.CP_20_PRELOADER_ABOVE_HEADER, "PLAY ALL YOUR CARDS AND UNLOCK A SHOT TO");

            manager.SetCopy(CopyConstants.CP_20_PRELOADER_HEADER, "WIN $25,000.00 INSTANTLY");

            manager.SetCopy(CopyConstants.CP_20_PRELOADER_BELOW_HEADER, "WITH THE POWER MATCH GAME!");

            // The <size=85%> and </size> tags wrap only the text after the \n, so the second line
            // is meant to display smaller than the question. Like the colour tags, they are stored
            // as written.
            manager.SetCopy(CopyConstants.CP_20_EMAIL_CONFIRMATION_BODY, "How would we contact you if you won?\n<size=85%>Please provide your primary email address below so you don't miss out on any important messages!</size>");

            manager.SetCopy(CopyConstants.CP_20_DAILY_TOKEN_BONUS_MESSAGE, "Welcome Back {cv_name}! You earned a Daily Token Bonus today!");

            manager.SetCopy(CopyConstants.CP_20_GREAT_JOB_HEADER_2X, "Your Score is Twice as NICE,");

            // The 2X header ends in a comma and the message starts a new sentence, and the \n
            // splits the message into two lines.
            manager.SetCopy(CopyConstants.CP_20_GREAT_JOB_MESSAGE_2X, "You just <#EF5C58FF>DOUBLED</color> Your Tokens! Good Job!\nContinue Now for your Change to Win Instantly");

            manager.SetCopy(CopyConstants.CP_20_GREAT_JOB_HEADER_VIP, "Way to Go!");

            // On its own, the VIP sub-header ends mid-phrase and the VIP message starts in lower
            // case. Read these two defaults together when editing either one.
            manager.SetCopy(CopyConstants.CP_20_GREAT_JOB_SUB_HEADER_VIP, "You've scored and EXTRA");

            manager.SetCopy(CopyConstants.CP_20_GREAT_JOB_MESSAGE_VIP, "for Playing Your VIP Cards Today! Continue Now for More ways to Win!");

            manager.SetCopy(CopyConstants.CP_20_GREAT_JOB_HEADER_TOKENS, "Nice Job! You've scored");

            manager.SetCopy(CopyConstants.CP_20_GREAT_JOB_MESSAGE_TOKENS, "For Playing Your PCHlotto Cards!\nContinue Now for Your Chance to Win Instantly!");

            // The disclaimer is the last default set. Keys declared above that never appear in
            // this method get no text from it.
            manager.SetCopy(CopyConstants.CP_20_GREAT_JOB_DISCLAIMER, "Tokens can be redeemed for additional prize opportunities in the DRAVAVAN Rewards Token Exchange.");
        }



        #endregion
    }
}
