/*
 * Builds and caches the tree list's context-menu items, saves and restores column layout as XML,
 * and styles and fills user-defined columns. Each menu getter creates its item on the first call,
 * wires a click or checked-changed handler, and returns the same instance afterwards; the handlers
 * toggle footer summaries, copy to the clipboard, reset the layout or clear filters. GetLayoutXml
 * and SetLayoutXml pass WriteLayout and ReadLayout to a LayoutHelper. ReadLayout merges a
 * deserialized TreeListLayout into the existing Columns collection, then re-locks the last visible
 * column and re-checks sorting. Unbound user columns read cell values and style strings through
 * unboundDataHandler, whose source UpdateDataSource sets.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using Contracts2;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraPrinting;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Data;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;
using MailSerialSending;
using Grid.Models;
using Optima.Common.DataAccess;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Helpers;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Controls.TreeLists.Infrastructure;
using Optima.Common.View.WinForms.Controls.TreeLists.Layout;
using Optima.Common.View.WinForms.Settings.Additional;
using Optima.Common.View.WinForms.Settings.Common;
using Optima.Common.View.WinForms.Settings.Customization.ListCustomization;
using Optima.Common.View.WinForms.Settings.Global;
using Optima.Common.View.WinForms.Settings.View;
using Optima.Common.View.WinForms.ViewResources;
using ParentVisibility;

using IMailSerialSendingView = MailSerialSending.IMailSerialSendingView;
using ListControlAddNewItemArgs = Priteno.Common.View.WinForms.Controls.ListControlAddNewItemArgs;
using OpTreeListBaseHandler = Priteno.Common.View.WinForms.Controls.TreeLists.Infrastructure.OpTreeListBaseHandler;
using UserColumnStyleProperties = Priteno.Common.View.WinForms.Settings.Customization.ListCustomization.UserColumnStyleProperties;
namespace Optima.Common.View.WinForms.Controls.TreeLists
{
    /// <summary>
    /// Implementuje zaawansowaną treelistę.
    /// </summary>
    public abstract partial class OpTreeListBase : TreeList, IPersistDefaultSettings, ISettingVersionDependent, IGlobalResourceBackgroundImage,
        ITreeListControl, IListControl, IReadOnlySupport, ILayoutResetableView, IInitialableView, IEnterSensitiveControl, IApplyGlobalSettings,
        IEditableDataViewer, ICustomizableListControl, IColumnChoice, IRefreshableDataControl, IManagedByRollableControl, IDataViewer, ISuspendUpdate,
        IEscapeSensitiveControl, ILockable, ICustomMenuItemsControl, IExtendedPrintableControl, IPrintable, IBasePrintable,
        IExtendedExportableComponent, IExportableComponent, ISearchSupportListControl, ICaptureKeyControl, IParentVisibilityListener,
        IChangeableDisplayMode, IMailSerialSendingView, ICustomizableUnboundListControl, IOriginalCollectionDataControl, ICustomizableUnboundListViewer,
        ITreeNodeDragDropControl
    {
        #region Mail menu items

        /// <summary>
        /// Adds two entries to the given submenu, personalized and non-personalized mail, both
        /// served by one MailMenuHandler that carries the two flags and a reference to this tree
        /// list. A new handler and new items are made on each call, so each call adds two more
        /// entries to the submenu.
        /// </summary>
        private void AddMailMenuItems(bool sendRepresentative, bool sendToCurrentList, DXSubMenuItem subMenu)
        {
            MailMenuHandler handler = new MailMenuHandler();
            handler.SendRepresentative = sendRepresentative;
            handler.SendToCurrentList = sendToCurrentList;
            handler.TreeList = this;
            DXMenuItem mItemInclusive = new DXMenuItem(OpPrintingResources.PersonalizedMail);
            DXMenuItem mItemExclusive = new DXMenuItem(OpPrintingResources.NonPersonalizedMail);
            mItemInclusive.Click += handler.Click_SendSerial;
            mItemExclusive.Click += handler.SendNonPersonalizedMail;

            subMenu.Items.Add(mItemInclusive);
            subMenu.Items.Add(mItemExclusive);
        }

        #endregion

        #region Menu items
        /// <summary>
        /// Gets a new instance of the <c>DXMenuItem</c> for the "Copy Node" menu item.
        /// </summary>
        /// <returns>The instance of the related <c>DXMenuItem</c> class.</returns>
        protected DXMenuItem GetCopyNodeMenuItem()
        {
            // The item is built on the first request and then reused, so the click handler and the
            // Ctrl+Shift+C shortcut are attached only once, however often the menu is rebuilt.
            if (ungroupMenuItem == null)
            {
                ungroupMenuItem = new DXMenuItem(OpTreeListResources.CopyNode, OnCopyCurrentNodeToClipboardClick);
                ungroupMenuItem.Shortcut = Shortcut.CtrlShiftC;
            }

            return ungroupMenuItem;
        }

        /// <summary>
        /// Gets a new instance of the <c>DXMenuItem</c> for the "Copy Cell" menu item.
        /// </summary>
        /// <returns>The instance of the related <c>DXMenuItem</c> class.</returns>
        protected DXMenuItem GetCopyCellMenuItem()
        {
            if (hideColumnMenuItem == null)
            {
                hideColumnMenuItem = new DXMenuItem(OpTreeListResources.CopyCell, OnCopyCurrentCellToClipboardClick);
                // BeginGroup starts a new group in the menu, so this item is set apart from the
                // items above it.
                hideColumnMenuItem.BeginGroup = true;
                hideColumnMenuItem.Shortcut = Shortcut.CtrlC;
            }

            return hideColumnMenuItem;
        }

        /// <summary>
        /// Gets a new instance of the <c>DXMenuItem</c> for the "Copy Total Summaries" menu item.
        /// </summary>
        /// <returns>The instance of the related <c>DXMenuItem</c> class.</returns>
        protected DXMenuItem GetCopyTotalSummariesMenuItem()
        {
            // Same build-once caching as the other getters, but with no shortcut and no group
            // break.
            if (showColumnsMenuItem == null)
            {
                showColumnsMenuItem = new DXMenuItem(OpTreeListResources.CopyAllSummaries, OnCopyTotalSummariesToClipboardClick);
            }

            return showColumnsMenuItem;
        }

        /// <summary>
        /// Gets a new instance of the <c>DXMenuItem</c> for the "Show Summaries" menu item.
        /// </summary>
        /// <returns>The instance of the related <c>DXMenuItem</c> class.</returns>
        protected DXMenuCheckItem GetShowSummariesMenuItem()
        {
            if (autoFitMenuItem == null)
            {
                // The checked state copies OptionsView.ShowSummaryFooter as it is when the item is
                // first built; because the item is cached, a later change of that option is not
                // read again here.
                autoFitMenuItem = new DXMenuCheckItem(OpTreeListResources.ShowSummaryFooter, OptionsView.ShowSummaryFooter);
                // Toggling the check writes the new state back to OptionsView.ShowSummaryFooter
                // through OnShowSummaryFooterChecked.
                autoFitMenuItem.CheckedChanged += OnShowSummaryFooterChecked;
                autoFitMenuItem.BeginGroup = true;
                autoFitMenuItem.Image = ResourceManager.GetImage("Suma16");
            }

            return autoFitMenuItem;
        }

        /// <summary>
        /// Gets a new instance of the <c>DXMenuCheckItem</c> for the "Show Row Summaries" menu item.
        /// </summary>
        /// <returns>The instance of the related <c>DXMenuCheckItem</c> class.</returns>
        protected DXMenuCheckItem GetShowGroupSummariesMenuItem()
        {
            if (multiSelectMenuItem == null)
            {
                // Same pattern for the per-node footer: the initial state comes from
                // OptionsView.ShowRowFooterSummary and toggling goes through
                // OnShowRowSummaryChecked.
                multiSelectMenuItem = new DXMenuCheckItem(OpTreeListResources.ShowRowSummaryFooter, OptionsView.ShowRowFooterSummary);
                multiSelectMenuItem.CheckedChanged += OnShowRowSummaryChecked;
                multiSelectMenuItem.Image = ResourceManager.GetImage("Suma16");
            }

            return multiSelectMenuItem;
        }

        /// <summary>
        /// Gets a new instance of the <c>DXMenuCheckItem</c> for the summaries for the selected rows menu item.
        /// </summary>
        /// <returns>The instance of the related <c>DXMenuCheckItem</c> class.</returns>
        protected DXMenuCheckItem GetSummariesForSelectedRowsMenuItem()
        {
            if (summariesForSelectedRowsMenuItem == null)
            {
                // Starts from SummariesForSelectedNodes; toggling goes to
                // OnSummariesForSelectedChecked, which also recalculates the footer.
                summariesForSelectedRowsMenuItem = new DXMenuCheckItem(OpTreeListResources.SelectedOnly, SummariesForSelectedNodes);
                summariesForSelectedRowsMenuItem.CheckedChanged += OnSummariesForSelectedChecked;
                summariesForSelectedRowsMenuItem.Image = ResourceManager.GetImage("Sumaplatn16");
            }

            return summariesForSelectedRowsMenuItem;
        }

        /// <summary>
        /// Gets a new instance of the <c>DXMenuItem</c> for the "Reset Layout" menu item.
        /// </summary>
        /// <returns>The instance of the related <c>DXMenuItem</c> class.</returns>
        protected DXMenuItem GetResetLayoutMenuItem()
        {
            if (searchMenuItem == null)
            {
                // Clicks are routed to OnAuxiliaryItemClick rather than to a handler of their own.
                searchMenuItem = new DXMenuItem(OpTreeListResources.ResetLayout, OnAuxiliaryItemClick);
                searchMenuItem.BeginGroup = true;
            }

            return searchMenuItem;
        }

        /// <summary>
        /// Gets a new instance of the <c>DXMenuItem</c> for the "Clear Filter" menu item.
        /// </summary>
        /// <returns>The instance of the related <c>DXMenuItem</c> class.</returns>
        protected DXMenuItem GetClearFilterMenuItem()
        {
            if (resetLayoutMenuItem == null)
            {
                // Built without a handler in the constructor; Click is subscribed inside the null
                // check, so only once.
                resetLayoutMenuItem = new DXMenuItem(OpGridViewResources.ClearFilter);
                resetLayoutMenuItem.Image = ResourceManager.GetImage("Czysc16");
                resetLayoutMenuItem.Click += OnClearColumnsFilterClick;
            }
            return resetLayoutMenuItem;
        }

        #endregion

        #region Unbound mode

        /// <summary>
        /// Checks if the specified data source is <see cref="ITreeListDataAdapter"></see> with underlying <see cref="DataTableTreeDataProvider"></see>.
        /// </summary>
        /// <param name="dataSource">The data source to check.</param>
        protected bool IsDataTableTreeDataProviderSource(object dataSource)
        {
            // The "as" cast yields null for null or any other type, so those inputs return false.
            var treeListDataSource = dataSource as ITreeListDataAdapter;
            return treeListDataSource != null && treeListDataSource.DataProvider is DataTableTreeDataProvider;
        }

        protected void UpdateUserColumnsAllowFilterSort(object dataSource)
        {
            // Sorting and auto-filter on user columns are switched off when data comes through an
            // adapter over a DataTableTreeDataProvider, and switched on for every other source,
            // null included.
            bool allow = !IsDataTableTreeDataProviderSource(dataSource);
            foreach (TreeListColumn column in Columns)
            {
                // Columns that are not OpTreeListColumn, or are not user columns, keep their
                // current settings.
                OpTreeListColumn userColumn = column as OpTreeListColumn;
                if (userColumn != null && userColumn.IsUserColumn)
                {
                    SetColumnAllowFilterSort(userColumn, allow);
                }
            }
        }

        /// <summary>
        /// One flag drives both sorting and the auto-filter row; a null column is ignored.
        /// </summary>
        protected void SetColumnAllowFilterSort(TreeListColumn column, bool allow)
        {
            if (column != null)
            {
                column.OptionsColumn.AllowSort = allow;
                column.OptionsFilter.AllowAutoFilter = allow;
            }
        }
        #endregion

        #region Black and white rows

        /// <summary>
        /// Switches rows to black text on white and back again, saving the current colors before
        /// the switch so they can be restored; a call that asks for the current state does nothing.
        /// </summary>
        void BlackAndWhiteRows(bool value)
        {
            if (isBandedMode != value)
            {
                // Colors are saved only when leaving normal mode, so a repeated switch into black
                // and white can never overwrite the saved colors with black and white.
                if (!isBandedMode)
                {
                    // save the original states
                    dirtyRowColor = Appearance.Row.ForeColor;
                    selectedRowColor = Appearance.Row.BackColor;
                    focusedRowColor = Appearance.Empty.BackColor;
                }

                isBandedMode = value;

                if (isBandedMode)
                {
                    // The empty area below the last node is made white as well, so it matches the
                    // rows.
                    Appearance.Row.ForeColor = Color.Black;
                    Appearance.Row.BackColor = Color.White;
                    Appearance.Empty.BackColor = Color.White;

                }
                else
                {
                    // restore saved states
                    Appearance.Row.ForeColor = dirtyRowColor;
                    Appearance.Row.BackColor = selectedRowColor;
                    Appearance.Empty.BackColor = focusedRowColor;

                }


            }
        }

        #endregion

        #region Pending layout

        /// <summary>
        /// Applies layout work that was deferred. It first stores a default layout if none is kept
        /// yet (outside the designer), then, if the pending flag is set, restores from saved XML or
        /// only from the column visibility settings.
        /// </summary>
        void ApplyPendingLayout()
        {
            if (String.IsNullOrEmpty(defaultLayoutName) && !DesignModeCheck.DesignMode)
            {
                // Runs before any saved layout is applied, so whatever it stores reflects the
                // state before restoring.
                SaveDefaultLayout();
            }

            // restoring a layout from a saved state
            if (isSummaryVisible)
            {
                // A non-empty defaultSettingsValue holds layout XML. ForceInitialize is called
                // first so the control is initialized before SetLayoutXml rebuilds columns from
                // it.
                if (!String.IsNullOrEmpty(defaultSettingsValue))
                {
                    ForceInitialize();
                    SetLayoutXml(defaultSettingsValue);
                    // Cleared once used, so the same XML is not applied again on a later call.
                    defaultSettingsValue = String.Empty;

                    // After XML is applied, visibility from settings is applied again only when
                    // needToApplyVisibilityOnFocusSetting is set; with no XML it is always
                    // applied.
                    if (needToApplyVisibilityOnFocusSetting)
                    {
                        ApplyColumnVisibilityFromSettings();
                    }
                }
                else
                {
                    ApplyColumnVisibilityFromSettings();
                }

                // no pending layout anymore
                isSummaryVisible = false;

                // AfterRestoreLayout is raised, and sorting checked, only when pending work was
                // actually processed.
                RaiseAfterRestoreLayout();

                CheckColumnSorting();
            }
        }

        #endregion

        #region Column visibility

        /// <summary>
        /// Adjusts visibility settings for the specified columns which cannot be moved to the customization form.
        /// </summary>
        /// <param name="invisibleColumns">List of columns to keep hidden.</param>
        /// <param name="visibleColumns">List of columns to keep shown.</param>
        void ApplyColumnVisibility(List<OpTreeListColumn> invisibleColumns, List<OpTreeListColumn> visibleColumns)
        {
            // Columns in the first list are hidden, but only those that may not move to the
            // customization form; all others keep what the layout gave them.
            invisibleColumns.ForEach(
                (columnLayout) =>
                {
                    if (!columnLayout.OptionsColumn.AllowMoveToCustomizationForm)
                    {
                        columnLayout.Visible = false;
                    }
                });

            visibleColumns.ForEach(
                (column) =>
                {
                    if (!column.OptionsColumn.AllowMoveToCustomizationForm)
                    {
                        // A VisibleIndex of int.MaxValue shows the column and places it after all
                        // the others.
                        column.VisibleIndex = int.MaxValue;
                    }
                });
        }
        #endregion

        private void ClearMatchedString()
        {
            // Clears the text the painter highlights, so no cell keeps a search-match highlight.
            PainterHelper.MatchedString = string.Empty;
        }

        /// <summary>
        /// Gets the number of visible items in the footer.
        /// </summary>
        /// <returns>The number of visible items</returns>
        private int CountVisibleSummaryItems()
        {
            // Counts footer cells that show a summary; cells of type None are skipped. For
            // example, three footer cells of which one holds a sum give 1. The count comes from
            // ViewInfo, so it reflects the last calculated view state.
            int result = 0;
            foreach (FooterItem item in ViewInfo.SummaryFooterInfo.FooterItems)
            {
                if (item.ItemType != SummaryItemType.None)
                    result++;
            }
            return result;
        }

        /// <summary>
        /// Gets the number of visible items for the specified row footer info.
        /// </summary>
        /// <param name="footerInfo">The footer info.</param>
        /// <returns>The number of visible items</returns>
        private int CountRowFooterItems(RowFooterInfo footerInfo)
        {
            // Same count as CountVisibleSummaryItems, but over the cells of one node's row footer.
            int result = 0;
            foreach (FooterItem item in footerInfo.FooterItems)
            {
                if (item.ItemType != SummaryItemType.None)
                    result++;
            }
            return result;
        }

        #region Event handlers

        private void OnAddNewItemMenuClick(object sender, System.EventArgs e)
        {
            // The click is ignored while adding is disabled; otherwise AddNewItem is raised with
            // cause MenuItem, so handlers can tell a menu request from other causes.
            if (AddingEnabled)
            {
                ListControlAddNewItemArgs args = new ListControlAddNewItemArgs(ListControlAddCause.MenuItem);
                RaiseAddNewItem(args);
            }
        }

        private void OnAddSerialMenuClick(object sender, System.EventArgs e)
        {
            // Same gate and cause for adding a serial through the menu.
            if (AddingSerialEnabled)
            {
                ListControlAddSerialArgs args = new ListControlAddSerialArgs(ListControlAddSerialCause.MenuItem);
                RaiseAddSerial(args);
            }
        }

        private void OnShowRowSummaryChecked(object sender, System.EventArgs e)
        {
            // Expects sender to be the DXMenuCheckItem built by GetShowGroupSummariesMenuItem and
            // copies its check state into the option.
            OptionsView.ShowRowFooterSummary = (sender as DXMenuCheckItem).Checked;
        }

        private void OnShowSummaryFooterChecked(object sender, System.EventArgs e)
        {
            // Same for the total summary footer, with sender built by GetShowSummariesMenuItem.
            OptionsView.ShowSummaryFooter = (sender as DXMenuCheckItem).Checked;
        }

        private void HideColumn(TreeListColumn c)
        {
            c.Visible = false;
        }

        private void OnCollapseAllClick(object sender, System.EventArgs ea)
        {
            this.CollapseAll();
        }

        private void OnExpandAllClick(object sender, System.EventArgs ea)
        {
            this.ExpandAll();
        }

        /// <summary>
        /// When the control or its form is not visible, the customization form is destroyed and a
        /// column drag in progress is forced back to Regular, so the drag does not resume when the
        /// control is shown again.
        /// </summary>
        private void ResetHandlerStateIfHidden()
        {
            // FindForm returns null when the control is not on a form; that case is tested before
            // the form's Visible is read.
            if (!this.Visible || this.FindForm() == null || !this.FindForm().Visible)
            {
                DestroyCustomization();

                if (Handler.State == TreeListState.ColumnDragging)
                {
                    // The cast assumes the control's Handler is an OpTreeListBaseHandler.
                    OpTreeListBaseHandler operatingHandler = (OpTreeListBaseHandler)Handler;
                    operatingHandler.SetControlStateCore(TreeListState.Regular);
                }
            }
        }

        private string GetColumnDisplayName(TreeListColumn c)
        {
            // The trimmed caption is preferred; an empty caption falls back to the trimmed
            // FieldName. For example, caption "  " with field "Amount" yields "Amount".
            var res = c.Caption.Trim();
            if (string.IsNullOrEmpty(res))
            {
                res = c.FieldName.Trim();
            }

            return res;
        }

        private void RaiseListEvent(object sender, ColumnStateEventArgs e)
        {
            // The handler is looked up in Events under valueChangedKey; the sender argument is not
            // passed on, this control is.
            EventHandler<ColumnStateEventArgs> handler = Events[valueChangedKey] as EventHandler<ColumnStateEventArgs>;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void AdjustRowHeightForImages()
        {
            // When the select images are an ImageCollection and rows either size themselves or are
            // shorter than the images, RowHeight is fixed at the image height and print auto row
            // height is turned off. For example, RowHeight 16 with 20-pixel images becomes 20,
            // with 16 saved.
            ImageCollection selectImageList = SelectImageList as ImageCollection;

            if (selectImageList != null && (OptionsBehavior.AutoNodeHeight || RowHeight < selectImageList.ImageSize.Height))
            {
                // The old row height and print setting are saved in fields, and isAutoRefreshing
                // marks that RestoreRowHeight has something to restore.
                lastVisibleIndex = RowHeight;
                isFastRendering = OptionsPrint.AutoRowHeight;
                isAutoRefreshing = true;

                RowHeight = selectImageList.ImageSize.Height;
                OptionsPrint.AutoRowHeight = false;
            }
        }

        private void RestoreRowHeight()
        {
            // Restores only after AdjustRowHeightForImages changed something, then clears the
            // flag, so calls must be paired. A second adjust before a restore would save the
            // already adjusted values.
            if (isAutoRefreshing)
            {
                RowHeight = lastVisibleIndex;
                OptionsPrint.AutoRowHeight = isFastRendering;
                isAutoRefreshing = false;
            }
        }

        /// <summary>
        /// Updates certain node appearance considering values of user column's
        /// <c>StyleFieldNames</c> property.
        /// </summary>
        /// <param name="node">The tree list node.</param>
        /// <param name="column">The tree list column.</param>
        /// <param name="e">The event arguments.</param>
        private void ApplyUserColumnStyle(TreeListNode node, TreeListColumn column, NodeStyleEventArgs e)
        {
            // Only user columns with at least one style field name are styled.
            var userColumn = column as OpTreeListColumn;
            if (userColumn != null && userColumn.IsUserColumn
                            && (userColumn.StyleFieldNames != null && userColumn.StyleFieldNames.Length > 0))
            {
                // In unbound customization mode the node's record is read: the editable object in
                // client unbound mode, otherwise the data record. In bound mode a DataRow is read.
                bool isUnbound = CanCustomizeUnbound;
                DataRow dataRow = null;
                object data = null;
                if (isUnbound)
                {
                    data = IsClientUnboundMode ? this.Data.GetEditableObject(node.Id) : (object)GetDataRecordByNode(node);
                }
                else
                {
                    dataRow = GetDataRowByNode(node);
                }

                // Nothing is applied when no row or record can be found for the node.
                if (dataRow != null || data != null)
                {
                    UserColumnStyleProperties cellStyleProperties = null;
                    UserColumnStyleProperties rowStyleProperties = null;
                    // Style fields are read in order, skipping empty names and empty values. The
                    // first value found is the cell style, and the search stops there if it sets
                    // both a color and a non-regular font style. Otherwise the next value found
                    // becomes the row style and the search stops, so at most two values are
                    // parsed.
                    foreach (var styleFieldName in userColumn.StyleFieldNames)
                    {
                        if (string.IsNullOrEmpty(styleFieldName))
                        {
                            continue;
                        }

                        var styleFieldValue = isUnbound
                                              ? unboundDataHandler.GetCellValue(styleFieldName, data) as string
                                              : dataRow[styleFieldName] as string;
                        if (!string.IsNullOrEmpty(styleFieldValue))
                        {
                            UserColumnStyleProperties userColumnStyleProperties = UserColumnStyleProperties.Parse(styleFieldValue);
                            if (cellStyleProperties == null)
                            {
                                cellStyleProperties = userColumnStyleProperties;
                                if (!cellStyleProperties.FontColor.IsEmpty && cellStyleProperties.FontStyle != FontStyle.Regular)
                                {
                                    break;
                                }
                            }
                            else
                            {
                                rowStyleProperties = userColumnStyleProperties;
                                break;
                            }

                        }
                    }

                    // The cell style wins for each property, and the row style fills only what the
                    // cell style leaves open (an empty color or a Regular style). For example, a
                    // red regular cell style with a blue bold row style gives red bold.
                    Color fontColor = Color.Empty;
                    FontStyle fontStyle = FontStyle.Regular;
                    if (cellStyleProperties != null)
                    {
                        if (!cellStyleProperties.FontColor.IsEmpty)
                        {
                            fontColor = cellStyleProperties.FontColor;
                        }
                        else if (rowStyleProperties != null)
                        {
                            fontColor = rowStyleProperties.FontColor;
                        }

                        if (cellStyleProperties.FontStyle != FontStyle.Regular)
                        {
                            fontStyle = cellStyleProperties.FontStyle;
                        }
                        else if (rowStyleProperties != null)
                        {
                            fontStyle = rowStyleProperties.FontStyle;
                        }
                    }

                    // A style object is created only when something is to change, so unstyled
                    // nodes keep e.Style as it was.
                    if (!fontColor.IsEmpty)
                    {
                        if (e.Style == null)
                        {
                            e.Style = new ListRowStyle();
                        }
                        e.Style.Appearance.ForeColor = fontColor;
                    }

                    if (fontStyle != FontStyle.Regular)
                    {
                        if (e.Style == null)
                        {
                            e.Style = new ListRowStyle();
                        }
                        // The new font keeps the family and size of the current appearance font
                        // and takes the chosen style.
                        e.Style.Appearance.Font = new Font(e.Style.Appearance.Font, fontStyle);
                    }
                }
            }
        }

        private void UpdateDataSource(object dataSource)
        {
            // Unwraps a DataTableTreeDataProvider, given directly or inside an
            // ITreeListDataAdapter, to its source, so unboundDataHandler reads the underlying
            // data. Any other value, null included, is passed on unchanged.
            var provider = dataSource as DataTableTreeDataProvider;

            if (provider == null)
            {
                var listDataSource = dataSource as ITreeListDataAdapter;
                if (listDataSource != null)
                {
                    provider = listDataSource.DataProvider as DataTableTreeDataProvider;
                }
            }

            if (provider != null)
            {
                dataSource = provider.GetSource();
            }

            unboundDataHandler.SetDataSource(dataSource);
        }

        #endregion

        #region Layout saving and restoring

        /// <summary>
        /// Gets the cell value of a visible unbound user column for the specified row.
        /// </summary>
        /// <param name="column">The column.</param>
        /// <param name="row">The row.</param>
        /// <param name="value">The cell value.</param>
        protected internal bool TryGetUnboundUserColumnCellValue(TreeListColumn column, object row, out object value)
        {
            // Returns true with a value only in unbound customization mode and only for visible
            // user columns. Otherwise it returns false with null, so the caller can take the value
            // another way.
            IUserColumn userColumn = column as IUserColumn;
            if (CanCustomizeUnbound && userColumn != null && userColumn.IsUserColumn && userColumn.Visible)
            {
                value = unboundDataHandler.GetCellValue(column.FieldName, row);
                return true;
            }

            value = null;
            return false;
        }

        /// <summary>
        /// Updates the column's unbound type if user column's unbound type was not set.
        /// </summary>
        /// <param name="column">The column.</param>
        /// <param name="value">The new value.</param>
        private static void UpdateUnboundColumnType(TreeListColumn column, object value)
        {
            // The cast requires the column to implement IUserColumn. The type is taken from the
            // first non-null value; a later value that maps to a different type sets Bound, and
            // once Bound with the flag set the check is skipped for good. For example, an int
            // first and then a string leaves the column Bound.
            IUserColumn userColumn = (IUserColumn)column;
            if (!value.IsNullOrDBNull() && (!userColumn.UnboundTypeSet || column.UnboundType != UnboundColumnType.Bound))
            {
                UnboundColumnType newUnboundType = UnboundTypeHelper.TypeToTreelistUnboundType(value.GetType());
                if (!userColumn.UnboundTypeSet)
                {
                    column.UnboundType = newUnboundType;
                    userColumn.UnboundTypeSet = true;
                }
                else if (newUnboundType != column.UnboundType)
                {
                    // types don't match, set type to Bound
                    column.UnboundType = UnboundColumnType.Bound;
                }
            }
        }

        /// <summary>
        /// Configures options of the specified column based on specified display format information.
        /// </summary>
        /// <param name="column">The column.</param>
        /// <param name="userColumnInfo">The user column information.</param>
        private void ApplyUserColumnFormat(TreeListColumn column, UserColumnInfo userColumnInfo)
        {
            // A hyperlink format adds a new single-click hyperlink editor to RepositoryItems on
            // each call and makes the column read-only. Other formats copy the type and format
            // string, and the enum cast maps members by numeric value.
            if (userColumnInfo.DisplayFormatType == DisplayFormatTypeExtended.Hyperlink)
            {
                OpHyperLinkEditRepositoryItem repositoryItem = new OpHyperLinkEditRepositoryItem { SingleClick = true };
                repositoryItem.OpenLink += OnOpenLink;
                RepositoryItems.Add(repositoryItem);

                column.ColumnEdit = repositoryItem; // for proper displaying
                column.OptionsColumn.ReadOnly = true; // for preventing edit
            }
            else
            {
                column.Format.FormatType = (DevExpress.Utils.FormatType)userColumnInfo.DisplayFormatType;
                column.Format.FormatString = userColumnInfo.DisplayFormatString;
            }
        }

        private void OnOpenLink(object sender, OpenLinkEventArgs e)
        {
            // Marking the link as handled stops the editor's own handling; the link is opened in
            // OnCellHyperlinkClick instead.
            e.Handled = true;
        }

        private void OnCellHyperlinkClick(object sender, RowCellClickEventArgs e)
        {
            // Only user columns that use a hyperlink editor react, and empty cell text is ignored.
            // Parent is null when the form is not an OpForm.
            OpTreeListColumn userColumn = e.Column as OpTreeListColumn;
            if (userColumn == null) return;

            if (userColumn.IsUserColumn && userColumn.ColumnEdit is RepositoryItemHyperLinkEdit)
            {
                string linkText = e.CellValue?.ToString();
                if (string.IsNullOrEmpty(linkText))
                {
                    return;
                }

                OpForm parent = this.FindForm() as OpForm;
                settingsPersistence.HandleLink(linkText, parent);
            }
        }

        private string GetLayoutXml()
        {
            // WriteLayout is handed to LayoutHelper as the callback that writes the layout to a
            // stream.
            return new LayoutHelper().SaveLayout(WriteLayout);
        }

        private void SetLayoutXml(string layout)
        {
            new LayoutHelper().RestoreLayout(ReadLayout, layout);
        }

        /// <summary>
        /// Handles the request from the serializer to save the layout to an external source.
        /// </summary>
        /// <param name="stream">The stream to save the layout to.</param>
        private void WriteLayout(Stream stream)
        {
            // Serializes a TreeListLayout built from this control, in XML.
            XmlSerializer serializer = new XmlSerializer(typeof(TreeListLayout));
            serializer.Serialize(stream, new TreeListLayout(this));
        }

        /// <summary>
        /// Handles the request from the serializer to load the layout from an external source.
        /// </summary>
        /// <param name="stream">The stream to load the layout from.</param>
        private void ReadLayout(Stream stream)
        {
            // BeginSort and EndSort enclose the whole load, and isSearchActive stays set until
            // column changes are done.
            BeginSort();
            isSearchActive = true;
            bool columnsVisibilityChanged = false;
            bool columnsShown = false;

            // try to load new one from layout
            LayoutAllowEventArgs args = new LayoutAllowEventArgs(OptionsLayout.LayoutVersion);
            // Listeners can veto the load through args.Allow; when they do, no column changes, and
            // only the flags are reset before EndSort.
            RaiseBeforeLoadLayout(args);
            if (args.Allow)
            {
                TreeListLayout treeListLayout = null;
                XmlSerializer serializer = new XmlSerializer(typeof(TreeListLayout));
                // A null stream, or XML the serializer rejects with InvalidOperationException,
                // leaves the layout null, so the load is skipped without an error.
                if (stream != null)
                {
                    try
                    {
                        treeListLayout = (TreeListLayout)serializer.Deserialize(stream);
                    }
                    catch (InvalidOperationException)
                    {
                    }
                }

                if (treeListLayout != null)
                {
                    List<OpTreeListColumn> invisibleColumns = new List<OpTreeListColumn>();
                    List<OpTreeListColumn> visibleColumns = new List<OpTreeListColumn>();

                    // update main properties
                    OptionsView.ShowRowFooterSummary = treeListLayout.ShowRowFooterSummary;
                    OptionsView.ShowSummaryFooter = treeListLayout.ShowSummaryFooter;

                    // A layout with no columns clears every column unless adding new columns is
                    // enabled, in which case the columns stay as they are.
                    if (treeListLayout.Columns == null || treeListLayout.Columns.Count == 0)
                    {
                        if (!addNewColumnsEnabled)
                        {
                            Columns.Clear();
                        }
                    }
                    else
                    {
                        // Filters are cleared. PrecedingColumn links are saved before any position
                        // changes, so kept columns that are missing from the layout can be placed
                        // later.
                        ClearColumnsFilter();
                        List<OpTreeListColumn> newColumnsList = new List<OpTreeListColumn>();
                        Dictionary<OpTreeListColumn, OpTreeListColumn> savedPrecedingColumnLinks = new Dictionary<OpTreeListColumn, OpTreeListColumn>();

                        foreach (OpTreeListColumn column in Columns)
                        {
                            if (column.PrecedingColumn != null)
                            {
                                savedPrecedingColumnLinks[column] = column.PrecedingColumn;
                            }
                        }

                        // Entries are processed in ascending VisibleIndex, so hidden ones
                        // (negative index) come first. A name the control does not know creates a
                        // new column unless isFocusTracking is set, in which case it is skipped.
                        // For known columns, the columns whose visibility the layout changes are
                        // collected.
                        foreach (var columnLayout in treeListLayout.Columns.OrderBy(x => x.VisibleIndex).ToArray())
                        {
                            OpTreeListColumn column = (OpTreeListColumn)Columns.ColumnByName(columnLayout.Name);
                            if (column == null)
                            {
                                if (!isFocusTracking)
                                {
                                    column = new OpTreeListColumn();
                                    column.Name = columnLayout.Name;
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                if (column.Visible && columnLayout.VisibleIndex < 0)
                                {

                                    invisibleColumns.Add(column);
                                }
                                else if (!column.Visible && (columnLayout.VisibleIndex >= 0))
                                {
                                    visibleColumns.Add(column);
                                }
                            }

                            column.OptionsFilter.AutoFilterCondition = columnLayout.AutoFilterCondition;
                            column.RowFooterSummary = columnLayout.RowFooterSummary;
                            column.SortIndex = columnLayout.SortIndex;
                            column.SortOrder = columnLayout.SortOrder;
                            column.SummaryFooter = columnLayout.SummaryFooter;
                            column.VisibleIndex = columnLayout.VisibleIndex;
                            column.Width = columnLayout.Width;

                            newColumnsList.Add(column);
                        }

                        List<OpTreeListColumn> newColumns = new List<OpTreeListColumn>();
                        List<OpTreeListColumn> columnsToBeRemoved = new List<OpTreeListColumn>();
                        // After this loop newColumnsList holds only the columns created from the
                        // layout. Existing columns missing from the layout are removed, or kept as
                        // new columns when adding new columns is enabled.
                        foreach (OpTreeListColumn column in Columns)
                        {
                            if (newColumnsList.Contains(column))
                            {
                                newColumnsList.Remove(column);
                            }
                            else
                            {
                                if (!addNewColumnsEnabled)
                                {
                                    columnsToBeRemoved.Add(column);
                                }
                                else
                                {
                                    newColumns.Add(column);
                                }
                            }
                        }

                        // remove columns
                        columnsToBeRemoved.ForEach(RemoveColumn);

                        Columns.AddRange(newColumnsList.ToArray());

                        // A visible kept column goes right after its saved preceding column, or to
                        // the end if that column is hidden; without a saved link it is hidden. For
                        // example, a preceding column at index 3 puts it at 4.
                        newColumns.ForEach(
                            (column) =>
                            {
                                if (column.Visible)
                                {
                                    OpTreeListColumn precedingColumn = null;
                                    if (savedPrecedingColumnLinks.TryGetValue(column, out precedingColumn))
                                    {
                                        column.VisibleIndex = precedingColumn.VisibleIndex >= 0
                                                              ? precedingColumn.VisibleIndex + 1
                                                              : int.MaxValue;
                                    }
                                    else
                                    {
                                        column.VisibleIndex = -1;
                                    }
                                }
                            });
                    }

                    // When the saved version differs, the control takes the saved version and
                    // raises LayoutUpgrade with that version, so listeners can adjust the loaded
                    // layout.
                    bool layoutVersionChanged = OptionsLayout.LayoutVersion != treeListLayout.LayoutVersion;
                    if (layoutVersionChanged)
                    {
                        string oldVersion = treeListLayout.LayoutVersion;
                        OptionsLayout.LayoutVersion = treeListLayout.LayoutVersion;

                        RaiseLayoutUpgrade(new LayoutUpgradeEventArgs(oldVersion));
                    }

                    // Unlocking first lets the layout hide a column locked earlier;
                    // LockLastVisibleColumn then locks again based on the columns now visible.
                    UnlockSingleColumn();

                    ApplyColumnVisibility(visibleColumns, invisibleColumns);
                    LockLastVisibleColumn();

                    CheckColumnSorting();

                    SaveColumnVisibility();

                    // These flags are used after loading; columnsShown is true when the layout
                    // showed at least one hidden column.
                    if (visibleColumns.Count > 0 || invisibleColumns.Count > 0)
                    {
                        columnsVisibilityChanged = true;
                        columnsShown = visibleColumns.Count > 0;
                    }
                }
            }

            isSearchActive = false;

            // FieldNamesChanged and the refresh come after isSearchActive is cleared and only when
            // column visibility changed.
            if (columnsVisibilityChanged)
            {
                RaiseFieldNamesChanged(columnsShown);
                Refresh();
            }
            EndSort();
        }

        private void SaveLayoutIfAllowed()
        {
            // Raises a cancelable event stored under editingFinishedKey. If no handler cancels,
            // the layout is restored from defaultLayoutName, visibility from settings is applied
            // again, node layout is restored when invisible nodes may be checked, and the event
            // under layoutResetKey is raised.
            CancelEventHandler handler = (CancelEventHandler)Events[editingFinishedKey];
            CancelEventArgs args = new CancelEventArgs();
            if (handler != null)
            {
                handler(this, args);
            }

            if (!args.Cancel)
            {
                SetLayoutXml(defaultLayoutName);
                ApplyColumnVisibilityFromSettings();
                if (OptionsSelection.CheckBoxAllowSelectInvisibleNodes)
                {
                    RestoreNodesLayout(true, false);
                }

                EventHandler resetHandler = (EventHandler)Events[layoutResetKey];
                if (resetHandler != null)
                {
                    resetHandler(this, System.EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Locks the only visible column so that it cannot be moved to the customization form.
        /// </summary>
        private void LockLastVisibleColumn()
        {
            // Does nothing in the designer or while isExpandingAll is set.
            if (DesignModeCheck.DesignMode || isExpandingAll) return;

            // With one visible column, that column is locked so it cannot be moved to the
            // customization form. focusedColumn remembers the column only if this method locked
            // it, and is null if the column was already locked. With two visible columns the lock
            // is undone; with three or more nothing changes.
            if (VisibleColumns.Count == 1)
            {
                focusedColumn = VisibleColumns[0];
                if (focusedColumn.OptionsColumn.AllowMoveToCustomizationForm)
                {
                    focusedColumn.OptionsColumn.AllowMoveToCustomizationForm = false;
                }
                else
                {
                    focusedColumn = null;
                }
            }
            else if (VisibleColumns.Count == 2)
            {
                UnlockSingleColumn();
            }
        }

        /// <summary>
        /// Unlocks the previously locked column.
        /// </summary>
        private void UnlockSingleColumn()
        {
            // Undoes only a lock set by LockLastVisibleColumn; a column locked some other way is
            // left alone.
            if (focusedColumn != null)
            {
                focusedColumn.OptionsColumn.AllowMoveToCustomizationForm = true;
                focusedColumn = null;
            }
        }

        #endregion

        private void EnsureFocusedNode()
        {
            // When no node has focus, the top visible node gets it; focus stays null when there
            // are no nodes.
            if (this.FocusedNode == null)
            {
                FocusedNode = TopVisibleNode;
            }
        }

        private void OnSummariesForSelectedChecked(object sender, System.EventArgs e)
        {
            // The cell cache is cleared and the footer recalculated before Refresh, so totals
            // reflect the new mode at once.
            SummariesForSelectedNodes = (sender as DXMenuCheckItem).Checked;

            ViewInfo.ClearCellCache();
            ViewInfo.CalcSummaryFooterInfo();

            Refresh();
        }

        private void RefreshIfFieldsChanged(string[] fieldNames, bool relationsChanged)
        {
            // Does nothing without a data source. Data is refreshed when relations changed, or
            // when a changed field is one of FieldNames. For example, FieldNames {A, B} and
            // changes {B, C} refresh; null field names refresh only if relations changed.
            // RefreshData gets false when relations changed.
            if (DataSource != null)
            {
                bool needsDataRefreshing = fieldNames != null
                                           && FieldNames.Intersect(fieldNames).Count() > 0;
                if (relationsChanged || needsDataRefreshing)
                {
                    RefreshData(!relationsChanged);
                }
            }
        }

        private void UnsubscribeDataProviderEvents(object dataSource)
        {
            // The SchemaChanged handler is detached only if one was stored and the source is an
            // adapter with a provider.
            if (schemaChangedHandler != null)
            {
                ITreeListDataAdapter treeListDataSource = dataSource as ITreeListDataAdapter;
                if (treeListDataSource != null)
                {
                    if (treeListDataSource.DataProvider != null)
                    {
                        treeListDataSource.DataProvider.SchemaChanged -= schemaChangedHandler;
                    }
                }
            }

            // Checked separately: when the source itself is a DataTableTreeDataProvider,
            // SourceChanged is detached as well.
            DataTableTreeDataProvider dataTableTreeDataProvider = dataSource as DataTableTreeDataProvider;
            if (dataTableTreeDataProvider != null)
            {
                dataTableTreeDataProvider.SourceChanged -= OnDataProviderSourceChanged;
            }
        }
    }
}
