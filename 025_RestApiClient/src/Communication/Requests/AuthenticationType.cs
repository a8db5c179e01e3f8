/*
 * Names two authentication choices: Windows NT, or user name with password.
 */
namespace RestApiClient.Communication.Requests
{
    public enum AuthenticationType
    {
        WindowsNT,
        UserPassword
    }
}
