// Stands in for DevExpress.XtraTreeList selection, hit information and the virtual-tree data helper.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Data;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    /// <summary>The selected nodes; changes raise the tree's SelectionChanged.</summary>
    public class TreeListMultiSelection : IEnumerable<TreeListNode>, ICollection
    {
        private readonly TreeList treeList;
        private readonly List<TreeListNode> list = new List<TreeListNode>();
        public TreeListMultiSelection(TreeList treeList) { this.treeList = treeList; }
        public int Count => list.Count;
        public TreeListNode this[int index] => list[index];
        public bool Contains(TreeListNode node) => list.Contains(node);
        public int IndexOf(TreeListNode node) => list.IndexOf(node);
        public void Add(TreeListNode node) { if (node != null && !list.Contains(node)) { list.Add(node); treeList.RaiseSelectionChanged(); } }
        public void Add(IEnumerable nodes) { foreach (TreeListNode n in nodes) if (n != null && !list.Contains(n)) list.Add(n); treeList.RaiseSelectionChanged(); }
        public void Remove(TreeListNode node) { if (list.Remove(node)) treeList.RaiseSelectionChanged(); }
        public void Clear() { if (list.Count == 0) return; list.Clear(); treeList.RaiseSelectionChanged(); }
        public void Set(IEnumerable nodes) { list.Clear(); foreach (TreeListNode n in nodes) if (n != null && !list.Contains(n)) list.Add(n); treeList.RaiseSelectionChanged(); }
        public void Set(TreeListNode node) => Set(new[] { node });
        internal void AddCore(TreeListNode node) { if (!list.Contains(node)) list.Add(node); }
        internal void ClearCore() => list.Clear();
        public TreeListNode[] ToArray() => list.ToArray();
        public IEnumerator<TreeListNode> GetEnumerator() => list.ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        void ICollection.CopyTo(Array array, int index) => ((ICollection)list).CopyTo(array, index);
        bool ICollection.IsSynchronized => false;
        object ICollection.SyncRoot => this;
    }

    public enum HitInfoType
    {
        None, Empty, EmptyRow, Cell, Button, NodeCheckBox, NodeImage, StateImage, SelectImage, Column, ColumnButton, ColumnEdge, ColumnPanel,
        EditButton, Filter, FilterPanel, Footer, FooterButton, FooterCell, FooterPanel, SummaryFooter, Grid, RowFooter, RowIndicator,
        RowIndicatorEdge, SourceIndicator, HScrollBar, VScrollBar, Row, RowIndent, CustomizationForm, AutoFilterRow, Caption, FixedLeftDiv, FixedRightDiv
    }

    /// <summary>What lies at a point of the tree.</summary>
    public class TreeListHitInfo
    {
        public HitInfoType HitInfoType { get; set; } = HitInfoType.None;
        public TreeListNode Node { get; set; }
        public TreeListColumn Column { get; set; }
        public Point MousePoint { get; set; }
        public Rectangle Bounds { get; set; }
        public bool InRow => Node != null;
        public bool InRowCell => Node != null && HitInfoType == HitInfoType.Cell;
        public bool InColumn => HitInfoType == HitInfoType.Column || HitInfoType == HitInfoType.ColumnButton;
        public bool InColumnPanel => InColumn || HitInfoType == HitInfoType.ColumnPanel;
        public bool InFilterPanel => HitInfoType == HitInfoType.FilterPanel;
        public TreeListHitTest HitTest => new TreeListHitTest { HitInfoType = HitInfoType, Node = Node, Column = Column, MousePoint = MousePoint,
            ColumnInfo = Column != null && (HitInfoType == HitInfoType.Column || HitInfoType == HitInfoType.ColumnButton) ? new DevExpress.XtraTreeList.ViewInfo.ColumnInfo(Column) { Bounds = Bounds } : null };
    }

    /// <summary>Columns in the order they are shown.</summary>

    public class VirtualTreeGetChildNodesInfo : EventArgs
    {
        public VirtualTreeGetChildNodesInfo(object node) { Node = node; }
        public object Node { get; }
        public IList Children { get; set; }
    }
    public delegate void VirtualTreeGetChildNodesEventHandler(object sender, VirtualTreeGetChildNodesInfo e);

    public class VirtualTreeGetCellValueInfo : EventArgs
    {
        public VirtualTreeGetCellValueInfo(object node, TreeListColumn column) { Node = node; Column = column; }
        public object Node { get; }
        public TreeListColumn Column { get; }
        public object CellData { get; set; }
        public bool IsCheckBox { get; set; }
    }
    public delegate void VirtualTreeGetCellValueEventHandler(object sender, VirtualTreeGetCellValueInfo e);

    public class VirtualTreeSetCellValueInfo : EventArgs
    {
        public VirtualTreeSetCellValueInfo(object oldCellData, object newCellData, object node, TreeListColumn column) { OldCellData = oldCellData; NewCellData = newCellData; Node = node; Column = column; }
        public object OldCellData { get; }
        public object NewCellData { get; }
        public object Node { get; }
        public TreeListColumn Column { get; }
        public bool Cancel { get; set; }
    }
    public delegate void VirtualTreeSetCellValueEventHandler(object sender, VirtualTreeSetCellValueInfo e);

    public partial class TreeList
    {
        /// <summary>A data source object that lists its own children and cell values.</summary>
        public interface IVirtualTreeListData
        {
            void VirtualTreeGetChildNodes(VirtualTreeGetChildNodesInfo info);
            void VirtualTreeGetCellValue(VirtualTreeGetCellValueInfo info);
            void VirtualTreeSetCellValue(VirtualTreeSetCellValueInfo info);
        }

        private static readonly object virtualTreeGetChildNodes = new object(), virtualTreeGetCellValue = new object(), virtualTreeSetCellValue = new object();
        public event VirtualTreeGetChildNodesEventHandler VirtualTreeGetChildNodes { add => Events.AddHandler(virtualTreeGetChildNodes, value); remove => Events.RemoveHandler(virtualTreeGetChildNodes, value); }
        public event VirtualTreeGetCellValueEventHandler VirtualTreeGetCellValue { add => Events.AddHandler(virtualTreeGetCellValue, value); remove => Events.RemoveHandler(virtualTreeGetCellValue, value); }
        public event VirtualTreeSetCellValueEventHandler VirtualTreeSetCellValue { add => Events.AddHandler(virtualTreeSetCellValue, value); remove => Events.RemoveHandler(virtualTreeSetCellValue, value); }

        /// <summary>Asks a virtual data source (IVirtualTreeListData, else the VirtualTree* events) for children and cell values.</summary>
        public class TreeListVirtualDataHelper
        {
            public TreeListVirtualDataHelper(TreeList treeList) { Owner = treeList; }
            protected internal TreeList Owner { get; }
            protected TreeListData Data => Owner.Data;
            public void BeginUpdate() => Owner.BeginUpdate();
            public void EndUpdate() => Owner.EndUpdate();
            /// <summary>The number of nodes changed (nodes were loaded).</summary>
            public virtual void OnNodeCountChanged() => Owner.LayoutChanged();
            public virtual object GetDataSource() => Owner.DataSource;
            /// <summary>The children of a row (the data source itself for the root).</summary>
            public virtual IList GetChildren(object parentRow)
            {
                var source = parentRow ?? Owner.DataSource;
                var info = new VirtualTreeGetChildNodesInfo(source);
                if (source is IVirtualTreeListData v) v.VirtualTreeGetChildNodes(info);
                else (Owner.Events[virtualTreeGetChildNodes] as VirtualTreeGetChildNodesEventHandler)?.Invoke(Owner, info);
                if (info.Children == null && parentRow == null && source is IList list) return list;
                return info.Children;
            }
            public virtual object GetCellValue(object row, TreeListColumn column)
            {
                var info = new VirtualTreeGetCellValueInfo(row, column);
                if (row is IVirtualTreeListData v) v.VirtualTreeGetCellValue(info);
                else (Owner.Events[virtualTreeGetCellValue] as VirtualTreeGetCellValueEventHandler)?.Invoke(Owner, info);
                return info.CellData;
            }
            public virtual bool SetCellValue(object row, TreeListColumn column, object value) => SetCellDataViaEvent(GetCellValue(row, column), value, row, column, false);
            /// <summary>Writes a cell value through the data source (IVirtualTreeListData) or VirtualTreeSetCellValue; false when refused.</summary>
            public virtual bool SetCellDataViaEvent(object oldValue, object newValue, object node, TreeListColumn column, bool isCheckState)
            {
                var row = node;
                var value = newValue;
                var info = new VirtualTreeSetCellValueInfo(oldValue, newValue, row, column);
                if (row is IVirtualTreeListData v) v.VirtualTreeSetCellValue(info);
                else if (Owner.Events[virtualTreeSetCellValue] is VirtualTreeSetCellValueEventHandler h) h(Owner, info);
                else return false;
                return !info.Cancel;
            }
        }
    }
}

namespace DevExpress.XtraTreeList.ViewInfo
{
    public class VisibleColumnsList : List<TreeListColumn>
    {
        public VisibleColumnsList() { }
        public VisibleColumnsList(IEnumerable<TreeListColumn> columns) : base(columns) { }
    }
}
