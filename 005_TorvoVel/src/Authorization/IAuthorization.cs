/*
 * IAuthorization declares no members and serves only as a named type.
 */
namespace TorvoVel.Authorization
{
    public interface IAuthorization
    {
    }
}
