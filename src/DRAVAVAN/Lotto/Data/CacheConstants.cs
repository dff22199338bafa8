namespace DRAVAVAN.Lotto.Data
{
    /// <summary>
    /// Contains constant values related to caching, such as groups, enforced item limits, etc.
    /// </summary>
    public static class CacheConstants
    {
        /// <summary>
        /// Cache group key; every caller that puts or evicts UI images must use this same string or
        /// the entries land in a separate group.
        /// </summary>
        public const string GROUP_UI_IMAGES = "CG_UIImages";
    }
}
