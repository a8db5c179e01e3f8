/*
 * IAuthorizationResponse is an empty interface with nothing to implement.
 */
namespace TorvoVel.Authorization
{
    public interface IAuthorizationResponse
    {
    }
}
