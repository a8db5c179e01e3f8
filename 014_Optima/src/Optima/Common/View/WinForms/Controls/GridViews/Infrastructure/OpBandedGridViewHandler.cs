/*
 * Routes mouse double-clicks and key presses on an OpBandedGridView to list actions raised on the
 * OpSublistGrid that hosts it: accepting, adding, adding a series, cloning, deleting and
 * refreshing. The constructor caches the view as ogrid and the host control as sublist. Each
 * handler checks flags on ogrid, such as AddingEnabled, CanAcceptItem and IsCurrentRowEditing, and
 * then calls one of sublist's Raise methods. OnKeyDown matches exact KeyData values, so a key with
 * an unexpected extra modifier falls to another branch or to the base handler.
 * StartedSerialOperation is set by OnAltInsert and OnAltEnter and read by OnEnter, and this lets a
 * later Enter continue adding or accepting in a series.
 */
using ListControlAddNewItemArgs = Priteno.Common.View.WinForms.Controls.ListControlAddNewItemArgs;
namespace Optima.Common.View.WinForms.Controls.GridViews.Infrastructure
{
    public class OpBandedGridViewHandler : DevExpress.XtraGrid.Views.BandedGrid.Handler.BandedGridHandler
    {
        private OpBandedGridView ogrid;
        private OpSublistGrid sublist;
        public OpBandedGridViewHandler(OpBandedGridView gridView)
        : base((DevExpress.XtraGrid.Views.BandedGrid.BandedGridView) gridView)
        {
            ogrid = gridView;
            // The as cast gives null when the grid control is not an OpSublistGrid, and every
            // Raise call in this class goes through this field.
            sublist = ((DevExpress.XtraGrid.Views.Base.BaseView) gridView).GridControl as OpSublistGrid;
        }

