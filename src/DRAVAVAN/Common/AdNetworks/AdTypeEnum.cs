namespace DRAVAVAN.Common.AdNetworks
{
    /// <summary>
    /// The kind of ad a context asks a provider for.
    /// </summary>
    public enum AdTypeEnum
    {
        INTERSTITIAL,
        REWARDED_VIDEO,
        OFFER_WALL
    }
}
