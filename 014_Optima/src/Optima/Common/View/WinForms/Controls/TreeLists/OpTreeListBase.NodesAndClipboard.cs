/*
 * Extends the base tree list with focus handling on node deletion, summary calculation, check-box
 * selection bookkeeping, sort comparison and clipboard copying. Most overrides run a small extra
 * step before or after the base call: they recompute auto-filter info, push Data back in client
 * unbound mode, or skip saving and restoring node data in server mode. Check-box selection state
 * lives in the selection manager returned by GetMultiSelectionHelper. cachedFocusedItem holds the
 * anchor key that ShiftSelect uses to select a range walked in tree order by GetNextNode.
 * Summaries come from the data source when it is a summary calculator, and otherwise from an
 * operation chosen by summary type and by whether the check-box column is visible.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Menu;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;
using DevExpress.XtraTreeList.ViewInfo;
using Optima.Common.DataAccess;
using Optima.Common.Helpers;
using Optima.Common.View.Helpers;
using Optima.Common.View.Presenters.Helpers;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Controls.TreeLists.Infrastructure;
using Optima.Common.View.WinForms.Controls.TreeLists.Operations;
using Optima.Common.View.WinForms.Settings.Additional;
using Optima.Common.View.WinForms.Settings.Customization.ListCustomization;
using Optima.Common.View.WinForms.Settings.Global;
using Optima.Common.View.WinForms.Settings.View;


using OpTreeListCustomizationForm = Priteno.Common.View.WinForms.Controls.TreeLists.Infrastructure.OpTreeListCustomizationForm;
using OpTreeListPainterHelper = Priteno.Common.View.WinForms.Controls.TreeLists.Infrastructure.OpTreeListPainterHelper;
using OpTreeListScrollInfo = Priteno.Common.View.WinForms.Controls.TreeLists.Infrastructure.OpTreeListScrollInfo;
namespace Optima.Common.View.WinForms.Controls.TreeLists
{
    public abstract partial class OpTreeListBase : TreeList,
        IPersistDefaultSettings,
        ISettingVersionDependent,
        IGlobalResourceBackgroundImage,
        ITreeListControl,
        ILayoutResetableView,
        IInitialableView,
        IEnterSensitiveControl,
        IApplyGlobalSettings,
        IEditableDataViewer,
        ICustomizableListControl,
        IColumnChoice,
        IRefreshableDataControl,
        IManagedByRollableControl,
        IDataViewer,
        ISuspendUpdate,
        IEscapeSensitiveControl,
        Contracts2.ILockable,
        ICustomMenuItemsControl,
        IExtendedPrintableControl,
        IExtendedExportableComponent, ISearchSupportListControl,
        ICaptureKeyControl,
        ParentVisibility.IParentVisibilityListener,
        IChangeableDisplayMode, MailSerialSending.IMailSerialSendingView,
        ICustomizableUnboundListControl,
        IOriginalCollectionDataControl,
        ICustomizableUnboundListViewer,
        ITreeNodeDragDropControl
    {
        #region Methods

        /// <summary>
        /// Picks the node to focus after a deletion: the next sibling if there is one, otherwise
        /// the previous sibling, otherwise the parent. For example, deleting C from siblings A, B,
        /// C gives index 2 and count 3, so 2 &lt; 2 fails and index &gt; 0 picks B. Deleting an
        /// only child leaves the parent.
        /// </summary>
        protected override void OnItemDeleted(int index)
        {
            var node = FindNodeByID(index);

            TreeListNode nodeToFocus = null;
            if (node != null)
            {
                // Owner is the sibling collection that holds the node. The cast requires every
                // node to be an OpTreeListNode.
                var nodes = ((OpTreeListNode)node).Owner;
                var nodeIndex = nodes.IndexOf(node);
                var count = nodes.Count;
                nodeToFocus = node.ParentNode;
                if (nodeIndex < count - 1)
                {
                    nodeToFocus = nodes[nodeIndex + 1];
                }
                else if(nodeIndex > 0)
                {
                    nodeToFocus = nodes[nodeIndex - 1];
                }
            }

            // The neighbour is looked up before the base call because the index must be read while
            // the node still belongs to its collection. Focus is applied afterwards.
            base.OnItemDeleted(index);

            if (nodeToFocus != null)
            {
                FocusedNode = nodeToFocus;
            }
        }

        protected override void OnBindingContextChanged(System.EventArgs e)
        {
            // Raises the base class's private lockUpdateDataSource counter for the duration of the
            // base call and lowers it again afterwards.
            LockUpdateDataSourceCore++;
            base.OnBindingContextChanged(e);
            LockUpdateDataSourceCore--;
        }

        /// <summary>
        /// Clearing nodes, appending a node and changing the filter criteria all force the view
        /// info to recompute its auto-filter info before the base call.
        /// </summary>
        protected override void OnClearNodesComplete(TreeListNodes nodes)
        {
            ViewInfo.ForceCalcAutoFilterTranslatedInfo();
            base.OnClearNodesComplete(nodes);
        }

        public override TreeListNode AppendNode(object nodeData, TreeListNode parentNode, object tag)
        {
            ViewInfo.ForceCalcAutoFilterTranslatedInfo();
            var res = base.AppendNode(nodeData, parentNode, tag);
            // In client unbound mode each appended node sends the current Data back through
            // UpdateDataSource. This step is skipped while IsUnboundLoad is set.
            if (IsClientUnboundMode && !IsUnboundLoad)
            {
                UpdateDataSource(Data);
            }
            return res;
        }

        protected override void OnActiveFilterCriteriaChanged()
        {
            ViewInfo.ForceCalcAutoFilterTranslatedInfo();
            base.OnActiveFilterCriteriaChanged();
        }

        protected override void OnOptionsSelectionChanged(object sender, DevExpress.Utils.Controls.BaseOptionChangedEventArgs e)
        {
            base.OnOptionsSelectionChanged(sender, e);
            // Only this option name triggers the extra handler. Every other selection option
            // change goes through the base call alone.
            if (e.Name == "CheckBoxAllowSelectInvisibleNodes")
            {
                this.OnCheckBoxAllowSelectInvisibleNodesChanged();
            }
        }

        protected override void OnOptionsViewChanged(object sender, DevExpress.Utils.Controls.BaseOptionChangedEventArgs e)
        {
            base.OnOptionsViewChanged(sender, e);
            // Keeps menu check marks in step with view options: ShowRowFooterSummary drives
            // multiSelectMenuItem and ShowSummaryFooter drives autoFitMenuItem. Checked is
            // assigned only when it differs. The casts require e.NewValue to be a bool for these
            // two option names.
            if ((e.Name == "ShowRowFooterSummary") && (multiSelectMenuItem != null) && (multiSelectMenuItem.Checked != (bool)e.NewValue))
            {
                multiSelectMenuItem.Checked = (bool)e.NewValue;
            }
            else if ((e.Name == "ShowSummaryFooter") && (autoFitMenuItem != null) && (autoFitMenuItem.Checked != (bool)e.NewValue))
            {
                autoFitMenuItem.Checked = (bool)e.NewValue;
            }
        }

        protected internal void SetStateCore(TreeListState state)
        {
            // Does nothing when no treeListHandler is set.
            if (treeListHandler != null)
            {
                treeListHandler.SetControlStateCore(state);
            }
        }

        protected override Hashtable SaveNodesData()
        {
            // In server mode no node data is saved, and RestoreNodesData below skips the restore
            // as well, so the base save and restore only ever run as a pair in client mode.
            if (ServerMode)
            {
                return null;
            }
            return base.SaveNodesData();
        }

        protected override void RestoreNodesData(Hashtable nodesData, int? deletedNodeId = default(int?), int? addedNodeId = default(int?))
        {
            if (!ServerMode)
            {
                base.RestoreNodesData(nodesData, deletedNodeId, addedNodeId);
            }
        }

        protected override void OnVisibleChanged(System.EventArgs e)
        {
            base.OnVisibleChanged(e);
            // The isDefaultLoaded latch makes the pending layout and the sorting check run only on
            // the first visible change where the control is visible.
            if (Visible && !isDefaultLoaded)
            {
                isDefaultLoaded = true;
                ApplyPendingLayout();
                CheckColumnSorting();
            }
            // While isSummaryEnabled is false, each visible change enters this block. A pending
            // dataSourceLoader runs once to set DataSource, followed by refreshAction, and then
            // both are cleared and isSummaryEnabled is set so the block stops running. Without a
            // loader only ReloadDataSource runs, and it runs again on every later visible change.
            if (Visible && !isSummaryEnabled && !Disposing)
            {
                if (dataSourceLoader != null)
                {
                    DataSource = dataSourceLoader();
                    if (refreshAction != null)
                    {
                        // refreshAction runs after DataSource is assigned, so it acts on the newly
                        // loaded data. It is then cleared so that it runs only once.
                        refreshAction();
                        refreshAction = null;
                    }
                    dataSourceLoader = null;
                    isSummaryEnabled = true;
                }
                ReloadDataSource();
            }
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            // The handler sees the double-click before the base class raises its own events.
            treeListHandler.OnMouseDoubleClick(e);
            base.OnMouseDoubleClick(e);
        }

        protected override void RaiseBeforeFocusNode(TreeListNode oldNode, TreeListNode node, ref bool canFocus)
        {
            // A null target node is refused focus before base handlers run. Those handlers can
            // still change canFocus.
            canFocus = node != null;
            base.RaiseBeforeFocusNode(oldNode, node, ref canFocus);
        }

        protected override void RaiseAfterCheckNode(TreeListNode node)
        {
            base.RaiseAfterCheckNode(node);
            // Skipped while incremental search is active. Otherwise summaries are refreshed when
            // the check-box column is visible, because summaries then depend on checked nodes. The
            // event reports Select or Unselect from the node's new Checked value.
            if (!IsIncrementalSearchActive())
            {
                if (isCheckBoxColumnVisible)
                {
                    RefreshSummaries();
                }
                var changeType = node.Checked ? ListControlMultiSelectionChangeType.Select : ListControlMultiSelectionChangeType.Unselect;
                RaiseMultiSelectionChanged(new ListControlMultiSelectionChangedEventArgs(changeType, node.Id));
            }
        }

        protected override void RaiseNodeChanged(NodeChangedEventArgs e)
        {
            // On a check state change, the node's image and check-box availability are recomputed
            // from its data. An image index of -1 leaves the current image unchanged.
            if (e.ChangeType == NodeChangeTypeEnum.CheckStateChange || e.ChangeType == NodeChangeTypeEnum.AdvancedCheckStateChange)
            {
                var v = GetData(e.Node);
                if (v != null)
                {
                    var n = e.Node as OpTreeListNode;
                    var imgIndex = RaiseGetCustomTreeListNodeImageIndex(n, v);
                    if (imgIndex != -1)
                    {
                        n.ImageIndex = imgIndex;
                    }
                    // Check-box availability is decided per node only in custom check mode with
                    // check-box multi-select.
                    if (OptionsSelection.CheckBoxMultiSelect && OptionsBehavior.CheckMode == TreeListNodeCheckMode.Custom)
                    {
                        n.SetAvailable(RaiseCustomShowNodeCheckBox(n, v));
                    }
                }
            }
            // Mirrors selection changes into check-box selection, unless a batch started by
            // BeginSelectionChange is in progress.
            if (e.ChangeType == NodeChangeTypeEnum.SelectedChange && GetMultiSelectionHelper() != null && OptionsSelection.CheckBoxMultiSelect && !IsSelectionChanging)
            {
                if (!IsIncrementalSearchActive())
                {
                    // Wrapping the change in BeginUpdate and EndUpdate applies the helper's
                    // selection as one update. cachedFocusedItem then becomes the key of a checked
                    // node, or is cleared once nothing is selected. This is the anchor that
                    // ShiftSelect uses.
                    e.Node.TreeList.BeginUpdate();
                    GetMultiSelectionHelper().SelectNodeInternal(e.Node);
                    e.Node.TreeList.EndUpdate();
                    if (e.Node.CheckState == CheckState.Checked)
                    {
                        cachedFocusedItem = GetNodeKey(e.Node);
                    }
                    else if (!GetMultiSelectionHelper().HasSelectedItems)
                    {
                        cachedFocusedItem = null;
                    }
                }
                else
                {
                    // During incremental search the change becomes a range selection from the
                    // previously focused node.
                    ShiftSelect(e.Node, true);
                }
            }
            base.RaiseNodeChanged(e);
        }

        /// <summary>
        /// Temporarily clears isCheckBoxColumnVisible so that the base summary computation sees the
        /// flag as false. The finally block restores the old value even if the computation throws.
        /// </summary>
        protected object GetTotalSummaryValue(TreeListColumn column)
        {
            var old = isCheckBoxColumnVisible;
            isCheckBoxColumnVisible = false;
            try
            {
                return base.GetSummaryValue(column);
            }
            finally
            {
                isCheckBoxColumnVisible = old;
            }
        }

        protected internal object GetSummaryValue(TreeListNodes nodes, TreeListColumn column, SummaryItemType item, bool isSummaryFooter)
        {
            // Always calculates recursively over the given nodes.
            return GetSummaryValueCore(nodes, column, item, true, isSummaryFooter);
        }

        /// <summary>
        /// Returns null when the column or the nodes are null, and for summary types that no case
        /// handles.
        /// </summary>
        protected override object GetSummaryValueCore(TreeListNodes nodes, TreeListColumn col, SummaryItemType item, bool recursively, bool isSummaryFooter)
        {
            if (col != null && nodes != null)
            {
                var summaryMode = ((OpTreeListColumn)col).SummaryMode;
                // The mixed mode becomes LeafOnly when the check-box column is visible
                // (selected-node summaries) and BranchOnly otherwise (totals).
                if (summaryMode == TreeListSummaryMode.LeafForSelectedAndBranchForTotal)
                {
                    summaryMode = isCheckBoxColumnVisible ? TreeListSummaryMode.LeafOnly : TreeListSummaryMode.BranchOnly;
                }
                // A data source that calculates summaries itself replaces all of the operation
                // logic below.
                if (DataSource is SummaryCalculation.ISummaryCalculator)
                {
                    return (DataSource as SummaryCalculation.ISummaryCalculator).GetSummaryValue(nodes, col.FieldName, item, summaryMode);
                }
                TreeListOperationCalcSummary operation = null;

                // Each built-in type has two operations. The ForSelectedNodes variant is used
                // while the check-box column is visible. Custom summaries come from an event
                // handler and start as null.
                switch (item)
                {
                    case SummaryItemType.Sum:
                        operation = isCheckBoxColumnVisible ? (TreeListOperationCalcSummary)(new OpTreeListOperationCalcSummarySumForSelectedNodes(col, item, summaryMode)) : (TreeListOperationCalcSummary)(new OpTreeListOperationCalcSummarySum(col, item, summaryMode));
                        break;
                    case SummaryItemType.Max:
                    case SummaryItemType.Min:
                        operation = isCheckBoxColumnVisible ? (TreeListOperationCalcSummary)(new OpTreeListOperationCalcSummaryMinMaxForSelectedNodes(col, item, summaryMode)) : (TreeListOperationCalcSummary)(new OpTreeListOperationCalcSummaryMinMax(col, item, summaryMode));
                        break;
                    case SummaryItemType.Count:
                        operation = isCheckBoxColumnVisible ? (TreeListOperationCalcSummary)(new OpTreeListOperationCalcSummaryCountForSelectedNodes(col, item, summaryMode)) : (TreeListOperationCalcSummary)(new OpTreeListOperationCalcSummaryCount(col, item, summaryMode));
                        break;
                    case SummaryItemType.Average:
                        operation = isCheckBoxColumnVisible ? (TreeListOperationCalcSummary)(new OpTreeListOperationCalcSummaryAverageForSelectedNodes(col, item, summaryMode)) : (TreeListOperationCalcSummary)(new OpTreeListOperationCalcSummaryAverage(col, item, summaryMode));
                        break;
                    case SummaryItemType.Custom:
                        object result = null;
                        RaiseGetCustomSummaryValue(nodes, col, ref result, isSummaryFooter);
                        return result;
                }
                if (operation != null)
                {
                    // Runs the operation over the given nodes and then reads the value it
                    // accumulated.
                    NodesIterator.DoLocalOperation(operation, nodes);
                    return operation.Result;
                }
            }
            return null;
        }

        protected override bool RaiseBeforeCollapse(TreeListNode node)
        {
            // When the root is hidden, level-0 nodes cannot be collapsed, and the base event is
            // not raised for them.
            if (node.Level == 0 && !OptionsView.ShowRoot)
            {
                return false;
            }
            return base.RaiseBeforeCollapse(node);
        }

        protected override TreeListCustomizationForm CreateCustomizationForm()
        {
            return new OpTreeListCustomizationForm(this, Handler);
        }

        protected override void RaiseCellValueChanged(CellValueChangedEventArgs e)
        {
            // The unbound data cache is cleared before the base class raises the value change.
            unboundDataHandler.ClearCache();
            base.RaiseCellValueChanged(e);
        }

        protected override void RaiseCustomUnboundColumnData(TreeListCustomColumnDataEventArgs e)
        {
            object value;
            // For read requests, a value that TryGetUnboundUserColumnCellValue finds takes
            // precedence, and the column type is updated from it. Write requests and misses fall
            // through to the base class.
            if (e.IsGetData && TryGetUnboundUserColumnCellValue(e.Column, e.Row, out value))
            {
                e.Value = value;
                UpdateUnboundColumnType(e.Column, e.Value);
            }
            else
            {
                base.RaiseCustomUnboundColumnData(e);
            }
        }

        /// <summary>
        /// Scaling on load is allowed only once the control reports that it is initialized.
        /// </summary>
        protected override bool AllowScaleOnLoad { get => IsInitialized; }

        protected internal bool InvertedSelectionMode
        {
            get
            {
                // The short-circuit means the selection manager is consulted only in check-box
                // multi-select mode.
                return OptionsSelection.CheckBoxMultiSelect && GetMultiSelectionHelper().InvertedSelectionMode;
            }
        }

        protected internal bool CanAcceptItem
        {
            get
            {
                // !(!EditingEnabled && !PreviewEnabled) equals EditingEnabled || PreviewEnabled,
                // so this requires AllowAcceptItems plus any one of editing, preview or selection.
                // For example, editing false, preview false and selection true gives true.
                return OptionsBehavior.AllowAcceptItems && (!(!EditingEnabled && !PreviewEnabled) || SelectionEnabled);
            }
        }

        protected virtual bool CanProcessEnterKey => CanAcceptItem;

        protected internal object[] SelectedItems => GetMultiSelectionHelper().GetSelectedKeys();

        protected internal bool IsLocked
        {
            // The control counts as locked when either the base update lock or this class's own
            // lockUpdate counter is active.
            get { return IsLockUpdate || lockUpdate > 0; }
        }

        /// <summary>
        /// Both counts return AllNodesCount here. Derived types can override them separately.
        /// </summary>
        internal virtual int NodesCount
        {
            get
            {
                return AllNodesCount;
            }
        }
        internal virtual int UnfilteredNodesCount
        {
            get
            {
                return AllNodesCount;
            }
        }

        protected internal int FocusedVisibleIndex
        {
            get { return FocusedRowIndex; }
            set { FocusedRowIndex = value; }
        }

        internal void SetFocusedCellIndex(int value)
        {
            FocusedCellIndex = value;
        }

        protected override int FocusedCellIndex
        {
            get => base.FocusedCellIndex;
            set
            {
                // Assignments are ignored while isAutoExpand is set. SetFocusedCellIndex goes
                // through this setter, so the same rule applies to it.
                if (!isAutoExpand)
                {
                    base.FocusedCellIndex = value;
                }
            }
        }

        protected internal OpTreeListScrollInfo ScrollInfo
        {
            get { return scrollInfo; }
        }

        /// <summary>
        /// True only when Data exists and is unbound, and the control is in neither server mode nor
        /// client bound mode.
        /// </summary>
        protected bool IsClientUnboundMode => Data != null && Data.IsUnboundMode && !ServerMode && !ClientBoundMode;

        protected void RefreshAutoFilterRow()
        {
            if (!DesignModeCheck.DesignMode)
            {
                if (isNodeSelectable && DataSource != null && !FilterChangingLock)
                {
                    // The row is shown when there are nodes or an active filter string. A filter
                    // that empties the list therefore keeps the row visible so it can be changed.
                    OptionsView.ShowAutoFilterRow = !IsEmpty || !string.IsNullOrEmpty(ActiveFilterString);
                }
            }
        }

        protected internal void LoadDataSource()
        {
            LoadDataSource(true, true);
        }

        /// <summary>
        /// lastSortIndex serves as the nesting counter for selection-change batches. A nonzero
        /// value means a batch is open.
        /// </summary>
        protected internal bool IsSelectionChanging { get { return lastSortIndex != 0; } }

        protected internal void BeginSelectionChange()
        {
            System.Threading.Interlocked.Increment(ref lastSortIndex);
        }

        /// <summary>
        /// Only the call that brings the counter back to zero raises the event. For example, Begin,
        /// Begin, End leaves 1 and raises nothing, and the final End leaves 0 and raises the event
        /// once.
        /// </summary>
        protected internal void EndSelectionChange()
        {
            System.Threading.Interlocked.Decrement(ref lastSortIndex);
            if (lastSortIndex == 0)
            {
                RaiseCheckBoxSelectionChanged();
            }
        }

        protected void CheckSortFieldNames()
        {
            if (!ServerMode)
            {
                foreach (OpTreeListColumn col in Columns)
                {
                    if (col.SortFieldNames != null && col.SortFieldNames.Length > 0)
                    {
                        // Subscribes the comparer when the first column with sort field names is
                        // found, then returns without checking the remaining columns. Server mode
                        // never subscribes.
                        CompareNodeValues += CompareSortFieldValues;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// With a data adapter, keys are resolved through FindNodeByKey. Otherwise each key's
        /// position in Data.DataList is used as the node ID. For example, with DataList [a, b, c]
        /// and keys [c, x], c gives index 2, so node ID 2 is added and x is skipped. Results follow
        /// the order of the keys.
        /// </summary>
        private List<TreeListNode> GetNodesForKeys(object[] keys)
        {
            var list = new List<TreeListNode>();
            if (DataAdapter != null)
            {
                foreach (object key in keys)
                {
                    var node = FindNodeByKey(key);
                    if (node != null)
                    {
                        list.Add(node);
                    }
                }
            }
            else
            {
                var idList = Data?.DataList as IList;
                if (idList != null)
                {
                    foreach (object id in keys)
                    {
                        var index = idList.IndexOf(id);
                        if (index != -1)
                        {
                            var node = FindNodeByID(index);
                            if (node != null)
                            {
                                list.Add(node);
                            }
                        }
                    }
                }
            }
            return list;
        }

        private void SetDefaultAutoFilterCondition(OpTreeListColumn col)
        {
            if (!DesignModeCheck.DesignMode && col != null)
            {
                // Outside design mode, auto-filter cells of the column default to a Contains
                // match.
                col.OptionsFilter.DefaultAutoFilterCondition = AutoFilterCondition.Contains;
            }
        }

        /// <summary>
        /// Compares two nodes field by field in SortFieldNames order, and the first nonzero result
        /// decides. If every field is equal, Result is 0. If the column has no sort fields, Result
        /// is left untouched.
        /// </summary>
        private void CompareSortFieldValues(object sender, CompareNodeValuesEventArgs e)
        {
            var column = (OpTreeListColumn)e.Column;
            if (column != null)
            {
                var sortFields = column.SortFieldNames;
                if (sortFields != null && sortFields.Length > 0)
                {
                    foreach (string sf in sortFields)
                    {
                        object v1 = e.Node1.GetValue(sf);
                        object v2 = e.Node2.GetValue(sf);

                        // When both node values are null and the flag allows it, the values are
                        // taken from a DataRow held in the node's Tag.
                        if (v1 == null && v2 == null && GetValuesFromTagForNodeComparisonIfRequired)
                        {
                            if (e.Node1.Tag is DataRow)
                            {
                                v1 = ((DataRow)e.Node1.Tag)[sf];
                            }
                            if (e.Node2.Tag is DataRow)
                            {
                                v2 = ((DataRow)e.Node2.Tag)[sf];
                            }
                        }

                        e.Result = CompareValues(v1, v2);
                        if (e.Result != 0)
                        {
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Null and DBNull sort before any other value. Reference-equal arguments, including two
        /// nulls, give 0. Values that are not IComparable are compared by their ToString text.
        /// </summary>
        private int CompareValues(object value1, object value2)
        {
            if (value1 == value2)
            {
                return 0;
            }
            if (value1 == null || value1 == DBNull.Value)
            {
                return -1;
            }
            if (value2 == null || value2 == DBNull.Value)
            {
                return 1;
            }
            var comparable1 = value1 is IComparable ? (IComparable)value1 : (IComparable)value1.ToString();
            var comparable2 = value2 is IComparable ? (IComparable)value2 : (IComparable)value2.ToString();
            var res = 0;
            try
            {
                // A failed comparison, such as an int compared with a string, throws inside
                // CompareTo and yields 0.
                res = comparable1.CompareTo(comparable2);
            }
            catch
            {
            }
            return res;
        }

        /// <summary>
        /// Reads and writes the base class's private int field lockUpdateDataSource by reflection.
        /// This relies on that field keeping its name and type.
        /// </summary>
        protected int LockUpdateDataSourceCore
        {
            get
            {
                return (int)ReflectionHelper.GetField(typeof(TreeList), this, "lockUpdateDataSource");
            }
            set
            {
                ReflectionHelper.SetField(typeof(TreeList), this, "lockUpdateDataSource", value);
            }
        }

        protected internal void RaiseCheckBoxSelectionChanged()
        {
            // Raised only in check-box multi-select mode. The handler is taken from the Events
            // list by checkBoxSelectionChangedKey.
            if (OptionsSelection.CheckBoxMultiSelect)
            {
                var eh = (EventHandler)Events[checkBoxSelectionChangedKey];
                if (eh != null)
                {
                    eh(this, System.EventArgs.Empty);
                }
            }
        }

        #endregion

        #region copy methods
        public void CopyCurrentCellToClipboard()
        {
            // isNodeDragging is held true only while the display text is read. The finally block
            // resets it before the clipboard is set.
            isNodeDragging = true;
            string text;
            try
            {
                text = FocusedNode.GetDisplayText(FocusedColumn);
            }
            finally { isNodeDragging = false; }
            Clipboard.SetDataObject(text);
        }
        /// <summary>
        /// Copies every visible column of the focused node as one tab-separated line, keeping
        /// multi-line texts intact.
        /// </summary>
        public void CopyCurrentNodeToClipboard()
        {
            isNodeDragging = true;
            string text;
            try
            {
                text = GetNodeDisplayText(FocusedNode);
            }
            finally { isNodeDragging = false; }
            Clipboard.SetDataObject(text);
        }

        protected void CopyRowSummaryToClipboard(RowFooterInfo rowFooterInfo, TreeListColumn column)
        {
            // Copies an empty string when either the footer info or the column is null.
            string text = (rowFooterInfo != null && column != null) ? rowFooterInfo[column].ItemText : string.Empty;
            Clipboard.SetDataObject(text);
        }
        /// <summary>
        /// Writes one tab-separated field per footer item. Items of type None leave an empty field
        /// so the columns stay aligned. For example, Sum 10, None and Count 3 give "10\t\t3".
        /// </summary>
        protected void CopyRowSummariesToClipboard(RowFooterInfo rowFooter)
        {
            var sb = new StringBuilder();
            FooterItem fi;
            for (var i = 0; i < rowFooter.FooterItems.Count; i++)
            {
                if (i > 0)
                {
                    sb.Append("\t");
                }
                fi = rowFooter.FooterItems[i];
                if (fi.ItemType != SummaryItemType.None)
                {
                    sb.Append(fi.ItemText);
                }
            }
            Clipboard.SetDataObject(sb.ToString());
        }


        /// <summary>
        /// Reads the item text from the total summary footer. A null column gives an empty string.
        /// </summary>
        protected void CopyTotalSummaryToClipboard(TreeListColumn column)
        {
            string text = (column != null) ? ViewInfo.SummaryFooterInfo[column].ItemText : string.Empty;
            Clipboard.SetDataObject(text);
        }
        /// <summary>
        /// Uses the same tab layout as CopyRowSummariesToClipboard, but reads the total summary
        /// footer.
        /// </summary>
        protected void CopyTotalSummariesToClipboard()
        {
            var sb = new StringBuilder();
            FooterItem fi;
            for (var i = 0; i < ViewInfo.SummaryFooterInfo.FooterItems.Count; i++)
            {
                if (i > 0)
                {
                    sb.Append("\t");
                }
                fi = ViewInfo.SummaryFooterInfo.FooterItems[i];
                if (fi.ItemType != SummaryItemType.None)
                {
                    sb.Append(fi.ItemText);
                }
            }
            Clipboard.SetDataObject(sb.ToString());
        }
        #endregion

        /// <summary>
        /// The cast requires the painter's default helper to be an OpTreeListPainterHelper.
        /// </summary>
        protected OpTreeListPainterHelper PainterHelper => (OpTreeListPainterHelper)Painter.DefaultPaintHelper;

        /// <summary>
        /// Returns the next node in depth-first order, ignoring expansion: the first child,
        /// otherwise the next sibling. For a last child it climbs while each ancestor is also a
        /// last child, then takes that ancestor's next sibling. For example, with roots A(B, C(D))
        /// and E, the next node after D climbs to A and returns E. It returns null after the final
        /// node.
        /// </summary>
        protected TreeListNode GetNextNode(TreeListNode node)
        {
            TreeListNode res = null;
            if (node.Nodes != null && node.Nodes.Count > 0)
            {
                res = node.FirstNode;
            }
            else
            {
                if (node.ParentNode != null && node.ParentNode.LastNode == node)
                {
                    res = node;
                    while (res.ParentNode != null && res.ParentNode.LastNode == res)
                    {
                        res = res.ParentNode;
                    }
                    res = res.NextNode;
                }
                else
                {
                    res = node.NextNode;
                }
            }
            return res;
        }

        /// <summary>
        /// Joins the display texts of the visible columns with tabs. When allowMultiline is false,
        /// each text is cut at its first Environment.NewLine. A null node gives an empty string.
        /// </summary>
        protected string GetNodeDisplayText(TreeListNode node, bool allowMultiline = true)
        {
            if (node == null)
            {
                return string.Empty;
            }

            var sb = new StringBuilder();
            for (var i = 0; i < VisibleColumns.Count; i++)
            {
                if (i > 0)
                {
                    sb.Append("\t");
                }
                var s = node.GetDisplayText(VisibleColumns[i]);
                if (!allowMultiline)
                {
                    var index = s.IndexOf(Environment.NewLine, StringComparison.Ordinal);
                    if (index >= 0)
                    {
                        s = s.Substring(0, index);
                    }
                }
                sb.Append(s);
            }

            return sb.ToString();
        }

        protected object ConvertDataSource(object dataSource)
        {
            var listDataProvider = dataSource as Optima.Common.DataAccess.IListDataProvider;
            // The schema handler is attached only when both the provider and schemaChangedHandler
            // exist.
            if (listDataProvider != null && schemaChangedHandler != null)
                listDataProvider.SchemaChanged += schemaChangedHandler;

            var provider = dataSource as MultiLevelListSource;
            // A multi-level source is bound directly: the parent field becomes "Tag", and the key
            // field becomes "Tag2" when generated keys are used. This path returns before
            // dataAdapter is assigned.
            if (provider != null)
            {
                ParentFieldName = "Tag";

                if (provider.UseGeneratedKeys)
                {
                    KeyFieldName = "Tag2";
                }

                return dataSource;
            }

            var dtProvider = dataSource as DataTableTreeDataProvider;
            if(dtProvider != null)
            {
                // When the provider's source changes, the current DataSource is pushed again
                // through UpdateDataSource.
                dtProvider.SourceChanged += OnDataProviderSourceChanged;
            }

            // Falls back to the original source when no adapter is created for it.
            dataAdapter = CreateDataAdapter(dataSource);
            return dataAdapter ?? dataSource;
        }

        private void OnDataProviderSourceChanged(object sender, System.EventArgs e)
        {
            UpdateDataSource(DataSource);
        }

        protected internal ITreeListDataAdapter DataAdapter => dataAdapter;

        internal TreeListChecking.SelectionManager GetMultiSelectionHelper()
        {
            return selectionState;
        }

        protected internal virtual ITreeListDataAdapter CreateDataAdapter(object dataSource)
        {
            // Only IListDataProvider sources get a TreeListDataTable adapter. Any other source
            // gets null.
            if (dataSource is IListDataProvider)
            {
                return new TreeListDataTable(this, (IListDataProvider)dataSource);
            }
            return null;
        }

        protected internal void SelectItem(TreeListNode node)
        {
            // Focuses the node and adds it to the base selection. A null node is ignored.
            if (node != null)
            {
                FocusedNode = node;
                Selection.Add(node);
            }
        }

        protected internal virtual void AddItemToSelection()
        {
            // The change type is read from the node's Checked value after the helper has processed
            // it. The node's key then becomes the anchor for later range selection.
            if (OptionsSelection.CheckBoxMultiSelect && FocusedNode != null)
            {
                GetMultiSelectionHelper().Select(FocusedNode);
                ListControlMultiSelectionChangeType changeType = FocusedNode.Checked ? ListControlMultiSelectionChangeType.Select : ListControlMultiSelectionChangeType.Unselect;
                RaiseMultiSelectionChanged(new ListControlMultiSelectionChangedEventArgs(changeType, FocusedNode.Id));
                if (FocusedNode != null)
                {
                    cachedFocusedItem = GetNodeKey(FocusedNode);
                }
                if (isCheckBoxColumnVisible)
                {
                    RefreshSummaries();
                }
            }
        }

        protected internal virtual void ShiftSelect(TreeListNode treeNode, bool usePrevFocusedNode)
        {
            // Acts only in check-box multi-select mode while incremental search is active. It
            // clears all checks and then checks the range between the anchor and treeNode.
            if (GetMultiSelectionHelper() != null && OptionsSelection.CheckBoxMultiSelect && IsIncrementalSearchActive())
            {
                // An anchor that is an unchecked node object is dropped. Other anchor values are
                // kept.
                if (cachedFocusedItem is TreeListNode && !((TreeListNode)cachedFocusedItem).Checked)
                {
                    cachedFocusedItem = null;
                }
                object startKey = cachedFocusedItem;
                CheckBoxUnselectAll(false);
                TreeListNode startNode = treeNode;
                TreeListNode endNode = treeNode;
                // Whichever of the anchor and the target has the lower visible index becomes the
                // start of the range. If the anchor key has no node, the range is just treeNode,
                // but the key stays cached as the anchor.
                if (startKey != null)
                {
                    var refNode = FindNodeByKey(startKey);
                    if (refNode != null)
                    {
                        int refNodeIndex = GetVisibleIndexByNode(refNode);
                        if (GetVisibleIndexByNode(startNode) >= refNodeIndex)
                        {
                            startNode = refNode;
                        }
                        else
                        {
                            endNode = refNode;
                        }
                    }
                    cachedFocusedItem = startKey;
                }
                else if (usePrevFocusedNode && lastFocusedNode != null)
                {
                    int prevFocusedNodeIndex = GetVisibleIndexByNode(lastFocusedNode);
                    if (GetVisibleIndexByNode(startNode) >= prevFocusedNodeIndex)
                    {
                        startNode = lastFocusedNode;
                    }
                    else
                    {
                        endNode = lastFocusedNode;
                    }
                    cachedFocusedItem = GetNodeKey(lastFocusedNode);
                }

                var nodeList = new List<TreeListNode>();
                nodeList.Add(startNode);
                // Walks with GetNextNode from start to end, so collapsed descendants inside the
                // range are included. For example, anchor index 2 and target index 5 collect every
                // node from the anchor up to the target in tree order. If the end is never met,
                // the walk continues to the final node.
                while (startNode != null && startNode != endNode)
                {
                    startNode = GetNextNode(startNode);
                    if (startNode != null)
                    {
                        nodeList.Add(startNode);
                    }
                }
                GetMultiSelectionHelper().SelectNodes(nodeList);
                RefreshSummaries();
                // The event reports one Select change carrying the IDs of every node in the range.
                RaiseMultiSelectionChanged(new ListControlMultiSelectionChangedEventArgs(ListControlMultiSelectionChangeType.Select, nodeList.Select(n => n.Id).ToArray()));
            }
        }
    }
}
