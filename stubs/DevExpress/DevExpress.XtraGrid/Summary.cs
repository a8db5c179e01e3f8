// Stands in for DevExpress.XtraGrid summary items: a column's footer summaries and a view's group summaries (type, field, format; computed over the view's rows).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    /// <summary>The object of a grid tool tip (a column, a header icon...).</summary>
    public class GridToolTipInfo
    {
        public GridToolTipInfo(DevExpress.XtraGrid.Views.Base.BaseView view, object obj) { View = view; Object = obj; }
        public DevExpress.XtraGrid.Views.Base.BaseView View { get; }
        public object Object { get; }
    }

    public class GridSummaryItem
    {
        private SummaryItemType summaryType = SummaryItemType.None;
        private string fieldName = string.Empty, displayFormat = string.Empty;
        public GridSummaryItem() { }
        public GridSummaryItem(SummaryItemType summaryType, string fieldName, string displayFormat)
        {
            this.summaryType = summaryType; this.fieldName = fieldName ?? string.Empty; this.displayFormat = displayFormat ?? string.Empty;
        }
        public GridSummaryItem(SummaryItemType summaryType, string fieldName, string displayFormat, object tag) : this(summaryType, fieldName, displayFormat) { Tag = tag; }
        [DefaultValue(SummaryItemType.None)] public SummaryItemType SummaryType { get => summaryType; set { summaryType = value; OnChanged(); } }
        [DefaultValue("")] public string FieldName { get => fieldName; set { fieldName = value ?? string.Empty; OnChanged(); } }
        [DefaultValue(""), Localizable(true)] public string DisplayFormat { get => displayFormat; set { displayFormat = value ?? string.Empty; OnChanged(); } }
        [DefaultValue(null)] public object Tag { get; set; }
        [DefaultValue(null)] public IFormatProvider Format { get; set; }
        internal ICollectionOwner Owner { get; set; }
        /// <summary>The summary's value over the view's rows.</summary>
        public virtual object SummaryValue => Owner?.CalcValue(this);
        /// <summary>
        /// isExport is ignored, and an empty DisplayFormat shows the bare value through "{0}",
        /// unlike DevExpress, which falls back to a default format for the summary type. A format
        /// the value can't take, such as "{0:N2}" on a string, falls back to value.ToString().
        /// </summary>
        public string GetDisplayText(object value, bool isExport)
        {
            if (value == null) return string.Empty;
            var fmt = string.IsNullOrEmpty(displayFormat) ? "{0}" : displayFormat;
            try { return string.Format(Format ?? System.Globalization.CultureInfo.CurrentCulture, fmt, value); }
            catch (FormatException) { return value.ToString(); }
        }
        /// <summary>
        /// Always "{0}" whatever SummaryType is, while DevExpress gives a default format that
        /// depends on the summary type.
        /// </summary>
        public string GetDefaultDisplayFormat() => "{0}";
        public virtual void Assign(GridSummaryItem source)
        {
            if (source == null) return;
            summaryType = source.summaryType; fieldName = source.fieldName; displayFormat = source.displayFormat; Tag = source.Tag; Format = source.Format;
            OnChanged();
        }
        protected void OnChanged() => Owner?.OnItemChanged(this);
        public override string ToString() => GetDisplayText(SummaryValue, false);
    }

    internal interface ICollectionOwner
    {
        object CalcValue(GridSummaryItem item);
        void OnItemChanged(GridSummaryItem item);
    }

    public class GridColumnSummaryItem : GridSummaryItem
    {
        public GridColumnSummaryItem() { }
        public GridColumnSummaryItem(SummaryItemType summaryType) : base(summaryType, string.Empty, string.Empty) { }
        public GridColumnSummaryItem(SummaryItemType summaryType, string fieldName, string displayFormat) : base(summaryType, fieldName, displayFormat) { }
        public GridColumnSummaryItem(SummaryItemType summaryType, string fieldName, string displayFormat, object tag) : base(summaryType, fieldName, displayFormat, tag) { }
        public string SummaryText => ToString();
    }

    public class GridGroupSummaryItem : GridSummaryItem
    {
        public GridGroupSummaryItem() { }
        public GridGroupSummaryItem(SummaryItemType summaryType, string fieldName, GridColumn showInGroupColumnFooter) : base(summaryType, fieldName, string.Empty) { ShowInGroupColumnFooter = showInGroupColumnFooter; }
        public GridGroupSummaryItem(SummaryItemType summaryType, string fieldName, GridColumn showInGroupColumnFooter, string displayFormat) : base(summaryType, fieldName, displayFormat) { ShowInGroupColumnFooter = showInGroupColumnFooter; }
        [DefaultValue(null)] public GridColumn ShowInGroupColumnFooter { get; set; }
        public string ShowInGroupColumnFooterName => ShowInGroupColumnFooter?.Name ?? string.Empty;
    }

    public abstract class GridSummaryItemCollectionBase<T> : CollectionBase, IEnumerable<T>, ICollectionOwner where T : GridSummaryItem
    {
        public T this[int index] => (T)List[index];
        public event CollectionChangeEventHandler CollectionChanged;
        public int Add(T item) => List.Add(item);
        public void AddRange(GridSummaryItem[] items) { foreach (var i in items) if (i is T t) Add(t); }
        public void Remove(T item) => List.Remove(item);
        public bool Contains(T item) => List.Contains(item);
        public int IndexOf(T item) => List.IndexOf(item);
        public int ActiveCount => InnerList.Cast<T>().Count(i => i.SummaryType != SummaryItemType.None);
        protected override void OnInsertComplete(int index, object value) { ((T)value).Owner = this; Changed(CollectionChangeAction.Add, value); }
        protected override void OnRemoveComplete(int index, object value) { ((T)value).Owner = null; Changed(CollectionChangeAction.Remove, value); }
        protected override void OnClearComplete() => Changed(CollectionChangeAction.Refresh, null);
        protected virtual void Changed(CollectionChangeAction action, object element) => CollectionChanged?.Invoke(this, new CollectionChangeEventArgs(action, element));
        void ICollectionOwner.OnItemChanged(GridSummaryItem item) => Changed(CollectionChangeAction.Refresh, item);
        object ICollectionOwner.CalcValue(GridSummaryItem item) => CalcValue(item);
        protected abstract object CalcValue(GridSummaryItem item);
        IEnumerator<T> IEnumerable<T>.GetEnumerator() => InnerList.Cast<T>().GetEnumerator();
    }

    /// <summary>A column's summaries, computed over the view's visible rows.</summary>
    public class GridColumnSummaryItemCollection : GridSummaryItemCollectionBase<GridColumnSummaryItem>
    {
        private readonly GridColumn column;
        public GridColumnSummaryItemCollection(GridColumn column) { this.column = column; }
        public GridColumnSummaryItem Add(SummaryItemType summaryType, string fieldName, string displayFormat)
        {
            var item = new GridColumnSummaryItem(summaryType, fieldName, displayFormat);
            Add(item);
            return item;
        }
        public GridColumnSummaryItem Add(SummaryItemType summaryType) => Add(summaryType, column?.FieldName, string.Empty);
        protected override void Changed(CollectionChangeAction action, object element)
        {
            base.Changed(action, element);
            column?.OnSummaryChanged(new CollectionChangeEventArgs(action, element));
        }
        protected override object CalcValue(GridSummaryItem item)
        {
            var view = column?.View;
            if (view == null) return null;
            var target = string.IsNullOrEmpty(item.FieldName) ? column : view.Columns.ColumnByFieldName(item.FieldName) ?? column;
            return view.CalcSummary(target, item.SummaryType);
        }
    }

    /// <summary>A view's group summaries.</summary>
    public class GridGroupSummaryItemCollection : GridSummaryItemCollectionBase<GridGroupSummaryItem>
    {
        private readonly ColumnView view;
        public GridGroupSummaryItemCollection(ColumnView view) { this.view = view; }
        public GridGroupSummaryItem Add(SummaryItemType summaryType, string fieldName, GridColumn showInGroupColumnFooter)
        {
            var item = new GridGroupSummaryItem(summaryType, fieldName, showInGroupColumnFooter);
            Add(item);
            return item;
        }
        public GridGroupSummaryItem Add(SummaryItemType summaryType, string fieldName, GridColumn showInGroupColumnFooter, string displayFormat)
        {
            var item = new GridGroupSummaryItem(summaryType, fieldName, showInGroupColumnFooter, displayFormat);
            Add(item);
            return item;
        }
        /// <summary>
        /// The value is computed over all of the view's rows, not per group as DevExpress shows
        /// group summaries. A FieldName that matches no column gives null.
        /// </summary>
        protected override object CalcValue(GridSummaryItem item)
        {
            var col = view?.Columns.ColumnByFieldName(item.FieldName);
            return col == null ? null : view.CalcSummary(col, item.SummaryType);
        }
    }
}
