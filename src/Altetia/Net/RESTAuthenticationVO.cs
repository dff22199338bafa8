/*
 * Holds an authentication type together with the username and password passed to its constructor,
 * in public writable fields.
 */
namespace Altetia.Net
{
    public class RESTAuthenticationVO
    {
        public RESTAuthenticationType Type;
        public string Username;
        public string Password;

        public RESTAuthenticationVO(RESTAuthenticationType _type, string _username, string _password)
        {
            Type = _type;
            Username = _username;
            Password = _password;
        }
    }
}
