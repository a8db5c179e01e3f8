/*
 * ISuperUser has no members, so implementing it adds no obligations.
 */
namespace TorvoVel.Authorization
{
    public interface ISuperUser
    {
    }
}
