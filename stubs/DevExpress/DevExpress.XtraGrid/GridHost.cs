// Stands in for the DevExpress grid's painting: a virtual-mode DataGridView that shows the main view's visible columns and rows.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    /// <summary>Shows a GridControl's main view: one DataGridView column per visible GridColumn, one row per row handle.
    /// Cell values come from the view (GetRowCellDisplayText), edits go back through SetRowCellValue, and the clicks,
    /// focus, selection and header clicks are passed to the view.</summary>
    internal sealed class GridHost : DataGridView
    {
        private readonly GridControl grid;
        private bool syncing;

        public GridHost(GridControl grid)
        {
            this.grid = grid;
            VirtualMode = true;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
            AutoGenerateColumns = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
            BackgroundColor = SystemColors.Window;
            RowHeadersWidth = 24;
            RowHeadersVisible = false; // no columns yet (see Rebuild)
        }

        private ColumnView View => grid.MainView as ColumnView;

        /// <summary>Recreates the columns and rows from the main view.</summary>
        public void Rebuild()
        {
            if (syncing) return;
            syncing = true;
            try
            {
                var view = View;
                Rows.Clear();
                Columns.Clear();
                // Mono's DataGridView fails to paint (ArgumentOutOfRange in RefreshScrollBars) when it shows row headers,
                // has no column and is smaller than its headers: the indicator column is shown only beside columns.
                RowHeadersVisible = false;
                if (view == null) return;
                var gv = view as GridView;
                ColumnHeadersVisible = gv == null || gv.OptionsView.ShowColumnHeaders;
                MultiSelect = view.OptionsSelection.MultiSelect;
                ReadOnly = !view.Editable;
                AutoSizeColumnsMode = gv != null && gv.OptionsView.ColumnAutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
                foreach (GridColumn col in view.VisibleColumns)
                {
                    var dc = col.ColumnType == typeof(bool) ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
                    dc.Name = string.IsNullOrEmpty(col.Name) ? col.FieldName : col.Name;
                    dc.HeaderText = col.OptionsColumn.ShowCaption ? col.GetCaption() : string.Empty;
                    dc.Width = Math.Max(col.Width, 5);
                    dc.ReadOnly = !col.OptionsColumn.AllowEdit || col.OptionsColumn.ReadOnly;
                    dc.SortMode = col.AllowSortEffective ? DataGridViewColumnSortMode.Programmatic : DataGridViewColumnSortMode.NotSortable;
                    dc.HeaderCell.SortGlyphDirection = col.SortOrder == ColumnSortOrder.Ascending ? SortOrder.Ascending
                        : col.SortOrder == ColumnSortOrder.Descending ? SortOrder.Descending : SortOrder.None;
                    dc.ToolTipText = col.ToolTip;
                    dc.Frozen = col.Fixed == FixedStyle.Left;
                    dc.Tag = col;
                    Columns.Add(dc);
                }
                RowHeadersVisible = Columns.Count > 0 && (gv == null || gv.OptionsView.ShowIndicator);
                RowCount = Columns.Count > 0 ? view.RowCount : 0;
            }
            finally { syncing = false; }
            SyncFocus();
        }

        /// <summary>The view's rows changed (sort, filter, data): new row count, repaint.</summary>
        public void RefreshRows()
        {
            var view = View;
            if (view == null || Columns.Count == 0) { if (Columns.Count == 0 && view != null && view.VisibleColumns.Count > 0) Rebuild(); return; }
            syncing = true;
            try
            {
                if (RowCount != view.RowCount) RowCount = view.RowCount;
                foreach (DataGridViewColumn dc in Columns)
                    if (dc.Tag is GridColumn col)
                        dc.HeaderCell.SortGlyphDirection = col.SortOrder == ColumnSortOrder.Ascending ? SortOrder.Ascending
                            : col.SortOrder == ColumnSortOrder.Descending ? SortOrder.Descending : SortOrder.None;
                Invalidate();
            }
            finally { syncing = false; }
            SyncFocus();
        }

        /// <summary>Moves the current cell to the view's focused row and column.</summary>
        public void SyncFocus()
        {
            var view = View;
            if (view == null || syncing || Columns.Count == 0) return;
            int row = view.FocusedRowHandle;
            if (row < 0 || row >= RowCount) return;
            int colIndex = 0;
            if (view.FocusedColumn != null)
            {
                var dc = Columns.Cast<DataGridViewColumn>().FirstOrDefault(c => c.Tag == view.FocusedColumn);
                if (dc != null) colIndex = dc.Index;
            }
            syncing = true;
            try
            {
                if (CurrentCell == null || CurrentCell.RowIndex != row || CurrentCell.ColumnIndex != colIndex)
                    CurrentCell = this[colIndex, row];
                if (view.TopRowIndex > 0 && view.TopRowIndex < RowCount && FirstDisplayedScrollingRowIndex != view.TopRowIndex)
                    FirstDisplayedScrollingRowIndex = view.TopRowIndex;
            }
            catch (InvalidOperationException) { }
            finally { syncing = false; }
            SyncSelection();
        }

        public void SyncSelection()
        {
            var view = View;
            if (view == null || syncing || !view.OptionsSelection.MultiSelect) return;
            syncing = true;
            try
            {
                for (int i = 0; i < RowCount; i++)
                {
                    bool selected = view.IsRowSelected(i);
                    if (Rows[i].Selected != selected) Rows[i].Selected = selected;
                }
            }
            finally { syncing = false; }
        }

        protected override void OnCellValueNeeded(DataGridViewCellValueEventArgs e)
        {
            base.OnCellValueNeeded(e);
            var view = View;
            if (view == null || e.ColumnIndex < 0 || !(Columns[e.ColumnIndex].Tag is GridColumn col)) return;
            if (Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn)
            {
                var v = view.GetRowCellValue(e.RowIndex, col);
                e.Value = v is bool b && b;
            }
            else e.Value = view.GetRowCellDisplayText(e.RowIndex, col);
        }

        /// <summary>A cell shows the error its view holds for it.</summary>
        protected override void OnCellErrorTextNeeded(DataGridViewCellErrorTextNeededEventArgs e)
        {
            base.OnCellErrorTextNeeded(e);
            if (View is GridView gv && e.RowIndex >= 0 && e.ColumnIndex >= 0 && Columns[e.ColumnIndex].Tag is GridColumn col) e.ErrorText = gv.GetCellErrorText(e.RowIndex, col);
        }

        protected override void OnCellValuePushed(DataGridViewCellValueEventArgs e)
        {
            base.OnCellValuePushed(e);
            var view = View;
            if (view == null || e.ColumnIndex < 0 || !(Columns[e.ColumnIndex].Tag is GridColumn col)) return;
            view.SetRowCellValue(e.RowIndex, col, e.Value);
        }

        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            base.OnCellFormatting(e);
            if (!(View is GridView gv) || e.RowIndex < 0 || e.ColumnIndex < 0 || !(Columns[e.ColumnIndex].Tag is GridColumn col)) return;
            var state = gv.IsRowSelected(e.RowIndex) ? GridRowCellState.Selected : GridRowCellState.Default;
            if (gv.FocusedRowHandle == e.RowIndex) state |= GridRowCellState.Focused;
            var a = gv.GetCellAppearance(e.RowIndex, col, state);
            if (a.Options.UseBackColor && !a.BackColor.IsEmpty) e.CellStyle.BackColor = a.BackColor;
            if (a.Options.UseForeColor && !a.ForeColor.IsEmpty) e.CellStyle.ForeColor = a.ForeColor;
            if (a.Options.UseFont && a.Font != null) e.CellStyle.Font = a.Font;
        }

        protected override void OnCurrentCellChanged(EventArgs e)
        {
            base.OnCurrentCellChanged(e);
            var view = View;
            if (syncing || view == null || CurrentCell == null) return;
            syncing = true;
            try
            {
                view.FocusedRowHandle = CurrentCell.RowIndex;
                view.FocusedColumn = Columns[CurrentCell.ColumnIndex].Tag as GridColumn;
            }
            finally { syncing = false; }
        }

        protected override void OnSelectionChanged(EventArgs e)
        {
            base.OnSelectionChanged(e);
            var view = View;
            if (syncing || view == null || !view.OptionsSelection.MultiSelect) return;
            syncing = true;
            try
            {
                view.BeginSelection();
                try
                {
                    for (int i = 0; i < RowCount; i++)
                    {
                        bool selected = Rows[i].Selected;
                        if (selected != view.IsRowSelected(i)) { if (selected) view.SelectRow(i); else view.UnselectRow(i); }
                    }
                }
                finally { view.EndSelection(); }
            }
            finally { syncing = false; }
        }

        protected override void OnCellMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnCellMouseClick(e);
            if (!(View is GridView gv) || e.RowIndex < 0) return;
            var pt = PointToClient(Cursor.Position);
            var me = new MouseEventArgs(e.Button, e.Clicks, pt.X + Left, pt.Y + Top, 0);
            gv.RaiseRowClick(new RowClickEventArgs(me, e.RowIndex));
            var col = e.ColumnIndex >= 0 ? Columns[e.ColumnIndex].Tag as GridColumn : null;
            if (col != null) gv.RaiseRowCellClickInternal(new RowCellClickEventArgs(me, e.RowIndex, col) { CellValue = gv.GetRowCellValue(e.RowIndex, col) });
            gv.Handler.OnClick(me);
            if (e.Button == MouseButtons.Right) ShowMenu(gv, GridMenuType.Row, new Point(me.X, me.Y));
        }

        protected override void OnCellMouseDoubleClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnCellMouseDoubleClick(e);
            var view = View;
            if (view == null) return;
            var pt = PointToClient(Cursor.Position);
            view.Handler.OnDoubleClick(new MouseEventArgs(e.Button, 2, pt.X + Left, pt.Y + Top, 0));
        }

        protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnColumnHeaderMouseClick(e);
            var view = View;
            if (view == null || e.ColumnIndex < 0 || !(Columns[e.ColumnIndex].Tag is GridColumn col)) return;
            if (e.Button == MouseButtons.Right && view is GridView gv)
            {
                var pt = PointToClient(Cursor.Position);
                ShowMenu(gv, GridMenuType.Column, new Point(pt.X + Left, pt.Y + Top));
                return;
            }
            if (e.Button != MouseButtons.Left || !col.AllowSortEffective || (view is GridView g && !g.OptionsCustomization.AllowSort)) return;
            // A left click only switches between ascending and descending; Ctrl+click, which
            // clears a column's sorting in the DevExpress grid, is not handled in this stub.
            var next = col.SortOrder == ColumnSortOrder.Ascending ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending;
            view.BeginSort();
            try
            {
                if ((ModifierKeys & Keys.Shift) == 0)
                    foreach (GridColumn other in view.SortedColumns.ToArray()) if (other != col && other.GroupIndex < 0) other.SortOrder = ColumnSortOrder.None;
                col.SortOrder = next;
            }
            finally { view.EndSort(); }
        }

        private void ShowMenu(GridView gv, GridMenuType type, Point pt)
        {
            var hit = gv.CalcHitInfo(pt);
            var menu = new DevExpress.XtraGrid.Menu.GridViewMenu(gv);
            var e = new PopupMenuShowingEventArgs(type, menu, hit, true);
            gv.RaisePopupMenuShowingInternal(e);
            if (e.Allow && e.Menu != null && e.Menu.Items.Count > 0) e.Menu.Show(pt);
        }

        protected override void OnColumnWidthChanged(DataGridViewColumnEventArgs e)
        {
            base.OnColumnWidthChanged(e);
            if (!syncing && e.Column.Tag is GridColumn col && AutoSizeColumnsMode == DataGridViewAutoSizeColumnsMode.None) col.Width = e.Column.Width;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            View?.Handler.OnKeyDown(e);
            if (!e.Handled) base.OnKeyDown(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            View?.Handler.OnKeyUp(e);
            if (!e.Handled) base.OnKeyUp(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            View?.Handler.OnKeyPress(e);
            if (!e.Handled) base.OnKeyPress(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            View?.Handler.OnMouseDown(new MouseEventArgs(e.Button, e.Clicks, e.X + Left, e.Y + Top, e.Delta));
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            View?.Handler.OnMouseUp(new MouseEventArgs(e.Button, e.Clicks, e.X + Left, e.Y + Top, e.Delta));
            base.OnMouseUp(e);
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            View?.OnEnter();
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            View?.OnLeave();
        }

        protected override void OnDataError(bool displayErrorDialogIfNoHandler, DataGridViewDataErrorEventArgs e) => e.ThrowException = false;
    }
}
