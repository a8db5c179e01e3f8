/*
 * Handles mouse and keyboard input for OpGridViewBase views. Key gestures recognised by extension
 * predicates such as IsEditItem, IsAddItem and IsSelectAll become list actions on the hosting
 * OpGridBase control or checkbox-selection operations on the view. The constructor caches both;
 * handlers then check the view's enabled flags and its OptionsMenu and OptionsSelection settings
 * before acting. Checkbox syncing, switched on by the shift-selection start key and off again on
 * shift-selection end or most other Shift gestures, changes what a left header click and the
 * select key do. The class also supplies its own drag manager, footer menu and row navigator.
 */
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Common;

using ListControlAddNewItemArgs = Priteno.Common.View.WinForms.Controls.ListControlAddNewItemArgs;
using OpGridDragManager = Priteno.Common.View.WinForms.Controls.GridViews.Infrastructure.OpGridDragManager;
namespace Optima.Common.View.WinForms.Controls.GridViews.Infrastructure
{
    public class OpGridBaseViewHandler : DevExpress.XtraGrid.Views.Grid.Handler.GridHandler
    {
        private OpGridViewBase grid;
        private Optima.Common.View.WinForms.Controls.Infrastructure.OpGridBase opGridBase;

        public OpGridBaseViewHandler(OpGridViewBase gridView)
        : base((DevExpress.XtraGrid.Views.Grid.GridView) gridView)
        {
            grid = gridView;
            opGridBase = ((DevExpress.XtraGrid.Views.Base.BaseView) gridView).GridControl as Optima.Common.View.WinForms.Controls.Infrastructure.OpGridBase;
        }

        /// <summary>
        /// A subclass returning false skips all the custom click, double-click and key handling
        /// below, leaving only the base DevExpress behaviour.
        /// </summary>
        protected virtual bool AllowNormalUserActions
        {
            get
            {
                return true;
            }
        }

        protected override void OnClick(System.Windows.Forms.MouseEventArgs ev)
        {
            if (AllowNormalUserActions && grid != null)
            {
                // While checkbox syncing is on, a left click on a column header toggles that
                // column's sort and skips the base click handling.
                if (ev.Button == System.Windows.Forms.MouseButtons.Left && grid.IsSyncingCheckboxes())
                {
                    DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hitInfo = grid.CalcHitInfo(new System.Drawing.Point(ev.X, ev.Y));
                    if (hitInfo.InColumn)
                    {
                        OnColumnShiftClick(hitInfo.Column);
                        return;
                    }
                }
            }
            if (base.View == null)
                return;
            base.OnClick(ev);
        }

        protected virtual void OnColumnShiftClick(DevExpress.XtraGrid.Columns.GridColumn column)
        {
            // Ascending becomes Descending, and any other order, including none, becomes
            // Ascending. Null columns, columns with AllowSort False and the checkbox column are
            // left alone.
            if (column != null && column.OptionsColumn.AllowSort != DevExpress.Utils.DefaultBoolean.False && !grid.IsCheckBoxColumn(column))
                column.SortOrder = column.SortOrder == DevExpress.Data.ColumnSortOrder.Ascending ? DevExpress.Data.ColumnSortOrder.Descending : DevExpress.Data.ColumnSortOrder.Ascending;
        }

        protected override void OnDoubleClick(System.Windows.Forms.MouseEventArgs ev)
        {
            if (AllowNormalUserActions && grid != null)
            {
                DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hitInfo = grid.CalcHitInfo(new System.Drawing.Point(ev.X, ev.Y));
                // Unlike the banded handler, the checkbox column is excluded, so double-clicking a
                // checkbox does not accept the row.
                if (ev.Button == System.Windows.Forms.MouseButtons.Left && hitInfo.InRow && !grid.IsFilterRow(hitInfo.RowHandle) && !grid.IsGroupRow(hitInfo.RowHandle) && !grid.IsCheckBoxColumn(hitInfo.Column))
                {
                    OnRowDoubleClick(hitInfo.RowHandle, hitInfo.Column);
                    return;
                }
                if (ev.Button == System.Windows.Forms.MouseButtons.Left && hitInfo.HitTest == DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitTest.EmptyRow)
                {
                    OnEmptyRowDoubleClick();
                    return;
                }
            }
            if (base.View == null)
                return;
            base.OnDoubleClick(ev);
        }

        protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            if (AllowNormalUserActions)
            {
                // Any Shift key-down that is not a shift-selection start, select-current or
                // select-up/down gesture ends checkbox syncing before the key is dispatched.
                if (e.Shift && !e.KeyData.IsShiftSelectionStart() && (!e.KeyData.IsSelectCurrent() && !e.KeyData.IsSelectUpOrDown()))
                    OnShiftSelectionEnd();
                e.SuppressKeyPress = true;
                // The base handler runs first, then OnAltEnter, which is empty here and exists for
                // subclasses. The early return keeps the base call at the end from running again.
                if (e.KeyData.IsEditSerial())
                {
                    base.OnKeyDown(e);
                    OnAltEnter(e);
                    return;
                }
                else if (e.KeyData.IsEditItem())
                    OnEnter(e);
                else if (e.KeyData.IsDeleteItems())
                    OnDelete(e);
                else if (e.KeyData.IsCloneItem())
                    OnClone();
                else if (e.KeyData.IsAddSerial())
                    OnAltInsert(e);
                else if (e.KeyData.IsAddItem())
                    OnInsert(e);
                else if (e.KeyData.IsFocusFirstVisibleColumn())
                    OnHome();
                else if (e.KeyData.IsFocusFirstVisibleCell())
                {
                    // SuppressKeyPress is cleared around the base call so the base handles the key
                    // normally. It is then restored and focus moves to the first visible column.
                    // The base also runs again at the end of this method.
                    e.SuppressKeyPress = false;
                    base.OnKeyDown(e);
                    e.SuppressKeyPress = true;
                    OnHome();
                }
                else if (e.KeyData.IsFocusFirstVisibleFilter())
                {
                    // Only when the auto-filter row is shown: the grid control is selected, the
                    // first visible column is focused, and the auto-filter row becomes the focused
                    // row.
                    if (grid.OptionsView.ShowAutoFilterRow)
                    {
                        opGridBase.Select();
                        OnHome();
                        ((DevExpress.XtraGrid.Views.Base.ColumnView) grid).FocusedRowHandle = DevExpress.XtraGrid.GridControl.AutoFilterRowHandle;
                        e.Handled = true;
                    }
                }
                else if (e.KeyData.IsSelectCurrent() && grid.OptionsSelection.CheckBoxMultiSelect && (!grid.HasIncrementalText() && !((DevExpress.XtraGrid.Views.Base.BaseView) grid).IsEditing))
                    OnSelect();
                else if (e.KeyData.IsSelectAll() && grid.OptionsSelection.CheckBoxMultiSelect)
                    OnSelectAll();
                else if (e.KeyData.IsInvertSelection() && grid.OptionsSelection.CheckBoxMultiSelect)
                    OnInvertSelection();
                else if (e.KeyData.IsUnSelectAll() && grid.OptionsSelection.CheckBoxMultiSelect)
                    OnUnselectAll();
                else if (e.KeyData.IsSelectUpOrDown() && grid.OptionsSelection.CheckBoxMultiSelect)
                    OnArrowUpDown(e);
                else if (e.KeyData.IsListRefresh())
                    OnRefresh();
                else if (e.KeyData.IsCopyCell())
                {
                    OnCopyCell(e);
                }
                else if (e.KeyData.IsCopyRow())
                    OnCopyRow(e);
                else if (e.KeyData.IsShiftSelectionStart() && grid.OptionsSelection.CheckBoxMultiSelect)
                    OnShiftSelectionStart();
                else if (e.KeyData.IsCancel())
                    OnEscape();
                else if (e.KeyData.IsSelectActiveList())
                {
                    // Moves input focus to the grid control and marks the key handled.
                    base.Grid.Select();
                    e.Handled = true;
                }
                else
                    e.SuppressKeyPress = false;
            }
            // Every branch except edit-serial reaches here. The base therefore sees each key after
            // the custom handler, with Handled and SuppressKeyPress as that handler left them.
            if (base.View == null)
                return;
            base.OnKeyDown(e);
        }

