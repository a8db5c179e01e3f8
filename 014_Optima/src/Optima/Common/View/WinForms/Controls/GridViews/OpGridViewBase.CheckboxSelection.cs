/*
 * Adds checkbox-based multi-selection, display-mode switching, unbound-list customization members
 * and column-visibility handling to the grid view. Checkbox state is kept as a set of row handles
 * plus an inversion flag: a row reads as checked when its handle is in selectedRowHandles XOR
 * invertedSelectionMode is on. Select-all and invert therefore flip the flag instead of touching
 * every row, then refresh the view and raise a multi-selection event. Column visibility changes
 * feed field-name notifications, data-controller repopulation, summary sync and default sorting.
 * GetDataColumnSortInfos turns the view's sort and group list into data-level sort entries,
 * expanding columns that declare their own sort fields.
 */
using DevExpress.Utils.Serializing;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Optima.Common.DataAccess;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls.GridViews.Options;
using Optima.Common.View.WinForms.Settings.Customization.ListCustomization;
using Optima.Common.View.WinForms.ViewResources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
#pragma warning disable CA1416

namespace Optima.Common.View.WinForms.Controls.GridViews
{
    public abstract partial class OpGridViewBase : GridView, IServerModeListDataViewer, IListDataViewer, IDataViewer, IMasterViewer, IDetailViewer, RowSelection.IRowSelectionViewer, ISelectionDataViewer, GroupKeeping.IGroupKeepingSource, PartialSummaryViews.IPartialSummaryViewer, DataViewerCore.ISummaryHost, IMultiSelectionDataViewer, IEditableDataViewer, IListItemManipulationDataViewer, ISuspendUpdate, ICustomMenuItemsControl, CheckboxGrid.ICheckboxGridView, GridViewContracts.IGridViewFacade, IExportableComponent, IChangeableDisplayMode, ICustomizableUnboundListViewer, AutoScroll.IAutoScrollable
    {
        DisplayMode IChangeableDisplayMode.DisplayMode
        {
            get
            {
                return displayMode;
            }
            set
            {
                // Nothing happens unless display-mode switching is enabled and the mode actually
                // changes, so setting the same mode twice does not save or restore the group panel
                // twice.
                if (isDisplayModeEnabled && displayMode != value)
                {
                    displayMode = value;
                    if (displayMode == DisplayMode.FullScreen)
                    {
                        // Entering full screen removes the scroll tooltip and hides the group
                        // panel. The previous panel value is saved only if the panel was shown, so
                        // the nullable field holds a value only while there is something to
                        // restore.
                        ScrollInfo.SetScrollToolTip(string.Empty);
                        if (OptionsView.ShowGroupPanel)
                        {
                            savedShowGroupPanel = OptionsView.ShowGroupPanel;
                            OptionsView.ShowGroupPanel = false;
                        }
                    }
                    else
                    {
                        // Leaving full screen scrolls the focused row back into view, puts the
                        // full-screen hint back on the scroll tooltip, and restores the group
                        // panel. Clearing the saved value afterwards keeps a later exit from
                        // restoring a stale setting.
                        base.MakeRowVisible(base.FocusedRowHandle);
                        ScrollInfo.SetScrollToolTip(OpGridViewResources.FullScreenInfo);
                        if (savedShowGroupPanel.HasValue)
                        {
                            OptionsView.ShowGroupPanel = savedShowGroupPanel.Value;
                            savedShowGroupPanel = null;
                        }
                    }
                }
            }
        }

        ICustomizableUnboundListControl ICustomizableUnboundListViewer.UnboundListControl
        {
            get
            {
                // Yields null when the owning grid control does not implement
                // ICustomizableUnboundListControl, or when the view has no grid control.
                return this.GridControl as ICustomizableUnboundListControl;
            }
        }

        object ICustomizableUnboundListViewer.DataSource
        {
            get
            {
                // Null when the view is not attached to a grid control.
                return base.GridControl == null ? null : base.GridControl.DataSource;
            }
        }

