// Stands in for DevExpress.XtraTreeList.Columns: the tree's columns (field, caption, visibility, order, format, editor, sort, summaries).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;

namespace DevExpress.XtraTreeList.Columns
{
    [DesignTimeVisible(false), ToolboxItem(false)]
    public class TreeListColumn : Component
    {
        private TreeListColumnCollection collection;
        private string fieldName = string.Empty, caption = string.Empty, name = string.Empty;
        private bool visible;
        private int visibleIndex = -1, width = 50, minWidth = 20;
        private RepositoryItem columnEdit;
        private TreeListOptionsColumn optionsColumn;
        private TreeListOptionsColumnFilter optionsFilter;
        private System.Windows.Forms.SortOrder sortOrder = System.Windows.Forms.SortOrder.None;
        private int sortIndex = -1;
        private DevExpress.XtraTreeList.Data.UnboundColumnType unboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Bound;

        public TreeListColumn()
        {
            Format = new FormatInfo();
            AppearanceCell = new AppearanceObjectEx();
            AppearanceHeader = new AppearanceObjectEx();
        }

        #region owner
        [Browsable(false)] public TreeList TreeList => collection?.TreeList;
        internal void SetCollection(TreeListColumnCollection c) => collection = c;
        [Browsable(false)] public int AbsoluteIndex => collection?.IndexOf(this) ?? -1;
        protected void Changed() => TreeList?.OnColumnChangedInternal(this);
        #endregion

        #region identity
        [DefaultValue("")]
        public string Name
        {
            get => Site?.Name ?? name;
            set { name = value ?? string.Empty; if (Site != null && Site.Name != name) Site.Name = name; }
        }
        [DefaultValue("")]
        public virtual string FieldName { get => fieldName; set { value = value ?? string.Empty; if (fieldName == value) return; fieldName = value; Changed(); } }
        [Localizable(true), DefaultValue("")]
        public virtual string Caption { get => caption; set { caption = value ?? string.Empty; Changed(); } }
        [Localizable(true), DefaultValue("")] public virtual string CustomizationCaption { get; set; } = string.Empty;
        [Localizable(true), DefaultValue("")] public virtual string ToolTip { get; set; } = string.Empty;
        [DefaultValue(null)] public virtual object Tag { get; set; }
        public string GetCaption() => !string.IsNullOrEmpty(caption) ? caption : fieldName;
        public string GetTextCaption() => GetCaption();
        /// <summary>The type of the column's values (the bound field's type, else the unbound type's).</summary>
        [Browsable(false)]
        public virtual Type ColumnType
        {
            get
            {
                switch (unboundType)
                {
                    case DevExpress.XtraTreeList.Data.UnboundColumnType.Integer: return typeof(int);
                    case DevExpress.XtraTreeList.Data.UnboundColumnType.Decimal: return typeof(decimal);
                    case DevExpress.XtraTreeList.Data.UnboundColumnType.DateTime: return typeof(DateTime);
                    case DevExpress.XtraTreeList.Data.UnboundColumnType.String: return typeof(string);
                    case DevExpress.XtraTreeList.Data.UnboundColumnType.Boolean: return typeof(bool);
                    case DevExpress.XtraTreeList.Data.UnboundColumnType.Object: return typeof(object);
                }
                return TreeList?.GetColumnFieldType(this) ?? typeof(object);
            }
        }
        #endregion

        #region layout
        [DefaultValue(false)]
        public virtual bool Visible
        {
            get => visible;
            set
            {
                if (visible == value) return;
                visible = value;
                if (value && visibleIndex < 0) visibleIndex = collection == null ? 0 : collection.Cast<TreeListColumn>().Where(c => c != this && c.visible).Select(c => c.visibleIndex + 1).DefaultIfEmpty(0).Max();
                if (!value) visibleIndex = -1;
                Changed();
            }
        }
        [DefaultValue(-1)]
        public virtual int VisibleIndex
        {
            get => visible ? visibleIndex : -1;
            set
            {
                if (value < 0) { visibleIndex = -1; if (visible) { visible = false; Changed(); } return; }
                visibleIndex = value;
                visible = true;
                Changed();
            }
        }
        [DefaultValue(50)] public virtual int Width { get => width; set { width = Math.Max(value, minWidth); Changed(); } }
        [DefaultValue(20)] public virtual int MinWidth { get => minWidth; set => minWidth = value; }
        /// <summary>
        /// In this stub, VisibleWidth always equals Width. In DevExpress it is the width the column
        /// actually gets on screen, which can differ from Width when columns are stretched to fill
        /// the tree.
        /// </summary>
        [Browsable(false)] public int VisibleWidth => width;
        [DefaultValue(FixedStyle.None)] public virtual FixedStyle Fixed { get; set; }
        public void BestFit() => TreeList?.BestFitColumn(this);
        #endregion

