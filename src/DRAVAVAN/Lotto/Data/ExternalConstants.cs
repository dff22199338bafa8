namespace DRAVAVAN.Lotto.Data
{
    /// <summary>
    /// All constants used for external interactions (Leanplum, AppsFlyer, Round 1, etc.)
    /// </summary>
    public static class ExternalConstants
    {
        //Different platforms with different keys for push promo
        public const string PUSH_PROMO_KEY = "promo";
    }

}
