/*
 * Unwraps a DataRowView item to its underlying DataRow and passes any other item, including null,
 * through unchanged.
 */
using System.Data;

namespace Optima.Common.View.WinForms.Common
{
    public class DataRowHelper
    {
        public static object ConvertToDataRow(object item) 
        {
            DataRowView dataRowView = item as DataRowView;
            return dataRowView != null ? dataRowView.Row : item;
        }
    }
}
