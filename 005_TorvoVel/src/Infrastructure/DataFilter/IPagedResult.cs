/*
 * Generic in T but declares no members; each T gives a distinct interface type.
 */
namespace TorvoVel.Infrastructure.DataFilter
{
    public interface IPagedResult<T>
    {
    }
}