        int ICustomizableUnboundListViewer.RowCount
        {
            get
            {
                // DataRowCount counts data rows only, so group rows are not included in this
                // total.
                return base.DataRowCount;
            }
        }

        object ICustomizableUnboundListViewer.GetPrevVisibleRow(object row)
        {
            // Neighbours are found through visible indices: the row is mapped to its visible
            // index, the adjacent visible index is taken, and that index is mapped back to a row
            // object.
            var visibleRow = GetRowVisibleIndex(row);
            var prev = base.GetPrevVisibleRow(visibleRow);
            return GetRowByVisibleIndex(prev);
        }

        object ICustomizableUnboundListViewer.GetNextVisibleRow(object row)
        {
            // Same round trip as GetPrevVisibleRow, stepping forward instead of back.
            var visibleRow = GetRowVisibleIndex(row);
            var next = GetNextVisibleRow(visibleRow);
            return GetRowByVisibleIndex(next);
        }

        public IList<string> GetUnboundDataColumnNames()
        {
            throw new NotSupportedException();
        }

        void ICustomizableUnboundListViewer.UpdateUserColumnsUnboundTypes(bool canCustomizeUnbound)
        {
            var synchronizeSummary = false;
            // Iterates over a snapshot of the column collection. Only OpGridColumn instances
            // flagged as user columns are changed; every other column keeps its unbound type.
            foreach (var col in Columns.ToArray())
            {
                if (col is OpGridColumn opcol)
                {
                    if (opcol.IsUserColumn)
                    {
                        // With customization off, user columns revert to bound and lose their
                        // explicit-type mark. With customization on, only columns whose type was
                        // never set explicitly become Object-typed; columns already marked keep
                        // their type.
                        if (!canCustomizeUnbound)
                        {
                            opcol.UnboundType = DevExpress.Data.UnboundColumnType.Bound;
                            opcol.UnboundTypeSet = false;
                        }
                        else if (!opcol.UnboundTypeSet)
                        {
                            opcol.UnboundType = DevExpress.Data.UnboundColumnType.Object;
                            synchronizeSummary = true;
                        }
                    }
                }
            }

            // Summaries are resynchronized only if at least one column switched to Object.
            // isSynchronizingSummary is true for the duration and is reset in finally, even when
            // SynchronizeSummary throws.
            if (synchronizeSummary)
            {
                isSynchronizingSummary = true;
                try
                {
                    SynchronizeSummary();
                }
                finally
                {
                    isSynchronizingSummary = false;
                }
            }
        }

        void AutoScroll.IAutoScrollable.DoAutoScroll()
        {
            // Auto-scrolling here only recomputes the scroller's edge flags.
            autoScroller.UpdateEdgeFlags();
        }

        /// <summary>
        /// <para>Indicates whether a user can change the checkbox state of a checkbox column cell via the mouse or keyboard.</para>
        /// </summary>
        /// <value> <b>True</b> if editing is allowed; otherwise, <b>false</b>.</value>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AllowEditCheckboxColumn
        {
            get
            {
                // Reads false when the view has no checkbox column. The setter silently ignores
                // the value in that case.
                return checkboxColumn != null && checkboxColumn.OptionsColumn.AllowEdit;
            }

            set
            {
                if (checkboxColumn != null)
                {
                    checkboxColumn.OptionsColumn.AllowEdit = value;
                }
            }
        }

        /// <summary>
        /// Selects all data rows in the View.
        /// </summary>
        public void CheckboxSelectAllRows()
        {
            // Switches to inverted mode with an empty handle set, so every row reads as checked
            // under the XOR rule. For example, handle 7 is not in the set and inverted is true, so
            // IsRowCheckboxSelected(7) returns true.
            invertedSelectionMode = true;
            selectedRowHandles.Clear();
            ResetPendingRowHandle();
            RefreshView(false);
            RaiseMultiSelectionChanged(new ListControlMultiSelectionChangedEventArgs(ListControlMultiSelectionChangeType.SelectAll));
        }

