/*
 * IUserRole has an empty body and imposes no contract.
 */
namespace TorvoVel.Authorization
{
    public interface IUserRole
    {
    }
}
