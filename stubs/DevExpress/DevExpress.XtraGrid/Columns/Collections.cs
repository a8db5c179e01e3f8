// Stands in for DevExpress.XtraGrid.Columns collections: a view's columns, read-only column lists and the sort info.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Data;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Columns
{
    /// <summary>A view's columns; adding or removing one tells the view.</summary>
    [ListBindable(false)]
    public class GridColumnCollection : CollectionBase, IEnumerable<GridColumn>
    {
        private readonly ColumnView view;
        public GridColumnCollection(ColumnView view) { this.view = view; }
        public ColumnView View => view;
        public GridColumn this[int index] => (GridColumn)List[index];
        public GridColumn this[string fieldName] => ColumnByFieldName(fieldName);
        public virtual GridColumn ColumnByFieldName(string fieldName) =>
            InnerList.Cast<GridColumn>().FirstOrDefault(c => string.Equals(c.FieldName, fieldName, StringComparison.Ordinal))
            ?? InnerList.Cast<GridColumn>().FirstOrDefault(c => string.Equals(c.FieldName, fieldName, StringComparison.OrdinalIgnoreCase));
        public GridColumn ColumnByName(string columnName) => InnerList.Cast<GridColumn>().FirstOrDefault(c => c.Name == columnName);
        protected virtual GridColumn CreateColumn() => new GridColumn();
        public virtual GridColumn Add() => Add(CreateColumn());
        public virtual GridColumn Add(GridColumn column) { if (!List.Contains(column)) List.Add(column); return column; }
        public virtual GridColumn AddField(string fieldName)
        {
            var c = CreateColumn();
            c.FieldName = fieldName;
            c.Name = "col" + fieldName;
            c.Visible = true;
            return Add(c);
        }
        public GridColumn AddVisible(string fieldName) => AddField(fieldName);
        public GridColumn AddVisible(string fieldName, string caption) { var c = AddField(fieldName); c.Caption = caption; return c; }
        public void AddRange(GridColumn[] columns) { foreach (var c in columns) Add(c); }
        public void Insert(int index, GridColumn column) => List.Insert(index, column);
        public void Remove(GridColumn column) { if (List.Contains(column)) List.Remove(column); }
        public bool Contains(GridColumn column) => List.Contains(column);
        public int IndexOf(GridColumn column) => List.IndexOf(column);
        protected override void OnInsertComplete(int index, object value)
        {
            base.OnInsertComplete(index, value);
            ((GridColumn)value).SetOwner(this);
            view?.OnColumnsCollectionChanged(this, new CollectionChangeEventArgs(CollectionChangeAction.Add, value));
        }
        protected override void OnRemoveComplete(int index, object value)
        {
            base.OnRemoveComplete(index, value);
            ((GridColumn)value).SetOwner(null);
            view?.OnColumnsCollectionChanged(this, new CollectionChangeEventArgs(CollectionChangeAction.Remove, value));
        }
        protected override void OnClear()
        {
            foreach (GridColumn c in InnerList) c.SetOwner(null);
            base.OnClear();
        }
        protected override void OnClearComplete()
        {
            base.OnClearComplete();
            view?.OnColumnsCollectionChanged(this, new CollectionChangeEventArgs(CollectionChangeAction.Refresh, null));
        }
        IEnumerator<GridColumn> IEnumerable<GridColumn>.GetEnumerator() => InnerList.Cast<GridColumn>().GetEnumerator();
    }

    /// <summary>A computed, read-only list of a view's columns (visible, sorted or grouped ones).</summary>
    public class GridColumnReadOnlyCollection : IEnumerable<GridColumn>, ICollection
    {
        private readonly Func<IEnumerable<GridColumn>> source;
        public GridColumnReadOnlyCollection(ColumnView view, Func<IEnumerable<GridColumn>> source) { View = view; this.source = source; }
        public ColumnView View { get; }
        private List<GridColumn> Items => source().Where(c => c != null).ToList();
        public int Count => Items.Count;
        public GridColumn this[int index] => Items[index];
        public GridColumn this[string fieldName] => Items.FirstOrDefault(c => c.FieldName == fieldName);
        public bool Contains(GridColumn column) => Items.Contains(column);
        public int IndexOf(GridColumn column) => Items.IndexOf(column);
        public GridColumn[] ToArray() => Items.ToArray();
        public IEnumerator<GridColumn> GetEnumerator() => Items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => Items.GetEnumerator();
        void ICollection.CopyTo(Array array, int index) => ((ICollection)Items).CopyTo(array, index);
        bool ICollection.IsSynchronized => false;
        object ICollection.SyncRoot => this;
    }

    /// <summary>One sorted column and its direction.</summary>
    public class GridColumnSortInfo
    {
        private ColumnSortOrder sortOrder;
        public GridColumnSortInfo() { }
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder) { Column = column; this.sortOrder = sortOrder; }
        public GridColumn Column { get; set; }
        public ColumnSortOrder SortOrder
        {
            get => sortOrder;
            set
            {
                if (sortOrder == value) return;
                sortOrder = value;
                Collection?.OnItemChanged(this);
            }
        }
        internal GridColumnSortInfoCollection Collection { get; set; }
        public bool IsGrouped => Column != null && Column.GroupIndex >= 0;
        public bool IsEquals(GridColumnSortInfo info) => info != null && info.Column == Column && info.SortOrder == SortOrder;
    }

    /// <summary>The view's sorting: columns in order, each with a direction; changes re-sort the rows.</summary>
    public class GridColumnSortInfoCollection : CollectionBase, IEnumerable<GridColumnSortInfo>
    {
        private readonly ColumnView view;
        private int lockCount;
        public GridColumnSortInfoCollection(ColumnView view) { this.view = view; }
        public ColumnView View => view;
        public GridColumnSortInfo this[int index] => (GridColumnSortInfo)List[index];
        public GridColumnSortInfo this[GridColumn column] => InnerList.Cast<GridColumnSortInfo>().FirstOrDefault(s => s.Column == column);
        public int GroupCount { get; set; }
        public int Add(GridColumnSortInfo info)
        {
            var existing = this[info.Column];
            if (existing != null) List.Remove(existing);
            return List.Add(info);
        }
        public GridColumnSortInfo Add(GridColumn column, ColumnSortOrder sortOrder)
        {
            var info = new GridColumnSortInfo(column, sortOrder);
            Add(info);
            return info;
        }
        public void AddRange(GridColumnSortInfo[] sortInfos)
        {
            BeginUpdate();
            try { foreach (var s in sortInfos) Add(s); }
            finally { EndUpdate(); }
        }
        public void Insert(int index, GridColumnSortInfo info) => List.Insert(index, info);
        public void Remove(GridColumn column)
        {
            var info = this[column];
            if (info != null) List.Remove(info);
        }
        public bool Contains(GridColumn column) => this[column] != null;
        public int IndexOf(GridColumn column)
        {
            for (int i = 0; i < Count; i++) if (this[i].Column == column) return i;
            return -1;
        }
        /// <summary>Replaces the sorting (and the grouping of the first groupCount items).</summary>
        public void ClearAndAddRange(GridColumnSortInfo[] sortInfos, int groupCount = 0)
        {
            BeginUpdate();
            try
            {
                InnerList.Clear();
                foreach (GridColumn c in view.Columns) { c.SetSortOrderCore(ColumnSortOrder.None); c.SetGroupIndexCore(-1); }
                for (int i = 0; i < sortInfos.Length; i++)
                {
                    Add(sortInfos[i]);
                    if (i < groupCount) sortInfos[i].Column.SetGroupIndexCore(i);
                }
                GroupCount = groupCount;
            }
            finally { EndUpdate(); }
        }
        public void ClearSorting() { BeginUpdate(); try { Clear(); } finally { EndUpdate(); } }
        public void BeginUpdate() => lockCount++;
        public void EndUpdate()
        {
            if (lockCount > 0 && --lockCount == 0) Changed(new CollectionChangeEventArgs(CollectionChangeAction.Refresh, null));
        }
        internal void OnItemChanged(GridColumnSortInfo info)
        {
            info.Column?.SetSortOrderCore(info.SortOrder);
            Changed(new CollectionChangeEventArgs(CollectionChangeAction.Refresh, info));
        }
        private void Changed(CollectionChangeEventArgs e)
        {
            if (lockCount == 0) view?.OnColumnSortInfoCollectionChanged(e);
        }
        protected override void OnInsertComplete(int index, object value)
        {
            var info = (GridColumnSortInfo)value;
            info.Collection = this;
            info.Column?.SetSortOrderCore(info.SortOrder);
            Changed(new CollectionChangeEventArgs(CollectionChangeAction.Add, value));
        }
        protected override void OnRemoveComplete(int index, object value)
        {
            var info = (GridColumnSortInfo)value;
            info.Collection = null;
            info.Column?.SetSortOrderCore(ColumnSortOrder.None);
            Changed(new CollectionChangeEventArgs(CollectionChangeAction.Remove, value));
        }
        protected override void OnClear()
        {
            foreach (GridColumnSortInfo info in InnerList) { info.Collection = null; info.Column?.SetSortOrderCore(ColumnSortOrder.None); }
        }
        protected override void OnClearComplete() => Changed(new CollectionChangeEventArgs(CollectionChangeAction.Refresh, null));
        IEnumerator<GridColumnSortInfo> IEnumerable<GridColumnSortInfo>.GetEnumerator() => InnerList.Cast<GridColumnSortInfo>().GetEnumerator();
    }
}
