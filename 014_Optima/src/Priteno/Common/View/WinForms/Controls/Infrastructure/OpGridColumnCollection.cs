/*
 * Column collection for a DevExpress column view whose CreateColumn override makes every column
 * the collection builds on its own an OpGridColumn rather than a plain GridColumn.
 */
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using OpGridColumn = Optima.Common.View.WinForms.Controls.OpGridColumn;
namespace Priteno.Common.View.WinForms.Controls.Infrastructure;

public class OpGridColumnCollection(DevExpress.XtraGrid.Views.Base.ColumnView view) 
    : DevExpress.XtraGrid.Columns.GridColumnCollection(view)
{
    protected override DevExpress.XtraGrid.Columns.GridColumn CreateColumn()
    {
        return new OpGridColumn();
    }
}
