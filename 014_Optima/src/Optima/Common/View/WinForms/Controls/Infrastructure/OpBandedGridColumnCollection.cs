/*
 * Banded grid column collection whose column factory returns OpBandedGridColumn, so every column
 * this collection creates itself is of that type rather than the base banded column.
 */
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

using OpBandedGridColumn = Priteno.Common.View.WinForms.Controls.OpBandedGridColumn;
namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    public class OpBandedGridColumnCollection : DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumnCollection
    {
        public OpBandedGridColumnCollection(DevExpress.XtraGrid.Views.Base.ColumnView view) : base(view)
        {
        }

        protected override DevExpress.XtraGrid.Columns.GridColumn CreateColumn()
        {
            return new OpBandedGridColumn();
        }
    }
}
