/*
 * Writes one field value of the row that has the given key.
 */
namespace Optima.Common.DataAccess
{
    public interface IWritableDataProvider
    {
        void SetValue(object keyValue, string fieldName, object value);
    }
}
