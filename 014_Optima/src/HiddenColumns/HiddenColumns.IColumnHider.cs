/*
 * Contract for registering a hidden column by name together with a sort order.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;

namespace HiddenColumns
{
    internal interface IColumnHider
    {
        void AddHiddenColumn(string columnName, SortOrder sortOrder);
    }
}