        #region sort
        [DefaultValue(System.Windows.Forms.SortOrder.None)]
        public System.Windows.Forms.SortOrder SortOrder
        {
            get => sortOrder;
            set { if (sortOrder == value) return; sortOrder = value; if (value == System.Windows.Forms.SortOrder.None) sortIndex = -1; else if (sortIndex < 0) sortIndex = TreeList?.Columns.Cast<TreeListColumn>().Count(c => c.sortIndex >= 0) ?? 0; TreeList?.OnColumnSortChanged(this); }
        }
        [DefaultValue(-1)]
        public int SortIndex
        {
            get => sortIndex;
            set { if (sortIndex == value) return; sortIndex = value; if (value < 0) sortOrder = System.Windows.Forms.SortOrder.None; else if (sortOrder == System.Windows.Forms.SortOrder.None) sortOrder = System.Windows.Forms.SortOrder.Ascending; TreeList?.OnColumnSortChanged(this); }
        }
        [DefaultValue(ColumnSortMode.Default)] public virtual ColumnSortMode SortMode { get; set; }
        #endregion

        #region display / edit
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)] public virtual FormatInfo Format { get; }
        [DefaultValue(null)] public virtual RepositoryItem ColumnEdit { get => columnEdit; set { columnEdit = value; Changed(); } }
        /// <summary>
        /// In this stub, RealColumnEdit is just the ColumnEdit value and is null when no editor is
        /// assigned. In DevExpress it is never null: without an assigned editor it returns the
        /// default editor chosen for the column's value type.
        /// </summary>
        [Browsable(false)] public RepositoryItem RealColumnEdit => columnEdit;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)] public virtual AppearanceObjectEx AppearanceCell { get; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)] public virtual AppearanceObjectEx AppearanceHeader { get; }
        [DefaultValue(DevExpress.XtraTreeList.Data.UnboundColumnType.Bound)]
        public virtual DevExpress.XtraTreeList.Data.UnboundColumnType UnboundType { get => unboundType; set { unboundType = value; Changed(); } }
        [DefaultValue("")] public virtual string UnboundExpression { get; set; } = string.Empty;
        /// <summary>The text a value shows in this column: the editor's format, else the column's format.</summary>
        public virtual string GetDisplayText(object value)
        {
            if (columnEdit != null)
            {
                try { return columnEdit.GetDisplayText(Format.IsEmpty ? columnEdit.DisplayFormat : Format, value); }
                catch (Exception) { }
            }
            return Format.GetDisplayText(value);
        }
        #endregion

        #region summaries
        [DefaultValue(DevExpress.XtraTreeList.SummaryItemType.None)] public virtual DevExpress.XtraTreeList.SummaryItemType SummaryFooter { get; set; } = DevExpress.XtraTreeList.SummaryItemType.None;
        [DefaultValue(""), Localizable(true)] public virtual string SummaryFooterStrFormat { get; set; } = string.Empty;
        [DefaultValue(DevExpress.XtraTreeList.SummaryItemType.None)] public virtual DevExpress.XtraTreeList.SummaryItemType RowFooterSummary { get; set; } = DevExpress.XtraTreeList.SummaryItemType.None;
        [DefaultValue(""), Localizable(true)] public virtual string RowFooterSummaryStrFormat { get; set; } = string.Empty;
        [DefaultValue(true)] public virtual bool AllNodesSummary { get; set; }
        #endregion

        #region options
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TreeListOptionsColumn OptionsColumn => optionsColumn ?? (optionsColumn = HookColumn(CreateOptionsColumn()));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TreeListOptionsColumnFilter OptionsFilter => optionsFilter ?? (optionsFilter = Hook(CreateOptionsFilter()));
        protected virtual TreeListOptionsColumn CreateOptionsColumn() => new TreeListOptionsColumn();
        protected virtual TreeListOptionsColumnFilter CreateOptionsFilter() => new TreeListOptionsColumnFilter();
        private T Hook<T>(T options) where T : DevExpress.Utils.Controls.BaseOptions
        {
            options.Changed += (s, e) => OnOptionsChanged(s, e);
            return options;
        }
        private TreeListOptionsColumn HookColumn(TreeListOptionsColumn options)
        {
            options.Changed += (s, e) => OnOptionsColumnChanged(s, e);
            return options;
        }
        protected virtual void OnOptionsChanged(object sender, DevExpress.Utils.Controls.BaseOptionChangedEventArgs e) => Changed();
        protected virtual void OnOptionsColumnChanged(object sender, DevExpress.Utils.Controls.BaseOptionChangedEventArgs e) => Changed();
        /// <summary>The data annotation attributes of the bound field.</summary>
        [Browsable(false)]
        public virtual DevExpress.Data.Utils.AnnotationAttributes ColumnAnnotationAttributes =>
            new DevExpress.Data.Utils.AnnotationAttributes(TreeList?.Data?.GetFieldDescriptor(fieldName));
        [DefaultValue(DevExpress.XtraGrid.ColumnFilterMode.Value)] public virtual DevExpress.XtraGrid.ColumnFilterMode FilterMode { get; set; }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing) collection?.Remove(this);
            base.Dispose(disposing);
        }

        public override string ToString() => !string.IsNullOrEmpty(Name) ? Name : GetCaption();
    }

    public enum FixedStyle { None, Left, Right }

    public class TreeListOptionsColumn : DevExpress.Utils.Controls.BaseOptions
    {
        private bool allowEdit = true, allowSort = true, allowMove = true, allowSize = true, readOnly, showInCustomizationForm = true,
            allowMoveToCustomizationForm = true, fixedWidth, allowFocus = true, showCaption = true, allowIncrementalSearch = true;
        private void Set<T>(ref T field, T value, string name)
        {
            if (Equals(field, value)) return;
            var old = field; field = value;
            OnChanged(name, old, value);
        }
        [DefaultValue(true)] public virtual bool AllowEdit { get => allowEdit; set => Set(ref allowEdit, value, nameof(AllowEdit)); }
        [DefaultValue(true)] public virtual bool AllowSort { get => allowSort; set => Set(ref allowSort, value, nameof(AllowSort)); }
        [DefaultValue(true)] public virtual bool AllowMove { get => allowMove; set => Set(ref allowMove, value, nameof(AllowMove)); }
        [DefaultValue(true)] public virtual bool AllowSize { get => allowSize; set => Set(ref allowSize, value, nameof(AllowSize)); }
        [DefaultValue(false)] public virtual bool ReadOnly { get => readOnly; set => Set(ref readOnly, value, nameof(ReadOnly)); }
        [DefaultValue(true)] public virtual bool ShowInCustomizationForm { get => showInCustomizationForm; set => Set(ref showInCustomizationForm, value, nameof(ShowInCustomizationForm)); }
        [DefaultValue(true)] public virtual bool AllowMoveToCustomizationForm { get => allowMoveToCustomizationForm; set => Set(ref allowMoveToCustomizationForm, value, nameof(AllowMoveToCustomizationForm)); }
        [DefaultValue(false)] public virtual bool FixedWidth { get => fixedWidth; set => Set(ref fixedWidth, value, nameof(FixedWidth)); }
        [DefaultValue(true)] public virtual bool AllowFocus { get => allowFocus; set => Set(ref allowFocus, value, nameof(AllowFocus)); }
        [DefaultValue(true)] public virtual bool ShowCaption { get => showCaption; set => Set(ref showCaption, value, nameof(ShowCaption)); }
        [DefaultValue(true)] public virtual bool AllowIncrementalSearch { get => allowIncrementalSearch; set => Set(ref allowIncrementalSearch, value, nameof(AllowIncrementalSearch)); }
    }

    public enum AutoFilterCondition { Default, Like, Equals, Contains, BeginsWith, EndsWith, DoesNotContain, DoesNotEqual, Greater, GreaterOrEqual, Less, LessOrEqual }

    public class TreeListOptionsColumnFilter : DevExpress.Utils.Controls.BaseOptions
    {
        public TreeListOptionsColumnFilter() { }
        public TreeListOptionsColumnFilter(TreeListColumn column) { }
        [DefaultValue(AutoFilterCondition.Default)] public virtual AutoFilterCondition AutoFilterCondition { get; set; }
        [DefaultValue(true)] public virtual bool AllowFilter { get; set; } = true;
        [DefaultValue(true)] public virtual bool AllowAutoFilter { get; set; } = true;
        // Designer hooks of AutoFilterCondition (subclasses that override the property call them by reflection).
        private bool ShouldSerializeAutoFilterCondition() => AutoFilterCondition != AutoFilterCondition.Default;
        private void ResetAutoFilterCondition() => AutoFilterCondition = AutoFilterCondition.Default;
    }

    /// <summary>The tree's columns; adding or removing one tells the tree.</summary>
    [ListBindable(false)]
    public class TreeListColumnCollection : CollectionBase, IEnumerable<TreeListColumn>
    {
        public TreeListColumnCollection(TreeList treeList) { TreeList = treeList; }
        public virtual TreeList TreeList { get; }
        public TreeListColumn this[int index] => index >= 0 && index < Count ? (TreeListColumn)List[index] : null;
        public TreeListColumn this[string fieldName] => ColumnByFieldName(fieldName);
        public TreeListColumn ColumnByFieldName(string fieldName) =>
            InnerList.Cast<TreeListColumn>().FirstOrDefault(c => string.Equals(c.FieldName, fieldName, StringComparison.Ordinal))
            ?? InnerList.Cast<TreeListColumn>().FirstOrDefault(c => string.Equals(c.FieldName, fieldName, StringComparison.OrdinalIgnoreCase));
        public TreeListColumn ColumnByName(string name) => InnerList.Cast<TreeListColumn>().FirstOrDefault(c => c.Name == name);
        protected virtual TreeListColumn CreateColumn() => new TreeListColumn();
        public virtual TreeListColumn Add() => Add(CreateColumn());
        public TreeListColumn Add(TreeListColumn column) { if (!List.Contains(column)) List.Add(column); return column; }
        public TreeListColumn AddField(string fieldName)
        {
            var c = CreateColumn();
            c.FieldName = fieldName;
            c.Name = "col" + fieldName;
            return Add(c);
        }
        public TreeListColumn AddVisible(string fieldName) { var c = AddField(fieldName); c.Visible = true; return c; }
        public TreeListColumn AddVisible(string fieldName, string caption) { var c = AddVisible(fieldName); c.Caption = caption; return c; }
        public void AddRange(TreeListColumn[] columns) { foreach (var c in columns) Add(c); }
        public void Insert(int index, TreeListColumn column) => List.Insert(index, column);
        public void Remove(TreeListColumn column) { if (List.Contains(column)) List.Remove(column); }
        public bool Contains(TreeListColumn column) => List.Contains(column);
        public int IndexOf(TreeListColumn column) => List.IndexOf(column);
        public int VisibleCount => InnerList.Cast<TreeListColumn>().Count(c => c.Visible);
        protected override void OnInsertComplete(int index, object value)
        {
            ((TreeListColumn)value).SetCollection(this);
            TreeList?.OnColumnAddedInternal((TreeListColumn)value);
        }
        protected override void OnRemoveComplete(int index, object value)
        {
            ((TreeListColumn)value).SetCollection(null);
            TreeList?.OnColumnRemovedInternal((TreeListColumn)value);
        }
        protected override void OnClear() { foreach (TreeListColumn c in InnerList) c.SetCollection(null); }
        protected override void OnClearComplete() => TreeList?.OnColumnRemovedInternal(null);
        IEnumerator<TreeListColumn> IEnumerable<TreeListColumn>.GetEnumerator() => InnerList.Cast<TreeListColumn>().GetEnumerator();
    }
}
