/*
 * Sort direction choices, where None is 0 and therefore the default.
 */
namespace Optima.Common.DataAccess.Slowniki.Infrastructure
{
    public enum OrderKind
    {
        None,
        Asc,
        Desc
    }
}
