// Stands in for DevExpress.XtraTreeList.TreeList: a control that holds nodes with column values (bound by KeyFieldName/ParentFieldName,
// virtual or unbound) and shows them in a TreeView below a header of the column captions; raises the focus, expand, check, value and menu events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.Utils.Serializing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Data;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;

namespace DevExpress.XtraTreeList
{
    /// <summary>Hosts the tree's in-place editors.</summary>
    public class TreeListContainerHelper : DevExpress.XtraEditors.Container.EditorContainerHelper
    {
        public TreeListContainerHelper(TreeList owner) : base(owner) { }
        public TreeList TreeList => (TreeList)Owner;
        /// <summary>An editor for a repository item.</summary>
        public BaseEdit GetEditor(RepositoryItem item) => item?.CreateEditor();
        protected virtual DevExpress.XtraEditors.Repository.DefaultEditorsRepository CreateDefaultEditorsRepository() => new DevExpress.XtraEditors.Repository.DefaultEditorsRepository();
    }

    [ToolboxItem(true)]
    public partial class TreeList : DevExpress.XtraEditors.Container.EditorContainer, ISupportInitialize
    {
        private readonly TreeListColumnCollection columns;
        private readonly TreeListNodes nodes;
        private readonly TreeListMultiSelection selection;
        private readonly TreeListHost host;
        private TreeListData data;
        private TreeListVirtualDataHelper virtualDataHelper;
        private TreeListNodesIterator nodesIterator;
        private object dataSource;
        private string dataMember = string.Empty, keyFieldName = "ID", parentFieldName = "ParentID";
        private object rootValue = 0;
        private TreeListNode focusedNode;
        private TreeListColumn focusedColumn;
        private int initCount, updateCount, unboundLoadCount, sortLock, nextNodeId;
        private bool loaded;
        private CriteriaOperator activeFilterCriteria;

        public TreeList()
        {
            columns = CreateColumns();
            nodes = CreateNodes();
            selection = new TreeListMultiSelection(this);
            host = new TreeListHost(this) { Dock = DockStyle.Fill };
            Controls.Add(host);
            Controls.Add(header);
            data = CreateData();
        }

        /// <summary>The column headers above the nodes: the visible columns' captions, as the nodes show their values.</summary>
        private readonly Label header = new Label { Dock = DockStyle.Top, Height = 20, TextAlign = ContentAlignment.MiddleLeft, BorderStyle = BorderStyle.FixedSingle, UseMnemonic = false, Visible = false };
        internal void UpdateHeader()
        {
            var cols = VisibleColumns;
            header.Text = string.Join(" | ", cols.Select(c => c.GetCaption()));
            header.Visible = cols.Count > 0 && OptionsView.ShowColumns;
        }

        /// <summary>The TreeView that shows the nodes.</summary>
        protected internal TreeView ViewHost => host;

        #region data source
        [DefaultValue(null), AttributeProvider(typeof(IListSource))]
        public virtual object DataSource
        {
            get => dataSource;
            set
            {
                if (ReferenceEquals(dataSource, value)) return;
                dataSource = value;
                DoDataSourceChanged();
            }
        }
        [DefaultValue("")] public string DataMember { get => dataMember; set { dataMember = value ?? string.Empty; DoDataSourceChanged(); } }
        [DefaultValue("ID")] public string KeyFieldName { get => keyFieldName; set { keyFieldName = value ?? string.Empty; if (dataSource != null && !IsLoading) RefreshDataSource(); } }
        [DefaultValue("ParentID")] public string ParentFieldName { get => parentFieldName; set { parentFieldName = value ?? string.Empty; if (dataSource != null && !IsLoading) RefreshDataSource(); } }
        /// <summary>The parent field value of root rows.</summary>
        [DefaultValue(0)] public object RootValue { get => rootValue; set { rootValue = value; if (dataSource != null && !IsLoading) RefreshDataSource(); } }
        [DefaultValue("")] public string ImageIndexFieldName { get; set; } = string.Empty;
        [DefaultValue("")] public string PreviewFieldName { get; set; } = string.Empty;
        [DefaultValue("")] public string CheckBoxFieldName { get; set; } = string.Empty;

        /// <summary>The currency manager of a bound list data source (null for unbound and virtual data).</summary>
        protected CurrencyManager CurrencyManager
        {
            get
            {
                if (!(dataSource is IList) && !(dataSource is IListSource)) return null;
                var ctx = BindingContext ?? new BindingContext();
                try { return ctx[dataSource, dataMember] as CurrencyManager; }
                catch (ArgumentException) { return null; }
            }
        }

        /// <summary>The data model for the current binding: a DataView, a list, virtual data, or unbound values.</summary>
        protected virtual TreeListData CreateData()
        {
            var cm = CurrencyManager;
            if (cm != null) return cm.List is DataView dv ? new DataViewData(this, dv) : new ListData(this, cm.List);
            if (dataSource != null) return new TreeListVirtualData(this, VirtualDataHelper);
            return new UnboundData(this);
        }
        [Browsable(false)] public TreeListData Data => data;
        protected virtual TreeListVirtualDataHelper CreateVirtualDataHelper() => new TreeListVirtualDataHelper(this);
        protected internal TreeListVirtualDataHelper VirtualDataHelper => virtualDataHelper ?? (virtualDataHelper = CreateVirtualDataHelper());