        protected override void OnKeyUp(System.Windows.Forms.KeyEventArgs e)
        {
            // Releasing the shift-selection key ends checkbox syncing, matching
            // OnShiftSelectionStart on key-down.
            if (AllowNormalUserActions && e.KeyData.IsShiftSelectionEnd() && grid.OptionsSelection.CheckBoxMultiSelect)
                OnShiftSelectionEnd();
            if (base.View == null)
                return;
            base.OnKeyUp(e);
        }

        protected virtual void OnRefresh()
        {
            opGridBase.RefreshData();
        }

        protected virtual void OnUnselectAll()
        {
            // Each checkbox operation needs both its OptionsMenu permission and
            // AllowEditCheckboxColumn. If either is false, the key does nothing here.
            if (!grid.OptionsMenu.AllowUnselectAll || !grid.AllowEditCheckboxColumn)
                return;
            grid.CheckboxUnselectAllRows();
        }

        protected virtual void OnInvertSelection()
        {
            if (!grid.OptionsMenu.AllowInvertSelection || !grid.AllowEditCheckboxColumn)
                return;
            grid.InvertCheckboxSelection();
        }

        protected virtual void OnSelectAll()
        {
            if (!grid.OptionsMenu.AllowSelectAll || !grid.AllowEditCheckboxColumn)
                return;
            grid.CheckboxSelectAllRows();
        }

        protected virtual void OnSelect()
        {
            if (!grid.OptionsMenu.AllowSingleSelection || !grid.AllowEditCheckboxColumn)
                return;
            // While syncing, the select key selects the current row; otherwise it toggles that
            // row's checkbox.
            if (grid.IsSyncingCheckboxes())
                grid.SelectCurrentRow();
            else
                grid.ToggleCurrentRowCheckbox();
        }

        protected virtual void OnInsert(System.Windows.Forms.KeyEventArgs e)
        {
            e.Handled = false;
            if (!grid.AddingEnabled)
                return;
            ListControlAddNewItemArgs e1 = new ListControlAddNewItemArgs(e.Shift ? ListControlAddCause.InsertShiftKey : ListControlAddCause.InsertKey);
            opGridBase.RaiseAddNewItem(e1);
            e.Handled = true;
        }

        protected virtual void OnAltInsert(System.Windows.Forms.KeyEventArgs e)
        {
            e.Handled = false;
            if (!grid.AddingSerialEnabled)
                return;
            ListControlAddSerialArgs e1 = new ListControlAddSerialArgs(ListControlAddSerialCause.InsertAltKey);
            opGridBase.RaiseAddSerial(e1);
            e.Handled = true;
        }

        protected virtual void OnClone()
        {
            if (!grid.CloningEnabled)
                return;
            opGridBase.RaiseCloneItem();
        }

        protected virtual void OnDelete(System.Windows.Forms.KeyEventArgs e)
        {
            e.Handled = false;
            // Same rule as the banded handler: a pending row edit must end successfully first.
            // Handled is set only when the delete request is raised.
            if (!grid.DeletingEnabled || ((DevExpress.XtraGrid.Views.Base.BaseView) grid).DataController.IsCurrentRowEditing && !((DevExpress.XtraGrid.Views.Base.BaseView) grid).DataController.EndCurrentRowEdit())
                return;
            opGridBase.RaiseDeleteSelectedItems();
            e.Handled = true;
        }

        /// <summary>
        /// Escape does nothing here beyond the base handler; subclasses may override this and
        /// OnTab.
        /// </summary>
        protected virtual void OnEscape()
        {}
        protected virtual void OnTab()
        {}
        protected virtual void OnHome()
        {
            grid.FocusFirstVisibleColumn();
        }

