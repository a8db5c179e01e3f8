// Stands in for DevExpress.XtraGrid.Views.Base option sets, appearances and the active filter: plain settings that raise Changed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.Utils.Controls;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>Base of the views' option sets: a setter that raises Changed.</summary>
    public class ViewBaseOptions : BaseOptions
    {
        protected void Set<T>(ref T field, T value, string name)
        {
            if (Equals(field, value)) return;
            var old = field; field = value;
            OnChanged(name, old, value);
        }
    }

    public class ColumnViewOptionsBehavior : ViewBaseOptions
    {
        private bool editable = true, readOnly, autoPopulateColumns = true, allowIncrementalSearch, autoSelectAllInEditor = true, focusLeaveOnTab,
            keepFocusedRowOnUpdate = true, autoFocusNewRow;
        private EditorShowMode editorShowMode = EditorShowMode.Default;
        public ColumnViewOptionsBehavior() { }
        public ColumnViewOptionsBehavior(ColumnView view) { View = view; }
        /// <summary>The view these options belong to (null for a free-standing set).</summary>
        protected ColumnView View { get; }
        [DefaultValue(true)] public virtual bool Editable { get => editable; set => Set(ref editable, value, nameof(Editable)); }
        [DefaultValue(false)] public virtual bool ReadOnly { get => readOnly; set => Set(ref readOnly, value, nameof(ReadOnly)); }
        [DefaultValue(true)] public virtual bool AutoPopulateColumns { get => autoPopulateColumns; set => Set(ref autoPopulateColumns, value, nameof(AutoPopulateColumns)); }
        [DefaultValue(false)] public virtual bool AllowIncrementalSearch { get => allowIncrementalSearch; set => Set(ref allowIncrementalSearch, value, nameof(AllowIncrementalSearch)); }
        [DefaultValue(true)] public virtual bool AutoSelectAllInEditor { get => autoSelectAllInEditor; set => Set(ref autoSelectAllInEditor, value, nameof(AutoSelectAllInEditor)); }
        [DefaultValue(false)] public virtual bool FocusLeaveOnTab { get => focusLeaveOnTab; set => Set(ref focusLeaveOnTab, value, nameof(FocusLeaveOnTab)); }
        private DevExpress.Data.CacheRowValuesMode cacheValuesOnRowUpdating = DevExpress.Data.CacheRowValuesMode.CacheAll;
        [DefaultValue(DevExpress.Data.CacheRowValuesMode.CacheAll)] public virtual DevExpress.Data.CacheRowValuesMode CacheValuesOnRowUpdating { get => cacheValuesOnRowUpdating; set => Set(ref cacheValuesOnRowUpdating, value, nameof(CacheValuesOnRowUpdating)); }
        [DefaultValue(true)] public virtual bool KeepFocusedRowOnUpdate { get => keepFocusedRowOnUpdate; set => Set(ref keepFocusedRowOnUpdate, value, nameof(KeepFocusedRowOnUpdate)); }
        [DefaultValue(false)] public virtual bool AutoFocusNewRow { get => autoFocusNewRow; set => Set(ref autoFocusNewRow, value, nameof(AutoFocusNewRow)); }
        [DefaultValue(EditorShowMode.Default)] public virtual EditorShowMode EditorShowMode { get => editorShowMode; set => Set(ref editorShowMode, value, nameof(EditorShowMode)); }
        private DefaultBoolean allowAddRows = DefaultBoolean.Default, allowDeleteRows = DefaultBoolean.Default;
        [DefaultValue(DefaultBoolean.Default)] public virtual DefaultBoolean AllowAddRows { get => allowAddRows; set => Set(ref allowAddRows, value, nameof(AllowAddRows)); }
        [DefaultValue(DefaultBoolean.Default)] public virtual DefaultBoolean AllowDeleteRows { get => allowDeleteRows; set => Set(ref allowDeleteRows, value, nameof(AllowDeleteRows)); }
    }

    public class ColumnViewOptionsView : ViewBaseOptions
    {
        private bool showViewCaption, showFilterPanel = true;
        private ShowFilterPanelMode showFilterPanelMode = ShowFilterPanelMode.Default;
        private ShowButtonModeEnum showButtonMode = ShowButtonModeEnum.Default;
        [DefaultValue(false)] public virtual bool ShowViewCaption { get => showViewCaption; set => Set(ref showViewCaption, value, nameof(ShowViewCaption)); }
        [DefaultValue(ShowFilterPanelMode.Default)] public virtual ShowFilterPanelMode ShowFilterPanelMode { get => showFilterPanelMode; set => Set(ref showFilterPanelMode, value, nameof(ShowFilterPanelMode)); }
        [DefaultValue(ShowButtonModeEnum.Default)] public virtual ShowButtonModeEnum ShowButtonMode { get => showButtonMode; set => Set(ref showButtonMode, value, nameof(ShowButtonMode)); }
    }

    public class ColumnViewOptionsSelection : ViewBaseOptions
    {
        private bool multiSelect, enableAppearanceFocusedCell = true, enableAppearanceFocusedRow = true, enableAppearanceHideSelection = true;
        [DefaultValue(false)] public virtual bool MultiSelect { get => multiSelect; set => Set(ref multiSelect, value, nameof(MultiSelect)); }
        [DefaultValue(true)] public virtual bool EnableAppearanceFocusedCell { get => enableAppearanceFocusedCell; set => Set(ref enableAppearanceFocusedCell, value, nameof(EnableAppearanceFocusedCell)); }
        [DefaultValue(true)] public virtual bool EnableAppearanceFocusedRow { get => enableAppearanceFocusedRow; set => Set(ref enableAppearanceFocusedRow, value, nameof(EnableAppearanceFocusedRow)); }
        [DefaultValue(true)] public virtual bool EnableAppearanceHideSelection { get => enableAppearanceHideSelection; set => Set(ref enableAppearanceHideSelection, value, nameof(EnableAppearanceHideSelection)); }
    }

    public class ColumnViewOptionsFilter : ViewBaseOptions
    {
        private bool allowFilterEditor = true, allowMRUFilterList = true, allowColumnMRUFilterList = true, allowFilterIncrementalSearch = true;
        private int columnFilterPopupRowCount = 20, mruFilterListCount = 10;
        [DefaultValue(true)] public virtual bool AllowFilterEditor { get => allowFilterEditor; set => Set(ref allowFilterEditor, value, nameof(AllowFilterEditor)); }
        [DefaultValue(true)] public virtual bool AllowMRUFilterList { get => allowMRUFilterList; set => Set(ref allowMRUFilterList, value, nameof(AllowMRUFilterList)); }
        [DefaultValue(true)] public virtual bool AllowColumnMRUFilterList { get => allowColumnMRUFilterList; set => Set(ref allowColumnMRUFilterList, value, nameof(AllowColumnMRUFilterList)); }
        [DefaultValue(true)] public virtual bool AllowFilterIncrementalSearch { get => allowFilterIncrementalSearch; set => Set(ref allowFilterIncrementalSearch, value, nameof(AllowFilterIncrementalSearch)); }
        [DefaultValue(20)] public virtual int ColumnFilterPopupRowCount { get => columnFilterPopupRowCount; set => Set(ref columnFilterPopupRowCount, value, nameof(ColumnFilterPopupRowCount)); }
        [DefaultValue(10)] public virtual int MRUFilterListCount { get => mruFilterListCount; set => Set(ref mruFilterListCount, value, nameof(MRUFilterListCount)); }
    }

    public class ColumnViewOptionsFind : ViewBaseOptions
    {
        private bool allowFindPanel = true, alwaysVisible, showCloseButton = true, highlightFindResults = true;
        private int findDelay = 1000;
        private string findFilterColumns = "*";
        [DefaultValue(true)] public virtual bool AllowFindPanel { get => allowFindPanel; set => Set(ref allowFindPanel, value, nameof(AllowFindPanel)); }
        [DefaultValue(false)] public virtual bool AlwaysVisible { get => alwaysVisible; set => Set(ref alwaysVisible, value, nameof(AlwaysVisible)); }
        [DefaultValue(true)] public virtual bool ShowCloseButton { get => showCloseButton; set => Set(ref showCloseButton, value, nameof(ShowCloseButton)); }
        [DefaultValue(true)] public virtual bool HighlightFindResults { get => highlightFindResults; set => Set(ref highlightFindResults, value, nameof(HighlightFindResults)); }
        [DefaultValue(1000)] public virtual int FindDelay { get => findDelay; set => Set(ref findDelay, value, nameof(FindDelay)); }
        [DefaultValue("*")] public virtual string FindFilterColumns { get => findFilterColumns; set => Set(ref findFilterColumns, value, nameof(FindFilterColumns)); }
    }

    public class ViewPrintOptionsBase : ViewBaseOptions
    {
        private bool printHorzLines = true, printVertLines = true, autoWidth = true;
        [DefaultValue(true)] public virtual bool PrintHorzLines { get => printHorzLines; set => Set(ref printHorzLines, value, nameof(PrintHorzLines)); }
        [DefaultValue(true)] public virtual bool PrintVertLines { get => printVertLines; set => Set(ref printVertLines, value, nameof(PrintVertLines)); }
        [DefaultValue(true)] public virtual bool AutoWidth { get => autoWidth; set => Set(ref autoWidth, value, nameof(AutoWidth)); }
    }

    public enum EditorShowMode { Default, MouseDown, MouseUp, Click, MouseDownFocused }
    public enum ShowFilterPanelMode { Default, ShowAlways, Never }
    public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedRow, ShowForFocusedCell, ShowOnlyInEditor }

    /// <summary>The view's per-column filters.</summary>
    public class ViewFilter : IEnumerable
    {
        private readonly ColumnView view;
        public ViewFilter(ColumnView view) { this.view = view; }
        private IEnumerable<GridColumn> Filtered => view.Columns.Cast<GridColumn>().Where(c => c.FilterInfo.Type != ColumnFilterType.None);
        public int Count => Filtered.Count();
        public bool IsEmpty => Count == 0 && ReferenceEquals(view.ActiveFilterCriteria, null);
        public CriteriaOperator Criteria => view.ActiveFilterCriteria;
        public string Expression => view.ActiveFilterString;
        public void Clear() => view.ClearColumnsFilter();
        public void Add(GridColumn column, ColumnFilterInfo filter) => column.FilterInfo = filter;
        public void Remove(GridColumn column) => column.FilterInfo = null;
        /// <summary>A copy holding the columns' current filters.</summary>
        public ViewFilter Clone() => new ViewFilter(view);
        public IEnumerator GetEnumerator() => Filtered.GetEnumerator();
    }

    /// <summary>The named appearances of a view (rows, headers, footer...).</summary>
    public class BaseViewAppearanceCollection
    {
        private readonly Dictionary<string, AppearanceObject> items = new Dictionary<string, AppearanceObject>();
        public BaseViewAppearanceCollection(BaseView view) { View = view; }
        public virtual BaseView View { get; }
        protected AppearanceObject Get(string name)
        {
            if (!items.TryGetValue(name, out var a)) items[name] = a = new AppearanceObject(name);
            return a;
        }
        public AppearanceObject this[string name] => Get(name);
        public AppearanceObject Row => Get(nameof(Row));
        public AppearanceObject EvenRow => Get(nameof(EvenRow));
        public AppearanceObject OddRow => Get(nameof(OddRow));
        public AppearanceObject FocusedRow => Get(nameof(FocusedRow));
        public AppearanceObject FocusedCell => Get(nameof(FocusedCell));
        public AppearanceObject SelectedRow => Get(nameof(SelectedRow));
        public AppearanceObject HideSelectionRow => Get(nameof(HideSelectionRow));
        public AppearanceObject HeaderPanel => Get(nameof(HeaderPanel));
        public AppearanceObject FooterPanel => Get(nameof(FooterPanel));
        public AppearanceObject GroupRow => Get(nameof(GroupRow));
        public AppearanceObject GroupPanel => Get(nameof(GroupPanel));
        public AppearanceObject GroupFooter => Get(nameof(GroupFooter));
        public AppearanceObject Empty => Get(nameof(Empty));
        public AppearanceObject ViewCaption => Get(nameof(ViewCaption));
        public AppearanceObject Preview => Get(nameof(Preview));
        public AppearanceObject FilterPanel => Get(nameof(FilterPanel));
        public AppearanceObject TopNewRow => Get(nameof(TopNewRow));
        public AppearanceObject HorzLine => Get(nameof(HorzLine));
        public AppearanceObject VertLine => Get(nameof(VertLine));
        public AppearanceObject FixedLine => Get(nameof(FixedLine));
        public AppearanceObject Card => Get(nameof(Card));
        public AppearanceObject FieldCaption => Get(nameof(FieldCaption));
        public AppearanceObject FieldValue => Get(nameof(FieldValue));
        public AppearanceObject BandPanel => Get(nameof(BandPanel));
        public AppearanceObject HeaderPanelBackground => Get(nameof(HeaderPanelBackground));
        public void Assign(BaseViewAppearanceCollection source)
        {
            if (source == null) return;
            foreach (var kv in source.items) Get(kv.Key).Assign(kv.Value);
        }
        public void Reset() { foreach (var a in items.Values) a.Reset(); }
    }
}
