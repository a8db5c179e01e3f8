/*
 * IGetGroupResponse is an empty interface that only names a type.
 */
namespace TorvoVel.Groups
{
    public interface IGetGroupResponse
    {
    }
}
