/*
 * Username and password serialized as the JSON body of the plain login request.
 */
namespace RestApiClient.Communication.Requests
{
    public class Credentials
    {
        public string Username { get; set; }

        public string Password { get; set; }
    }
}
