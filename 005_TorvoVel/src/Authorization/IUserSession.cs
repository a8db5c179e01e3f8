/*
 * IUserSession declares no members for implementers to define.
 */
namespace TorvoVel.Authorization
{
    public interface IUserSession
    {
    }
}