        protected virtual void OnRowDoubleClick(int rowHandle, DevExpress.XtraGrid.Columns.GridColumn column)
        {
            if (!grid.CanAcceptItem)
                return;
            // Passes the row handle and this view to AcceptItemFromView, so the clicked row is
            // accepted rather than the focused one.
            opGridBase.AcceptItemFromView(rowHandle, grid, ListControlAcceptCause.DoubleClick);
        }

        protected virtual void OnEmptyRowDoubleClick()
        {}
        protected virtual void OnEnter(System.Windows.Forms.KeyEventArgs e)
        {
            if (grid != null)
            {
                // CurrentRow is read once and used for both the accept and the filter-row check. A
                // negative value skips the accept.
                int currentRow = grid.CurrentRow;
                e.Handled = false;
                if (grid.CanAcceptItem)
                {
                    if (currentRow >= 0)
                    {
                        e.Handled = true;
                        ListControlAcceptCause a = e.Control ? ListControlAcceptCause.ControlEnterKey : (e.Shift ? ListControlAcceptCause.ShiftEnterKey : ListControlAcceptCause.EnterKey);
                        opGridBase.AcceptItemFromView(currentRow, grid, a);
                    }
                }
                // On the filter row, Return is also forwarded to HandleReturnKeyDown, whether or
                // not an item was accepted.
                if (grid.IsFilterRow(currentRow))
                    grid.HandleReturnKeyDown(e);
            }
        }

        protected virtual void OnAltEnter(System.Windows.Forms.KeyEventArgs e)
        {}
        protected virtual void OnShiftSelectionStart()
        {
            grid.SetSyncingCheckboxes(true);
        }

        protected virtual void OnShiftSelectionEnd()
        {
            grid.SetSyncingCheckboxes(false);
        }

        private void OnArrowUpDown(System.Windows.Forms.KeyEventArgs a)
        {
            // Selection begins before the base handler moves focus, with SuppressKeyPress cleared
            // so the move happens. The newly focused row is then selected and the key marked
            // handled.
            grid.BeginCurrentRowSelection();
            a.SuppressKeyPress = false;
            base.OnKeyDown(a);
            grid.SelectCurrentRow();
            a.Handled = true;
        }

        protected virtual void OnCopyCell(System.Windows.Forms.KeyEventArgs e)
        {
            grid.CopyCurrentCellToClipboard();
            e.Handled = true;
        }

        protected virtual void OnCopyRow(System.Windows.Forms.KeyEventArgs e)
        {
            grid.CopyCurrentRowToClipboard();
            e.Handled = true;
        }

        public override bool NeedKey(DevExpress.Utils.Controls.NeedKeyType keyType)
        {
            // When keyType equals the enum's default value and the held modifiers are exactly Ctrl
            // or Ctrl+Shift, the key is reported as not needed. Everything else is left to the
            // base.
            if (keyType.In(default(DevExpress.Utils.Controls.NeedKeyType)) && System.Windows.Forms.Control.ModifierKeys.In(System.Windows.Forms.Keys.Control, System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift))
                return false;
            return base.NeedKey(keyType);
        }

        protected override DevExpress.XtraGrid.Dragging.GridDragManager CreateDragManager()
        {
            // A custom drag manager, footer menu and row navigator replace the DevExpress defaults
            // through these factory overrides.
            return new OpGridDragManager(this.View);
        }

        protected override DevExpress.XtraGrid.Menu.GridViewFooterMenu CreateGridViewFooterMenu(DevExpress.XtraGrid.Views.Grid.GridView gridView)
        {
            return new Optima.Common.View.WinForms.Controls.GridViews.Infrastructure.Menu.OpGridViewFooterMenu(gridView);
        }
        
        protected override DevExpress.XtraGrid.Views.Grid.Handler.GridRowNavigator CreateRowNavigator()
        {
            return new OpGridRegularRowNavigator(this);
        }
    }
}
