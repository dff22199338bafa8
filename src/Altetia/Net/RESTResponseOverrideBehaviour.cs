namespace Altetia.Net
{
    /// <summary>
    /// NORMAL sends the request; FORCE_SUCCESS and FORCE_FAILURE send nothing and answer with the
    /// data filled by the service's override hooks.
    /// </summary>
    public enum RESTResponseOverrideBehaviour
    {
        NORMAL,
        FORCE_SUCCESS,
        FORCE_FAILURE
    }
}
