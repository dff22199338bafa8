namespace DRAVAVAN.Lotto.Data
{
    /// <summary>
    /// Various constants used to forcing autologins from launch URL or attribution links
    /// </summary>
    public static class AutoLoginConstants
    {
        /// <summary>
        /// These strings name the source that forced an auto-login; they are compared as exact
        /// text, so changing one breaks matching against stored or reported values.
        /// </summary>
        public const string APPS_FLYER = "apps_flyer";
        public const string LAUNCH_URL = "launch_url";
        public const string PUSH_NOTIFICATION = "push_notification";
        public const string NONE = "none";
    }
}
