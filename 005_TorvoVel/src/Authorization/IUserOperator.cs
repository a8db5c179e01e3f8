/*
 * IUserOperator is empty, so implementers need supply nothing.
 */
namespace TorvoVel.Authorization
{
    public interface IUserOperator
    {
    }
}
