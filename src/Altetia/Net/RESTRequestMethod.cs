namespace Altetia.Net
{
    /// <summary>
    /// HTTP method of a RESTService call: GET sends the params in the query string, POST sends
    /// them and any binary data as a form.
    /// </summary>
    public enum RESTRequestMethod
    {
        GET,
        POST
    }
}
