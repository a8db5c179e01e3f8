/*
 * IUserOperatorWMS declares no members, so any class may implement it.
 */
namespace TorvoVel.Authorization
{
    public interface IUserOperatorWMS
    {
    }
}
