/*
 * Extends the grid view's event hooks and raisers with extra behaviour: it clears column filters,
 * pairs selection-change notifications around sorting and grouping, paints cells, group rows and
 * footers itself, takes summaries from the data adapter, and sends user actions to the owning
 * OpGridBase. Selection notification uses shared flags across calls.
 * OnColumnSortInfoCollectionChanged or SynchronizeSortingAndGrouping raise SelectionChanging and
 * set restoringSelection, and SynchronizeSortingAndGrouping or LayoutChangedSynchronized later
 * raise the matching SelectionChanged and clear it. Focus, hover and visibility handlers each keep
 * their own fields, which carry a state from one call to a later one.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Drawing;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Optima.Common.View.WinForms.ViewResources;
using Optima.Common.View.WinForms.Controls.GridViews.Infrastructure;
using Optima.Common.View.WinForms.Controls.GridViews.Options;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.GridSupport;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Settings.Customization.ListCustomization;

using ListControlAddNewItemArgs = Priteno.Common.View.WinForms.Controls.ListControlAddNewItemArgs;
namespace Optima.Common.View.WinForms.Controls.GridViews
{
    public abstract partial class OpGridViewBase
    {

        #region Grid Column Filter Support

        /// <summary>
        /// Ignores which button was pressed and clears the filter on every column.
        /// </summary>
        protected void OnColumnFilterClearButtonClick(object sender, ButtonPressedEventArgs e)
        {
            ClearColumnsFilter();
        }

        protected override void RaiseRowCellClick(RowCellClickEventArgs e)
        {
            base.RaiseRowCellClick(e);
            // The base raiser runs first, so subscribers see the click before the filter is
            // cleared. A click on a checkbox-column cell in the filter row acts as a "clear
            // filters" button.
            if (IsCheckBoxColumn(e.Column) && IsFilterRow(e.RowHandle))
                ClearColumnsFilter();
        }

        protected override void OnColumnsCollectionChanged(object sender, CollectionChangeEventArgs e)
        {
            // While summaries are suppressed, the whole change is swallowed, including the base
            // handling.
            if (!behaviorHandler.IsSummarySuppressed())
            {
                base.OnColumnsCollectionChanged(sender, e);

                switch (e.Action)
                {
                    case CollectionChangeAction.Add:
                        // The element is cast with "as", so an element that is not a GridColumn
                        // reaches ApplyColumnAutoFilterCondition as null.
                        ApplyColumnAutoFilterCondition(e.Element as GridColumn);
                        break;
                    case CollectionChangeAction.Refresh:
                        // All columns are reapplied inside one BeginUpdate/EndUpdate pair, so the
                        // view is not updated column by column. The finally block ensures
                        // EndUpdate runs even if one column throws.
                        BeginUpdate();
                        try
                        {
                            foreach (GridColumn column in Columns)
                                ApplyColumnAutoFilterCondition(column);
                        }
                        finally
                        {
                            EndUpdate();
                        }
                        break;
                }
            }
        }

        #endregion

        protected override void OnColumnSortInfoCollectionChanged(CollectionChangeEventArgs e)
        {
            // When sorting is cleared with no grouping, and no sort is waiting to be restored
            // after an update, SelectionChanging is raised before the base reorders rows.
            // restoringSelection then tells LayoutChangedSynchronized to raise the matching
            // SelectionChanged.
            if (SortInfo.Count == 0 && !HasGroupColumns() && !restoreSortAfterUpdate)
            {
                RaiseSelectionChanging(true);
                restoringSelection = true;
            }
            base.OnColumnSortInfoCollectionChanged(e);
        }

        protected override void SynchronizeSortingAndGrouping(bool force)
        {
            // columnsLoading stays true while the base synchronizes grouping, so a
            // LayoutChangedSynchronized call made during that step can recognise the grouping
            // path. It is reset at the end.
            columnsLoading = SortInfo.GroupCount > 0;

            bool sortInfoGrouped = false;
            if (IsInitialized && !DesignModeCheck.DesignMode)
            {
                // Grouping is requested in SortInfo but the view has no group columns yet.
                // Selection is announced as changing and the update depth is raised until grouping
                // has taken effect.
                if (SortInfo.GroupCount > 0 && !HasGroupColumns())
                {
                    RaiseSelectionChanging(true);
                    IncrementUpdateDepth();
                    sortInfoGrouped = true;
                    restoringSelection = true;
                }
            }

            base.SynchronizeSortingAndGrouping(force);

            if (sortInfoGrouped)
            {
                // If the groups exist after the base call, the pair is closed here. Otherwise
                // restoringSelection stays set, and LayoutChangedSynchronized later decrements the
                // depth and raises SelectionChanged instead. Either way the increment at the
                // earlier step is matched once.
                if (restoringSelection && HasGroupColumns())
                {
                    DecrementUpdateDepth();
                    RaiseSelectionChanged(true);
                }
            }

            columnsLoading = false;
        }

        protected override void LayoutChangedSynchronized()
        {
            // Re-entrancy guard: the flag is false while this method runs, so nested layout
            // changes return at once. The finally block turns it back on even if the base throws.
            if (!layoutRestoreEnabled)
                return;

            layoutRestoreEnabled = false;
            try
            {
                // Closes the pair opened when sorting was cleared: no sort and no groups left
                // means the reorder has finished.
                if (restoringSelection && SortInfo.Count == 0 && !HasGroupColumns())
                {
                    RaiseSelectionChanged(true);
                    restoringSelection = false;
                }
                // Closes the grouping path opened in SynchronizeSortingAndGrouping. The decrement
                // matches that method's IncrementUpdateDepth.
                if (restoringSelection && SortInfo.GroupCount > 0 && columnsLoading)
                {
                    DecrementUpdateDepth();
                    RaiseSelectionChanged(true);
                    restoringSelection = false;
                }

                base.LayoutChangedSynchronized();
            }
            finally
            {
                layoutRestoreEnabled = true;
            }
        }

        protected override void OnAfterGrouping()
        {
            base.OnAfterGrouping();
            if (behaviorHandler != null)
            {
                // Lets the behaviour handler restore its default sort, because grouping can
                // replace the sort order.
                behaviorHandler.EnsureDefaultSort();
            }

            CheckLastVisibleColumn();
        }

        protected virtual void OnCustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            OpGridColumn customColumn = e.Column as OpGridColumn;

            // For the focused data row, subscribers may supply a style through RaiseRowStyle. The
            // user column style is applied after it, so column settings can override the row
            // style.
            if (FocusedRowHandle == e.RowHandle && IsDataRow(e.RowHandle))
            {
                ListRowStyleEventArgs args = new ListRowStyleEventArgs(GetItem(e.RowHandle),
                        e.RowHandle, GridRowCellState.Focused);
                RaiseRowStyle(args);
                if (args.Style != null)
                {
                    args.Style.Apply(e.Appearance, true);
                    ApplyUserColumnStyle(e.RowHandle, e.Column, e.Appearance);
                }
            }

            // Clearing the button rectangle hides the master-detail expand button in the first
            // visible column when the row has no detail.
            if (e.Column.VisibleIndex == 0 && OptionsDetail.HideDetailExpandIfNoDetail &&
                IsMasterRowEmpty(e.RowHandle))
            {
                ((GridCellInfo)e.Cell).CellButtonRect = Rectangle.Empty;
            }

            // Prefix columns draw two strings themselves: the prefix value at the left, and the
            // display text shifted right by PrefixWidth plus PrefixMargin. The auto-filter row
            // keeps default painting.
            if (!String.IsNullOrEmpty(customColumn.PrefixFieldName) && e.RowHandle != GridControl.AutoFilterRowHandle)
            {
                TextEditViewInfo textEditViewInfo = (TextEditViewInfo)((GridCellInfo)e.Cell).ViewInfo;
                e.Appearance.TextOptions.Trimming = Trimming.EllipsisCharacter;
                e.Appearance.TextOptions.WordWrap = WordWrap.NoWrap;

                // The background is painted here because setting Handled at the end stops the
                // grid's own drawing.
                e.Appearance.DrawBackground(e.Cache, ((GridCellInfo)e.Cell).Bounds);

                // A null or non-string prefix value is drawn as an empty string.
                string controller = (GetRowCellValue(e.RowHandle, customColumn.PrefixFieldName) as string) ?? String.Empty;

                StringFormat sf = new StringFormat(StringFormatFlags.NoWrap);
                sf.Trimming = StringTrimming.EllipsisCharacter;
                System.Drawing.Rectangle rectangle = e.Bounds;
                // The prefix is measured against PrefixWidth and centred vertically. For example,
                // a 20-pixel-high cell with 14-pixel text gives a Y offset of (20-14)/2 = 3, and
                // the text starts 2 pixels in from the left edge.
                SizeF size = e.Appearance.CalcTextSize(e.Cache, controller, ((OpGridColumn)e.Column).PrefixWidth);
                rectangle.Width = Convert.ToInt32(size.Width);
                rectangle.Height = Convert.ToInt32(size.Height);
                rectangle.X += 2;
                rectangle.Y += (e.Bounds.Height - rectangle.Height) / 2;

                e.Appearance.DrawString(e.Cache, controller, rectangle, sf);

                rectangle = e.Bounds;
                // The main text gets the width left after the prefix. For example, with a
                // 200-pixel cell, PrefixWidth 60 and PrefixMargin 5, the text is measured in 135
                // pixels and starts 65 pixels from the left.
                size = e.Appearance.CalcTextSize(e.Cache, e.DisplayText, e.Bounds.Width - customColumn.PrefixWidth - customColumn.PrefixMargin);
                rectangle.Width = Convert.ToInt32(size.Width);
                rectangle.Height = Convert.ToInt32(size.Height);
                rectangle.X += customColumn.PrefixWidth + customColumn.PrefixMargin;
                rectangle.Y += (e.Bounds.Height - rectangle.Height) / 2;

                // Draws the display text with the editor's matched string shown in highlight
                // colours, so incremental-search highlighting survives the custom painting.
                e.Cache.Paint.DrawMultiColorString(e.Cache, rectangle, e.DisplayText, textEditViewInfo.MatchedString,
                  e.Appearance, textEditViewInfo.GetSystemColor(SystemColors.HighlightText), textEditViewInfo.GetSystemColor(SystemColors.Highlight), textEditViewInfo.IsInvertIncrementalSearchString);

                e.Handled = true;
            }

            // For the highlighted cell, the current filter text becomes the editor's matched
            // string, with contains-matching. Painting that uses this view info can then mark the
            // filter text anywhere in the value.
            if (e.Column == highlightColumn && e.RowHandle == highlightRowHandle)
            {
                GridCellInfo cellInfo = (GridCellInfo)e.Cell;
                TextEditViewInfo textEditViewInfo = (TextEditViewInfo)cellInfo.ViewInfo;
                textEditViewInfo.MatchedString = this.currentFilterText;
                textEditViewInfo.MatchedStringUseContains = true;
            }


        }

        #region Auto populate

        protected override void OnDataController_DataSourceChanged(object sender, EventArgs e)
        {
            base.OnDataController_DataSourceChanged(sender, e);

            // Columns may have been regenerated for the new source, so the checkbox multi-select
            // column is synchronized again.
            if (AllowAutoPopulateColumns)
                SyncCheckBoxMultiSelectColumn();
        }

        #endregion

        #region Summary Events

        protected override void OnDataManager_CustomSummaryEvent(object sender, DevExpress.Data.CustomSummaryEventArgs e)
        {
            // Only at the Start stage of a column summary, with row styles allowed, a
            // ClientModeGridDataAdapter data source, and a column marked
            // UseDataProviderCustomSummary.
            if (allowRowStyles && e.SummaryProcess == DevExpress.Data.CustomSummaryProcess.Start)
            {
                if (e.Item is DevExpress.XtraGrid.GridColumnSummaryItem)
                {
                    DevExpress.XtraGrid.GridColumnSummaryItem item = (DevExpress.XtraGrid.GridColumnSummaryItem)e.Item;
                    ClientModeGridDataAdapter provider = GridControl.DataSource as ClientModeGridDataAdapter;

                    if (provider != null)
                    {
                        OpGridColumn column = Columns.ColumnByFieldName(item.FieldName) as OpGridColumn;
                        if (column != null && column.OptionsColumn.UseDataProviderCustomSummary)
                        {
                            // The total comes from the adapter and TotalValueReady is set.
                            // Returning early skips the base, so the grid does not compute this
                            // summary from rows.
                            e.TotalValue = provider.GetCustomSummaryValue(item.FieldName);
                            e.TotalValueReady = true;
                            return; // Don't calculate summery inside grid
                        }
                    }
                }
            }

            base.OnDataManager_CustomSummaryEvent(sender, e);
        }

        #endregion

        #region Focused Row Style

        protected override void OnEnter()
        {
            // The base enter handling runs only while the view is visible. The focused-cell check
            // below runs either way.
            if (IsVisible)
            {
                base.OnEnter();
            }

            // focusedCellAppearanceEnabled marks that OnLeave turned the focused-cell appearance
            // off. Entering again turns the appearance back on and clears the mark, so each
            // disable is undone once.
            if (!DesignModeCheck.DesignMode && !OptionsSelection.EnableAppearanceFocusedCell && focusedCellAppearanceEnabled)
            {
                OptionsSelection.EnableAppearanceFocusedCell = true;
                focusedCellAppearanceEnabled = false;
            }
        }

        protected override void OnLeave()
        {
            SetSyncingCheckboxes(false);

            // The focused-cell highlight is hidden only when focus really left: no editor is open,
            // no layout customization is running, and this view is not the focused one.
            if (!DesignModeCheck.DesignMode && ActiveEditor == null && !customizingLayout
                && OptionsSelection.EnableAppearanceFocusedCell
                && !focusedCellAppearanceEnabled && !IsFocusedView)
            {
                focusedCellAppearanceEnabled = true;
                bool gridNotDisposing = true;
                // The option is not changed while the hosting form is disposing. Without a control
                // or form, the grid counts as not disposing.
                if (GridControl != null)
                {
                    Form gridForm = GridControl.FindForm();
                    if (gridForm != null)
                    {
                        gridNotDisposing = !gridForm.Disposing;
                    }                    
                }
                if (gridNotDisposing)
                    OptionsSelection.EnableAppearanceFocusedCell = false;
            }

            // Move to fist item if focus leave from filter row
            if (!DesignModeCheck.DesignMode && !IsFocusedView && IsFilterRow(FocusedRowHandle))
                MoveFirst();

            base.OnLeave();
        }

        #endregion

        #region Check Box support

        protected override void OnRowMouseEnter(int rowHandle)
        {
            base.OnRowMouseEnter(rowHandle);

            if (OptionsSelection.CheckBoxMultiSelect)
            {
                // OnRowMouseLeave records the row just left. On entering a different valid row,
                // the checkbox column is repainted for the visible range, from TopRowIndex through
                // TopRowIndex+ResultRowCount-1. All rows are repainted when no load info exists.
                if (lastHoveredRow != rowHandle && IsValidRowHandle(lastHoveredRow) && ViewInfo != null)
                {
                    if (ViewInfo.RowsLoadInfo != null)
                    {
                        for (int i = TopRowIndex; i < TopRowIndex + ViewInfo.RowsLoadInfo.ResultRowCount; i++)
                            RefreshRowCell(i, checkboxColumn);
                    }
                    else
                    {
                        RefreshRows(false, false);
                    }
                }
            }

            // Reset after every enter, so the repaint happens only once per leave/enter pair.
            lastHoveredRow = Int32.MinValue;
        }

        protected override void OnRowMouseLeave(int rowHandle)
        {
            base.OnRowMouseLeave(rowHandle);
            lastHoveredRow = rowHandle;
        }

        #endregion

        #region Handle Summary Changed

        protected override void OnSummaryCollectionChanged(object sender, CollectionChangeEventArgs e)
        {
            // During layout restore, summary changes are ignored entirely, including the base
            // handling.
            if (behaviorHandler == null || !behaviorHandler.IsRestoringLayout())
            {
                // Column summaries are refreshed before the base handles the change. Totals are
                // recomputed only when the view is not loading.
                RefreshColumnSummaries();
                base.OnSummaryCollectionChanged(sender, e);

                if (!IsLoading)
                    RefreshSummaries();
            }
        }

        #endregion

        #region Handle Visibility Changed

        protected override void OnVisibleChanged()
        {
            base.OnVisibleChanged();

            if (IsVisible)
            {
                // A row chosen while the view was hidden is applied now. Int32.MinValue marks that
                // no row is pending.
                if (IsValidRowHandle(pendingCurrentRow))
                {
                    SetCurrentRow(pendingCurrentRow);
                    pendingCurrentRow = Int32.MinValue;
                }

                // One-shot setup after auto-filter was enabled while hidden: focus, last-column,
                // and grouping checks run on the first visible change, then the flag is cleared.
                if (autoFilterEnabled)
                {
                    FocusFirstVisibleColumn();
                    CheckLastVisibleColumn();
                    CheckAllowGroup();
                    autoFilterEnabled = false;
                }

                if (ignoreRowChanges)
                {
                    // Delivers the selection that RaiseFocusedRowChanged held back while the view
                    // was hidden.
                    RaiseSelectItem();
                    ignoreRowChanges = false;
                }
            }
        }
        #endregion

        #region Action Raisers

        protected void RaiseAcceptItem(object sender, EventArgs e)
        {
            OpGridBase grid = GridControl as OpGridBase;
            // Each action raiser does nothing unless the view belongs to an OpGridBase and the
            // matching action is enabled. It reports a menu item as the cause.
            if (grid != null && CanAcceptItem)
            {
                grid.RaiseAcceptItem(ListControlAcceptCause.MenuItem);
            }
        }

        protected void RaiseSelectItem()
        {
            OpGridBase grid = GridControl as OpGridBase;
            if (grid != null)
            {  
                grid.RaiseSelectItem();
            }

        }

        protected void RaiseAddNewItem(object sender, EventArgs e)
        {
            OpGridBase grid = GridControl as OpGridBase;
            if (grid != null && AddingEnabled)
            {
                ListControlAddNewItemArgs args = new ListControlAddNewItemArgs(ListControlAddCause.MenuItem);
                grid.RaiseAddNewItem(args);
            }
        }

        protected virtual void RaiseAddSerial(object sender, EventArgs e)
        {
            OpGridBase grid = GridControl as OpGridBase;
            if (grid != null && AddingSerialEnabled)
            {
                ListControlAddSerialArgs args = new ListControlAddSerialArgs(ListControlAddSerialCause.MenuItem);
                grid.RaiseAddSerial(args);
            }
        }

        protected void RaiseEditItem(object sender, EventArgs e)
        {
            OpGridBase grid = GridControl as OpGridBase;
            // Editing is raised when either editing or preview is enabled.
            if (grid != null && (EditingEnabled || PreviewEnabled))
            {
                grid.RaiseEditItem();
            }
        }

        protected void RaiseDeleteSelectedItems(object sender, EventArgs e)
        {
            OpGridBase grid = GridControl as OpGridBase;
            if (grid != null && DeletingEnabled)
            {
                grid.RaiseDeleteSelectedItems();
            }
        }

        #endregion

        protected override void RaiseColumnPositionChanged(DevExpress.XtraGrid.Columns.GridColumn column)
        {
            base.RaiseColumnPositionChanged(column);
            // Keeps the group caption in step with the column's new position.
            UpdateColumnGroupCaption(column);
        }

        protected override void RaiseRowCountChanged()
        {
            base.RaiseRowCountChanged();
            UpdateSelectAllButton();
        }

        protected override void RaiseRowUpdated(DevExpress.XtraGrid.Views.Base.RowObjectEventArgs e)
        {
            // The unbound-data cache is cleared before the base raiser, so handlers of RowUpdated
            // read fresh values.
            GetUnboundListDataHandler().ClearCache();
            base.RaiseRowUpdated(e);
        }

        protected override void RaiseValidateRow(DevExpress.XtraGrid.Views.Base.ValidateRowEventArgs e)
        {
            base.RaiseValidateRow(e);
            // Each editable column is validated even after an earlier failure, so every invalid
            // cell receives its error. The &= means one failing column makes the whole row
            // invalid.
            foreach (GridColumn column in Columns)
            {
                if (IsColumnEditable(column))
                {
                    ValidateListColumnValueEventArgs args = new ValidateListColumnValueEventArgs(e.RowHandle, column as IListColumn,
                        GetRowCellValue(e.RowHandle, column), GetRowCellEditor(e.RowHandle, column), false);
                    RaiseValidateCell(args);
                    e.Valid &= args.Valid;
                }
            }
        }

        protected DevExpress.XtraEditors.BaseEdit GetRowCellEditor(int rowHandle, GridColumn column)
        {
            // The focused cell with an open editor returns that live editor, so validation sees
            // the value being typed.
            if (ActiveEditor != null && rowHandle == FocusedRowHandle && column == FocusedColumn)
                return ActiveEditor;

            RepositoryItem item = GetRowCellRepositoryItem(rowHandle, column);
            // Otherwise a shared editor from the grid's EditorHelper is reconfigured. ResetEvents
            // clears handlers left from its previous use before the repository item's settings are
            // copied, and BeginUpdate/EndUpdate batches these changes.
            DevExpress.XtraEditors.BaseEdit edit = ((OpGridBase)GridControl).EditorHelper.GetEditor(item);

            edit.Properties.BeginUpdate();
            try
            {
                edit.Properties.ResetEvents();
                edit.Properties.Assign(item);
            }
            finally
            {
                edit.Properties.EndUpdate();
            }
            return edit;
        }

        // Takes as parameter list column type. Because result for some column types may be different.
        protected internal virtual bool IsColumnEditable(GridColumn column)
        {
            return column != null && column.OptionsColumn.AllowEdit;
        }

        protected virtual void RaiseValidateCell(ValidateListColumnValueEventArgs args)
        {
            // Without a subscriber, no column error is set or cleared.
            EventHandler<ValidateListColumnValueEventArgs> handler = Events[ListenerKey07] as EventHandler<ValidateListColumnValueEventArgs>;
            if (handler != null)
            {
                handler(this, args);
                // An error type of None reported by the handler is passed to SetColumnError as
                // Default.
                SetColumnError((GridColumn)args.Column, args.ErrorText,
                    args.ErrorType == DevExpress.XtraEditors.DXErrorProvider.ErrorType.None ? DevExpress.XtraEditors.DXErrorProvider.ErrorType.Default : args.ErrorType);
            }
        }

        protected void RaiseInvalidColumnValue(InvalidColumnValueEventArgs args)
        {
            EventHandler<InvalidColumnValueEventArgs> handler = Events[ListenerKey08] as EventHandler<InvalidColumnValueEventArgs>;
            if (handler != null)
            {
                handler(this, args);
            }
        }

        protected override void RaiseFocusedColumnChanged(DevExpress.XtraGrid.Columns.GridColumn prevFocused, DevExpress.XtraGrid.Columns.GridColumn focusedColumn)
        {
            base.RaiseFocusedColumnChanged(prevFocused, focusedColumn);
            // Changing the focused column discards the last auto-filter text.
            ResetLastAutoFilterText();
        }

        protected override void RaiseFocusedRowChanged(int prevFocused, int focusedRowHandle)
        {
            base.RaiseFocusedRowChanged(prevFocused, focusedRowHandle);
            // lastGroupRowHandle stores the previously focused row handle, whatever its kind.
            lastGroupRowHandle = prevFocused;

            ResetLastAutoFilterText();

            if (IsVisible)
            {
                RaiseSelectItem();
            }
            else
            {
                // While hidden, selection notification is deferred. OnVisibleChanged raises it
                // once the view is shown.
                ignoreRowChanges = true;
            }
        }

        protected override void RaiseBeforeLoadLayout(DevExpress.Utils.LayoutAllowEventArgs e)
        {
            // During layout restore the whole before-load step is skipped. Otherwise the scale
            // factor is applied before subscribers and the behaviour handler see the event.
            if (!behaviorHandler.IsRestoringLayout())
            {
                ApplyLayoutScaleFactor();
                base.RaiseBeforeLoadLayout(e);
                behaviorHandler.HandleLayoutAllow(e);
            }
        }

        protected override void RaiseCustomColumnDisplayText(CustomColumnDisplayTextEventArgs e)
        {
            if (!DesignModeCheck.DesignMode && e.Column is OpGridColumn
                && ((OpGridColumn)e.Column).ShowValueAsYesNo && e.Value is IConvertible)
            {
                // The display text event gives a list-source index, so it is converted to a row
                // handle before checking the row kind.
                int rowHandle = GetRowHandle(e.ListSourceRowIndex);

                if (IsDataRow(rowHandle) || IsGroupRow(rowHandle) || IsNewItemRow(rowHandle))
                {
                    int result;
                    // The value is parsed from its text: 0 shows No, 1 shows Yes, and any other
                    // integer such as 2 shows an empty string. A non-numeric value such as "true"
                    // is shown as its own text.
                    if (int.TryParse(e.Value.ToString(), out result))
                    {
                        switch (result)
                        {
                            case 0:
                                e.DisplayText = OpGridViewResources.No;
                                break;
                            case 1:
                                e.DisplayText = OpGridViewResources.Yes;
                                break;
                            default:
                                e.DisplayText = String.Empty;
                                break;
                        }
                    }
                    else
                    {
                        e.DisplayText = e.Value.ToString();
                    }
                }
            }
            // The base runs after the Yes/No mapping, so subscribers can still override the text.
            base.RaiseCustomColumnDisplayText(e);
        }

        protected override void RaiseCustomDrawGroupRow(RowObjectCustomDrawEventArgs e)
        {
            base.RaiseCustomDrawGroupRow(e);

            // Custom painting applies only if no subscriber handled the row and
            // customGroupRowPaint is on.
            if (!e.Handled && customGroupRowPaint)
            {
                // Get visible index of current row.
                int index = GetVisibleIndex(e.RowHandle);
                // Create a row handle from the index of the previous visible row.
                int previousVisibleRowHandle = index > 0 ? GetVisibleRowHandle(index - 1) : Int32.MinValue;
                // Define whether the current row is at the deepest group level.
                bool isLastLevelRow = GetRowLevel(e.RowHandle) == GroupCount - 1;
                // Check that the previous visible row is a data row.
                bool isTopLineNeeded = IsDataRow(previousVisibleRowHandle);
                // Check that the current row is a group row, has reached the
                // deepest group level and is expanded.
                bool isBottomLineNeeded = isLastLevelRow && GetRowExpanded(e.RowHandle);

                if (isTopLineNeeded || isBottomLineNeeded)
                {
                    // Draw the background.
                    e.Graphics.FillRectangle(e.Appearance.GetBackBrush(e.Cache), e.Bounds);

                    // The default group row is painted first, and separator lines are drawn over
                    // it.
                    e.Painter.DrawObject(e.Info);

                    // Get the skin color.
                    Color skinColor = DevExpress.Skins.GridSkins.GetSkin(LookAndFeel)[DevExpress.Skins.GridSkins.SkinGridLine].Color.BackColor;

                    // Initialize a pen.
                    Pen pen = new Pen(skinColor);

                    // Calculate line ends.
                    int lineStart = ViewInfo.ColumnsInfo.FirstColumnInfo.Bounds.X + ViewInfo.LevelIndent * GroupCount - 1;
                    // Lines start after the group indents. For example, with the first column at X
                    // 20, LevelIndent 16 and two groups, the line starts at 20+32-1 = 51.
                    int lineEnd = ViewInfo.ColumnsInfo.LastColumnInfo.Bounds.Right - 1;

                    if (isTopLineNeeded)
                    {
                        // Draw the line above the group row.
                        e.Graphics.DrawLine(pen, new Point(lineStart, e.Bounds.Top), new Point(lineEnd, e.Bounds.Top));
                    }
                    if (isBottomLineNeeded)
                    {
                        // Draw the line below the group row.
                        e.Graphics.DrawLine(pen, new Point(lineStart, e.Bounds.Bottom - 1), new Point(lineEnd, e.Bounds.Bottom - 1));
                    }

                    // Mark the event as handled.
                    e.Handled = true;
                }
            }

        }

        protected override void RaiseCustomDrawFooter(RowObjectCustomDrawEventArgs e)
        {
            base.RaiseCustomDrawFooter(e);
            // After default footer painting, a vertical line is drawn at the right edge of each
            // footer cell except the checkbox column, across the full footer height.
            e.Painter.DrawObject(e.Info);
            Color skinColor = DevExpress.Skins.GridSkins.GetSkin(LookAndFeel)[DevExpress.Skins.GridSkins.SkinGridFixedLine].Color.BackColor;
            Pen pen = new Pen(skinColor);
            foreach (GridFooterCellInfoArgs information in ViewInfo.FooterInfo.Cells)
            {
                if (!IsCheckBoxColumn(information.Column))
                {
                    int right1 = information.Bounds.Right;
                    e.Graphics.DrawLine(pen, new Point(right1, e.Bounds.Top),
                        new Point(right1, e.Bounds.Bottom - 1));
                }
            }
            e.Handled = true;
        }

        protected override void RaiseCustomDrawRowFooter(RowObjectCustomDrawEventArgs e)
        {
            base.RaiseCustomDrawRowFooter(e);
            GridRowInfo info = ViewInfo.GetGridRowInfo(e.RowHandle);
            
            if (GetRowExpanded(e.RowHandle))
            {
                // For an expanded group, the row footer sits under its last child, so that child's
                // row info is used. For example, a group with five children uses child index 4.
                int footerHandle = GetChildRowHandle(e.RowHandle, GetChildRowCount(e.RowHandle) - 1);
                info = ViewInfo.GetGridRowInfo(footerHandle);
            }
            
            // Without row info the footer is left unhandled and painted by default.
            if (info != null)
            {
                e.Painter.DrawObject(e.Info);
                Color skinColor = DevExpress.Skins.GridSkins.GetSkin(LookAndFeel)[DevExpress.Skins.GridSkins.SkinGridFixedLine].Color.BackColor;
                Pen pen = new Pen(skinColor);
                foreach (GridRowFooterInfo footerInfo in info.RowFooters)
                {
                    foreach (GridFooterCellInfoArgs information in footerInfo.Cells)
                    {
                        if (!IsCheckBoxColumn(information.Column))
                        {
                            int num2 = information.Bounds.Right;
                            e.Graphics.DrawLine(pen, new Point(num2, e.Bounds.Top),
                                new Point(num2, e.Bounds.Bottom - 1));
                        }
                    }
                }
                e.Handled = true;
            }
        }

    }
}
