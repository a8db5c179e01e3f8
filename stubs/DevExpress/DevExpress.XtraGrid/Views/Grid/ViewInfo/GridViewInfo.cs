// Stands in for DevExpress.XtraGrid.Views.Grid.ViewInfo: the grid view's layout information and hit-test results; no painting.
using System;
using System.Drawing;
using System.Linq;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Drawing;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    /// <summary>The grid view's layout, read from the DataGridView that shows it.</summary>
    public class GridViewInfo : BaseViewInfo
    {
        public GridViewInfo(GridView view) : base(view) { }
        /// <summary>Gives a cell its appearance: the cached one when allowed, else the row's and column's, styled by RowCellStyle when conditions are allowed.</summary>
        protected virtual void UpdateCellAppearanceCore(GridCellInfo cell, bool allowCache, bool allowCondition, DevExpress.Utils.AppearanceObject cachedAppearance)
        {
            if (cell == null || View == null) return;
            cell.Appearance = allowCache && cachedAppearance != null ? cachedAppearance : View.GetCellAppearance(cell.RowHandle, cell.Column, allowCondition);
        }
        public new GridView View => (GridView)base.View;
        /// <summary>
        /// Everything below is measured on the WinForms DataGridView that this stub's grid shows,
        /// with row handles taken as its row indexes. The real view info calculates and paints its
        /// own layout.
        /// </summary>
        private System.Windows.Forms.DataGridView ViewHost => View?.GridControl?.ViewHost;
        /// <summary>How many rows fit in the view.</summary>
        public GridRowsLoadInfo RowsLoadInfo => ViewHost == null ? null : new GridRowsLoadInfo(ViewHost.DisplayedRowCount(false));
        public int MinRowHeight => ViewHost?.RowTemplate.Height ?? 20;
        public int LevelIndent => View?.LevelIndent > 0 ? View.LevelIndent : 20;
        public GridViewRects ViewRects => new GridViewRects(ViewHost);
        /// <summary>The row's place in the view.</summary>
        public GridRowInfo GetGridRowInfo(int rowHandle)
        {
            var host = ViewHost;
            // Negative handles, such as group rows, give null here. A row scrolled out of view
            // still gets a row info, because DataGridView gives it an empty rectangle, which the
            // offset then moves to the host's top-left corner. The real view info also lays out
            // group rows and gives null for rows that are not shown.
            if (host == null || rowHandle < 0 || rowHandle >= host.RowCount) return null;
            var r = host.GetRowDisplayRectangle(rowHandle, false);
            r.Offset(host.Left, host.Top);
            return new GridDataRowInfo(this, rowHandle) { Bounds = r };
        }
        /// <summary>The headers' places.</summary>
        public GridColumnsInfo ColumnsInfo
        {
            get
            {
                var info = new GridColumnsInfo();
                var host = ViewHost;
                if (host == null) return info;
                foreach (System.Windows.Forms.DataGridViewColumn dc in host.Columns)
                {
                    if (!(dc.Tag is GridColumn col)) continue;
                    var r = host.GetCellDisplayRectangle(dc.Index, -1, false);
                    r.Offset(host.Left, host.Top);
                    info.Add(new GridColumnInfoArgs(col) { Bounds = r, Caption = col.GetCaption() });
                }
                return info;
            }
        }
        /// <summary>The footer: a cell per visible column with its first summary.</summary>
        public GridFooterInfo FooterInfo
        {
            get
            {
                var info = new GridFooterInfo();
                foreach (var ci in ColumnsInfo)
                {
                    var item = ci.Column.Summary.Count > 0 ? ci.Column.Summary[0] : null;
                    var value = item?.SummaryValue;
                    info.Cells.Add(new GridFooterCellInfoArgs { Column = ci.Column, SummaryItem = item, Value = value, DisplayText = item?.GetDisplayText(value, false) ?? string.Empty, Bounds = ci.Bounds });
                }
                return info;
            }
        }
        /// <summary>The least height an editor needs for the given appearances.</summary>
        public virtual int CalcMinEditorHeight(DevExpress.Utils.AppearanceObject[] styles)
        {
            int h = 0;
            foreach (var a in styles) if (a != null) h = Math.Max(h, a.GetFont().Height + 4);
            return h;
        }
    }

    public class GridRowsLoadInfo
    {
        public GridRowsLoadInfo(int resultRowCount) { ResultRowCount = resultRowCount; }
        public int ResultRowCount { get; }
    }

    /// <summary>The main areas of a view.</summary>
    public class GridViewRects
    {
        public GridViewRects(System.Windows.Forms.DataGridView host)
        {
            if (host == null) return;
            // Client and Rows both cover the whole control, and EmptyRows is always empty in this
            // stub. The real view keeps the headers, the rows and the empty space below them
            // apart.
            Client = host.Bounds;
            Rows = host.Bounds;
            EmptyRows = Rectangle.Empty;
        }
        public Rectangle Client { get; }
        public Rectangle Rows { get; }
        public Rectangle EmptyRows { get; }
    }

    public class GridColumnsInfo : System.Collections.Generic.List<GridColumnInfoArgs>
    {
        public GridColumnInfoArgs FirstColumnInfo => Count > 0 ? this[0] : new GridColumnInfoArgs(null);
        public GridColumnInfoArgs LastColumnInfo => Count > 0 ? this[Count - 1] : new GridColumnInfoArgs(null);
    }

    public class GridFooterInfo
    {
        public System.Collections.Generic.List<GridFooterCellInfoArgs> Cells { get; } = new System.Collections.Generic.List<GridFooterCellInfoArgs>();
        public Rectangle Bounds => Cells.Count == 0 ? Rectangle.Empty : Rectangle.FromLTRB(Cells.Min(c => c.Bounds.Left), Cells.Min(c => c.Bounds.Top), Cells.Max(c => c.Bounds.Right), Cells.Max(c => c.Bounds.Bottom));
    }

    /// <summary>A row footer's summaries.</summary>
    public class GridRowFooterInfo
    {
        public System.Collections.Generic.List<GridFooterCellInfoArgs> Cells { get; } = new System.Collections.Generic.List<GridFooterCellInfoArgs>();
        public Rectangle Bounds { get; set; }
    }

    public enum GridHitTest
    {
        None, Row, RowCell, RowIndicator, RowEdge, RowPreview, RowDetail, RowFooter, RowGroupCheckSelector, RowGroupButton, GroupPanel, GroupPanelColumn,
        GroupPanelColumnFilterButton, Column, ColumnEdge, ColumnButton, ColumnFilterButton, ColumnPanel, Footer, FooterCell, GroupFooter, EmptyRow,
        CustomizationForm, FilterPanel, FilterPanelCloseButton, FixedLeftDiv, FixedRightDiv, VScrollBar, HScrollBar, MasterTabPageHeader, ViewCaption
    }

    /// <summary>What lies at a point of a grid view.</summary>
    public class GridHitInfo
    {
        public GridHitInfo() { }
        public GridHitTest HitTest { get; set; } = GridHitTest.None;
        public Point HitPoint { get; set; }
        public int RowHandle { get; set; } = GridControl.InvalidRowHandle;
        public GridColumn Column { get; set; }
        public BaseView View { get; set; }
        /// <summary>The list index of the row at the point.</summary>
        public int ListSourceRowIndex => View is ColumnView cv ? cv.GetDataSourceRowIndex(RowHandle) : GridControl.InvalidRowHandle;
        public bool IsValid => HitTest != GridHitTest.None;
        public bool InRow => HitTest == GridHitTest.Row || HitTest == GridHitTest.RowCell || HitTest == GridHitTest.RowIndicator || HitTest == GridHitTest.RowPreview;
        public bool InRowCell => HitTest == GridHitTest.RowCell;
        public bool InColumn => HitTest == GridHitTest.Column || HitTest == GridHitTest.ColumnFilterButton;
        public bool InColumnPanel => InColumn || HitTest == GridHitTest.ColumnPanel;
        public bool InGroupPanel => HitTest == GridHitTest.GroupPanel || HitTest == GridHitTest.GroupPanelColumn;
        public bool InFooter => HitTest == GridHitTest.Footer || HitTest == GridHitTest.FooterCell;
        /// <summary>
        /// This is always false in this stub, since no group rows are hit-tested. The real
        /// GridHitInfo is true when the point lies on a group row.
        /// </summary>
        public bool InGroupRow => false;
        public bool InFilterPanel => HitTest == GridHitTest.FilterPanel;
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    /// <summary>The object a cell's tool tip is about.</summary>
    public class CellToolTipInfo
    {
        public CellToolTipInfo(int rowHandle, GridColumn column, object normal) { RowHandle = rowHandle; Column = column; Normal = normal; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object Normal { get; }
        public override bool Equals(object obj) => obj is CellToolTipInfo o && o.RowHandle == RowHandle && o.Column == Column;
        public override int GetHashCode() => RowHandle ^ (Column?.GetHashCode() ?? 0);
    }

    /// <summary>A row's place in the view.</summary>
    public class GridRowInfo
    {
        public GridRowInfo(GridViewInfo viewInfo, int rowHandle) { ViewInfo = viewInfo; RowHandle = rowHandle; }
        public GridViewInfo ViewInfo { get; }
        public int RowHandle { get; }
        public Rectangle Bounds { get; set; }
        public bool IsDataRow => RowHandle >= 0;
        public System.Collections.Generic.List<GridRowFooterInfo> RowFooters { get; } = new System.Collections.Generic.List<GridRowFooterInfo>();
    }

    public class GridDataRowInfo : GridRowInfo
    {
        public GridDataRowInfo(GridViewInfo viewInfo, int rowHandle) : base(viewInfo, rowHandle) { }
    }

    /// <summary>A cell's place and value.</summary>
    public class GridCellInfo
    {
        public GridCellInfo(GridColumnInfoArgs columnInfo, GridDataRowInfo rowInfo, Rectangle bounds) { ColumnInfo = columnInfo; RowInfo = rowInfo; Bounds = bounds; }
        public GridColumnInfoArgs ColumnInfo { get; }
        public GridDataRowInfo RowInfo { get; }
        public GridColumn Column => ColumnInfo?.Column;
        public int RowHandle => RowInfo?.RowHandle ?? GridControl.InvalidRowHandle;
        public Rectangle Bounds { get; set; }
        public Rectangle CellValueRect { get; set; }
        public object CellValue { get; set; }
        public DevExpress.Utils.AppearanceObject Appearance { get; set; }
        public DevExpress.XtraEditors.Repository.RepositoryItem Editor { get; set; }
        public Rectangle CellButtonRect { get; set; }
        /// <summary>The editor's view info of the cell.</summary>
        public DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo ViewInfo { get; set; }
    }
}
