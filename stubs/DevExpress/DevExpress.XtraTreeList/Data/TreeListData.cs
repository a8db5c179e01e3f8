// Stands in for DevExpress.XtraTreeList.Data: where the tree's cell values come from (a bound list, a DataView, virtual data, or values stored per node).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList.Data
{
    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }

    /// <summary>The tree's data: node ids map to rows (bound) or to stored values (unbound).</summary>
    public abstract class TreeListData
    {
        /// <summary>The key of a row that has no key field value.</summary>
        public static readonly object AbsentValue = new object();
        private readonly Dictionary<int, Dictionary<TreeListColumn, object>> unboundValues = new Dictionary<int, Dictionary<TreeListColumn, object>>();

        protected TreeListData(TreeList treeList) { TreeList = treeList; }

        public TreeList TreeList { get; }
        /// <summary>The bound rows (null for unbound data).</summary>
        public virtual IList DataList => null;
        public virtual int Count => DataList?.Count ?? 0;
        public virtual bool IsUnbound => DataList == null;
        public bool IsUnboundMode => IsUnbound;
        public bool IsValidColumnName(string fieldName) => GetFieldDescriptor(fieldName) != null;
        /// <summary>The column id of a field (its tree column when there is one, else the field name).</summary>
        public object GetColumnHandleByFieldName(string fieldName) => (object)TreeList.Columns.ColumnByFieldName(fieldName) ?? fieldName;
        public static bool IsNull(object value) => value == null || value is DBNull;

        #region values
        /// <summary>A cell value: the column is a TreeListColumn, its absolute index or a field name.</summary>
        public virtual object GetValue(int nodeID, object columnID)
        {
            var column = GetTreeListColumnByID(columnID);
            if (column != null && (column.UnboundType != UnboundColumnType.Bound || GetFieldDescriptor(column.FieldName) == null) &&
                unboundValues.TryGetValue(nodeID, out var stored) && stored.TryGetValue(column, out var v))
                return v;
            var row = GetDataRow(nodeID);
            if (row != null)
            {
                var pd = GetFieldDescriptor(column != null ? column.FieldName : columnID as string);
                if (pd != null) return pd.GetValue(row);
            }
            return null;
        }
        public void SetValue(int nodeID, object columnID, object value) => SetValueCore(nodeID, columnID, value);
        protected virtual void SetValueCore(int nodeID, object columnID, object value)
        {
            var column = GetTreeListColumnByID(columnID);
            var row = GetDataRow(nodeID);
            var pd = row != null ? GetFieldDescriptor(column != null ? column.FieldName : columnID as string) : null;
            if (pd != null && (column == null || column.UnboundType == UnboundColumnType.Bound) && !pd.IsReadOnly)
            {
                var target = value;
                if (target != null && !(target is DBNull) && !pd.PropertyType.IsInstanceOfType(target))
                {
                    var t = Nullable.GetUnderlyingType(pd.PropertyType) ?? pd.PropertyType;
                    try { target = Convert.ChangeType(target, t); } catch (Exception) { }
                }
                else if (target is DBNull && !pd.PropertyType.IsAssignableFrom(typeof(DBNull))) target = null;
                pd.SetValue(row, target);
                return;
            }
            if (column == null) return;
            if (!unboundValues.TryGetValue(nodeID, out var stored)) unboundValues[nodeID] = stored = new Dictionary<TreeListColumn, object>();
            stored[column] = value;
        }
        /// <summary>The row object of a node id (bound data), else null.</summary>
        public virtual object GetDataRow(int nodeID)
        {
            var list = DataList;
            return list != null && nodeID >= 0 && nodeID < list.Count ? list[nodeID] : null;
        }
        public IEditableObject GetEditableObject(int nodeID) => GetDataRow(nodeID) as IEditableObject;
        public TreeListColumn GetTreeListColumnByID(object columnID)
        {
            switch (columnID)
            {
                case TreeListColumn c: return c;
                case int i: return TreeList?.Columns[i];
                case string s: return TreeList?.Columns.ColumnByFieldName(s);
                default: return null;
            }
        }
        internal void ClearUnboundValues() { unboundValues.Clear(); ClearRows(); }
        internal virtual void ClearRows() { }
        internal void RemoveUnboundValues(int nodeID) => unboundValues.Remove(nodeID);
        #endregion

        #region fields
        protected virtual PropertyDescriptorCollection FieldDescriptors => DataList != null && !IsUnbound ? ListBindingHelper.GetListItemProperties(DataList) : null;
        internal PropertyDescriptor GetFieldDescriptor(string fieldName) => string.IsNullOrEmpty(fieldName) ? null : FieldDescriptors?.Find(fieldName, true);
        /// <summary>The descriptor of a key/parent field (null when the data has no such field).</summary>
        protected object GetServiceFieldDescriptor(string fieldName) => GetFieldDescriptor(fieldName);
        protected object GetKeyValue(int index, object keyDescriptor) => GetFieldValue(index, keyDescriptor);
        protected object GetParentValue(int index, object parentDescriptor) => GetFieldValue(index, parentDescriptor);
        private object GetFieldValue(int index, object descriptor)
        {
            var row = GetDataRow(index);
            if (row == null || !(descriptor is PropertyDescriptor pd)) return AbsentValue;
            var v = pd.GetValue(row);
            return v ?? AbsentValue;
        }
        internal Type GetFieldType(string fieldName) => GetFieldDescriptor(fieldName)?.PropertyType;
        #endregion

        #region nodes
        /// <summary>Builds the nodes from the rows: by KeyFieldName/ParentFieldName when both fields exist, else one root node per row.</summary>
        internal void CreateAllNodesInternal() => CreateAllNodes();
        protected virtual void CreateAllNodes()
        {
            var list = DataList;
            if (list == null) return;
            var keyField = GetServiceFieldDescriptor(TreeList.KeyFieldName);
            var parentField = GetServiceFieldDescriptor(TreeList.ParentFieldName);
            if (keyField == null || parentField == null) { CreateRootNodes(); return; }
            var byKey = new Dictionary<object, int>();
            for (int i = 0; i < list.Count; i++)
            {
                var key = GetKeyValue(i, keyField);
                if (key != AbsentValue && !byKey.ContainsKey(key)) byKey[key] = i;
            }
            var nodes = new TreeListNode[list.Count];
            var visiting = new HashSet<int>();
            TreeListNode Ensure(int index)
            {
                if (nodes[index] != null) return nodes[index];
                TreeListNode parent = null;
                var parentKey = GetParentValue(index, parentField);
                if (parentKey != AbsentValue && !Equals(parentKey, TreeList.RootValue) && byKey.TryGetValue(parentKey, out var p) && p != index && visiting.Add(index))
                {
                    parent = Ensure(p);
                    visiting.Remove(index);
                }
                return nodes[index] = CreateNode(index, parent, null);
            }
            for (int i = 0; i < list.Count; i++) Ensure(i);
        }
        /// <summary>One root node per row.</summary>
        public void CreateRootNodes()
        {
            var list = DataList;
            if (list == null) return;
            for (int i = 0; i < list.Count; i++) CreateNode(i, null, null);
        }
        /// <summary>Creates a node for a row id under a parent (or at the root) and adds it.</summary>
        protected TreeListNode CreateNode(int nodeID, TreeListNode parentNode, object tag) => TreeList.AddNodeInternal(nodeID, parentNode, tag);
        /// <summary>Moves a node to a position among its siblings.</summary>
        protected void SetNodeIndex(TreeListNode node, int index)
        {
            if (node?.Owner == null) return;
            node.Owner.Move(node, index);
        }
        #endregion
    }

    /// <summary>Data over a bound list.</summary>
    public class ListData : TreeListData
    {
        private readonly IList list;
        public ListData(TreeList treeList, IList list) : base(treeList) { this.list = list; }
        public override IList DataList => list;
    }

    /// <summary>Data over a DataView.</summary>
    public class DataViewData : ListData
    {
        public DataViewData(TreeList treeList, DataView dataView) : base(treeList, dataView) { DataView = dataView; }
        public DataView DataView { get; }
    }

    /// <summary>The values of an unbound node (by column index).</summary>
    public class UnboundDataRow : List<object>
    {
        public UnboundDataRow(int columnCount) : base(new object[Math.Max(0, columnCount)]) { }
    }

    /// <summary>Values stored per node (nodes added with AppendNode): one UnboundDataRow per node id.</summary>
    public class UnboundData : TreeListData
    {
        private readonly List<UnboundDataRow> rows = new List<UnboundDataRow>();
        public UnboundData(TreeList treeList) : base(treeList) { }
        public override IList DataList => rows;
        public override int Count => rows.Count;
        public override bool IsUnbound => true;
        private UnboundDataRow Row(int nodeID, bool create)
        {
            if (nodeID < 0) return null;
            while (create && rows.Count <= nodeID) rows.Add(new UnboundDataRow(TreeList.Columns.Count));
            return nodeID < rows.Count ? rows[nodeID] : null;
        }
        public override object GetDataRow(int nodeID) => Row(nodeID, false);
        public override object GetValue(int nodeID, object columnID)
        {
            var column = GetTreeListColumnByID(columnID);
            var row = Row(nodeID, false);
            if (column == null || row == null) return null;
            int i = column.AbsoluteIndex;
            return i >= 0 && i < row.Count ? row[i] : null;
        }
        protected override void SetValueCore(int nodeID, object columnID, object value)
        {
            var column = GetTreeListColumnByID(columnID);
            if (column == null) return;
            var row = Row(nodeID, true);
            int i = column.AbsoluteIndex;
            while (row.Count <= i) row.Add(null);
            row[i] = value;
        }
        protected override void CreateAllNodes() { }
        internal override void ClearRows() => rows.Clear();
    }

    /// <summary>A row of virtual data: the cell values (by column index), the data source object it shows, its children and its node.</summary>
    public class VirtualDataRow
    {
        public VirtualDataRow(ICollection values, TreeListVirtualData table, object virtualNode, object virtualParent, IList children, TreeListNode node)
        {
            ItemArray = new ArrayList(values ?? new object[0]);
            Table = table; VirtualNode = virtualNode; VirtualParent = virtualParent; Children = children; Node = node;
        }
        public VirtualDataRow(int valuesCount, TreeListVirtualData table, object virtualNode, object virtualParent, IList children, TreeListNode node)
            : this(new object[valuesCount], table, virtualNode, virtualParent, children, node) { }
        public ArrayList ItemArray { get; }
        public TreeListVirtualData Table { get; }
        public object VirtualNode { get; set; }
        public object VirtualParent { get; set; }
        public IList Children { get; set; }
        public TreeListNode Node { get; set; }
    }

    /// <summary>Data asked for node by node from the data source (IVirtualTreeListData) or the tree's virtual-tree events;
    /// one VirtualDataRow per node (the node id is the row's index in the data store).</summary>
    public class TreeListVirtualData : TreeListData
    {
        private readonly List<VirtualDataRow> dataStore = new List<VirtualDataRow>();
        private Dictionary<object, VirtualDataRow> virtualNodeToDataRowCache = new Dictionary<object, VirtualDataRow>();
        private VirtualDataRow root;
        private DataColumnInfoCollection columns;

        public TreeListVirtualData(TreeList treeList, TreeList.TreeListVirtualDataHelper virtualDataHelper) : base(treeList) { VirtualDataHelper = virtualDataHelper; }
        protected TreeList.TreeListVirtualDataHelper VirtualDataHelper { get; }
        protected List<VirtualDataRow> DataStore => dataStore;
        public override int Count => dataStore.Count;
        protected DevExpress.XtraTreeList.ViewInfo.VisibleColumnsList SynchColumns => new DevExpress.XtraTreeList.ViewInfo.VisibleColumnsList(TreeList.Columns.Cast<TreeListColumn>());
        public DataColumnInfoCollection Columns => columns ?? (columns = CreateColumns());
        protected virtual DataColumnInfoCollection CreateColumns() => new UnboundDataColumnInfoCollection(this);
        /// <summary>Reads the column definitions again.</summary>
        protected void PopulateColumnInfos() { columns = CreateColumns(); columns.Populate(); }

        protected VirtualDataRow GetVirtualDataRow(int nodeID) => nodeID >= 0 && nodeID < dataStore.Count ? dataStore[nodeID] : null;
        /// <summary>The data source object a node shows (when its row is loaded).</summary>
        public override object GetDataRow(int nodeID) => GetVirtualDataRow(nodeID)?.VirtualNode;

        public override object GetValue(int nodeID, object columnID)
        {
            var row = GetVirtualDataRow(nodeID);
            var column = GetTreeListColumnByID(columnID);
            if (row == null || column == null) return base.GetValue(nodeID, columnID);
            int index = column.AbsoluteIndex;
            if (index >= 0 && index < row.ItemArray.Count && row.ItemArray[index] != null) return row.ItemArray[index];
            return VirtualDataHelper.GetCellValue(row.VirtualNode, column);
        }
        protected override void SetValueCore(int nodeID, object columnID, object value)
        {
            var row = GetVirtualDataRow(nodeID);
            var column = GetTreeListColumnByID(columnID);
            if (row == null || column == null) { base.SetValueCore(nodeID, columnID, value); return; }
            var old = GetValue(nodeID, column);
            if (!VirtualDataHelper.SetCellDataViaEvent(old, value, row.VirtualNode, column, false)) return;
            int index = column.AbsoluteIndex;
            while (row.ItemArray.Count <= index) row.ItemArray.Add(null);
            row.ItemArray[index] = value;
        }

        /// <summary>The cell values of a data source object (by column index).</summary>
        protected object[] GetCellsData(object node, TreeList.IVirtualTreeListData data)
        {
            var values = new object[TreeList.Columns.Count];
            for (int i = 0; i < values.Length; i++) values[i] = VirtualDataHelper.GetCellValue(node, TreeList.Columns[i]);
            return values;
        }
        protected object[] ConvertValues(object[] values) => values ?? new object[0];

        /// <summary>Stores a row for a node.</summary>
        protected virtual VirtualDataRow AddDataRow(object[] values, object virtualNode, object virtualParent, IList virtualChildCache, TreeListNode node)
        {
            var row = values == null ? new VirtualDataRow(TreeList.Columns.Count, this, virtualNode, virtualParent, virtualChildCache, node)
                                     : new VirtualDataRow(values, this, virtualNode, virtualParent, virtualChildCache, node);
            dataStore.Add(row);
            if (virtualNode != null) virtualNodeToDataRowCache[virtualNode] = row;
            return row;
        }
        /// <summary>Adds a node under a parent for a data source object and stores its row.</summary>
        protected VirtualDataRow AppendInternal(TreeListNode parentNode, object[] values, object virtualNode, object virtualParent, IList virtualChildCache, object tag)
        {
            int id = dataStore.Count;
            var node = CreateNode(id, parentNode, tag);
            var row = AddDataRow(values, virtualNode, virtualParent, virtualChildCache, node);
            row.Node = node;
            return row;
        }
        public virtual TreeListNode Append(TreeListNode parent, object values, object tag) =>
            AppendInternal(parent, values as object[], null, GetVirtualDataRow(parent?.Id ?? -1)?.VirtualNode, null, tag).Node;

        protected override void CreateAllNodes() => CreateRootNodes();
        /// <summary>Builds the nodes: the data source's children, theirs when a node opens.</summary>
        public new virtual void CreateRootNodes()
        {
            dataStore.Clear();
            virtualNodeToDataRowCache.Clear();
            var source = VirtualDataHelper.GetDataSource();
            if (source == null) return;
            root = new VirtualDataRow(0, this, source, null, VirtualDataHelper.GetChildren(null), null);
            if (root.Children != null)
                foreach (var child in root.Children)
                    if (child != null) AppendChild(null, child, source);
        }
        private void AppendChild(TreeListNode parent, object child, object virtualParent)
        {
            var row = AppendInternal(parent, null, child, virtualParent, null, null);
            var grandChildren = VirtualDataHelper.GetChildren(child);
            row.Children = grandChildren;
            if (grandChildren != null && grandChildren.Count > 0) row.Node.HasChildren = true;
        }
        /// <summary>Loads a node's children when it opens.</summary>
        public virtual void OpenChildNodes(TreeListNode node)
        {
            var row = GetVirtualDataRow(node?.Id ?? -1);
            if (row?.Children == null || (node.HasNodesCollection && node.Nodes.Count > 0)) return;
            foreach (var child in row.Children) if (child != null) AppendChild(node, child, row.VirtualNode);
        }
        public virtual void CheckNodeCellsData(TreeListNode node) { }
        protected virtual void OnChildAdded(VirtualDataRow parent, int childIndex) => TreeList.RefreshDataSource();
        protected virtual void OnChildChanged(VirtualDataRow parent, int childIndex) => TreeList.LayoutChanged();
        protected virtual void OnChildDeleted(VirtualDataRow parent, int deletedIndex) => TreeList.RefreshDataSource();
        protected virtual void OnChildMoved(VirtualDataRow parent, int oldIndex, int newIndex) => TreeList.RefreshDataSource();
    }

    /// <summary>A column of the tree's data: its name and type.</summary>
    public class DataColumnInfo
    {
        public DataColumnInfo(DataColumn column) { Name = column.ColumnName; Type = column.DataType; Caption = column.Caption; }
        public DataColumnInfo(TreeListColumn column) { Name = column.FieldName; Type = column.ColumnType; Caption = column.GetCaption(); }
        public DataColumnInfo(PropertyDescriptor descriptor) { Name = descriptor.Name; Type = descriptor.PropertyType; Caption = descriptor.DisplayName; }
        public string Name { get; }
        public string Caption { get; }
        public Type Type { get; }
        public override string ToString() => Name;
    }

    public class DataColumnInfoCollection : CollectionBase
    {
        public DataColumnInfo this[int index] => (DataColumnInfo)List[index];
        public DataColumnInfo this[string name] => InnerList.Cast<DataColumnInfo>().FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));
        public int Add(DataColumnInfo column) => List.Add(column);
        public int IndexOf(DataColumnInfo column) => List.IndexOf(column);
        internal void Populate() { Clear(); AddColumnDefinitions(); }
        protected virtual void AddColumnDefinitions() { }
    }

    /// <summary>The data columns of unbound/virtual data: one per tree column.</summary>
    public class UnboundDataColumnInfoCollection : DataColumnInfoCollection
    {
        public UnboundDataColumnInfoCollection(TreeListData data) { Data = data; }
        public TreeListData Data { get; }
        protected override void AddColumnDefinitions()
        {
            foreach (TreeListColumn c in Data.TreeList.Columns) Add(new DataColumnInfo(c));
        }
    }
}
