/*
 * Writes one filter at a time by insert, update or remove, returning nothing.
 */
namespace Optima.Common.Logic.Filters.Repository
{
    public interface IFilterMapper
    {
        void Insert(IFilter filter);
        void Update(IFilter filter);
        void Remove(IFilter filter);
    }
}
