/*
 * Converts one value or an array of values; convertType defaults to false.
 */
namespace Optima.Common.DataAccess.Querying
{
    public interface IFieldValueConverter
    {
        object ConvertValue(object value, bool convertType = false);
        object[] ConvertValues(object[] values, bool convertType = false);
    }
}
