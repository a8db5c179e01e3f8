/*
 * Returns the entity info collection that IFilterParser's parse and convert methods take.
 */
namespace Optima.Common.Logic.Filters
{
    public interface IFilterColumnReader
    {
        DatabaseEntityInfoCollection GetTableInfoCollection();
    }
}
