using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Contracts2;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.About;
using DevExpress.XtraPrinting;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.ColumnUserFiltering;
using DevExpress.XtraTreeList.Grouping;
using DevExpress.XtraTreeList.Nodes;
using MailSerialSending;
using Optima.Common.DataAccess;
using Optima.Common.DataAccess.OleDb.Xls;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Settings.Customization.ListCustomization;
using Optima.Common.View.WinForms.Settings.Global;
using Optima.Common.View.WinForms.Settings.View;
using ParentVisibility;
using TreeListKeyCollection;

using IMailSerialSendingView = MailSerialSending.IMailSerialSendingView;
namespace Optima.Common.View.WinForms.Controls.TreeLists {
    public abstract partial class OpTreeListBase : TreeList, IPersistDefaultSettings, ISettingVersionDependent, IGlobalResourceBackgroundImage, ITreeListControl, IListControl, IReadOnlySupport, ILayoutResetableView, IInitialableView, IEnterSensitiveControl, IApplyGlobalSettings, IEditableDataViewer, ICustomizableListControl, Optima.Common.View.WinForms.Settings.Additional.IColumnChoice, IRefreshableDataControl, IManagedByRollableControl, IDataViewer, ISuspendUpdate, IEscapeSensitiveControl, ILockable, ICustomMenuItemsControl, IExtendedPrintableControl, DevExpress.XtraPrinting.IPrintable, DevExpress.XtraPrinting.IBasePrintable, IExtendedExportableComponent, IExportableComponent, ISearchSupportListControl, ICaptureKeyControl, IParentVisibilityListener, IChangeableDisplayMode, IMailSerialSendingView, ICustomizableUnboundListControl, IOriginalCollectionDataControl, ICustomizableUnboundListViewer, ITreeNodeDragDropControl {
        /// <summary>
        /// Gets or sets an object containing data to be displayed in the current, <see cref="T:Optima.Common.View.WinForms.Controls.TreeLists.OpTreeListBase"/> control.
        /// </summary>
        /// <returns>
        ///         An object containing data to be displayed in the <see cref="T:Optima.Common.View.WinForms.Controls.TreeLists.OpTreeListBase"/> instance.
        ///       </returns>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual object DataSource {
            get {
                return base.DataSource;
            }
            set {
                // Events of the previous provider are detached first so it cannot push changes
                // into the control while the new source is being bound.
                if (base.DataSource != null) {
                    UnsubscribeDataProviderEvents(base.DataSource);
                }
                ApplyPendingLayout();

                object dataSourceForList = ConvertDataSource(value);
                if (selectionState == null) {
                    selectionState = CreateSelectionHelper();
                }
                // The layout must be captured from the old nodes before base.DataSource is
                // replaced, because the assignment rebuilds every node and the current key,
                // expansion and checks would be lost.
                SaveNodesLayout();

                UpdateDataSource(value);
                // Filter and sort permissions are set from the converted source before binding, so
                // the first load already uses them; unbound types can only be updated after
                // binding.
                UpdateUserColumnsAllowFilterSort(dataSourceForList);
                base.DataSource = dataSourceForList;
                UpdateUserColumnsUnboundTypes();

                // Both selection and focused position are always restored here, unlike
                // RefreshData(false), which drops the selection.
                RestoreNodesLayout(true, true);
                OnDataReloaded();
                // While settings are loading, RaiseDataRefreshed is suppressed, but OnDataReloaded
                // still runs.
                if (!isLoadingSettings) {
                    RaiseDataRefreshed();
                }

                // Summaries turn on the first time a non-null source is assigned; assigning null
                // later never turns them off again.
                if (!isSummaryEnabled) {
                    isSummaryEnabled = DataSource != null;
                }
            }
        }

