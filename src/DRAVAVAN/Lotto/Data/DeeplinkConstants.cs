/*
 * String keys for deeplink handling: three launch activity types, then deeplink targets for login,
 * prize wheel, free chips, lotto path, number checking, main menu and Blast Mode.
 */
namespace DRAVAVAN.Lotto.Data
{
    /// <summary>
    /// Contains deeplink related constants
    /// </summary>
    public static class DeeplinkConstants
    {
        /// <summary>
        /// Activity types are camel-cased while the targets are lowercase, so
        /// LAUNCH_ACTIVITY_TYPE_LOTTOPATH and DEEPLINK_LOTTO_PATH differ only by one capital
        /// letter.
        /// </summary>
        public const string LAUNCH_ACTIVITY_TYPE_DEEPLINK = "deeplink";
        public const string LAUNCH_ACTIVITY_TYPE_LOTTOCARD = "lottoCard";
        public const string LAUNCH_ACTIVITY_TYPE_LOTTOPATH = "lottoPath";
        public const string DEEPLINK_LOGIN = "login";
        public const string DEEPLINK_BLAST_PRIZE_WHEEL = "prizewheel";
        public const string DEEPLINK_BLAST_FREE_CHIPS = "freechips";
        public const string DEEPLINK_LOTTO_PATH = "lottopath";
        public const string DEEPLINK_CHECK_NUMBERS = "checknumbers";
        public const string DEEPLINK_MAIN_MENU = "mainmenu";
        // To trigger the Blast Mode from DFP
        public const string DEEPLINK_BLAST_MODE = "blastmode";
    }
};
