// Stands in for the DevExpress.XtraGrid.Views.Grid event arguments and delegates (clicks, styles, menus, editors).
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class RowClickEventArgs : MouseEventArgs
    {
        public RowClickEventArgs(MouseEventArgs me, int rowHandle) : base(me.Button, me.Clicks, me.X, me.Y, me.Delta) { RowHandle = rowHandle; }
        public int RowHandle { get; }
        public bool Handled { get; set; }
    }
    public delegate void RowClickEventHandler(object sender, RowClickEventArgs e);

    public class RowCellClickEventArgs : MouseEventArgs
    {
        public RowCellClickEventArgs(MouseEventArgs me, int rowHandle, GridColumn column) : base(me.Button, me.Clicks, me.X, me.Y, me.Delta) { RowHandle = rowHandle; Column = column; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object CellValue { get; set; }
        public bool Handled { get; set; }
    }
    public delegate void RowCellClickEventHandler(object sender, RowCellClickEventArgs e);

    public class RowStyleEventArgs : EventArgs
    {
        public RowStyleEventArgs(int rowHandle, GridRowCellState state, AppearanceObject appearance) { RowHandle = rowHandle; State = state; Appearance = appearance; }
        public int RowHandle { get; }
        public GridRowCellState State { get; }
        public AppearanceObject Appearance { get; }
        public bool HighPriority { get; set; }
    }
    public delegate void RowStyleEventHandler(object sender, RowStyleEventArgs e);

    public class RowCellStyleEventArgs : EventArgs
    {
        public RowCellStyleEventArgs(int rowHandle, GridColumn column, GridRowCellState state, AppearanceObject appearance) { RowHandle = rowHandle; Column = column; State = state; Appearance = appearance; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public GridRowCellState State { get; }
        public AppearanceObject Appearance { get; }
        public object CellValue { get; set; }
    }
    public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);

    public enum GridMenuType { User, Summary, Column, Group, Row, AutoFilter }

    public class PopupMenuShowingEventArgs : EventArgs
    {
        public PopupMenuShowingEventArgs(GridMenuType menuType, DevExpress.XtraGrid.Menu.GridViewMenu menu, GridHitInfo hitInfo, bool allow)
        {
            MenuType = menuType; Menu = menu; HitInfo = hitInfo; Allow = allow;
        }
        public GridMenuType MenuType { get; }
        public DevExpress.XtraGrid.Menu.GridViewMenu Menu { get; set; }
        public GridHitInfo HitInfo { get; }
        public Point Point => HitInfo?.HitPoint ?? Point.Empty;
        public bool Allow { get; set; }
        public bool ShowCustomMenu { get; set; }
    }
    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);

    public class GridMenuItemClickEventArgs : EventArgs
    {
        public GridMenuItemClickEventArgs(GridColumn column, DevExpress.Data.SummaryItemType summaryType, string summaryFormat, GridMenuType menuType, DXMenuItem dxMenuItem, GridHitInfo hitInfo)
        {
            Column = column; SummaryType = summaryType; SummaryFormat = summaryFormat; MenuType = menuType; DXMenuItem = dxMenuItem; HitInfo = hitInfo;
        }
        public GridColumn Column { get; }
        public DevExpress.Data.SummaryItemType SummaryType { get; set; }
        public string SummaryFormat { get; set; }
        public GridMenuType MenuType { get; }
        public DXMenuItem DXMenuItem { get; }
        public GridHitInfo HitInfo { get; }
        public bool Handled { get; set; }
    }
    public delegate void GridMenuItemClickEventHandler(object sender, GridMenuItemClickEventArgs e);

    /// <summary>A column's filter drop-down.</summary>
    public class FilterPopup
    {
        public FilterPopup(ColumnView view, GridColumn column) { View = view; Column = column; }
        public ColumnView View { get; }
        public GridColumn Column { get; }
    }

    /// <summary>A column's filter drop-down with a checked list of values.</summary>
    public class CheckedColumnFilterPopup : FilterPopup
    {
        public CheckedColumnFilterPopup(ColumnView view, GridColumn column, RepositoryItem item) : base(view, column) { Item = item; }
        public RepositoryItem Item { get; }
    }

    public class CustomRowCellEditEventArgs : EventArgs
    {
        public CustomRowCellEditEventArgs(int rowHandle, GridColumn column, RepositoryItem repositoryItem) { RowHandle = rowHandle; Column = column; RepositoryItem = repositoryItem; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public RepositoryItem RepositoryItem { get; set; }
    }
    public delegate void CustomRowCellEditEventHandler(object sender, CustomRowCellEditEventArgs e);

    public class RowIndicatorCustomDrawEventArgs : CustomDrawEventArgs
    {
        public RowIndicatorCustomDrawEventArgs(DevExpress.Utils.Drawing.GraphicsCache cache, int rowHandle, Rectangle bounds, AppearanceObject appearance) : base(cache, bounds, appearance) { RowHandle = rowHandle; }
        public int RowHandle { get; }
    }
    public delegate void RowIndicatorCustomDrawEventHandler(object sender, RowIndicatorCustomDrawEventArgs e);

    public class FooterCellCustomDrawEventArgs : CustomDrawEventArgs
    {
        public FooterCellCustomDrawEventArgs(DevExpress.Utils.Drawing.GraphicsCache cache, int rowHandle, GridColumn column, Rectangle bounds, AppearanceObject appearance) : base(cache, bounds, appearance) { RowHandle = rowHandle; Column = column; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
    }
    public delegate void FooterCellCustomDrawEventHandler(object sender, FooterCellCustomDrawEventArgs e);

    public class RowHeightEventArgs : EventArgs
    {
        public RowHeightEventArgs(int rowHandle, int rowHeight) { RowHandle = rowHandle; RowHeight = rowHeight; }
        public int RowHandle { get; }
        public int RowHeight { get; set; }
    }
    public delegate void RowHeightEventHandler(object sender, RowHeightEventArgs e);
}
