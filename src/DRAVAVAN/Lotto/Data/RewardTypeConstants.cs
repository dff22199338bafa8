namespace DRAVAVAN.Lotto.Data
{
    /// <summary>
    /// All constants used for LedgerManager, defines values used on it.
    /// </summary>
    public static class RewardTypeConstants
    {
        //Blast and local types
        public const int REWARD_TYPE_CHIPS = 0;
        /// <summary>
        /// Local reward types are ints while the promo server sends strings; the two sets must be
        /// mapped explicitly, since 0 here is chips but the server uses "chips".
        /// </summary>
        public const int REWARD_TYPE_TOKENS = 1;
        public const int REWARD_TYPE_CASH = 2;

        //Promo server types
        public const string PROMO_REWARD_TYPE_TOKENS = "dravavan_tokens";
        public const string PROMO_REWARD_TYPE_CHIPS = "chips";
    }
}
