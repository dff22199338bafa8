namespace DRAVAVAN.Lotto.Facebook
{
    /// <summary>
    /// Enumerator with the common code constants with event codes for Facebook services
    /// </summary>
    public enum FacebookEventCodeEnum
    {
        /// <summary>
        /// 0 means success; every other code is a failure kind, so checks should compare against OK
        /// rather than a specific error.
        /// </summary>
        OK = 0,
        GENERAL_ERROR = 1,
        USER_NOT_LOGGED_IN = 2,
        INSUFFICIENT_PERMISSIONS = 3
    }
}