        /// <summary>
        /// Inverts the selection state of all rows.
        /// </summary>
        public void InvertCheckboxSelection()
        {
            // Flipping the flag while keeping the set flips every row's checked state at once. If
            // handles {2, 5} were checked in normal mode, after inversion every row except 2 and 5
            // reads as checked.
            invertedSelectionMode = !invertedSelectionMode;
            ResetPendingRowHandle();
            RefreshView(false);
            RaiseMultiSelectionChanged(new ListControlMultiSelectionChangedEventArgs(ListControlMultiSelectionChangeType.InvertAll));
        }

        /// <summary>
        /// Unselects all data rows in the View.
        /// </summary>
        public void CheckboxUnselectAllRows()
        {
            // Unlike select-all and invert, this raises no multi-selection event directly; it
            // relies on ClearSelectedRows and then repaints.
            ClearSelectedRows();
            RefreshView(false);
        }

        /// <summary>
        /// Selects or unselects the specified data row.
        /// </summary>
        /// <param name="rowHandle">A value specifying the data row handle.</param>
        /// <param name="value"><b>true</b> to select the row; <b>false</b> to unselect it.</param>
        /// <returns><b>True</b> if the row selection is changed; otherwise, <b>false</b>.</returns>
        public bool SetRowCheckboxSelection(int rowHandle, bool value)
        {
            return ChangeRowSelection(rowHandle, value, false);
        }

        /// <summary>
        /// Selects/unselects the data rows specified by their row handles.
        /// </summary>
        /// <param name="rows">An array of integer values specifying the handles of data rows.</param>
        /// <param name="value"><b>true</b> to select the rows; <b>false</b> to unselect them.</param>
        /// <returns><b>True</b> if any row's selection is changed; otherwise, <b>false</b>.</returns>
        public bool SetRowsCheckboxSelection(int[] rows, bool value)
        {
            var res = false;
            // BeginUpdate/EndUpdate batches the repaint for the whole array. An empty array
            // returns false.
            BeginUpdate();
            foreach (var row in rows)
            {
                // The compound |= still evaluates ChangeRowSelection for every row after the
                // result turns true, so each row in the array is processed.
                res |= ChangeRowSelection(row, value, false);
            }
            EndUpdate();
            return res;
        }

        /// <summary>
        /// Gets the checkbox state of the row with the specified row handle.
        /// </summary>
        /// <param name="rowHandle">A value specifying the data row handle.</param>
        /// <returns><b>True</b> if the data row is selected; otherwise, <b>false</b>.</returns>
        public bool IsRowCheckboxSelected(int rowHandle)
        {
            // XOR of set membership and inversion. With handle 3 in the set, the row is checked
            // when inverted is false and unchecked when inverted is true.
            return selectedRowHandles.Contains(rowHandle) ^ invertedSelectionMode;
        }

        /// <summary>
        /// Selects all data rows in the current View.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void SelectAll()
        {
            // The override adds only the EditorBrowsable(Never) attribute, which hides the member
            // from IntelliSense. Behavior is the base GridView's; the same holds for
            // SelectedRowsCount, SelectRange and SelectRow below.
            base.SelectAll();
        }

        /// <summary>
        /// Gets the number of data rows selected in the current View.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override int SelectedRowsCount
        {
            get
            {
                return base.SelectedRowsCount;
            }
        }

        /// <summary>
        /// Selects a group of data rows specified by row handles.
        /// </summary>
        /// <param name="startRowHandle">An integer value specifying the index identifying the range's start row.</param>
        /// <param name="endRowHandle">An integer value specifying the index identifying the range's end row.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void SelectRange(int startRowHandle, int endRowHandle)
        {
            base.SelectRange(startRowHandle, endRowHandle);
        }

        /// <summary>
        /// Selects the specified data row.
        /// </summary>
        /// <param name="rowHandle">An integer value specifying the row handle of the data row to be selected.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void SelectRow(int rowHandle)
        {
            base.SelectRow(rowHandle);
        }