        protected override void OnDoubleClick(System.Windows.Forms.MouseEventArgs ev)
        {
            // A left double-click on a data row (not the filter or group row) goes to
            // OnRowDoubleClick, and one on the empty area below the rows goes to
            // OnEmptyRowDoubleClick. Both return before the base handler, so the default
            // double-click processing does not run for them.
            if (ogrid != null)
            {
                DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hitInfo = ogrid.CalcHitInfo(new System.Drawing.Point(ev.X, ev.Y));
                if (ev.Button == System.Windows.Forms.MouseButtons.Left && hitInfo.InRow && !((DevExpress.XtraGrid.Views.Grid.GridView)ogrid).IsFilterRow(hitInfo.RowHandle) && !((DevExpress.XtraGrid.Views.Grid.GridView)ogrid).IsGroupRow(hitInfo.RowHandle))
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
            // SuppressKeyPress is set first so every recognised branch suppresses the following
            // KeyPress. Only the final else clears it, for keys this handler ignores.
            e.SuppressKeyPress = true;
            // LButton|MButton|Back has the same value as Keys.Return, and adding Space gives the
            // value of Keys.Insert. The branches therefore match, in order: Alt+Enter, Enter or
            // Ctrl+Enter, Delete, Ctrl+Insert, Alt+Insert, Insert or Shift+Insert, then Escape.
            // Alt+Enter runs the base handler before OnAltEnter and returns, so the base call at
            // the end does not run a second time.
            if (e.KeyData == (System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.MButton | System.Windows.Forms.Keys.Back | System.Windows.Forms.Keys.Alt))
            {
                base.OnKeyDown(e);
                OnAltEnter(e);
                return;
            }
            else if (e.KeyData == System.Windows.Forms.Keys.Return || e.KeyData == (System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.MButton | System.Windows.Forms.Keys.Back | System.Windows.Forms.Keys.Control))
                OnEnter(e);
            else if (e.KeyData == System.Windows.Forms.Keys.Delete)
                OnDelete();
            else if (e.KeyData == (System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.MButton | System.Windows.Forms.Keys.Back | System.Windows.Forms.Keys.Space | System.Windows.Forms.Keys.Control))
                OnClone();
            else if (e.KeyData == (System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.MButton | System.Windows.Forms.Keys.Back | System.Windows.Forms.Keys.Space | System.Windows.Forms.Keys.Alt))
                OnAltInsert(e);
            else if (e.KeyData == System.Windows.Forms.Keys.Insert || e.KeyData == (System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.MButton | System.Windows.Forms.Keys.Back | System.Windows.Forms.Keys.Space | System.Windows.Forms.Keys.Shift))
                OnInsert(e);
            else if (e.KeyData == System.Windows.Forms.Keys.Escape)
                OnEscape();
            else if (ogrid.IsCurrentRowEditing)
            {
                // LButton|Back has the value of Keys.Tab, so this matches Tab and Shift+Tab during
                // a row edit. The column moves only after the active editor validates. If
                // validation fails, the key goes on to the base handler.
                if ((e.KeyData == System.Windows.Forms.Keys.Tab || e.KeyData == (System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.Back | System.Windows.Forms.Keys.Shift)) && ((DevExpress.XtraGrid.Views.Base.BaseView)ogrid).ValidateEditor())
                {
                    // e.Shift turns the step into -1, which moves to the previous editable column.
                    // If the editor update is locked, no move happens but the key is still
                    // consumed.
                    if (!ogrid.IsUpdateEditorLocked)
                        ogrid.DoMoveEditableColumn(e.Shift ? -1 : 1);
                    e.SuppressKeyPress = true;
                    return;
                }
            }
            else
                e.SuppressKeyPress = false;
            // Every branch except Alt+Enter and a validated Tab reaches here. The base grid
            // therefore still processes keys such as Delete and Insert after this class has acted
            // on them.
            if (base.View == null)
                return;
            base.OnKeyDown(e);
        }

        protected override void OnKeyUp(System.Windows.Forms.KeyEventArgs e)
        {
            base.OnKeyUp(e);
            // After base processing, if the row is still being edited and is flagged invalid, the
            // editor is shown again so editing continues on that row.
            if (!ogrid.IsCurrentRowEditing || !ogrid.IsInvalidRow)
                return;
            ((DevExpress.XtraGrid.Views.Base.BaseView)ogrid).ShowEditor();
        }

        protected virtual void OnRowDoubleClick(int rowHandle, DevExpress.XtraGrid.Columns.GridColumn column)
        {
            // KeepEditor is set before the CanAcceptItem check, so it stays set even when nothing
            // is accepted. The rowHandle and column arguments are not used here.
            ogrid.KeepEditor = true;
            if (!ogrid.CanAcceptItem)
                return;
            sublist.RaiseAcceptItem(ListControlAcceptCause.DoubleClick);
        }

        protected void OnEmptyRowDoubleClick()
        {
            // Acts only when no row is being edited, the grid has zero rows and adding is enabled.
            // DisableAcceptRow is set before the add request is raised, and KeepEditor after it.
            if (ogrid.IsCurrentRowEditing || ((DevExpress.XtraGrid.Views.Base.BaseView)ogrid).RowCount != 0 || !ogrid.AddingEnabled)
                return;
            ogrid.DisableAcceptRow = true;
            AddNewItem(ListControlAddCause.DoubleClick);
            ogrid.KeepEditor = true;
        }

        protected virtual void OnRefresh()
        {
            sublist.RefreshData();
        }

        protected virtual void OnInsert(System.Windows.Forms.KeyEventArgs e)
        {
            // Handled becomes true only when the add request was actually raised. Shift selects
            // the InsertShiftKey cause over InsertKey.
            e.Handled = false;
            if (!ogrid.AddingEnabled)
                return;
            ListControlAddNewItemArgs e1 = new ListControlAddNewItemArgs(e.Shift ? ListControlAddCause.InsertShiftKey : ListControlAddCause.InsertKey);
            sublist.RaiseAddNewItem(e1);
            e.Handled = true;
        }

        protected virtual void OnAltInsert(System.Windows.Forms.KeyEventArgs e)
        {
            e.Handled = false;
            if (!ogrid.AddingSerialEnabled)
                return;
            // The serial flag is set before raising, so a later Enter in OnEnter continues the
            // series instead of ending after one item.
            ogrid.StartedSerialOperation = true;
            ListControlAddSerialArgs e1 = new ListControlAddSerialArgs(ListControlAddSerialCause.InsertAltKey);
            sublist.RaiseAddSerial(e1);
            e.Handled = true;
        }

        protected virtual void OnClone()
        {
            if (!ogrid.CloningEnabled)
                return;
            sublist.RaiseCloneItem();
        }

        protected virtual void OnDelete()
        {
            // With precedence, this reads !DeletingEnabled || (editing && !EndCurrentRowEdit()). A
            // pending row edit must end successfully before anything is deleted; if ending it
            // fails, the delete is skipped.
            if (!ogrid.DeletingEnabled || ((DevExpress.XtraGrid.Views.Base.BaseView)ogrid).DataController.IsCurrentRowEditing && !((DevExpress.XtraGrid.Views.Base.BaseView)ogrid).DataController.EndCurrentRowEdit())
                return;
            sublist.RaiseDeleteSelectedItems();
        }

        protected virtual void OnEscape()
        {
            // Escape cancels only an active row edit; otherwise this method does nothing.
            if (!ogrid.IsCurrentRowEditing)
                return;
            ((DevExpress.XtraGrid.Views.Base.ColumnView)ogrid).CancelUpdateCurrentRow();
        }

        protected virtual void OnEnter(System.Windows.Forms.KeyEventArgs e)
        {
            // Three cases are handled. During a row edit, the edit is ended and any serial
            // operation is continued. When nothing is being edited and the grid is empty, a plain
            // Return adds an item. Otherwise the current row is accepted.
            if (ogrid != null)
            {
                if (ogrid.IsCurrentRowEditing)
                {
                    // Both values are read before CheckCanEndCurrentRowEditing runs. That call is
                    // the left operand of &&, so it runs on every Enter during editing, even when
                    // no serial operation is active.
                    bool flag1 = ((DevExpress.XtraGrid.Views.Base.ColumnView)ogrid).IsNewItemRow(((DevExpress.XtraGrid.Views.Base.ColumnView)ogrid).FocusedRowHandle);
                    bool flag2 = ogrid.StartedSerialOperation;
                    if (ogrid.CheckCanEndCurrentRowEditing() && flag2)
                    {
                        // After a successful end of edit in a series: on the new-item row another
                        // item is added through OnAltInsert; on an existing row focus moves to the
                        // next row and that row is accepted.
                        if (flag1)
                        {
                            ogrid.StartedSerialOperation = true;
                            OnAltInsert(e);
                        }
                        else
                        {
                            // On the last row the series stops here, and nothing is moved or
                            // accepted.
                            if (((DevExpress.XtraGrid.Views.Base.ColumnView)ogrid).IsLastRow)
                                return;
                            ogrid.StartedSerialOperation = true;
                            ((DevExpress.XtraGrid.Views.Base.ColumnView)ogrid).MoveNext();
                            sublist.RaiseAcceptItem(GetListControlAcceptCause(e));
                        }
                    }
                }
                else if (((DevExpress.XtraGrid.Views.Base.BaseView)ogrid).RowCount == 0 && ogrid.AddingEnabled && e.KeyData == System.Windows.Forms.Keys.Return)
                {
                    // Reached only for plain Return on an empty grid with adding enabled.
                    // Ctrl+Enter on an empty grid falls to the accept branch below instead.
                    AddNewItem(ListControlAddCause.EnterKey);
                }
                else
                {
                    // Handled stays false unless a row is accepted. Accepting requires
                    // CanAcceptItem and a CurrentRow of zero or more.
                    e.Handled = false;
                    if (ogrid.CanAcceptItem)
                    {
                        int currentRow = ogrid.CurrentRow;
                        if (currentRow >= 0)
                        {
                            e.Handled = true;
                            sublist.RaiseAcceptItem(GetListControlAcceptCause(e));
                        }
                    }
                }
            }
        }

        protected virtual void OnAltEnter(System.Windows.Forms.KeyEventArgs e)
        {
            if (ogrid == null)
                return;
            // Needs a current row index of zero or more. It then marks a serial operation and
            // delegates to OnEnter, so ending an edit there advances the series.
            int currentRow = ogrid.CurrentRow;
            if (currentRow < 0)
                return;
            ogrid.StartedSerialOperation = true;
            OnEnter(e);
        }

        /// <summary>
        /// Alt is not examined, so Alt+Enter without Ctrl or Shift yields EnterKey.
        /// </summary>
        private ListControlAcceptCause GetListControlAcceptCause(System.Windows.Forms.KeyEventArgs a)
        {
            // Control takes precedence over Shift: with both held, the cause is ControlEnterKey.
            return a.Control ? ListControlAcceptCause.ControlEnterKey : (a.Shift ? ListControlAcceptCause.ShiftEnterKey : ListControlAcceptCause.EnterKey);
        }

        public override bool ProcessKey(System.Windows.Forms.KeyEventArgs e)
        {
            // While a row is being edited, bare arrow keys return false without reaching the base,
            // so they do not navigate the grid. Arrows with modifiers and all other keys are
            // decided by the base.
            return !ogrid.IsCurrentRowEditing || e.KeyData != System.Windows.Forms.Keys.Up && e.KeyData != System.Windows.Forms.Keys.Down && e.KeyData != System.Windows.Forms.Keys.Left && e.KeyData != System.Windows.Forms.Keys.Right ? base.ProcessKey(e) : false;
        }

        /// <summary>
        /// No AddingEnabled check is made here; both callers (OnEmptyRowDoubleClick and OnEnter)
        /// check it before calling.
        /// </summary>
        private void AddNewItem(ListControlAddCause a)
        {
            ListControlAddNewItemArgs e = new ListControlAddNewItemArgs(a);
            sublist.RaiseAddNewItem(e);
        }
    }
}
