namespace Altetia.Net
{
    /// <summary>
    /// Kind of authentication a RESTService adds to its request headers.
    /// </summary>
    public enum RESTAuthenticationType
    {
        BASIC
    }
}
