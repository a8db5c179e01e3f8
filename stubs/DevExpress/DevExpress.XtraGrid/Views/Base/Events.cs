// Stands in for the DevExpress.XtraGrid.Views.Base event arguments and delegates the views raise.
using System;
using System.ComponentModel;
using System.Drawing;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>
    /// Event-argument classes and handler delegates for grid views; each class only stores what its
    /// constructor receives, exposes a few settable members a handler can change (such as Allow,
    /// Visible, Valid, Result or DisplayText), and derives a few values from stored ones, and
    /// nothing here raises the events or reads those settings back.
    /// </summary>
    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle) { PrevFocusedRowHandle = prevFocusedRowHandle; FocusedRowHandle = focusedRowHandle; }
        public int PrevFocusedRowHandle { get; }
        public int FocusedRowHandle { get; }
    }
    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public class FocusedColumnChangedEventArgs : EventArgs
    {
        public FocusedColumnChangedEventArgs(GridColumn prevFocusedColumn, GridColumn focusedColumn) { PrevFocusedColumn = prevFocusedColumn; FocusedColumn = focusedColumn; }
        public GridColumn PrevFocusedColumn { get; }
        public GridColumn FocusedColumn { get; }
    }
    public delegate void FocusedColumnChangedEventHandler(object sender, FocusedColumnChangedEventArgs e);

    public class RowEventArgs : EventArgs
    {
        public RowEventArgs(int rowHandle) { RowHandle = rowHandle; }
        public int RowHandle { get; }
    }
    public delegate void RowEventHandler(object sender, RowEventArgs e);

    public class RowObjectEventArgs : RowEventArgs
    {
        public RowObjectEventArgs(int rowHandle, object row) : base(rowHandle) { Row = row; }
        public object Row { get; }
    }
    public delegate void RowObjectEventHandler(object sender, RowObjectEventArgs e);

    public class RowAllowEventArgs : RowEventArgs
    {
        public RowAllowEventArgs(int rowHandle, bool allow) : base(rowHandle) { Allow = allow; }
        public bool Allow { get; set; }
    }
    public delegate void RowAllowEventHandler(object sender, RowAllowEventArgs e);

    public class RowDeletedEventArgs : RowObjectEventArgs
    {
        public RowDeletedEventArgs(int rowHandle, object row) : base(rowHandle, row) { }
    }
    public delegate void RowDeletedEventHandler(object sender, RowDeletedEventArgs e);

    public class CellValueChangedEventArgs : RowEventArgs
    {
        public CellValueChangedEventArgs(int rowHandle, GridColumn column, object value) : base(rowHandle) { Column = column; Value = value; }
        public GridColumn Column { get; }
        public object Value { get; }
    }
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class CustomColumnDisplayTextEventArgs : EventArgs
    {
        public CustomColumnDisplayTextEventArgs(int rowHandle, GridColumn column, object value, string displayText, int listSourceRowIndex)
        {
            RowHandle = rowHandle; Column = column; Value = value; DisplayText = displayText; ListSourceRowIndex = listSourceRowIndex;
        }
        public int RowHandle { get; }
        public int GroupRowHandle => RowHandle;
        public int ListSourceRowIndex { get; }
        public GridColumn Column { get; }
        public object Value { get; }
        public string DisplayText { get; set; }
        public bool IsForGroupRow => RowHandle < 0 && RowHandle != GridControl.InvalidRowHandle && RowHandle != GridControl.AutoFilterRowHandle && RowHandle != GridControl.NewItemRowHandle;
    }
    public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);

    public class CustomColumnDataEventArgs : EventArgs
    {
        public CustomColumnDataEventArgs(GridColumn column, int listSourceRowIndex, object value, bool isGet, object row)
        {
            Column = column; ListSourceRowIndex = listSourceRowIndex; Value = value; IsGetData = isGet; Row = row;
        }
        public GridColumn Column { get; }
        public int ListSourceRowIndex { get; }
        public object Value { get; set; }
        public bool IsGetData { get; }
        public bool IsSetData => !IsGetData;
        public object Row { get; }
    }
    public delegate void CustomColumnDataEventHandler(object sender, CustomColumnDataEventArgs e);

    public class CustomColumnSortEventArgs : EventArgs
    {
        public CustomColumnSortEventArgs(GridColumn column, object value1, object value2, ColumnSortOrder sortOrder, int listSourceRow1, int listSourceRow2, object row1, object row2)
        {
            Column = column; Value1 = value1; Value2 = value2; SortOrder = sortOrder; ListSourceRowIndex1 = listSourceRow1; ListSourceRowIndex2 = listSourceRow2; RowObject1 = row1; RowObject2 = row2;
        }
        public GridColumn Column { get; }
        public object Value1 { get; }
        public object Value2 { get; }
        public ColumnSortOrder SortOrder { get; }
        public int ListSourceRowIndex1 { get; }
        public int ListSourceRowIndex2 { get; }
        public object RowObject1 { get; }
        public object RowObject2 { get; }
        public int Result { get; set; }
        public bool Handled { get; set; }
    }
    public delegate void CustomColumnSortEventHandler(object sender, CustomColumnSortEventArgs e);

    public class RowFilterEventArgs : HandledEventArgs
    {
        public RowFilterEventArgs(int listSourceRow) { ListSourceRow = listSourceRow; Visible = true; }
        public int ListSourceRow { get; }
        public bool Visible { get; set; }
    }
    public delegate void RowFilterEventHandler(object sender, RowFilterEventArgs e);

    public class ValidateRowEventArgs : RowObjectEventArgs
    {
        public ValidateRowEventArgs(int rowHandle, object row) : base(rowHandle, row) { }
        public bool Valid { get; set; } = true;
        public string ErrorText { get; set; } = string.Empty;
    }
    public delegate void ValidateRowEventHandler(object sender, ValidateRowEventArgs e);

    public class ExceptionEventArgs : EventArgs
    {
        public ExceptionEventArgs(string errorText, Exception exception) { ErrorText = errorText; Exception = exception; }
        public string ErrorText { get; set; }
        public string WindowCaption { get; set; } = string.Empty;
        public Exception Exception { get; }
        public ExceptionMode ExceptionMode { get; set; } = ExceptionMode.DisplayError;
    }

    public class InvalidRowExceptionEventArgs : ExceptionEventArgs
    {
        public InvalidRowExceptionEventArgs(int rowHandle, string errorText, object row) : base(errorText, null) { RowHandle = rowHandle; Row = row; }
        public int RowHandle { get; }
        public object Row { get; }
    }
    public delegate void InvalidRowExceptionEventHandler(object sender, InvalidRowExceptionEventArgs e);

    public class InitNewRowEventArgs : RowEventArgs
    {
        public InitNewRowEventArgs(int rowHandle) : base(rowHandle) { }
    }
    public delegate void InitNewRowEventHandler(object sender, InitNewRowEventArgs e);

    public class ColumnEventArgs : EventArgs
    {
        public ColumnEventArgs(GridColumn column) { Column = column; }
        public GridColumn Column { get; }
    }
    public delegate void ColumnEventHandler(object sender, ColumnEventArgs e);

    /// <summary>The state a cell is drawn in.</summary>
    [Flags]
    public enum GridRowCellState { Default = 0, Focused = 1, Selected = 2, Dirty = 4, Even = 8, Odd = 16, FocusedCell = 32, FocusedAndGridFocused = 64, GridFocused = 128, Hot = 256, Pressed = 512 }

    public class CustomDrawEventArgs : EventArgs
    {
        public CustomDrawEventArgs(DevExpress.Utils.Drawing.GraphicsCache cache, Rectangle bounds, AppearanceObject appearance) { Cache = cache; Bounds = bounds; Appearance = appearance; }
        public DevExpress.Utils.Drawing.GraphicsCache Cache { get; }
        public Graphics Graphics => Cache?.Graphics;
        public Rectangle Bounds { get; }
        public AppearanceObject Appearance { get; }
        public bool Handled { get; set; }
        /// <summary>
        /// DefaultDraw has an empty body here, so calling it draws nothing, whereas in DevExpress
        /// it paints the element with the grid's default painter before or after a handler's own
        /// drawing.
        /// </summary>
        public void DefaultDraw() { }
    }
    public delegate void CustomDrawEventHandler(object sender, CustomDrawEventArgs e);

    public class RowObjectCustomDrawEventArgs : CustomDrawEventArgs
    {
        public RowObjectCustomDrawEventArgs(DevExpress.Utils.Drawing.GraphicsCache cache, int rowHandle, DevExpress.Utils.Drawing.ObjectPainter painter, DevExpress.Utils.Drawing.ObjectInfoArgs info, AppearanceObject appearance)
            : base(cache, info?.Bounds ?? Rectangle.Empty, appearance) { RowHandle = rowHandle; Painter = painter; Info = info; }
        public int RowHandle { get; }
        public DevExpress.Utils.Drawing.ObjectPainter Painter { get; }
        public DevExpress.Utils.Drawing.ObjectInfoArgs Info { get; }
    }
    public delegate void RowObjectCustomDrawEventHandler(object sender, RowObjectCustomDrawEventArgs e);

    public class RowCellCustomDrawEventArgs : CustomDrawEventArgs
    {
        public RowCellCustomDrawEventArgs(DevExpress.Utils.Drawing.GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, int rowHandle, GridColumn column, object cellValue, string displayText)
            : base(cache, bounds, appearance) { RowHandle = rowHandle; Column = column; CellValue = cellValue; DisplayText = displayText; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object CellValue { get; }
        public string DisplayText { get; set; }
        public object Cell { get; set; }
    }
    public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);

    public class ColumnHeaderCustomDrawEventArgs : CustomDrawEventArgs
    {
        public ColumnHeaderCustomDrawEventArgs(DevExpress.Utils.Drawing.GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, GridColumn column) : base(cache, bounds, appearance) { Column = column; }
        public GridColumn Column { get; }
    }
    public delegate void ColumnHeaderCustomDrawEventHandler(object sender, ColumnHeaderCustomDrawEventArgs e);

}
