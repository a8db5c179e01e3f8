/*
 * IUserFunction declares no members and only names a type.
 */
namespace TorvoVel.Authorization
{
    public interface IUserFunction
    {
    }
}