        /// <summary>While above zero, a change of the binding context does not reload the data source.</summary>
        protected int lockUpdate;
        /// <summary>The same for a derived list (OpTreeListBase raises it by reflection, by this name, around a binding-context change).</summary>
        private int lockUpdateDataSource;
        protected override void OnBindingContextChanged(EventArgs e)
        {
            base.OnBindingContextChanged(e);
            if (lockUpdate == 0 && lockUpdateDataSource == 0 && dataSource != null && !IsLoading) RefreshDataSource();
        }
        /// <summary>Measures the columns again and redraws them.</summary>
        private void RefreshColumnsDataInfo() => LayoutChanged();
        /// <summary>Sorts the nodes again by the sorted columns.</summary>
        private void RefreshSortColumns()
        {
            if (SortedColumns.Count > 0) Sort(nodes, true, true);
        }

        protected virtual void DoDataSourceChanged()
        {
            if (initCount > 0) return;
            if (dataSource != null && columns.Count == 0 && OptionsBehavior.AutoPopulateColumns) PopulateColumns();
            ReloadNodes();
        }

        /// <summary>Rebuilds the nodes from the data source.</summary>
        public virtual void RefreshDataSource() => ReloadNodes();

        /// <summary>Rebuilds the nodes: a new data source, the end of initialization and LoadDataSource load them whatever a RefreshDataSource override holds back.</summary>
        private void ReloadNodes()
        {
            if (dataSource == null && data is UnboundData) { LayoutChanged(); RaiseNodesReloaded(); return; }
            var focusedId = focusedNode?.Id;
            BeginUpdate();
            try
            {
                ClearNodesCore();
                data = CreateData();
                data.CreateAllNodesInternal();
                if (Columns.Cast<TreeListColumn>().Any(c => c.SortOrder != System.Windows.Forms.SortOrder.None)) Sort(nodes, false, true);
                if (OptionsBehavior.EnableFiltering) FilterNodes(nodes);
                if (OptionsBehavior.ExpandNodesOnLoad) ExpandAll();
            }
            finally { EndUpdate(); }
            var focus = focusedId.HasValue ? FindNodeByID(focusedId.Value) : null;
            SetFocusedNodeCore(focus ?? nodes.FirstNode, true);
            RaiseNodesReloaded();
        }

        /// <summary>Creates a column for each field of the bound data.</summary>
        public void PopulateColumns()
        {
            var list = ListBindingHelper.GetList(dataSource, dataMember);
            var props = list != null ? ListBindingHelper.GetListItemProperties(list) : null;
            if (props == null) return;
            BeginUpdate();
            try
            {
                columns.Clear();
                foreach (PropertyDescriptor p in props)
                {
                    if (!p.IsBrowsable) continue;
                    var c = columns.AddField(p.Name);
                    if (p.Name != keyFieldName && p.Name != parentFieldName) c.Visible = true;
                }
            }
            finally { EndUpdate(); }
        }

        protected virtual void OnItemAdded(int index) => RefreshDataSource();
        protected virtual void OnItemChanged(int index, PropertyDescriptor propertyDescriptor) { var n = FindNodeByID(index); if (n != null) OnNodeLayoutChanged(n); }
        protected virtual void OnItemDeleted(int index) => RefreshDataSource();
        protected virtual void OnReset() => RefreshDataSource();
        #endregion

