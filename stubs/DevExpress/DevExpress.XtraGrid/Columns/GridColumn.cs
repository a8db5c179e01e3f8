// Stands in for DevExpress.XtraGrid.Columns.GridColumn: a column of a view (field, caption, visibility, order, sort, editor, format, summary).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Columns
{
    [DesignTimeVisible(false), ToolboxItem(false)]
    public class GridColumn : Component
    {
        private ColumnView view;
        private GridColumnCollection collection;
        private string fieldName = string.Empty, caption = string.Empty, name = string.Empty;
        private bool visible;
        private int visibleIndex = -1, width = 75, groupIndex = -1, minWidth = 20;
        private ColumnSortOrder sortOrder = ColumnSortOrder.None;
        private RepositoryItem columnEdit;
        private OptionsColumn optionsColumn;
        private OptionsColumnFilter optionsFilter;
        private readonly FormatInfo displayFormat = new FormatInfo();
        private readonly GridColumnSummaryItemCollection summary;
        private UnboundColumnType unboundType = UnboundColumnType.Bound;
        private ColumnFilterInfo filterInfo;

        public GridColumn()
        {
            summary = new GridColumnSummaryItemCollection(this);
            displayFormat.Changed += (s, e) => Changed();
            AppearanceCell = new AppearanceObjectEx();
            AppearanceHeader = new AppearanceObjectEx();
        }

        #region owner
        [Browsable(false)] public ColumnView View => view;
        [Browsable(false)] public GridColumnCollection Collection => collection;
        internal void SetOwner(GridColumnCollection owner)
        {
            collection = owner;
            view = owner?.View;
        }
        [Browsable(false)] public int AbsoluteIndex => collection?.IndexOf(this) ?? -1;
        protected void Changed() => view?.OnColumnChanged(this);
        #endregion

        #region identity and field
        [DefaultValue("")]
        public string Name
        {
            get => Site?.Name ?? name;
            set { name = value ?? string.Empty; if (Site != null && Site.Name != name) Site.Name = name; }
        }
        [DefaultValue("")]
        public virtual string FieldName
        {
            get => fieldName;
            set
            {
                value = value ?? string.Empty;
                if (fieldName == value) return;
                if (view != null) view.SetColumnFieldName(this, value); else SetFieldNameCore(value);
            }
        }
        internal void SetFieldNameCore(string value) { fieldName = value ?? string.Empty; Changed(); }
        [DefaultValue("")] public virtual string FieldNameSortGroup { get; set; } = string.Empty;
        [Localizable(true), DefaultValue("")]
        public virtual string Caption { get => caption; set { caption = value ?? string.Empty; Changed(); } }
        [Localizable(true), DefaultValue("")] public string CustomizationCaption { get; set; } = string.Empty;
        [Localizable(true), DefaultValue("")] public string ToolTip { get; set; } = string.Empty;
        [DefaultValue(null)] public object Tag { get; set; }
        /// <summary>The caption shown in the header: the caption, else the field name split at its capitals.</summary>
        public virtual string GetCaption() => !string.IsNullOrEmpty(caption) ? caption : SplitName(fieldName);
        /// <summary>
        /// This stub returns the caption unchanged. DevExpress gives the caption as plain text,
        /// with any HTML formatting tags removed.
        /// </summary>
        public virtual string GetTextCaption() => GetCaption();
        public string GetCustomizationCaption() => !string.IsNullOrEmpty(CustomizationCaption) ? CustomizationCaption : GetCaption();
        private static string SplitName(string s)
        {
            if (string.IsNullOrEmpty(s)) return string.Empty;
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (i > 0 && char.IsUpper(s[i]) && !char.IsUpper(s[i - 1])) sb.Append(' ');
                sb.Append(s[i]);
            }
            return sb.ToString();
        }
        /// <summary>The type of the column's values (the bound property's type, else the unbound type's).</summary>
        [Browsable(false)]
        public virtual Type ColumnType
        {
            get
            {
                switch (unboundType)
                {
                    case UnboundColumnType.Integer: return typeof(int);
                    case UnboundColumnType.Decimal: return typeof(decimal);
                    case UnboundColumnType.DateTime: return typeof(DateTime);
                    case UnboundColumnType.String: return typeof(string);
                    case UnboundColumnType.Boolean: return typeof(bool);
                    case UnboundColumnType.Object: return typeof(object);
                }
                var list = view?.DataSourceList;
                if (list != null && !string.IsNullOrEmpty(fieldName))
                {
                    var p = System.Windows.Forms.ListBindingHelper.GetListItemProperties(list).Find(fieldName, true);
                    if (p != null) return p.PropertyType;
                }
                return typeof(object);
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
                if (value && visibleIndex < 0) visibleIndex = collection == null ? 0 : collection.Cast<GridColumn>().Where(c => c != this && c.visible).Select(c => c.visibleIndex + 1).DefaultIfEmpty(0).Max();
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
                if (!visible) visible = true;
                view?.RaiseColumnPositionChanged(this);
                Changed();
            }
        }
        [DefaultValue(75)]
        public virtual int Width
        {
            get => width;
            // Width is clamped only to MinWidth, and MaxWidth is stored but never applied. In
            // DevExpress, a nonzero MaxWidth also caps the width.
            set { value = Math.Max(value, minWidth); if (width == value) return; width = value; view?.RaiseColumnWidthChanged(this); Changed(); }
        }
        [DefaultValue(20)] public int MinWidth { get => minWidth; set => minWidth = value; }
        [DefaultValue(0)] public int MaxWidth { get; set; }
        /// <summary>
        /// This always returns the width that was set. In DevExpress, VisibleWidth is the width
        /// actually shown, which can differ from Width when the view stretches its columns to fit,
        /// as with ColumnAutoWidth.
        /// </summary>
        [Browsable(false)] public int VisibleWidth => width;
        [DefaultValue(FixedStyle.None)] public FixedStyle Fixed { get; set; }
        /// <summary>Sizes the column to its caption and the longest display text of its rows.</summary>
        public virtual void BestFit()
        {
            var font = AppearanceCell.Font ?? System.Windows.Forms.Control.DefaultFont;
            int w = System.Windows.Forms.TextRenderer.MeasureText(GetCaption(), font).Width;
            if (view != null)
            {
                int max = Math.Min(view.RowCount, view.BestFitMaxRowCount > 0 ? view.BestFitMaxRowCount : 1000);
                for (int h = 0; h < max; h++) w = Math.Max(w, System.Windows.Forms.TextRenderer.MeasureText(view.GetRowCellDisplayText(h, this) ?? string.Empty, font).Width);
            }
            Width = w + 16;
        }
        #endregion

        #region sort / group
        [DefaultValue(ColumnSortOrder.None)]
        public virtual ColumnSortOrder SortOrder
        {
            get => sortOrder;
            set
            {
                if (sortOrder == value) return;
                sortOrder = value;
                if (view != null)
                {
                    var info = view.SortInfo[this];
                    if (value == ColumnSortOrder.None) { if (info != null) view.SortInfo.Remove(this); }
                    else if (info == null) view.SortInfo.Add(new GridColumnSortInfo(this, value));
                    else info.SortOrder = value;
                }
            }
        }
        internal void SetSortOrderCore(ColumnSortOrder value) => sortOrder = value;
        [DefaultValue(-1)]
        public int SortIndex
        {
            get => view?.SortInfo.IndexOf(this) ?? -1;
            set
            {
                if (view == null) return;
                if (value < 0) { SortOrder = ColumnSortOrder.None; return; }
                if (sortOrder == ColumnSortOrder.None) sortOrder = ColumnSortOrder.Ascending;
                view.SortInfo.Remove(this);
                view.SortInfo.Insert(Math.Min(value, view.SortInfo.Count), new GridColumnSortInfo(this, sortOrder));
            }
        }
        [DefaultValue(ColumnSortMode.Default)] public ColumnSortMode SortMode { get; set; }
        [DefaultValue(-1)]
        public virtual int GroupIndex
        {
            get => groupIndex;
            set
            {
                if (groupIndex == value) return;
                if (groupIndex < 0 && value >= 0) sortedBeforeGrouping = sortOrder != ColumnSortOrder.None;
                else if (value < 0) sortedBeforeGrouping = false;
                groupIndex = value; view?.ColumnGroupIndexChanged();
            }
        }
        /// <summary>Whether the column was already sorted when it was grouped.</summary>
        private bool sortedBeforeGrouping;
        internal void SetGroupIndexCore(int value) => groupIndex = value;
        public void Group() => GroupIndex = view?.GroupCount ?? 0;
        public void UnGroup() => GroupIndex = -1;
        [DefaultValue(ColumnGroupInterval.Default)] public ColumnGroupInterval GroupInterval { get; set; }
        [DefaultValue(null)] public FormatInfo GroupFormat { get; } = new FormatInfo();
        protected virtual bool GetAllowSort() => OptionsColumn.AllowSort != DefaultBoolean.False;
        [Browsable(false)] public bool AllowSortEffective => GetAllowSort();
        #endregion

        #region editing / display
        [DefaultValue(null)]
        public RepositoryItem ColumnEdit { get => columnEdit; set { columnEdit = value; Changed(); } }
        /// <summary>The editor the column's cells use: its ColumnEdit.</summary>
        [Browsable(false)] public RepositoryItem RealColumnEdit => columnEdit;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)] public FormatInfo DisplayFormat => displayFormat;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)] public AppearanceObjectEx AppearanceCell { get; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)] public AppearanceObjectEx AppearanceHeader { get; }
        /// <summary>How the column's values are aligned by default (numbers and dates right, text left).</summary>
        protected HorzAlignment DefaultValueAlignment
        {
            get
            {
                var t = Nullable.GetUnderlyingType(ColumnType) ?? ColumnType;
                return t.IsPrimitive && t != typeof(bool) || t == typeof(decimal) || t == typeof(DateTime) ? HorzAlignment.Far : HorzAlignment.Near;
            }
        }
        /// <summary>The field the column's filter applies to.</summary>
        protected string FilterFieldName => string.IsNullOrEmpty(FieldNameSortGroup) ? fieldName : FieldNameSortGroup;
        [DefaultValue(DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.Default)] public ShowButtonModeEnum ShowButtonMode { get; set; }
        [DefaultValue(DefaultBoolean.Default)] public DefaultBoolean ShowUnboundExpressionMenu { get; set; }
        /// <summary>The text a value shows in this column: the editor's format, else the column's display format.</summary>
        public virtual string GetDisplayText(object value)
        {
            if (columnEdit != null)
            {
                try { return columnEdit.GetDisplayText(displayFormat.IsEmpty ? columnEdit.DisplayFormat : displayFormat, value); }
                catch (Exception) { }
            }
            return displayFormat.GetDisplayText(value);
        }
        #endregion

        /// <summary>The data annotation attributes of the bound property.</summary>
        [Browsable(false)]
        public virtual DevExpress.Data.Utils.AnnotationAttributes ColumnAnnotationAttributes =>
            new DevExpress.Data.Utils.AnnotationAttributes(view?.DataController.Columns[fieldName]?.PropertyDescriptor);

        #region unbound
        [DefaultValue(UnboundColumnType.Bound)]
        public UnboundColumnType UnboundType { get => unboundType; set { unboundType = value; Changed(); } }
        [DefaultValue("")] public string UnboundExpression { get; set; } = string.Empty;
        [DefaultValue(null)] public Type UnboundDataType { get; set; }
        [Browsable(false)] public bool IsUnbound => unboundType != UnboundColumnType.Bound;
        #endregion

        #region options
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public OptionsColumn OptionsColumn => optionsColumn ?? (optionsColumn = HookOptions(CreateOptionsColumn()));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public OptionsColumnFilter OptionsFilter => optionsFilter ?? (optionsFilter = HookOptions(CreateOptionsFilter()));
        protected virtual OptionsColumn CreateOptionsColumn() => new OptionsColumn();
        protected virtual OptionsColumnFilter CreateOptionsFilter() => new OptionsColumnFilter();
        private T HookOptions<T>(T options) where T : DevExpress.Utils.Controls.BaseOptions
        {
            options.Changed += (s, e) => OnOptionsChanged(s, e);
            return options;
        }
        protected virtual void OnOptionsChanged(object sender, DevExpress.Utils.Controls.BaseOptionChangedEventArgs e) => Changed();
        protected virtual bool OnAllowSerializationProperty(OptionsLayoutBase options, string propertyName, int id) => true;
        internal bool AllowSerializationProperty(OptionsLayoutBase options, string propertyName, int id) => OnAllowSerializationProperty(options, propertyName, id);
        [DefaultValue(ColumnFilterMode.Value)] public ColumnFilterMode FilterMode { get; set; }
        protected virtual FilterPopupMode GetFilterPopupMode() => OptionsFilter.FilterPopupMode;
        #endregion

        #region filter / summary
        public void ClearFilter() => FilterInfo = null;
        [Browsable(false)] public string SummaryText => summary.Count > 0 ? summary[0].ToString() : string.Empty;
        [Browsable(false)]
        public ColumnFilterInfo FilterInfo
        {
            get => filterInfo ?? ColumnFilterInfo.Empty;
            set { filterInfo = value; view?.RefreshData(); }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)] public GridColumnSummaryItemCollection Summary => summary;
        /// <summary>The column's first summary item (created on first use).</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GridColumnSummaryItem SummaryItem
        {
            get
            {
                if (summary.Count == 0) summary.Add(new GridColumnSummaryItem());
                return summary[0];
            }
        }
        internal void OnSummaryChanged(CollectionChangeEventArgs e) => view?.OnColumnSummaryCollectionChanged(this, e);
        #endregion

        #region copying
        /// <summary>Copies another column's settings.</summary>
        protected virtual void Assign(GridColumn column)
        {
            if (column == null) return;
            fieldName = column.fieldName; caption = column.caption; name = column.name;
            visible = column.visible; visibleIndex = column.visibleIndex; width = column.width; minWidth = column.minWidth;
            sortOrder = column.sortOrder; groupIndex = column.groupIndex; columnEdit = column.columnEdit;
            unboundType = column.unboundType; UnboundExpression = column.UnboundExpression; Tag = column.Tag;
            FieldNameSortGroup = column.FieldNameSortGroup; SortMode = column.SortMode; FilterMode = column.FilterMode;
            ToolTip = column.ToolTip; CustomizationCaption = column.CustomizationCaption; Fixed = column.Fixed;
            displayFormat.Assign(column.displayFormat);
            OptionsColumn.Assign(column.OptionsColumn);
            OptionsFilter.Assign(column.OptionsFilter);
            AppearanceCell.Assign(column.AppearanceCell);
            AppearanceHeader.Assign(column.AppearanceHeader);
            foreach (GridColumnSummaryItem item in column.Summary) summary.Add(new GridColumnSummaryItem(item.SummaryType, item.FieldName, item.DisplayFormat));
        }
        internal void AssignInternal(GridColumn column) => Assign(column);
        /// <summary>A new column of the same type with the same settings.</summary>
        public virtual GridColumn CreateCopy()
        {
            var copy = (GridColumn)Activator.CreateInstance(GetType());
            copy.Assign(this);
            return copy;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing) collection?.Remove(this);
            base.Dispose(disposing);
        }

        public override string ToString() => !string.IsNullOrEmpty(Name) ? Name : GetCaption();
    }

    public enum FixedStyle { None, Left, Right }
}
