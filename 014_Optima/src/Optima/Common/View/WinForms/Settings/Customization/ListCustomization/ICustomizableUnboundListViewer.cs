/*
 * Viewer over an unbound list control. It exposes the data source, row count and unbound column
 * names, updates user column types, and steps from a given row to the previous or next visible
 * row.
 */
using System.Collections.Generic;

namespace Optima.Common.View.WinForms.Settings.Customization.ListCustomization
{
    public interface ICustomizableUnboundListViewer
    {
        ICustomizableUnboundListControl UnboundListControl { get; }
        object DataSource { get; }
        int RowCount { get; }
        IList<string> GetUnboundDataColumnNames();
        void UpdateUserColumnsUnboundTypes(bool canCustomizeUnbound);
        object GetPrevVisibleRow(object row);
        object GetNextVisibleRow(object row);
    }
}
