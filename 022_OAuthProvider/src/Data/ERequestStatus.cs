/*
 * Request outcomes; 200 and above match HTTP status codes, and 0 marks a failure without any HTTP
 * status.
 */
namespace OAuthProvider.Data
{
    public enum ERequestStatus
    {
        NoResponseFromServer = 0,
        InvalidUri = 1,
        Aborted = 2,
        UnknownError = 3,
        Success = 200,
        BadRequest = 400,
        Unauthorized = 401,
        NotFound = 404,
        ServerSideError = 500
    }
}
