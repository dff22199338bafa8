namespace DRAVAVAN.Common.SDK
{
    /// <summary>
    /// Type of a Leanplum action argument, in the order of the default-value fields of
    /// LPActionArgVO; it is sent as its integer value.
    /// </summary>
    public enum LPActionTypeEnum
    {
        FLOAT,
        INT,
        STRING,
        BOOL,
        FILE,
        COLOR,
        ACTION
    }
}
