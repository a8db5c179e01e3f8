// Stands in for DevExpress.XtraGrid.Columns options (OptionsColumn, OptionsColumnFilter) and the column filter info: plain settings that raise Changed.
using System;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.Utils.Controls;

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn : BaseOptions
    {
        public OptionsColumn() { }
        public OptionsColumn(GridColumn column) { }
        private bool allowEdit = true, allowShowHide = true, allowMove = true, readOnly, allowSize = true, showCaption = true, fixedWidth,
            allowIncrementalSearch = true, allowFocus = true, showInCustomizationForm = true, tabStop = true;
        private DefaultBoolean allowSort = DefaultBoolean.Default, allowGroup = DefaultBoolean.Default, allowMerge = DefaultBoolean.Default;

        private void Set<T>(ref T field, T value, string name)
        {
            if (Equals(field, value)) return;
            var old = field; field = value;
            OnChanged(name, old, value);
        }
        [DefaultValue(true)] public virtual bool AllowEdit { get => allowEdit; set => Set(ref allowEdit, value, nameof(AllowEdit)); }
        [DefaultValue(true)] public virtual bool AllowShowHide { get => allowShowHide; set => Set(ref allowShowHide, value, nameof(AllowShowHide)); }
        [DefaultValue(true)] public virtual bool AllowMove { get => allowMove; set => Set(ref allowMove, value, nameof(AllowMove)); }
        [DefaultValue(false)] public virtual bool ReadOnly { get => readOnly; set => Set(ref readOnly, value, nameof(ReadOnly)); }
        [DefaultValue(true)] public virtual bool AllowSize { get => allowSize; set => Set(ref allowSize, value, nameof(AllowSize)); }
        [DefaultValue(true)] public virtual bool ShowCaption { get => showCaption; set => Set(ref showCaption, value, nameof(ShowCaption)); }
        [DefaultValue(false)] public virtual bool FixedWidth { get => fixedWidth; set => Set(ref fixedWidth, value, nameof(FixedWidth)); }
        [DefaultValue(true)] public virtual bool AllowIncrementalSearch { get => allowIncrementalSearch; set => Set(ref allowIncrementalSearch, value, nameof(AllowIncrementalSearch)); }
        [DefaultValue(true)] public virtual bool AllowFocus { get => allowFocus; set => Set(ref allowFocus, value, nameof(AllowFocus)); }
        [DefaultValue(true)] public virtual bool ShowInCustomizationForm { get => showInCustomizationForm; set => Set(ref showInCustomizationForm, value, nameof(ShowInCustomizationForm)); }
        [DefaultValue(true)] public virtual bool TabStop { get => tabStop; set => Set(ref tabStop, value, nameof(TabStop)); }
        [DefaultValue(DefaultBoolean.Default)] public virtual DefaultBoolean AllowSort { get => allowSort; set => Set(ref allowSort, value, nameof(AllowSort)); }
        [DefaultValue(DefaultBoolean.Default)] public virtual DefaultBoolean AllowGroup { get => allowGroup; set => Set(ref allowGroup, value, nameof(AllowGroup)); }
        [DefaultValue(DefaultBoolean.Default)] public virtual DefaultBoolean AllowMerge { get => allowMerge; set => Set(ref allowMerge, value, nameof(AllowMerge)); }
    }

    public class OptionsColumnFilter : BaseOptions
    {
        public OptionsColumnFilter() { }
        public OptionsColumnFilter(GridColumn column) { }
        private bool allowFilter = true, allowAutoFilter = true, immediateUpdateAutoFilter = true, showEmptyDateFilter = true, allowFilterModeChanging = true;
        private AutoFilterCondition autoFilterCondition = AutoFilterCondition.Default;
        private FilterPopupMode filterPopupMode = FilterPopupMode.Default;
        private DefaultBoolean showBlanksFilterItems = DefaultBoolean.Default;

        private void Set<T>(ref T field, T value, string name)
        {
            if (Equals(field, value)) return;
            var old = field; field = value;
            OnChanged(name, old, value);
        }
        [DefaultValue(true)] public virtual bool AllowFilter { get => allowFilter; set => Set(ref allowFilter, value, nameof(AllowFilter)); }
        [DefaultValue(true)] public virtual bool AllowAutoFilter { get => allowAutoFilter; set => Set(ref allowAutoFilter, value, nameof(AllowAutoFilter)); }
        [DefaultValue(true)] public virtual bool ImmediateUpdateAutoFilter { get => immediateUpdateAutoFilter; set => Set(ref immediateUpdateAutoFilter, value, nameof(ImmediateUpdateAutoFilter)); }
        [DefaultValue(true)] public virtual bool ShowEmptyDateFilter { get => showEmptyDateFilter; set => Set(ref showEmptyDateFilter, value, nameof(ShowEmptyDateFilter)); }
        [DefaultValue(true)] public virtual bool AllowFilterModeChanging { get => allowFilterModeChanging; set => Set(ref allowFilterModeChanging, value, nameof(AllowFilterModeChanging)); }
        [DefaultValue(AutoFilterCondition.Default)] public virtual AutoFilterCondition AutoFilterCondition { get => autoFilterCondition; set => Set(ref autoFilterCondition, value, nameof(AutoFilterCondition)); }
        [DefaultValue(FilterPopupMode.Default)] public virtual FilterPopupMode FilterPopupMode { get => filterPopupMode; set => Set(ref filterPopupMode, value, nameof(FilterPopupMode)); }
        [DefaultValue(DefaultBoolean.Default)] public virtual DefaultBoolean ShowBlanksFilterItems { get => showBlanksFilterItems; set => Set(ref showBlanksFilterItems, value, nameof(ShowBlanksFilterItems)); }
        // Designer hooks of AutoFilterCondition (subclasses that override the property call them by reflection).
        private bool ShouldSerializeAutoFilterCondition() => autoFilterCondition != AutoFilterCondition.Default;
        private void ResetAutoFilterCondition() => AutoFilterCondition = AutoFilterCondition.Default;
    }

    public enum AutoFilterCondition { Default, Like, Equals, Contains, BeginsWith, EndsWith, DoesNotContain, DoesNotEqual, Greater, GreaterOrEqual, Less, LessOrEqual }
    public enum FilterPopupMode { Default, List, CheckedList, Date, DateSmart, DateAlt, Excel }

    /// <summary>A column's filter: its value and the criterion built from it.</summary>
    public class ColumnFilterInfo
    {
        public static ColumnFilterInfo Empty => new ColumnFilterInfo();
        public ColumnFilterInfo() { }
        public ColumnFilterInfo(object value) { Value = value; }
        public ColumnFilterInfo(string filterString) { FilterString = filterString; }
        public ColumnFilterInfo(DevExpress.Data.Filtering.CriteriaOperator filterCriteria) { FilterCriteria = filterCriteria; }
        public ColumnFilterInfo(DevExpress.Data.Filtering.CriteriaOperator filterCriteria, string displayText) { FilterCriteria = filterCriteria; DisplayText = displayText; }
        public virtual object Value { get; }
        public virtual string FilterString { get; } = string.Empty;
        public virtual DevExpress.Data.Filtering.CriteriaOperator FilterCriteria { get; }
        public virtual string DisplayText { get; } = string.Empty;
        public ColumnFilterType Type => ReferenceEquals(FilterCriteria, null) && Value == null && string.IsNullOrEmpty(FilterString) ? ColumnFilterType.None : ColumnFilterType.Custom;
    }
    public enum ColumnFilterType { None, Value, AutoFilter, Custom }
}

namespace DevExpress.XtraGrid
{
    public enum ColumnFilterMode { Value, DisplayText }
}
