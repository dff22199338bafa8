namespace DRAVAVAN.Common.SDK
{
    /// <summary>
    /// Leanplum action kinds, sent as their integer value.
    /// </summary>
    public enum LPActionKindEnum
    {
        MESSAGE = 1,
        ACTION = 2
    }
}
