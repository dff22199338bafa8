namespace DRAVAVAN.Lotto.Data
{
    /// <summary>
    /// POSITION is used for PowerBall, business rule states if the host is in charge if the picks it should be on HALF mode else should be FULL
    /// </summary>
    public static class HostPositionConstants
    {
        /// <summary>
        /// Only two positions exist; code storing this as an int should treat any other value as
        /// invalid.
        /// </summary>
        public const int HOST_POSITION_HALF = 0;
        public const int HOST_POSITION_FULL = 1;
    }
}