        /// <summary>
        /// Gets the boolean value indicating whether the current, <see cref="T:Optima.Common.View.WinForms.Controls.TreeLists.OpTreeListBase"/> control contains data records.
        /// </summary>
        /// <returns>
        ///         True if the current <see cref="T:Optima.Common.View.WinForms.Controls.TreeLists.OpTreeListBase"/> instance is empty; false, if it is not.
        ///       </returns>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsEmpty {
            get { return this.Nodes.Count == 0; }
        }

        /// <summary>
        /// Gets or sets the boolean value indicating whether adding of new records is enabled in the current, <see cref="T:Optima.Common.View.WinForms.Controls.TreeLists.OpTreeListBase"/> control.
        /// </summary>
        /// <returns>
        ///         True if adding of new records is enabled in the current <see cref="T:Optima.Common.View.WinForms.Controls.TreeLists.OpTreeListBase"/> control; false, if it is not.
        ///       </returns>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool AddingEnabled
        {
            // Unlike editing, deleting, cloning and selection, adding does not require a non-empty
            // list, so rows can be added to an empty view.
            get { return isKeyboardNavigation && OptionsBehavior.AllowAddItems && !ReadOnly; }
            // The stored flag is ANDed with the option at the time of setting, so setting true
            // while AllowAddItems is false stores false, and enabling the option afterwards does
            // not bring it back.
            set { isKeyboardNavigation = value && OptionsBehavior.AllowAddItems; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool AddingSerialEnabled
        {
            // Serial adding needs its own flag, the AllowAddSerial option and AddingEnabled, so
            // disabling adding also disables serial adding.
            get { return isFilterEnabled && OptionsBehavior.AllowAddSerial && AddingEnabled; }
            set { isFilterEnabled = value && OptionsBehavior.AllowAddSerial; }
        }

        /// <summary>
        /// Gets or sets a boolean value indicating whether records editing is enabled in the current, <see cref="T:Optima.Common.View.WinForms.Controls.TreeLists.OpTreeListBase"/> control.
        /// </summary>
        /// <returns>
        ///         True if records can be edited in the <see cref="T:Optima.Common.View.WinForms.Controls.TreeLists.OpTreeListBase"/> instance; false, if it is not possible.
        ///       </returns>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool EditingEnabled
        {
            get { return isDragEnabled && OptionsBehavior.AllowEditItems && !IsEmpty && !ReadOnly; }
            set {
                isDragEnabled = value && OptionsBehavior.AllowEditItems;
                // Editing and preview exclude each other: turning editing on clears preview,
                // except when the control is read-only, where preview is kept.
                if (isDragEnabled && !ReadOnly) {
                    PreviewEnabled = false;
                }
            }
        }

        /// <summary>
        /// Gets or sets a boolean value indicating whether deletion of the existing records is enabled in the current, <see cref="T:Optima.Common.View.WinForms.Controls.TreeLists.OpTreeListBase"/> control.
        /// </summary>
        /// <returns>
        ///         True if records can be deleted in the <see cref="T:Optima.Common.View.WinForms.Controls.TreeLists.OpTreeListBase"/> instance; false, if it is not possible.
        ///       </returns>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool DeletingEnabled
        {
            // Deleting requires a non-empty list that is not read-only, besides the flag and
            // AllowDeleteItems.
            get { return isRowSelectable && OptionsBehavior.AllowDeleteItems && !IsEmpty && !ReadOnly; }
            set { isRowSelectable = value && OptionsBehavior.AllowDeleteItems; }
        }

        /// <summary>
        /// Gets or sets a boolean value indicating whether cloning of the existing records is enabled in the current, <see cref="T:Optima.Common.View.WinForms.Controls.TreeLists.OpTreeListBase"/> control.
        /// </summary>
        /// <returns>
        ///         True if existing records can be cloned in the <see cref="T:Optima.Common.View.WinForms.Controls.TreeLists.OpTreeListBase"/> instance; false, if it is not possible.
        ///       </returns>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool CloningEnabled
        {
            // Cloning also requires AddingEnabled, because a clone is added as a new row.
            get { return isGroupingEnabled && OptionsBehavior.AllowCloneItems && !IsEmpty && AddingEnabled && !ReadOnly; }
            set { isGroupingEnabled = value && OptionsBehavior.AllowCloneItems; }
        }

        /// <summary>
        /// Gets or sets a boolean value indicating whether items selection is available in the current, <see cref="T:Optima.Common.View.WinForms.Controls.TreeLists.OpTreeListBase"/> control.
        /// </summary>
        /// <returns>
        ///         True if the current <see cref="T:Optima.Common.View.WinForms.Controls.TreeLists.OpTreeListBase"/> instance allows item selection; false, if it is not.
        ///       </returns>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool SelectionEnabled {
            // Selection is reported off on an empty list regardless of the stored flag.
            get { return isCustomDrawing && OptionsBehavior.AllowSelectItems && !IsEmpty; }
            set { isCustomDrawing = value && OptionsBehavior.AllowSelectItems; }
        }

        /// <summary>
        /// Gets or sets a boolean value indicating whether multiple records can be selected in the current, <see cref="T:Optima.Common.View.WinForms.Controls.TreeLists.OpTreeListBase"/> control.
        /// </summary>
        /// <returns>
        ///         True if the current <see cref="OpTreeListBase"/> instance allows multiple record selection; false, if it is not.
        ///       </returns>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool MultiSelectionEnabled {
            // Reports false on an empty list even when the checkbox option is on; the setter
            // writes the option directly without any extra condition.
            get { return OptionsSelection.CheckBoxMultiSelect && !IsEmpty; }
            set {
                OptionsSelection.CheckBoxMultiSelect = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether data records of the current <see cref="T:Optima.Common.View.WinForms.Controls.TreeLists.OpTreeListBase"/> instance can be previewed.
        /// </summary>
        /// <returns>
        /// True if the preview of data records of the current <see cref="T:Optima.Common.View.WinForms.Controls.TreeLists.OpTreeListBase"/> instance is possible; false, if it is not.
        /// </returns>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool PreviewEnabled {
            get { return isHeaderColorSet && OptionsBehavior.AllowItemPreview && !IsEmpty; }
            set {
                // Turning preview on clears editing. The two setters cannot recurse endlessly,
                // since each one only writes false into the other.
                isHeaderColorSet = value && OptionsBehavior.AllowItemPreview;
                if (isHeaderColorSet) {
                    EditingEnabled = false;
                }
            }
        }

        /// <summary>
        /// Gets a boolean value indicating whether any data records are selected in the current, <see cref="T:Optima.Common.View.WinForms.Controls.TreeLists.OpTreeListBase"/> control.
        /// </summary>
        /// <returns>
        ///         True if any records are selected in the current <see cref="OpTreeListBase"/> instance; false, if not.
        ///       </returns>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasSelectedItems {
            get {
                return OptionsSelection.CheckBoxMultiSelect && GetMultiSelectionHelper().HasSelectedItems;
            }
        }

        /// <summary>
        /// Gets a string array of sorting expressions of the values contained in columns bound to data fields
        /// in the current, <see cref="T:Optima.Common.View.WinForms.Controls.TreeLists.OpTreeListBase"/> control.
        /// </summary>
        /// <returns>
        ///   An array of String values representing sorting expressions of <see cref="OpTreeListBase"/>.
        /// </returns>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string[] SortingExpressions {
            get {
                List<string> expressions = new List<string>();
                foreach (OpTreeListColumn column in SortedColumns) {
                    // Explicit SortFieldNames take precedence over FieldName. For example, a
                    // descending column with SortFieldNames {"Name", "Code"} yields "Name DESC"
                    // and "Code DESC"; empty names are skipped, and a column with neither
                    // contributes nothing.
                    if (column.SortFieldNames != null && column.SortFieldNames.Length > 0) {
                        foreach (string sortFieldName in column.SortFieldNames) {
                            if (!string.IsNullOrEmpty(sortFieldName)) {
                                expressions.Add(sortFieldName + (column.SortOrder == SortOrder.Descending ? " DESC" : ""));
                            }
                        }
                    } else if (!string.IsNullOrEmpty(column.FieldName)) {
                        expressions.Add(column.FieldName + (column.SortOrder == SortOrder.Descending ? " DESC" : ""));
                    }
                }
                return expressions.ToArray();
            }
        }

        /// <summary>
        /// Gets the array of objects representing the values contained in the checked cells of the current, <see cref="T:Optima.Common.View.WinForms.Controls.TreeLists.OpTreeListBase"/> columns.
        /// </summary>
        /// <returns>
        ///         An array object containing the selected values of the <see cref="T:Optima.Common.View.WinForms.Controls.TreeLists.OpTreeListBase"/> control.
        ///       </returns>
        public virtual object[] GetSelectedItems() {
            return GetSelectedItems(false);
        }

        /// <summary>
        /// Gets the array of items selected in the current, <see cref="T:Optima.Common.View.WinForms.Controls.TreeLists.OpTreeListBase"/> control.
        /// </summary>
        /// <returns>
        ///   The array of item keys, which correspond to the items selected in the current, <see cref="OpTreeListBase"/> control.
        /// </returns>
        public object[] GetSelectedItems(bool sort) {
            // Never returns null: when checkbox multi-selection is off or there is no helper, the
            // result is an empty array.
            if (GetMultiSelectionHelper() != null && this.OptionsSelection.CheckBoxMultiSelect) {
                return GetMultiSelectionHelper().GetSelectedItems(sort);
            } else
                return new object[0];
        }

        /// <summary>
        /// Gets all selected or current items.
        /// </summary>
        /// <returns>The all selected or current items.</returns>
        public virtual object[] GetSelectedOrCurrent() {
            var selected = GetSelectedItems();
            if (selected != null && selected.Length > 0) {
                return selected;
            } else {
                // Falls back to the focused row's key only when nothing is checked; the result is
                // an empty array when neither exists.
                var current = CurrentKey;
                if (current != null) {
                    return new object[] { current };
                } else {
                    return new object[0];
                }
            }
        }
        #region ISelectionControl Members

        /// <summary>
        /// Sets the current data record whose key is specified by the <paramref name="key"/> parameter.
        /// </summary>
        /// <param name="key">Object specifying the key value of the record to be set as a current one.</param>
        /// <returns>
        /// Boolean value indicating whether the specified row was set as current.
        /// </returns>
        public bool SetAddedItemByKey(object key) {
            bool result = SetCurrentItemByKey(key);
            // In inverted selection mode the added item, once focused, is also unchecked; nothing
            // is unchecked when the key is not found.
            if (result && InvertedSelectionMode && FocusedNode != null) {
                FocusedNode.Checked = false;
            }
            return result;
        }

        /// <summary>
        /// Sets the current data record whose index is specified in the <paramref name="index"/> parameter.
        /// </summary>
        /// <param name="index">Object specifying the index of the data record to be set as the current one.</param>
        public void SetAddedItemByIndex(int index) {
            SetCurrentItemByIndex(index);
            // The check is cleared only if the focused node is the one with this index, so when
            // the index is not found an already focused, unrelated node keeps its check.
            if (OptionsSelection.CheckBoxMultiSelect && GetMultiSelectionHelper().InvertedSelectionMode && FocusedNode != null && FocusedNode == FindNodeByID(index)) {
                FocusedNode.Checked = false;
            }
        }

        /// <summary>
        /// Sets the current data record whose key is specified by the <paramref name="key"/> parameter.
        /// </summary>
        /// <param name="key">Object specifying the key value of the record to be set as o current one.</param>
        /// <returns>
        /// Boolean value indicating whether the specified row was set as current.
        /// </returns>
        public virtual bool SetCurrentItemByKey(object key) {
            var node = FindNodeByKey(key);
            if (node != null) {
                SelectItem(node);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sets the current data record whose index is specified by the <paramref name="dataSourceIndex"/> parameter.
        /// </summary>
        /// <param name="dataSourceIndex">Object specifying index of the data record to be set as the current one.</param>
        public void SetCurrentItemByIndex(int dataSourceIndex) {
            var node = FindNodeByID(dataSourceIndex);
            if (node != null) {
                SelectItem(node);
            }
        }

        /// <summary>
        /// Sets the first data row as the current one.
        /// </summary>
        public void MoveFirstItem() {
            MoveFirst();
        }

        /// <summary>
        /// Sets the last data row as the current one.
        /// </summary>
        public void MoveLastItem() {
            MoveLast();
        }

        void IListControl.UnselectAll() {
            CheckBoxUnselectAll();
        }

        /// <summary>
        /// Unselcts all the checked data records.
        /// </summary>
        public virtual void CheckBoxUnselectAll() {
            CheckBoxUnselectAll(true);
        }

        /// <summary>
        /// Passing false skips the summary refresh so a caller can batch it. cachedFocusedItem is
        /// cleared even when multi-selection is off.
        /// </summary>
        protected void CheckBoxUnselectAll(bool refresh) {
            if (GetMultiSelectionHelper() != null && this.OptionsSelection.CheckBoxMultiSelect) {
                GetMultiSelectionHelper().UnselectAll();
                if (refresh) {
                    this.RefreshSummaries();
                }
                RaiseMultiSelectionChanged(new ListControlMultiSelectionChangedEventArgs(ListControlMultiSelectionChangeType.ClearAll));
            }
            cachedFocusedItem = null;
        }

        void IListControl.SelectAll() {
            CheckBoxSelectAll();
        }

        /// <summary>
        /// Checks all the data records in the current, <see cref="T:Optima.Common.View.WinForms.Controls.TreeLists.OpTreeListBase"/> control.
        /// </summary>
        public virtual void CheckBoxSelectAll() {
            if (GetMultiSelectionHelper() != null && this.OptionsSelection.CheckBoxMultiSelect) {
                GetMultiSelectionHelper().SelectAll();
                this.RefreshSummaries();
                RaiseMultiSelectionChanged(new ListControlMultiSelectionChangedEventArgs(ListControlMultiSelectionChangeType.SelectAll));
            }
            // Cleared even when checkbox multi-selection is off and nothing was selected.
            cachedFocusedItem = null;
        }

        public void AddItemsToSelection(object[] items) {
            if (GetMultiSelectionHelper() != null && this.OptionsSelection.CheckBoxMultiSelect) {
                var addedNodes = GetNodesForKeys(items);
                // Nodes are checked without per-node events so that a single Select event carrying
                // all the node ids is raised afterwards. That event is raised even when no node
                // matched.
                GetMultiSelectionHelper().SelectNodes(addedNodes);
                var last = addedNodes.LastOrDefault();
                if (last != null) {
                    // The last affected node becomes the cached focused item; when nothing
                    // matched, the previous cached item is kept.
                    cachedFocusedItem = GetNodeKey(last);
                }
                RaiseMultiSelectionChanged(new ListControlMultiSelectionChangedEventArgs(ListControlMultiSelectionChangeType.Select, addedNodes.Select(node => node.Id).ToArray()));
            }
        }

        public void RemoveItemsFromSelection(object[] items) {
            if (GetMultiSelectionHelper() != null && this.OptionsSelection.CheckBoxMultiSelect) {
                var removedNodes = GetNodesForKeys(items);
                // Unchecking mirrors AddItemsToSelection: no per-node events, then one Unselect
                // event listing all the node ids.
                GetMultiSelectionHelper().UnselectNodes(removedNodes);
                var last = removedNodes.LastOrDefault();
                if (last != null) {
                    cachedFocusedItem = GetNodeKey(last);
                }
                RaiseMultiSelectionChanged(new ListControlMultiSelectionChangedEventArgs(ListControlMultiSelectionChangeType.Unselect, removedNodes.Select(node => node.Id).ToArray()));
            }
        }

        #endregion

        /// <summary>
        /// Reloads data stored in the data source and restores the current record and data selection.
        /// </summary>
        public void RefreshData() {
            RefreshData(true);
        }

        /// <summary>
        /// Reloads data stored in the specified data source and, optionally, restores the current record and data selection.
        /// </summary>
        /// <param name="keepSelection">A value indicating whether the selection should be restored.</param>
        public virtual void RefreshData(bool keepSelection) {
            RefreshDataCore(keepSelection, true);
        }

        /// <summary>
        /// Runs only while pageIndex is 0 and raises it for the duration, so a refresh triggered
        /// from inside the adapter refresh or the layout restore is ignored instead of re-entering.
        /// The counter drops back before OnDataReloaded and RaiseDataRefreshed, so their handlers
        /// may start a new refresh.
        /// </summary>
        protected internal void RefreshDataCore(bool keepSelection, bool keepPosition) {
            if (DataSource != null && pageIndex == 0) {
                pageIndex++;
                try {
                    SaveNodesLayout();
                    if (base.DataSource is ITreeListDataAdapter) {
                        (base.DataSource as ITreeListDataAdapter).Refresh();
                    } else {
                        // Calls the base method directly, bypassing this class's RefreshDataSource
                        // override, so AllowRefreshDataSource set to false does not block an explicit
                        // RefreshData.
                        base.RefreshDataSource();
                    }
                    RestoreNodesLayout(keepSelection, keepPosition);
                } finally {
                    pageIndex--;
                }
                OnDataReloaded();
                RaiseDataRefreshed();
            }
        }

        public void ReloadDataSource(object newDataSource, Func<object, object> keySelector, bool restoreSelection) {
            // The key is read before assignment because the DataSource setter rebuilds the nodes;
            // refocusing by key is skipped when the key is null or no longer present.
            var selectedKey = restoreSelection ? CurrentKey : null;
            DataSource = newDataSource;
            if (selectedKey != null) {
                SetCurrentItemByKey(selectedKey);
            }
        }

        /// <summary>
        /// Returns data row by specified record key.
        /// </summary>
        public object GetItem(object key) {
            if (DataAdapter != null) {
                return DataAdapter.GetRowByKey(key);
            } else
                return null;
        }

        public void LazyBind(LoadDataSourceDelegate loadDataSource) {
            // Only stores the loader; no data is loaded by this call.
            this.dataSourceLoader = loadDataSource;
        }

        public void LazyBind(LoadDataSourceDelegate loadDataSource, Action afterDataLoaded) {
            LazyBind(loadDataSource);
            this.refreshAction = afterDataLoaded;
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AllowRefreshDataSource {
            get { return isResourceLoaded; }
            set { isResourceLoaded = value; }
        }

        /// <summary>
        /// Reloads the View’s data source.
        /// </summary>
        public override void RefreshDataSource() {
            // When AllowRefreshDataSource is false, requests from the base control to reload the
            // source are ignored.
            if (isResourceLoaded) {
                base.RefreshDataSource();
            }
        }

        public virtual object[] GetCurrentAndDescendantKeys() {
            if (FocusedNode != null) {
                // The collector starts from the focused node and walks its child nodes; the result
                // is an empty array when nothing is focused.
                var iterator = new VisibleKeyCollector(this, FocusedNode);
                this.NodesIterator.DoLocalOperation(iterator, this.FocusedNode.Nodes);
                return iterator.Items;
            } else
                return new object[0];
        }

        #region IExportableControl Members

        public void ExportView(string filePath, string sheetName, ViewExportType exportType, bool selectedOnly) {
            if (selectedOnly) {
                // Selection-only export is rejected before the flag below is raised, so a rejected
                // call leaves the control state unchanged.
                throw new NotSupportedException();
            }
            // isColumnResizing is held true only for the duration of the export.
            isColumnResizing = true;
            ExportViewToFormat(filePath, sheetName, exportType);
            isColumnResizing = false;
        }

        private void ExportViewToFormat(string filePath, string sheetName, ViewExportType exportType) {
            switch (exportType) {
                case ViewExportType.Xlsx:
                    // Only the Xlsx and Xls paths hook OnCustomizeExportCell; PDF, RTF and HTML
                    // exports use the standard cell text without custom summaries or display
                    // values.
                    XlsxExportOptionsEx xlsxOptions = new XlsxExportOptionsEx() { SheetName = sheetName };
                    xlsxOptions.CustomizeCell += new DevExpress.Export.CustomizeCellEventHandler(this.OnCustomizeExportCell);
                    this.ExportToXlsx(filePath, xlsxOptions);
                    break;
                case ViewExportType.Xls:
                    XlsExportOptionsEx xlsOptions = new XlsExportOptionsEx() { SheetName = sheetName };
                    xlsOptions.CustomizeCell += new DevExpress.Export.CustomizeCellEventHandler(this.OnCustomizeExportCell);
                    this.ExportToXls(filePath, xlsOptions);
                    break;
                case ViewExportType.Pdf:
                    this.ExportToPdf(filePath);
                    break;
                case ViewExportType.Rtf:
                    this.ExportToRtf(filePath);
                    break;
                case ViewExportType.Html:
                    this.ExportToHtml(filePath);
                    break;
                default:
                    // Any export type not listed above is rejected instead of silently producing
                    // no file.
                    throw new ArgumentOutOfRangeException(nameof(exportType));
            }
        }

        /// <summary>
        /// Substitutes the standard cell text for the total summary value of the column or for the display value of a node.
        /// </summary>
        private void OnCustomizeExportCell(DevExpress.Export.CustomizeCellEventArgs e) {
            // Cells of fields that have no tree list column are left to the library's default
            // handling.
            var tlColumn = Columns[e.ColumnFieldName];
            if (tlColumn == null) return;
            // A total-summary cell whose column uses a non-standard SummaryMode is exported as
            // GetTotalSummaryValue rather than the footer text the library would compute.
            if (e.SummaryItem != null && tlColumn is OpTreeListColumn o && o.SummaryMode != TreeListSummaryMode.AllNodes) {
                e.Value = GetTotalSummaryValue(tlColumn);
                e.Handled = true;
                return;
            }
            // Rows are matched by data source index, so a cell whose index maps to no node is
            // exported unchanged.
            var node = this.FindNodeByID(e.DataSourceRowIndex);
            if (node == null) return;
            var args = new GetNodeDisplayValueEventArgs(tlColumn, node) { Value = e.Value };
            this.RaiseGetNodeDisplayValue(args);
            // The handler gets the exported value preset; if it leaves that same reference in
            // place, the cell keeps the library's standard text and is not marked handled.
            if (ReferenceEquals(e.Value, args.Value)) return;
            e.Value = args.Value;
            e.Handled = true;
        }
        #endregion

        /// <summary>
        /// Gets or sets a value indicating whether saving to iBard24 is available when exporting the current view.
        /// </summary>
        [DefaultValue(true), Description("Czy przy eksporcie bieżącego widoku dostępny ma być zapis do iBard24?")]
        public bool AllowExportToIBard24 {
            get { return isKeyboardEnabled; }
            set { isKeyboardEnabled = value; }
        }

        #region ISelectedOnlyExportableControl Members

        public bool SupportsSelectedOnlyExport {
            get { return OptionsSelection.CheckBoxMultiSelect; }
        }

        public void ExportDataToXls(string filePath, string sheetName, bool selectedOnly) {
            var xlsDataProvider = new XlsDataProvider(filePath);
            List<XlsDataColumnInfo> columns = new List<XlsDataColumnInfo>(VisibleColumns.Count);
            foreach (OpTreeListColumn column in VisibleColumns) {
                string columnName = GetColumnDisplayName(column);
                if (!string.IsNullOrEmpty(columnName)) {
                    columns.Add(new XlsDataColumnInfo(columnName, column.ColumnType));
                }
            }
            // isHeaderCustomized is raised for the duration of the export, and the finally block
            // resets it and closes the connection even if writing a row fails.
            isHeaderCustomized = true;
            try {
                xlsDataProvider.OpenConnection();
                xlsDataProvider.CreateSheet(sheetName, columns.ToArray());
                // Rows are written in tree traversal order from the first root node; with
                // selectedOnly set, only checked nodes are written.
                for (var node = Nodes.FirstNode; node != null; node = GetNextNode(node)) {
                    if (!selectedOnly || node.Checked) {
                        var items = new List<object>(VisibleColumns.Count);
                        foreach (OpTreeListColumn column in VisibleColumns) {
                            items.Add(node.GetValue(column));
                        }
                        xlsDataProvider.InsertIntoSheet(sheetName, items.ToArray());
                    }
                }
            } finally {
                xlsDataProvider.CloseConnection();
                isHeaderCustomized = false;
            }
        }

        public void ExportToClipboard(string title, bool selectedOnly) {
            isNodeDragging = true;
            // The layout is a title line, one line of tab-separated column captions, and then one
            // line per exported node.
            var cb = new System.Text.StringBuilder(title + Environment.NewLine);
            for (var i = 0; i < VisibleColumns.Count; i++) {
                cb.Append(GetColumnDisplayName(VisibleColumns[i]));
                if (i < VisibleColumns.Count - 1) {
                    cb.Append('\t');
                }
            }
            cb.Append(Environment.NewLine);

            var node = Nodes.FirstNode;
            while (node != null) {
                var needAppend = !selectedOnly || node.Checked;
                if (needAppend) {
                    cb.Append(GetNodeDisplayText(node, false));
                }
                node = GetNextNode(node);
                // A line break is added only when another node follows, so the last node is not
                // followed by a separator.
                if (needAppend && node != null) {
                    cb.Append(Environment.NewLine);
                }
            }
            Clipboard.SetDataObject(cb.ToString());
            isNodeDragging = false;
        }
        #endregion

        /// <summary>
        /// Saves a currently used column layout, filters list and column set.
        /// </summary>
        public void SaveDefaultLayout() {
            // Listeners run first, and sorting is checked and columns are split before the layout
            // XML is taken, so the saved layout reflects their changes.
            RaiseBeforeSaveDefaultLayout();
            CheckColumnSorting();
            SplitColumnsByVisibility(out visibleColumns, out sortedColumns);
            defaultLayoutName = GetLayoutXml();
            SaveColumnFooterSummaries();
            // isDirty is the value reported by IsDefaultLayoutSaved.
            isDirty = true;
        }

        private void SaveColumnFooterSummaries() {
            foreach (TreeListColumn c in this.Columns) {
                // Only columns with a footer summary are recorded; an entry that was recorded
                // earlier is kept even after its column's summary is set to None.
                if (c.SummaryFooter != DevExpress.XtraTreeList.SummaryItemType.None) {
                    summaryTypeByColumn[c] = c.SummaryFooter;
                    summaryFormatByColumn[c] = c.SummaryFooterStrFormat;
                }
            }
        }

        /// <summary>
        /// Gets the field names currently used in the current, <see cref="OpTreeListBase"/> control and not included into the column set of an application configuration file.
        /// </summary>
        public virtual string[] CurrentNonCustomizedFieldNames {
            get {
                if (CanCustomizeUnbound) {
                    return unboundDataHandler.CurrentNonCustomizedFieldNames;
                } else {
                    // Excluding user defined fields from all table fields to get a list of non-customized fields.
                    List<string> current = this.FieldNames.ToList();
                    foreach (IUserColumn usrCol in this.UserColumns) {
                        // List.Remove drops only the first occurrence, so a field name listed
                        // twice in FieldNames still remains once.
                        current.Remove(usrCol.FieldName);
                        if (usrCol.StyleFieldNames != null) {
                            foreach (string name in usrCol.StyleFieldNames) {
                                current.Remove(name);
                            }
                        }
                    }
                    return current.ToArray();
                }
            }
        }

        /// <summary>
        /// Gets a boolean value indicating whether the default layout of the current <see cref="OpTreeListBase"/> control has been saved.
        /// </summary>
        public bool IsDefaultLayoutSaved {
            get { return isDirty; }
        }

        /// <summary>
        /// Returns the customized columns bound to the control.
        /// </summary>
        public IUserColumn[] UserColumns
        {
            get { return Columns.FindAll<IUserColumn>(c => c.IsUserColumn); }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool UserColumnsAvailable {
            get { return isExpandOnDoubleClick; }
            set { isExpandOnDoubleClick = value; }
        }

        /// <summary>
        /// Adds a customized column bound to the last column of the current <see cref="OpTreeListBase"/> control.
        /// </summary>
        /// <param name="columnInfo">The column settings.</param>
        public IUserColumn AddUserColumn(UserColumnInfo columnInfo) {
            // An existing column with the alias is reused, so adding the same alias twice does not
            // create a duplicate column. The alias serves as both the field name and the column
            // name.
            var col = Columns.ColumnByFieldName(columnInfo.Alias) ?? Columns.AddField(columnInfo.Alias);
            if (col is IUserColumn userGridColumn) {
                userGridColumn.IsUserColumn = true;
                userGridColumn.StyleFieldNames = columnInfo.StyleFieldNames;
            }
            col.Caption = columnInfo.Caption;
            col.Name = columnInfo.Alias;
            col.ToolTip = columnInfo.Description;
            ApplyUserColumnFormat(col, columnInfo);
            col.OptionsColumn.AllowSort = true;
            if (CanCustomizeUnbound) {
                col.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Bound;
            }
            if (IsDataTableTreeDataProviderSource(DataSource)) {
                // This runs after AllowSort is set to true, so for a DataTable-backed source the
                // restriction wins.
                SetColumnAllowFilterSort(col, false);
            }
            // Returns null when the column found by alias is not an IUserColumn, although its
            // caption, format and sorting have already been changed.
            return col as IUserColumn;
        }

        public void ClearUserColumns(bool afterDataError = false) {
            // The adapter is detached before columns are removed and re-attached afterwards. Both
            // assignments go through the DataSource setter, which saves and restores the layout
            // and raises the refresh events.
            var adapter = DataSource as ITreeListDataAdapter;
            if (adapter != null) {
                // detach DataSource
                DataSource = null;
            }

            foreach (var userColumn in UserColumns) {
                var col = userColumn as TreeListColumn;
                if (col != null) {
                    // Hidden before removal so that the column leaves the visible column set
                    // before it is dropped from the collection.
                    col.Visible = false;
                    Columns.Remove(col);
                }
            }

            unboundDataHandler.ClearCache();

            if (adapter != null) {
                // re-attach DataSource
                DataSource = adapter.DataProvider;
            }
        }

        public bool TestCustomizedRowCount() {
            if (dataAdapter != null) {
                if (dataAdapter.DataProvider is ICustomizableListDataProvider provider) {
                    // The provider counts rows under the same active filter as the adapter, so the
                    // two counts are comparable. When there is no adapter or the provider is not
                    // customizable, the result is true.
                    var origRowCount = provider.GetNonCustomizedRowCount(dataAdapter.ActiveFilterExpression);
                    return this.AllNodesCount == origRowCount;
                }
            }
            return true;
        }

        /// <summary>
        /// Removes the specified customized column from the current <see cref="OpTreeListBase"/> control.
        /// </summary>
        /// <param name="column">The customized column to be deleted.</param>
        public void RemoveUserColumn(IUserColumn column) {
            // Ordinary columns are ignored; only columns flagged as user columns are removed.
            if (column is TreeListColumn col && column.IsUserColumn) {
                col.Visible = false;
                Columns.Remove(col);
            }
        }

        /// <summary>
        /// Disables data summaries in customized columns.
        /// </summary>
        public void DisableUserColumnSummaries() {
            // Updates are batched, and EndUpdate runs in the finally block so the control does not
            // stay suspended if a column throws.
            BeginUpdate();
            try {
                foreach (IUserColumn usrCol in UserColumns) {
                    if (usrCol is TreeListColumn col) {
                        col.SummaryFooter = DevExpress.XtraTreeList.SummaryItemType.None;
                        col.RowFooterSummary = DevExpress.XtraTreeList.SummaryItemType.None;
                    }
                }
            } finally {
                EndUpdate();
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool CanCustomizeUnbound {
            get {
                // An original collection or client unbound mode is enough. Otherwise a source must
                // be set, and it must either not be an adapter or be an adapter over a
                // DataTableTreeDataProvider.
                if (OriginalDataSourceCollection != null || IsClientUnboundMode) {
                    return true;
                } else {
                    var adapter = DataSource as ITreeListDataAdapter;
                    return DataSource != null && (adapter == null || adapter.DataProvider is DataTableTreeDataProvider);
                }
            }
        }

        [DefaultValue(null), Category("Data"), Description("Typ elementu listy dla personalizacji kolumn użytkownika")]
        public Type CustomizableElementType {
            get { return itemType; }
            set { itemType = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ICustomizableUnboundListDataProvider CustomizableUnboundListDataProvider {
            get { return unboundDataHandler.CustomizableUnboundListDataProvider; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool DataReadyForCustomization {
            get { return unboundDataHandler.DataReadyForCustomization; }
        }

        public bool DataSourceSet {
            get { return DataSource != null; }
        }

        public void CreateCustomizableUnboundListDataProvider(IDataContext dataContext) {
            unboundDataHandler.CreateDataProvider(dataContext);
        }

        public void UpdateUserColumnsUnboundTypes() {
            ((ICustomizableUnboundListViewer)this).UpdateUserColumnsUnboundTypes(CanCustomizeUnbound);
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CDNBase.ICollection OriginalDataSourceCollection {
            get { return dataCollection; }
            set { dataCollection = value; }
        }

        ICustomizableUnboundListControl ICustomizableUnboundListViewer.UnboundListControl {
            get { return this; }
        }

        int ICustomizableUnboundListViewer.RowCount {
            get {
                return this.AllNodesCount;
            }
        }
    }
}
