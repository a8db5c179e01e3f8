/*
 * IOperatorWmsAuthorizationResponse declares no members for implementers to provide.
 */
namespace TorvoVel.Authorization
{
    public interface IOperatorWmsAuthorizationResponse
    {
    }
}