        #region columns
        protected virtual TreeListColumnCollection CreateColumns() => new TreeListColumnCollection(this);
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)] public TreeListColumnCollection Columns => columns;
        [Browsable(false)] public List<TreeListColumn> VisibleColumns => columns.Cast<TreeListColumn>().Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();
        public TreeListColumn GetColumnByVisibleIndex(int visibleIndex) => visibleIndex >= 0 && visibleIndex < VisibleColumns.Count ? VisibleColumns[visibleIndex] : null;
        [Browsable(false)] public int SortedColumnCount => columns.Cast<TreeListColumn>().Count(c => c.SortOrder != System.Windows.Forms.SortOrder.None);
        public TreeListColumn GetSortColumn(int sortIndex) => columns.Cast<TreeListColumn>().Where(c => c.SortOrder != System.Windows.Forms.SortOrder.None).OrderBy(c => c.SortIndex).ElementAtOrDefault(sortIndex);
        internal Type GetColumnFieldType(TreeListColumn column) => data?.GetFieldType(column.FieldName);
        internal void OnColumnAddedInternal(TreeListColumn column) { OnColumnAdded(column); LayoutChanged(); }
        internal void OnColumnRemovedInternal(TreeListColumn column) { if (column != null) { if (focusedColumn == column) focusedColumn = null; OnColumnRemoved(column); } LayoutChanged(); }
        internal void OnColumnChangedInternal(TreeListColumn column) { OnColumnChanged(column); LayoutChanged(); }
        internal void OnColumnSortChanged(TreeListColumn column) { if (sortLock == 0 && !IsLoading) Sort(nodes, true, true); }
        protected virtual void OnColumnAdded(TreeListColumn column) { }
        protected virtual void OnColumnRemoved(TreeListColumn column) { }
        protected virtual void OnColumnChanged(TreeListColumn column, bool notifyOwner = true) { }
        private void OnColumnChanged(TreeListColumn column) => OnColumnChanged(column, true);
        public virtual void BestFitColumns() { foreach (var c in VisibleColumns) BestFitColumn(c); }
        /// <summary>
        /// applyAutoWidth is ignored here; in DevExpress it changes how the fit treats the auto
        /// width option.
        /// </summary>
        public void BestFitColumns(bool applyAutoWidth) => BestFitColumns();
        internal void BestFitColumn(TreeListColumn column)
        {
            int w = TextRenderer.MeasureText(column.GetCaption(), Font).Width;
            foreach (var n in GetNodeList()) w = Math.Max(w, TextRenderer.MeasureText(GetNodeDisplayText(n, column), Font).Width);
            column.Width = w + 16;
        }
        public virtual void ColumnsCustomization() => ColumnsCustomization(Point.Empty);
        /// <summary>
        /// No customization form is shown and showPoint is ignored: only CustomizationFormVisible
        /// is set and CustomizationForm stays as it was, whereas DevExpress opens the Customization
        /// Form at the given point.
        /// </summary>
        public virtual void ColumnsCustomization(Point showPoint) { CustomizationFormVisible = true; }
        public virtual void DestroyCustomization() { CustomizationFormVisible = false; }
        [Browsable(false)] public bool CustomizationFormVisible { get; private set; }
        #endregion

        #region nodes
        protected virtual TreeListNodes CreateNodes() => new TreeListNodes(this);
        /// <summary>Creates a node object (subclasses return their own node type).</summary>
        protected virtual TreeListNode CreateNode(int nodeID, TreeListNodes owner, object tag) => new TreeListNode(nodeID, owner) { Tag = tag };
        [Browsable(false)] public TreeListNodes Nodes => nodes;
        [Browsable(false)] public TreeListNodesIterator NodesIterator => nodesIterator ?? (nodesIterator = new TreeListNodesIterator(this));
        [Browsable(false)] public int NodeCount => GetNodeList().Count;
        [Browsable(false)] public int AllNodesCount => NodeCount;

        internal TreeListNode AddNodeInternal(int nodeID, TreeListNode parentNode, object tag)
        {
            var owner = parentNode != null ? parentNode.Nodes : nodes;
            var node = CreateNode(nodeID, owner, tag);
            owner.AddCore(node);
            if (nodeID >= nextNodeId) nextNodeId = nodeID + 1;
            if (updateCount == 0 && unboundLoadCount == 0) host.Rebuild();
            return node;
        }

        /// <summary>Adds an unbound node; the data is an object array (by column index) or a DataRow.</summary>
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode) => AppendNode(nodeData, parentNode, null);
        public TreeListNode AppendNode(object nodeData, int parentNodeId) => AppendNode(nodeData, FindNodeByID(parentNodeId), null);
        public TreeListNode AppendNode(object nodeData, int parentNodeId, object tag) => AppendNode(nodeData, FindNodeByID(parentNodeId), tag);
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode, CheckState nodeCheckState, object tag)
        {
            var n = AppendNode(nodeData, parentNode, tag);
            n.SetCheckStateCore(nodeCheckState);
            return n;
        }
        public virtual TreeListNode AppendNode(object nodeData, TreeListNode parentNode, object tag)
        {
            var node = AddNodeInternal(nextNodeId, parentNode, tag);
            if (nodeData is object[] values)
            {
                for (int i = 0; i < values.Length && i < columns.Count; i++) data.SetValue(node.Id, columns[i], values[i]);
            }
            else if (nodeData is DataRow row)
            {
                foreach (TreeListColumn c in columns)
                    if (row.Table.Columns.Contains(c.FieldName)) data.SetValue(node.Id, c, row[c.FieldName]);
            }
            return node;
        }
        public void DeleteNode(TreeListNode node)
        {
            if (node?.Owner == null) return;
            if (node == focusedNode || (focusedNode != null && focusedNode.HasAsParent(node)))
            {
                var next = node.NextNode ?? node.PrevNode ?? node.ParentNode;
                SetFocusedNodeCore(next, true);
            }
            selection.Remove(node);
            node.Owner.RemoveCore(node);
            data.RemoveUnboundValues(node.Id);
            if (updateCount == 0) host.Rebuild();
        }
        public void DeleteSelectedNodes() { foreach (var n in selection.ToArray()) DeleteNode(n); }
        public virtual void ClearNodes()
        {
            ClearNodesCore();
            OnClearNodesComplete(nodes);
            if (updateCount == 0) host.Rebuild();
        }
        internal void ClearNodesOf(TreeListNodes collection)
        {
            if (collection == nodes) { ClearNodes(); return; }
            foreach (var n in collection.ToArray()) DeleteNode(n);
            OnClearNodesComplete(collection);
        }
        private void ClearNodesCore()
        {
            selection.ClearCore();
            focusedNode = null;
            nodes.ClearCore();
            data?.ClearUnboundValues();
            nextNodeId = 0;
        }
        protected virtual void OnClearNodesComplete(TreeListNodes nodes) { }
        public void BeginUnboundLoad() { unboundLoadCount++; BeginUpdate(); }
        public virtual void EndUnboundLoad()
        {
            if (unboundLoadCount > 0) unboundLoadCount--;
            EndUpdate();
            if (unboundLoadCount == 0 && focusedNode == null && nodes.Count > 0) SetFocusedNodeCore(nodes.FirstNode, true);
        }
        /// <summary>Moves a node under another parent (null: to the root).</summary>
        public bool MoveNode(TreeListNode sourceNode, TreeListNode destinationNode) => MoveNode(sourceNode, destinationNode, false);
        public bool MoveNode(TreeListNode sourceNode, TreeListNode destinationNode, bool modifySource)
        {
            if (sourceNode == null || sourceNode == destinationNode || (destinationNode != null && destinationNode.HasAsParent(sourceNode))) return false;
            sourceNode.Owner?.RemoveCore(sourceNode);
            (destinationNode != null ? destinationNode.Nodes : nodes).AddCore(sourceNode);
            if (modifySource && data?.DataList != null && destinationNode != null)
                SetNodeValue(sourceNode, parentFieldName, GetNodeValue(destinationNode, keyFieldName));
            if (updateCount == 0) host.Rebuild();
            return true;
        }
        public void SetNodeIndex(TreeListNode node, int index) { node?.Owner?.Move(node, index); if (updateCount == 0) host.Rebuild(); }
        public int GetNodeIndex(TreeListNode node) => node?.Index ?? -1;

        /// <summary>All nodes, depth first.</summary>
        public List<TreeListNode> GetNodeList()
        {
            var result = new List<TreeListNode>();
            void Walk(TreeListNodes c) { foreach (TreeListNode n in c) { result.Add(n); if (n.HasNodesCollection) Walk(n.Nodes); } }
            Walk(nodes);
            return result;
        }
        public TreeListNode FindNodeByID(int nodeID) => GetNodeList().FirstOrDefault(n => n.Id == nodeID);
        public virtual TreeListNode FindNodeByFieldValue(string fieldName, object cellValue) =>
            GetNodeList().FirstOrDefault(n => { var v = GetNodeValue(n, fieldName); return Equals(v, cellValue) || (v != null && cellValue != null && CompareValues(v, cellValue) == 0); });
        public TreeListNode FindNodeByKeyID(object keyID) => FindNodeByKey(keyID);
        /// <summary>The node's key: its KeyFieldName value.</summary>
        protected internal virtual object GetNodeKey(TreeListNode node) => node == null ? null : GetNodeValue(node, keyFieldName);
        /// <summary>The node whose key (KeyFieldName value) equals the given one.</summary>
        protected internal virtual TreeListNode FindNodeByKey(object key) => FindNodeByFieldValue(keyFieldName, key);
        public TreeListNode FindNode(Predicate<TreeListNode> match) => GetNodeList().FirstOrDefault(n => match(n));
        public object GetDataRecordByNode(TreeListNode node) => node == null ? null : data.GetDataRow(node.Id);
        public TreeListNode GetNodeByVisibleIndex(int visibleIndex) { var v = host.VisibleNodes; return visibleIndex >= 0 && visibleIndex < v.Count ? v[visibleIndex] : null; }
        public int GetVisibleIndexByNode(TreeListNode node) => host.VisibleNodes.IndexOf(node);
        [Browsable(false)] public int VisibleNodesCount => host.VisibleNodes.Count;
        [Browsable(false)] public int TopVisibleNodeIndex { get => host.TopVisibleIndex; set => host.TopVisibleIndex = value; }
        public void MakeNodeVisible(TreeListNode node) { for (var p = node?.ParentNode; p != null; p = p.ParentNode) p.Expanded = true; host.EnsureVisible(node); }
        public void ExpandAll() { BeginUpdate(); try { foreach (var n in GetNodeList()) n.SetExpandedCore(true); } finally { EndUpdate(); } }
        public void CollapseAll() { BeginUpdate(); try { foreach (var n in GetNodeList()) n.SetExpandedCore(false); } finally { EndUpdate(); } }
        public void ExpandToLevel(int level) { BeginUpdate(); try { foreach (var n in GetNodeList()) n.SetExpandedCore(n.Level < level); } finally { EndUpdate(); } }
        public List<TreeListNode> GetAllCheckedNodes() => GetNodeList().Where(n => n.Checked).ToList();
        public void CheckAll() { BeginUpdate(); try { foreach (var n in GetNodeList()) n.SetCheckStateCore(CheckState.Checked); } finally { EndUpdate(); } }
        public void UncheckAll() { BeginUpdate(); try { foreach (var n in GetNodeList()) n.SetCheckStateCore(CheckState.Unchecked); } finally { EndUpdate(); } }
        public void SetNodeCheckState(TreeListNode node, CheckState state) => SetNodeCheckState(node, state, false);
        public void SetNodeCheckState(TreeListNode node, CheckState state, bool recursive)
        {
            if (node == null) return;
            node.CheckState = state;
            if (recursive && node.HasNodesCollection) foreach (TreeListNode c in node.Nodes) SetNodeCheckState(c, state, true);
        }

        /// <summary>Expands or collapses a node, raising the Before/After events.</summary>
        internal void SetNodeExpanded(TreeListNode node, bool value)
        {
            if (value)
            {
                var e = new BeforeExpandEventArgs(node);
                RaiseBeforeExpand(e);
                if (!e.CanExpand) return;
                node.SetExpandedCore(true);
                host.OnNodeExpanded(node);
                RaiseAfterExpand(node);
            }
            else
            {
                if (!RaiseBeforeCollapse(node)) return;
                node.SetExpandedCore(false);
                host.OnNodeExpanded(node);
                RaiseAfterCollapse(node);
            }
        }
        internal void OnNodeCheckChanged(TreeListNode node)
        {
            host.OnNodeChecked(node);
            RaiseAfterCheckNode(node);
        }
        internal void OnNodeLayoutChanged(TreeListNode node) { if (updateCount == 0) host.RefreshNode(node); }
        #endregion

        #region values
        internal object GetNodeValue(TreeListNode node, object columnID)
        {
            if (node == null || data == null) return null;
            var column = ResolveColumn(columnID);
            if (column != null && column.UnboundType != DevExpress.XtraTreeList.Data.UnboundColumnType.Bound)
            {
                var e = new TreeListCustomColumnDataEventArgs(column, node, data.GetValue(node.Id, column), true);
                RaiseCustomUnboundColumnData(e);
                return e.Value;
            }
            return data.GetValue(node.Id, column ?? columnID);
        }
        internal void SetNodeValue(TreeListNode node, object columnID, object value) => SetNodeValueCore(node, columnID, value);
        /// <summary>Stores a node's value in a column (CellValueChanging/Changed and NodeChanged around it).</summary>
        protected internal virtual void SetNodeValueCore(TreeListNode node, object columnID, object value)
        {
            if (node == null || data == null) return;
            var column = ResolveColumn(columnID);
            var old = GetNodeValue(node, columnID);
            var changing = new CellValueChangedEventArgs(column, node, value);
            RaiseCellValueChanging(changing);
            data.SetValue(node.Id, column ?? columnID, value);
            if (column != null && column.UnboundType != DevExpress.XtraTreeList.Data.UnboundColumnType.Bound)
                RaiseCustomUnboundColumnData(new TreeListCustomColumnDataEventArgs(column, node, value, false));
            OnNodeLayoutChanged(node);
            if (!Equals(old, value))
            {
                if (node == focusedNode) IsFocusedNodeDataModified = true;
                RaiseCellValueChanged(new CellValueChangedEventArgs(column, node, value));
                RaiseNodeChanged(new NodeChangedEventArgs(node, NodeChangeTypeEnum.Values));
            }
        }
        internal string GetNodeDisplayText(TreeListNode node, object columnID)
        {
            var column = ResolveColumn(columnID);
            var value = GetNodeValue(node, columnID);
            if (column != null && Events[getNodeDisplayValue] != null)
            {
                var dv = new GetNodeDisplayValueEventArgs(column, node) { Value = value };
                RaiseGetNodeDisplayValue(dv);
                value = dv.Value;
            }
            var text = column != null ? column.GetDisplayText(value) : Convert.ToString(value);
            var e = new CustomColumnDisplayTextEventArgs(column, node, value, text);
            RaiseCustomColumnDisplayText(e);
            return e.DisplayText;
        }
        private TreeListColumn ResolveColumn(object columnID)
        {
            switch (columnID)
            {
                case TreeListColumn c: return c;
                case int i: return columns[i];
                case string s: return columns.ColumnByFieldName(s);
                default: return null;
            }
        }
        public object GetRowCellValue(TreeListNode node, TreeListColumn column) => GetNodeValue(node, column);
        public void SetRowCellValue(TreeListNode node, TreeListColumn column, object value) => SetNodeValue(node, column, value);
        public string GetRowCellDisplayText(TreeListNode node, TreeListColumn column) => GetNodeDisplayText(node, column);
        public object GetFocusedRowCellValue(TreeListColumn column) => GetNodeValue(focusedNode, column);
        public object GetFocusedRowCellValue(string fieldName) => GetNodeValue(focusedNode, fieldName);
        public void SetFocusedRowCellValue(TreeListColumn column, object value) => SetNodeValue(focusedNode, column, value);
        public string GetFocusedDisplayText() => GetNodeDisplayText(focusedNode, focusedColumn);
        internal static int CompareValues(object a, object b)
        {
            bool na = TreeListData.IsNull(a), nb = TreeListData.IsNull(b);
            if (na || nb) return na == nb ? 0 : na ? -1 : 1;
            if (a is string sa && b is string sb) return string.Compare(sa, sb, StringComparison.CurrentCulture);
            if (a is IComparable ca && a.GetType() == b.GetType()) return ca.CompareTo(b);
            try { return Comparer.Default.Compare(a, Convert.ChangeType(b, a.GetType())); }
            catch (Exception) { return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture); }
        }
        #endregion

        #region focus / selection
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TreeListNode FocusedNode
        {
            get => focusedNode;
            set => SetFocusedNode(value);
        }
        /// <summary>Focuses a node (BeforeFocusNode may refuse); returns the focused node's visible index.</summary>
        public virtual int SetFocusedNode(TreeListNode node)
        {
            SetFocusedNodeCore(node, false);
            return GetVisibleIndexByNode(focusedNode);
        }
        private void SetFocusedNodeCore(TreeListNode node, bool force)
        {
            if (node == focusedNode) return;
            bool canFocus = true;
            if (!force && focusedNode != null && IsFocusedNodeDataModified && !ValidateNodeCore(focusedNode)) canFocus = false;
            if (canFocus && !force) RaiseBeforeFocusNode(focusedNode, node, ref canFocus);
            if (!canFocus) { host.SyncFocus(); return; }
            var old = focusedNode;
            focusedNode = node;
            IsFocusedNodeDataModified = false;
            if (!OptionsSelection.MultiSelect)
            {
                selection.ClearCore();
                if (node != null) selection.AddCore(node);
            }
            host.SyncFocus();
            RaiseFocusedNodeChanged(old, node);
            if (node != null) RaiseAfterFocusNode(node);
        }
        [Browsable(false)]
        public TreeListColumn FocusedColumn
        {
            get => focusedColumn;
            set
            {
                if (focusedColumn == value) return;
                int oldIndex = focusedColumn?.VisibleIndex ?? -1;
                focusedColumn = value;
                RaiseFocusedColumnChanged(value?.VisibleIndex ?? -1, oldIndex);
            }
        }
        protected virtual int FocusedCellIndex { get => focusedColumn?.VisibleIndex ?? 0; set => focusedColumn = GetColumnByVisibleIndex(value); }
        [Browsable(false)] public TreeListMultiSelection Selection => selection;
        [Browsable(false)] public bool HasFocus => ContainsFocus;
        public void SelectNode(TreeListNode node) => selection.Add(node);
        public void UnselectNode(TreeListNode node) => selection.Remove(node);
        public void SelectAll() => selection.Set(GetNodeList());
        public void ClearSelection() => selection.Clear();
        public void MoveFirst() => FocusedNode = nodes.FirstNode;
        public void MoveLast() => FocusedNode = host.VisibleNodes.LastOrDefault();
        public void MoveNext() => FocusedNode = focusedNode?.NextVisibleNode ?? focusedNode;
        public void MovePrev() => FocusedNode = focusedNode?.PrevVisibleNode ?? focusedNode;
        [Browsable(false)] public int FocusedVisibleIndex { get => GetVisibleIndexByNode(focusedNode); set => FocusedNode = GetNodeByVisibleIndex(value); }
        #endregion

        #region sort / filter / summary
        /// <summary>Sorts nodes by the sorted columns (CompareNodeValues may decide); returns whether anything was sorted.</summary>
        protected virtual bool Sort(TreeListNodes nodes, bool makeFocusedNodeVisible, bool recursive = false)
        {
            var sorted = columns.Cast<TreeListColumn>().Where(c => c.SortOrder != System.Windows.Forms.SortOrder.None).OrderBy(c => c.SortIndex).ToList();
            if (sorted.Count == 0 || nodes == null) return false;
            RaiseStartSorting();
            void SortCollection(TreeListNodes c)
            {
                c.SortCore((a, b) =>
                {
                    foreach (var col in sorted)
                    {
                        object va = GetNodeValue(a, col), vb = GetNodeValue(b, col);
                        int r;
                        if (col.SortMode == ColumnSortMode.Custom)
                        {
                            var e = new CompareNodeValuesEventArgs(a, b, va, vb, col, col.SortOrder);
                            RaiseCompareNodeValues(e);
                            r = e.Result;
                        }
                        else r = col.SortMode == ColumnSortMode.DisplayText ? string.Compare(col.GetDisplayText(va), col.GetDisplayText(vb), StringComparison.CurrentCulture) : CompareValues(va, vb);
                        if (r != 0) return col.SortOrder == System.Windows.Forms.SortOrder.Descending ? -r : r;
                    }
                    return 0;
                });
                if (recursive) foreach (TreeListNode n in c) if (n.HasNodesCollection) SortCollection(n.Nodes);
            }
            SortCollection(nodes);
            RaiseEndSorting();
            if (updateCount == 0) host.Rebuild();
            if (makeFocusedNodeVisible && focusedNode != null) host.EnsureVisible(focusedNode);
            return true;
        }
        public void BeginSort() => sortLock++;
        public void EndSort() { if (sortLock > 0 && --sortLock == 0) Sort(nodes, true, true); }
        public void ClearSorting() { BeginSort(); try { foreach (TreeListColumn c in columns) c.SortOrder = System.Windows.Forms.SortOrder.None; } finally { sortLock--; } host.Rebuild(); }

        /// <summary>Hides the nodes FilterNode rejects (ReloadNodes runs it on the loaded nodes while EnableFiltering is on).</summary>
        public virtual void FilterNodes(TreeListNodes nodes)
        {
            if (nodes == null) return;
            foreach (TreeListNode n in nodes)
            {
                var e = new FilterNodeEventArgs(n);
                RaiseFilterNode(e);
                // Unhandled, the node passes the tree's own filter (the stand-in evaluates no criteria) and shows.
                n.Visible = !e.Handled || e.Node.Visible;
                if (n.HasNodesCollection) FilterNodes(n.Nodes);
            }
        }
        /// <summary>Filters every node in one update batch: the view is rebuilt once, not for each node the filter shows or hides.</summary>
        public void FilterNodes() { BeginUpdate(); try { FilterNodes(nodes); } finally { EndUpdate(); } }
        [DefaultValue(null)]
        public CriteriaOperator ActiveFilterCriteria { get => activeFilterCriteria; set { activeFilterCriteria = value; OnActiveFilterCriteriaChanged(); } }
        [DefaultValue("")] public string ActiveFilterString { get => ReferenceEquals(activeFilterCriteria, null) ? string.Empty : activeFilterCriteria.ToString(); set => ActiveFilterCriteria = string.IsNullOrEmpty(value) ? null : CriteriaOperator.Parse(value); }
        /// <summary>
        /// No code in this stub reads ActiveFilterEnabled, so setting it false leaves the nodes as
        /// filtered; in DevExpress it turns the active filter off without discarding it.
        /// </summary>
        [DefaultValue(true)] public bool ActiveFilterEnabled { get; set; } = true;
        protected virtual void OnActiveFilterCriteriaChanged() => FilterNodes(nodes);
        protected virtual void OnFilterRowValueChanging(TreeListColumn column, object value) { }
        public void ClearColumnsFilter() => ActiveFilterCriteria = null;

        /// <summary>A summary of a column over nodes (and their descendants when recursive).</summary>
        protected virtual object GetSummaryValueCore(TreeListNodes nodes, TreeListColumn col, SummaryItemType item, bool recursively, bool isSummaryFooter)
        {
            TreeListOperationCalcSummary op;
            switch (item)
            {
                case SummaryItemType.Sum: op = new TreeListOperationCalcSummarySum(col); break;
                case SummaryItemType.Average: op = new TreeListOperationCalcSummaryAverage(col); break;
                case SummaryItemType.Count: op = new TreeListOperationCalcSummaryCount(col); break;
                case SummaryItemType.Min: op = new TreeListOperationCalcSummaryMinMax(col, false); break;
                case SummaryItemType.Max: op = new TreeListOperationCalcSummaryMinMax(col, true); break;
                case SummaryItemType.Custom:
                    object result = null;
                    RaiseGetCustomSummaryValue(nodes, col, ref result, isSummaryFooter);
                    return result;
                default: return null;
            }
            var wrapper = recursively ? (TreeListOperation)op : new NonRecursive(op);
            NodesIterator.DoLocalOperation(wrapper, nodes);
            return op.Result;
        }
        public object GetSummaryValue(TreeListColumn column) => GetSummaryValueCore(nodes, column, column.SummaryFooter, true, true);
        public object GetSummaryValue(TreeListColumn column, bool allNodes) => GetSummaryValueCore(nodes, column, column.SummaryFooter, allNodes, true);
        private sealed class NonRecursive : TreeListOperation
        {
            private readonly TreeListOperation inner;
            public NonRecursive(TreeListOperation inner) { this.inner = inner; }
            public override void Execute(TreeListNode node) => inner.Execute(node);
            public override bool NeedsVisitChildren(TreeListNode node) => false;
        }
        #endregion

        #region update / init
        public virtual void BeginUpdate() => updateCount++;
        public virtual void EndUpdate()
        {
            if (updateCount > 0 && --updateCount == 0) host.Rebuild();
        }
        public void CancelUpdate() { if (updateCount > 0) updateCount--; }
        [Browsable(false)] public bool IsLockUpdate => updateCount > 0;
        public void LayoutChanged() { if (updateCount == 0 && initCount == 0) host.Rebuild(); }
        public void BeginInit() => initCount++;
        public virtual void EndInit()
        {
            if (initCount > 0 && --initCount == 0)
            {
                if (dataSource != null) ReloadNodes(); else host.Rebuild();
                if (!loaded) { loaded = true; OnLoadedCore(); }
            }
        }
        protected virtual void OnLoadedCore() { }
        [Browsable(false)] public virtual bool IsLoading => initCount > 0;
        [Browsable(false)] public bool IsUnboundMode => dataSource == null;
        public void ForceInitialize() { if (!loaded) { loaded = true; OnLoadedCore(); } }
        protected virtual Hashtable SaveNodesData()
        {
            var h = new Hashtable();
            foreach (var n in GetNodeList()) h[n.Id] = new object[] { n.Expanded, n.CheckState };
            return h;
        }
        protected virtual void RestoreNodesData(Hashtable nodesData, int? deletedNodeId = default(int?), int? addedNodeId = default(int?))
        {
            if (nodesData == null) return;
            foreach (var n in GetNodeList())
                if (nodesData[n.Id] is object[] state) { n.SetExpandedCore((bool)state[0]); n.SetCheckStateCore((CheckState)state[1]); }
            host.Rebuild();
        }
        #endregion

        #region editing
        [DefaultValue(ShowButtonModeEnum.Default)] public ShowButtonModeEnum ShowButtonMode { get; set; }
        protected virtual bool AllowScaleOnLoad => false;
        public virtual int FixedLineWidth { get; set; } = 2;
        /// <summary>The column whose header is pressed.</summary>
        protected virtual TreeListColumn PressedColumn { get; set; }
        protected virtual DevExpress.XtraTreeList.TreeListCustomizationForm CreateCustomizationForm() => new DevExpress.XtraTreeList.TreeListCustomizationForm(this, Handler);
        /// <summary>The editor a cell is edited with.</summary>
        protected virtual RepositoryItem RequestCellEditor(DevExpress.XtraTreeList.ViewInfo.CellInfo cell) => cell?.Column?.ColumnEdit;
        public virtual bool CanIncrementalSearch(TreeListColumn column) => column != null && (OptionsBehavior.AllowIncrementalSearch || OptionsFind.AllowIncrementalSearch) && column.OptionsColumn.AllowIncrementalSearch;
        public virtual void EndCurrentEdit() { PostEditor(); (GetDataRecordByNode(focusedNode) as IEditableObject)?.EndEdit(); }
        public virtual void CancelCurrentEdit() { HideEditor(); (GetDataRecordByNode(focusedNode) as IEditableObject)?.CancelEdit(); }
        /// <summary>
        /// Empty in this stub: no InvalidValueException event is raised and no error is shown, so
        /// an invalid value is only rejected; DevExpress raises the event and by default displays
        /// the error.
        /// </summary>
        protected virtual void RaiseInvalidValueException(DevExpress.XtraEditors.Controls.InvalidValueExceptionEventArgs e) { }
        /// <summary>
        /// Empty in this stub, so ShowEditor raises no ShownEditor event, unlike DevExpress.
        /// </summary>
        protected virtual void RaiseShownEditor() { }
        [Browsable(false)] public BaseEdit ActiveEditor { get; protected set; }
        [Browsable(false)] public object EditingValue { get => ActiveEditor?.EditValue; set { if (ActiveEditor != null) ActiveEditor.EditValue = value; } }
        protected override DevExpress.XtraEditors.Container.EditorContainerHelper CreateHelper() => new TreeListContainerHelper(this);
        /// <summary>The helper that hosts the tree's in-place editors.</summary>
        public new TreeListContainerHelper EditorHelper => base.EditorHelper as TreeListContainerHelper;
        public virtual void ShowEditor()
        {
            bool cancel = false;
            RaiseShowingEditor(ref cancel);
            if (cancel) return;
            host.BeginEditFocused();
            RaiseShownEditor();
        }
        public virtual void HideEditor() => host.CancelEditFocused();
        public virtual void CloseEditor() => host.EndEditFocused();
        /// <summary>
        /// PostEditor ends the edit just as CloseEditor does, so the editor closes; DevExpress's
        /// PostEditor saves the value and keeps the editor open.
        /// </summary>
        public virtual void PostEditor() => host.EndEditFocused();
        #endregion

        #region layout persistence
        public void SaveLayoutToXml(string xmlFile) => TreeListLayoutSerializer.Save(this, xmlFile);
        /// <summary>
        /// The options argument is ignored here and in the other overloads below that take one;
        /// DevExpress uses it to choose which parts of the layout are saved or restored.
        /// </summary>
        public void SaveLayoutToXml(string xmlFile, OptionsLayoutBase options) => TreeListLayoutSerializer.Save(this, xmlFile);
        public void SaveLayoutToStream(Stream stream) => TreeListLayoutSerializer.Save(this, stream);
        public void SaveLayoutToStream(Stream stream, OptionsLayoutBase options) => TreeListLayoutSerializer.Save(this, stream);
        public void RestoreLayoutFromXml(string xmlFile) => TreeListLayoutSerializer.Restore(this, xmlFile);
        public void RestoreLayoutFromXml(string xmlFile, OptionsLayoutBase options) => TreeListLayoutSerializer.Restore(this, xmlFile);
        public void RestoreLayoutFromStream(Stream stream) => TreeListLayoutSerializer.Restore(this, stream);
        public void RestoreLayoutFromStream(Stream stream, OptionsLayoutBase options) => TreeListLayoutSerializer.Restore(this, stream);
        #endregion

        #region node dragging
        /// <summary>Starts dragging a node (BeforeDragNode may refuse).</summary>
        internal void StartNodeDrag(TreeListNode node)
        {
            if (node == null || OptionsDragAndDrop.DragNodesMode == DragNodesMode.None) return;
            var e = new BeforeDragNodeEventArgs(node);
            (Events[beforeDragNode] as BeforeDragNodeEventHandler)?.Invoke(this, e);
            if (e.CanDrag) host.DoDragDrop(node, DragDropEffects.Move | DragDropEffects.Copy);
        }
        protected override void OnDragOver(DragEventArgs drgevent)
        {
            base.OnDragOver(drgevent);
            if (drgevent.Effect == DragDropEffects.None && drgevent.Data.GetDataPresent(typeof(TreeListNode)) && OptionsDragAndDrop.DragNodesMode != DragNodesMode.None)
                drgevent.Effect = DragDropEffects.Move;
        }
        /// <summary>Drops a dragged node of this tree under the node at the drop point (the root when none).</summary>
        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);
            if (!(drgevent.Data.GetData(typeof(TreeListNode)) is TreeListNode node) || node.TreeList != this || drgevent.Effect == DragDropEffects.None) return;
            var target = CalcHitInfo(PointToClient(new Point(drgevent.X, drgevent.Y))).Node;
            var oldParent = node.ParentNode;
            // The node can only become a child of the target, or a root node when nothing is under
            // the point; DevExpress can also drop a node before or after the target.
            if (target == node || !MoveNode(node, target, true)) return;
            (Events[afterDragNode] as AfterDragNodeEventHandler)?.Invoke(this, new AfterDragNodeEventArgs(node, oldParent, target));
        }
        #endregion

        #region hit test
        /// <summary>What lies at a point of the tree: the node (and its first visible column) under it.</summary>
        public TreeListHitInfo CalcHitInfo(Point pt)
        {
            var info = new TreeListHitInfo { MousePoint = pt };
            var tn = host.GetNodeAt(pt.X - host.Left, pt.Y - host.Top);
            if (tn?.Tag is TreeListNode node)
            {
                info.Node = node;
                // The column comes from the focus or is the first visible column whatever the
                // point's X, and no header, button or indent area is told apart; DevExpress's hit
                // info names the column and element actually under the point.
                info.Column = focusedColumn ?? VisibleColumns.FirstOrDefault();
                info.HitInfoType = HitInfoType.Cell;
            }
            else info.HitInfoType = HitInfoType.Empty;
            return info;
        }
        #endregion

    }
}