        /// <summary>
        /// Provides access to the View's behavior options.
        /// </summary>
        [Description("Provides access to the View's behavior options.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DXCategory("Options")]
        [XtraSerializableProperty(XtraSerializationVisibility.Content,XtraSerializationFlags.UseAssign)]
        public Options.OpGridOptionsBehaviorBase OptionsBehavior => base.OptionsBehavior as Optima.Common.View.WinForms.Controls.GridViews.Options.OpGridOptionsBehaviorBase;

        /// <summary>
        /// Provides access to the View's clipboard options.
        /// </summary>
        [Description("Provides access to the View's clipboard options.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DXCategory("Options")]
        [XtraSerializableProperty(XtraSerializationVisibility.Content,XtraSerializationFlags.UseAssign)]
        public Options.OpGridOptionsClipboardBase OptionsClipboard => base.OptionsClipboard as Optima.Common.View.WinForms.Controls.GridViews.Options.OpGridOptionsClipboardBase;

        /// <summary>
        /// Provides access to the View's customization options.
        /// </summary>
        [Description("Provides access to the View's customization options.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DXCategory("Options")]
        [XtraSerializableProperty(XtraSerializationVisibility.Content,XtraSerializationFlags.UseAssign)]
        public Options.OpGridOptionsCustomizationBase OptionsCustomization => base.OptionsCustomization as Optima.Common.View.WinForms.Controls.GridViews.Options.OpGridOptionsCustomizationBase;

        /// <summary>
        /// Provides access to the View's master-detail options.
        /// </summary>
        [Description("Provides access to the View's master-detail options.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DXCategory("Options")]
        [XtraSerializableProperty(XtraSerializationVisibility.Content,XtraSerializationFlags.UseAssign)]
        public Options.OpGridOptionsDetailBase OptionsDetail => base.OptionsDetail as Optima.Common.View.WinForms.Controls.GridViews.Options.OpGridOptionsDetailBase;

        /// <summary>
        /// Provides access to the View's edit form options.
        /// </summary>
        [Description("Provides access to the View's edit form options.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DXCategory("Options")]
        [XtraSerializableProperty(XtraSerializationVisibility.Content,XtraSerializationFlags.UseAssign)]
        public Options.OpGridOptionsEditFormBase OptionsEditForm => base.OptionsEditForm as Optima.Common.View.WinForms.Controls.GridViews.Options.OpGridOptionsEditFormBase;

        /// <summary>
        /// Provides access to the View's filter options.
        /// </summary>
        [Description("Provides access to the View's filter options.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DXCategory("Options")]
        [XtraSerializableProperty(XtraSerializationVisibility.Content,XtraSerializationFlags.UseAssign)]
        public Options.OpGridOptionsFilterBase OptionsFilter => base.OptionsFilter as Optima.Common.View.WinForms.Controls.GridViews.Options.OpGridOptionsFilterBase;

        /// <summary>
        /// Provides access to the View's find options.
        /// </summary>
        [Description("Provides access to the View's find options.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DXCategory("Options")]
        [XtraSerializableProperty(XtraSerializationVisibility.Content,XtraSerializationFlags.UseAssign)]
        public Options.OpGridOptionsFindBase OptionsFind => base.OptionsFind as Optima.Common.View.WinForms.Controls.GridViews.Options.OpGridOptionsFindBase;

        /// <summary>
        /// Provides access to the View's hint options.
        /// </summary>
        [Description("Provides access to the View's hint options.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DXCategory("Options")]
        [XtraSerializableProperty(XtraSerializationVisibility.Content,XtraSerializationFlags.UseAssign)]
        public Options.OpGridOptionsHintBase OptionsHint => base.OptionsHint as Optima.Common.View.WinForms.Controls.GridViews.Options.OpGridOptionsHintBase;

        /// <summary>
        /// Provides access to the View's image load options.
        /// </summary>
        [Description("Provides access to the View's image load options.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DXCategory("Options")]
        public Options.OpGridOptionsImageLoadBase OptionsImageLoad => base.OptionsImageLoad as Optima.Common.View.WinForms.Controls.GridViews.Options.OpGridOptionsImageLoadBase;

        /// <summary>
        /// Provides options which control how the current View's layout is stored to/restored from a data store (a stream, xml file or system registry).
        /// </summary>
        [Description("Provides options which control how the current View's layout is stored to/restored from a data store (a stream, xml file or system registry).")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DXCategory("Options")]
        [XtraSerializableProperty(XtraSerializationVisibility.Content,XtraSerializationFlags.UseAssign)]
        public Options.OpGridOptionsLayoutBase OptionsLayout => base.OptionsLayout as Optima.Common.View.WinForms.Controls.GridViews.Options.OpGridOptionsLayoutBase;

        /// <summary>
        /// Provides access to the View's menu options.
        /// </summary>
        [Description("Provides access to the View's menu options.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DXCategory("Options")]
        [XtraSerializableProperty(XtraSerializationVisibility.Content,XtraSerializationFlags.UseAssign)]
        public Options.OpGridOptionsMenuBase OptionsMenu => base.OptionsMenu as Optima.Common.View.WinForms.Controls.GridViews.Options.OpGridOptionsMenuBase;

        /// <summary>
        /// Provides access to the View's navigation options.
        /// </summary>
        [Description("Provides access to the View's navigation options.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DXCategory("Options")]
        [XtraSerializableProperty(XtraSerializationVisibility.Content,XtraSerializationFlags.UseAssign)]
        public Options.OpGridOptionsNavigationBase OptionsNavigation => base.OptionsNavigation as Optima.Common.View.WinForms.Controls.GridViews.Options.OpGridOptionsNavigationBase;

        /// <summary>
        /// Provides access to the View's print options.
        /// </summary>
        [Description("Provides access to the View's print options.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DXCategory("Options")]
        [XtraSerializableProperty(XtraSerializationVisibility.Content,XtraSerializationFlags.UseAssign)]
        public Options.OpGridOptionsPrintBase OptionsPrint => base.OptionsPrint as Optima.Common.View.WinForms.Controls.GridViews.Options.OpGridOptionsPrintBase;

        /// <summary>
        /// Provides access to the View's scroll annotations options.
        /// </summary>
        [Description("Provides access to the View's scroll annotations options.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DXCategory("Options")]
        [XtraSerializableProperty(XtraSerializationVisibility.Hidden,XtraSerializationFlags.UseAssign)]
        public Options.OpGridOptionsScrollAnnotationsBase OptionsScrollAnnotations => base.OptionsScrollAnnotations as Optima.Common.View.WinForms.Controls.GridViews.Options.OpGridOptionsScrollAnnotationsBase;

        /// <summary>
        /// Provides access to the View's selection options.
        /// </summary>
        [Description("Provides access to the View's selection options.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DXCategory("Options")]
        [XtraSerializableProperty(XtraSerializationVisibility.Content,XtraSerializationFlags.UseAssign)]
        public Options.OpGridOptionsSelectionBase OptionsSelection => base.OptionsSelection as Optima.Common.View.WinForms.Controls.GridViews.Options.OpGridOptionsSelectionBase;

        /// <summary>
        /// Provides access to the View's view options.
        /// </summary>
        [Description("Provides access to the View's view options.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DXCategory("Options")]
        [XtraSerializableProperty(XtraSerializationVisibility.Content,XtraSerializationFlags.UseAssign)]
        [XtraSerializablePropertyId(4)]
        public Options.OpGridOptionsViewBase OptionsView => base.OptionsView as Optima.Common.View.WinForms.Controls.GridViews.Options.OpGridOptionsViewBase;

        internal CustomizableUnboundListDataHandler GetUnboundListDataHandler()
        {
            // Returns the stored unbound-list customization handler as is.
            return _unboundListCustomizationHandler;
        }

        internal bool IsSyncingCheckboxes()
        {
            return allowRangeSelection;
        }

        internal void SetSyncingCheckboxes(bool value)
        {
            // Turning syncing off while a row selection is pending cancels that pending selection
            // and resets its handle. Turning it on leaves any pending state untouched.
            allowRangeSelection = value;
            if (!allowRangeSelection && isRowSelectionPending)
            {
                isRowSelectionPending = false;
                ResetPendingRowHandle();
            }
        }

        internal void BeginCurrentRowSelection()
        {
            // Runs only when no selection is pending, so repeated calls keep the first recorded
            // row as lastSelectedRowHandle. Syncing is enabled before the pending flag is set. The
            // true argument never triggers the cancel branch in SetSyncingCheckboxes, and the row
            // is selected only after both flags are in place.
            if (!isRowSelectionPending)
            {
                lastSelectedRowHandle = CurrentRow;
                SetSyncingCheckboxes(true);
                isRowSelectionPending = true;
                SelectCurrentRow();
            }
        }

        internal bool IsMultiSelectEnabled()
        {
            return isMultiSelectEnabled;
        }

        internal void SyncCheckBoxMultiSelectColumn()
        {
            // Skipped in design mode. The checkbox column is located by the field name
            // "CheckBoxMultiSelect", and it is added or removed only when that differs from the
            // option. When OptionsSelection is null, both comparisons with true and false are
            // false, so nothing changes.
            if (!DesignModeCheck.DesignMode)
            {
                if (OptionsSelection?.CheckBoxMultiSelect == true && Columns.ColumnByFieldName("CheckBoxMultiSelect") == null)
                {
                    EnsureCheckBoxColumn();
                }

                else if (OptionsSelection?.CheckBoxMultiSelect == false && Columns.ColumnByFieldName("CheckBoxMultiSelect") != null)
                {
                    RemoveCheckBoxColumn();
                }
            }
        }

        internal void IncrementUpdateDepth()
        {
            // topRowIndex is raised by one per call. DecrementUpdateDepth lowers it but never
            // below zero, so an extra decrement is absorbed.
            topRowIndex++;
        }

        internal void DecrementUpdateDepth()
        {
            if (topRowIndex > 0)
            {
                topRowIndex--;
            }
        }

        internal void ToggleCurrentRowCheckbox()
        {
            ListControlMultiSelectionChangeType changeType;
            // The change type reports the row's new state under the XOR rule. For example, with
            // inverted mode on, removing a handle from the set makes that row read as checked, so
            // SelectAll is raised. The else branch mirrors this for the opposite case, and the
            // event carries CurrentRow.
            if (selectedRowHandles.Contains(CurrentRow))
            {
                UnselectRowHandle(CurrentRow);
                changeType = invertedSelectionMode ? ListControlMultiSelectionChangeType.SelectAll : ListControlMultiSelectionChangeType.ClearAll;
            }
            else
            {
                SetRowSelected(CurrentRow, false, false);
                changeType = invertedSelectionMode ? ListControlMultiSelectionChangeType.ClearAll : ListControlMultiSelectionChangeType.SelectAll;
            }

            RaiseMultiSelectionChanged(new ListControlMultiSelectionChangedEventArgs(changeType, CurrentRow));
        }

        internal void SelectCurrentRow()
        {
            SetRowSelected(CurrentRow, true, false);
        }

        internal void UpdateSelectAllButton()
        {
            if (!DesignModeCheck.DesignMode)
            {
                // Skipped in design mode and when the clear button does not exist. Otherwise the
                // button is enabled only while a filter or selection is active.
                if (clearButton != null)
                {
                    clearButton.Enabled = HasActiveFilterOrSelection();
                }
            }
        }

        internal void HandleReturnKeyDown(KeyEventArgs a)
        {
            // KeyData includes modifier keys, so only a plain Enter on the checkbox column
            // matches. Shift+Enter does not. Marking the event handled keeps the grid from
            // processing the key further before column filters are cleared.
            if (a.KeyData == Keys.Return && IsCheckBoxColumn(FocusedColumn))
            {
                a.Handled = true;
                ClearColumnsFilter();
            }
        }

        protected internal virtual void OnColumnVisibilityChanged(GridColumn column)
        {
            // isHidingColumn is set when this method hides a column itself. The following call
            // only clears the flag instead of processing that hide again.
            if (isHidingColumn)
            {
                isHidingColumn = false;
            }
            else
            {
                // A column that becomes visible but whose customization disallows showing is
                // hidden immediately, and the rest of the handling is skipped for it.
                if (column.Visible && column is IGridColumn customizableColumn && !customizableColumn.IsCustomizationAllowShow)
                {
                    isHidingColumn = true;
                    column.Visible = false;
                    return;
                }

                // Only bound columns with a field name, on an initialized view, produce field-name
                // notifications: the name goes in the added list when shown and in the removed
                // list when hidden.
                if (IsInitialized && !string.IsNullOrEmpty(column.FieldName) && (column.UnboundType == DevExpress.Data.UnboundColumnType.Bound))
                {
                    if (column.Visible)
                    {
                        RaiseFieldNamesChanged(true, new string[] { column.FieldName }, new string[0]);
                    }
                    else
                    {
                        RaiseFieldNamesChanged(false, new string[0], new string[] { column.FieldName });
                    }

                    // When the behavior handler is mid-update, the repopulation is deferred by
                    // marking IsSelected on its pending updates. Otherwise the data controller
                    // repopulates columns inside Begin/EndUpdate, first clearing the filter of a
                    // newly hidden column so no filter remains on a column that is no longer
                    // shown.
                    if (behaviorHandler == null || !behaviorHandler.IsUpdating())
                    {
                        DataController.BeginUpdate();
                        try
                        {
                            if (!column.Visible)
                            {
                                column.ClearFilter();
                            }

                            DataController.RePopulateColumns();
                        }
                        finally
                        {
                            DataController.EndUpdate();
                        }
                    }
                    else
                    {
                        behaviorHandler.GetPendingUpdates().IsSelected = true;
                    }
                }

                // A shown column triggers summary synchronization. A hidden one loses its sort
                // inside a sort-update block, and the behavior handler, if any, reapplies the
                // default sort before the block ends.
                if (column.Visible)
                {
                    SynchronizeSummary();
                }
                else
                {
                    DataController.BeginSortUpdate();
                    try
                    {
                        column.SortOrder = DevExpress.Data.ColumnSortOrder.None;
                        if (behaviorHandler != null)
                        {
                            behaviorHandler.EnsureDefaultSort();
                        }
                    }
                    finally
                    {
                        DataController.EndSortUpdate();
                    }
                }

                // Runs for every change that gets past the early return, followed by the
                // column-visibility event.
                CheckLastVisibleColumn();

                RaiseColumnVisibilityChanged(column);
            }
        }

        protected virtual void RaiseColumnVisibilityChanged(GridColumn column)
        {
            // Handlers are stored in the component's Events list under columnVisibilityChangedKey.
            // When none are attached, nothing is raised.
            var h = Events[columnVisibilityChangedKey] as EventHandler<ColumnEventArgs>;
            if (h != null)
            {
                h(this, new ColumnEventArgs(column));
            }
        }

        internal void SetRowColorsOverridden(bool a)
        {
            // Acts only when the requested state differs from the current one.
            if (customGroupRowPaint != a)
            {
                // The five appearance colors are captured only while the override is off, so the
                // snapshot always holds the pre-override colors. Switching on twice cannot
                // overwrite it with black and white.
                if (!customGroupRowPaint)
                {
                    focusedRowColor = base.Appearance.Row.ForeColor;
                    focusedCellColor = Appearance.Row.BackColor;
                    savedEmptyBackColor = Appearance.Empty.BackColor;
                    groupRowColor = Appearance.GroupRow.ForeColor;
                    footerColor = Appearance.GroupRow.BackColor;
                }

                customGroupRowPaint = a;
                if (customGroupRowPaint)
                {
                    // The override paints rows, empty space and group rows black on white. Turning
                    // it off writes the snapshot back to the same five appearance properties.
                    Appearance.Row.ForeColor = Color.Black;
                    Appearance.Row.BackColor = Color.White;
                    Appearance.Empty.BackColor = Color.White;
                    Appearance.GroupRow.ForeColor = Color.Black;
                    Appearance.GroupRow.BackColor = Color.White;
                }
                else
                {
                    Appearance.Row.ForeColor = focusedRowColor;
                    Appearance.Row.BackColor = focusedCellColor;
                    Appearance.Empty.BackColor = savedEmptyBackColor;
                    Appearance.GroupRow.ForeColor = groupRowColor;
                    Appearance.GroupRow.BackColor = footerColor;
                }
            }
        }

        internal void IncrementLockDepth()
        {
            // lockDepth is a nesting counter. Unlike DecrementUpdateDepth, the decrement has no
            // check at zero, so calls must be paired.
            lockDepth++;
        }

        internal void DecrementLockDepth()
        {
            lockDepth--;
        }

        internal DevExpress.Data.Helpers.DataColumnSortInfo[] GetDataColumnSortInfos()
        {
            // Walks SortInfo in order, skipping entries whose column is not an OpGridColumn. Each
            // column's entries are built in a local list and appended, so the output keeps the
            // sort order; the initial capacity is only a hint.
            var sortInfos = new List<DevExpress.Data.Helpers.DataColumnSortInfo>(SortInfo.Count);
            for (int i = 0; i < SortInfo.Count; i++)
            {
                var a = SortInfo[i];
                if (a.Column is OpGridColumn customizableColumn)
                {
                    var data = new List<DevExpress.Data.Helpers.DataColumnSortInfo>();
                    // Rule order for a column: a plain sort position (index at or past GroupCount)
                    // with SortFieldNames expands to one entry per name, each with its own
                    // direction. Otherwise a non-empty FieldNameSortGroup gives one entry with
                    // descending false.
                    if (i >= SortInfo.GroupCount && customizableColumn.SortFieldNames != null && customizableColumn.SortFieldNames.Length > 0)
                    {
                        foreach (var sortFieldName in customizableColumn.SortFieldNames)
                        {
                            var fieldName = SortExpressionHelper.CutSortDirection(sortFieldName);
                            var isDescending = SortExpressionHelper.IsSortDescending(sortFieldName);
                            AddColumnSortInfo(a, fieldName, data, isDescending);
                        }
                    }
                    else if (!string.IsNullOrEmpty(customizableColumn.FieldNameSortGroup))
                    {
                        AddColumnSortInfo(a, customizableColumn.FieldNameSortGroup, data, false);
                    }
                    else if (i < SortInfo.GroupCount && customizableColumn.SortFieldNames != null && customizableColumn.SortFieldNames.Length > 0)
                    {
                        var firstFieldName = customizableColumn.SortFieldNames[0];
                        var fieldName = SortExpressionHelper.CutSortDirection(firstFieldName);
                        var isDescending = SortExpressionHelper.IsSortDescending(firstFieldName);
                        AddColumnSortInfo(a, fieldName, data, isDescending);
                    }
                    else
                    {
                        // The fallback sorts by the column's own FieldName with descending false.
                        AddColumnSortInfo(a, customizableColumn.FieldName, data, false);
                    }
                    foreach (var item in data)
                    {
                        sortInfos.Add(item);
                    }
                }
            }

            return sortInfos.ToArray();
        }

        internal bool HasIncrementalText()
        {
            // True when the incremental search text has at least one character.
            return IncrementalText.Length > 0;
        }

        public void FocusFirstVisibleColumn()
        {
            // With checkbox multi-select on, index 0 is skipped, so focus goes to the second
            // visible column. If only one column is visible, focus is left unchanged; with no
            // visible columns it is left unchanged too.
            if (OptionsSelection.CheckBoxMultiSelect)
            {
                if (VisibleColumns.Count > 1)
                {
                    FocusedColumn = VisibleColumns[1];
                }
            }
            else
            {
                if (VisibleColumns.Count > 0)
                {
                    FocusedColumn = VisibleColumns[0];
                }
            }
        }

        internal bool FindRowByValue(object a, Func<object, object> b)
        {
            // Linear scan from row 0 that stops at the first match, which becomes the current row.
            // Equals is called on the selector's result: a boxed int 42 matches an argument of 42
            // as int but not 42 as long. No match leaves the current row unchanged and returns
            // false.
            for (int i = 0; i < RowCount; i++)
            {
                if (b(GetItem(i)).Equals(a))
                {
                    SetCurrentRow(i);
                    return true;
                }
            }

            return false;
        }
    }
}
