/*
 * Extends the customizable list contract for data the caller supplies directly: field names and
 * object arrays of row values.
 */
using System.Data;

namespace Optima.Common.DataAccess
{
    public interface ICustomizableUnboundListDataProvider : ICustomizableListDataProvider
    {
        void SetNonCustomizedFields(string[] fieldNames);

        void SetFirstRowValues(object[] values);

        void LoadData(DataTable results, string[] fieldNames, object[][] values);
    }
}
