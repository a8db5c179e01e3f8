// Stands in for the DevExpress.XtraGrid.Views.Grid option sets: plain settings that raise Changed.
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsView : ColumnViewOptionsView
    {
        private bool showGroupPanel = true, showFooter, showAutoFilterRow, columnAutoWidth = true, rowAutoHeight, showColumnHeaders = true,
            showGroupedColumns, showIndicator = true, showHorizontalLines = true, showVerticalLines = true, showPreview, enableAppearanceEvenRow,
            enableAppearanceOddRow, showDetailButtons = true, allowCellMerge, showGroupExpandCollapseButtons = true;
        private GroupFooterShowMode groupFooterShowMode = GroupFooterShowMode.VisibleIfExpanded;
        private NewItemRowPosition newItemRowPosition = NewItemRowPosition.None;
        private DefaultBoolean showHorzLines = DefaultBoolean.Default, showVertLines = DefaultBoolean.Default;
        [DefaultValue(true)] public virtual bool ShowGroupPanel { get => showGroupPanel; set => Set(ref showGroupPanel, value, nameof(ShowGroupPanel)); }
        [DefaultValue(false)] public virtual bool ShowFooter { get => showFooter; set => Set(ref showFooter, value, nameof(ShowFooter)); }
        [DefaultValue(false)] public virtual bool ShowAutoFilterRow { get => showAutoFilterRow; set => Set(ref showAutoFilterRow, value, nameof(ShowAutoFilterRow)); }
        [DefaultValue(true)] public virtual bool ColumnAutoWidth { get => columnAutoWidth; set => Set(ref columnAutoWidth, value, nameof(ColumnAutoWidth)); }
        [DefaultValue(false)] public virtual bool RowAutoHeight { get => rowAutoHeight; set => Set(ref rowAutoHeight, value, nameof(RowAutoHeight)); }
        [DefaultValue(true)] public virtual bool ShowColumnHeaders { get => showColumnHeaders; set => Set(ref showColumnHeaders, value, nameof(ShowColumnHeaders)); }
        [DefaultValue(false)] public virtual bool ShowGroupedColumns { get => showGroupedColumns; set => Set(ref showGroupedColumns, value, nameof(ShowGroupedColumns)); }
        [DefaultValue(true)] public virtual bool ShowIndicator { get => showIndicator; set => Set(ref showIndicator, value, nameof(ShowIndicator)); }
        [DefaultValue(false)] public virtual bool ShowPreview { get => showPreview; set => Set(ref showPreview, value, nameof(ShowPreview)); }
        [DefaultValue(false)] public virtual bool EnableAppearanceEvenRow { get => enableAppearanceEvenRow; set => Set(ref enableAppearanceEvenRow, value, nameof(EnableAppearanceEvenRow)); }
        [DefaultValue(false)] public virtual bool EnableAppearanceOddRow { get => enableAppearanceOddRow; set => Set(ref enableAppearanceOddRow, value, nameof(EnableAppearanceOddRow)); }
        [DefaultValue(true)] public virtual bool ShowDetailButtons { get => showDetailButtons; set => Set(ref showDetailButtons, value, nameof(ShowDetailButtons)); }
        [DefaultValue(false)] public virtual bool AllowCellMerge { get => allowCellMerge; set => Set(ref allowCellMerge, value, nameof(AllowCellMerge)); }
        [DefaultValue(true)] public virtual bool ShowGroupExpandCollapseButtons { get => showGroupExpandCollapseButtons; set => Set(ref showGroupExpandCollapseButtons, value, nameof(ShowGroupExpandCollapseButtons)); }
        [DefaultValue(GroupFooterShowMode.VisibleIfExpanded)] public virtual GroupFooterShowMode GroupFooterShowMode { get => groupFooterShowMode; set => Set(ref groupFooterShowMode, value, nameof(GroupFooterShowMode)); }
        [DefaultValue(NewItemRowPosition.None)] public virtual NewItemRowPosition NewItemRowPosition { get => newItemRowPosition; set => Set(ref newItemRowPosition, value, nameof(NewItemRowPosition)); }
        /// <summary>
        /// AnimationType is a plain auto-property in this stub, so setting it raises no change
        /// notice. In the real options, each setting reports its change.
        /// </summary>
        [DefaultValue(GridAnimationType.Default)] public virtual GridAnimationType AnimationType { get; set; }
        [DefaultValue(DefaultBoolean.Default)] public virtual DefaultBoolean ShowHorizontalLines { get => showHorzLines; set => Set(ref showHorzLines, value, nameof(ShowHorizontalLines)); }
        [DefaultValue(DefaultBoolean.Default)] public virtual DefaultBoolean ShowVerticalLines { get => showVertLines; set => Set(ref showVertLines, value, nameof(ShowVerticalLines)); }
    }

    public class GridOptionsBehavior : ColumnViewOptionsBehavior
    {
        private bool summariesIgnoreNullValues;
        /// <summary>Whether summaries (Count, Average) skip rows without a value; the view's data controller takes it.</summary>
        [DefaultValue(false)] public virtual bool SummariesIgnoreNullValues { get => summariesIgnoreNullValues; set { if (summariesIgnoreNullValues == value) return; summariesIgnoreNullValues = value; OnChanged(nameof(SummariesIgnoreNullValues), !value, value); } }
        /// <summary>Group summaries are aligned under their columns in the group row (kept).</summary>
        [DefaultValue(DefaultBoolean.Default)] public virtual DefaultBoolean AlignGroupSummaryInGroupRow { get; set; }
        private bool autoExpandAllGroups, allowFixedGroups, copyToClipboardWithColumnHeaders = true,
            smartVertScrollBar = true, allowPartialGroups, allowPixelScrolling;
        private GridEditingMode editingMode = GridEditingMode.Default;
        public GridOptionsBehavior() { }
        public GridOptionsBehavior(ColumnView view) : base(view) { }
        /// <summary>The grid view these options belong to.</summary>
        protected new GridView View => base.View as GridView;
        [DefaultValue(false)] public virtual bool AutoExpandAllGroups { get => autoExpandAllGroups; set => Set(ref autoExpandAllGroups, value, nameof(AutoExpandAllGroups)); }
        [DefaultValue(GridEditingMode.Default)] public virtual GridEditingMode EditingMode { get => editingMode; set => Set(ref editingMode, value, nameof(EditingMode)); }
        [DefaultValue(true)] public virtual bool CopyToClipboardWithColumnHeaders { get => copyToClipboardWithColumnHeaders; set => Set(ref copyToClipboardWithColumnHeaders, value, nameof(CopyToClipboardWithColumnHeaders)); }
    }

    public class GridOptionsSelection : ColumnViewOptionsSelection
    {
        private bool invertSelection, useIndicatorForSelection = true;
        private GridMultiSelectMode multiSelectMode = GridMultiSelectMode.RowSelect;
        [DefaultValue(false)] public virtual bool InvertSelection { get => invertSelection; set => Set(ref invertSelection, value, nameof(InvertSelection)); }
        [DefaultValue(true)] public virtual bool UseIndicatorForSelection { get => useIndicatorForSelection; set => Set(ref useIndicatorForSelection, value, nameof(UseIndicatorForSelection)); }
        [DefaultValue(GridMultiSelectMode.RowSelect)] public virtual GridMultiSelectMode MultiSelectMode { get => multiSelectMode; set => Set(ref multiSelectMode, value, nameof(MultiSelectMode)); }
    }

    public class GridOptionsFilter : ColumnViewOptionsFilter
    {
        public GridOptionsFilter() { }
        public GridOptionsFilter(ColumnView view) { }
    }

    public class GridViewOptionsFind : ColumnViewOptionsFind { }

    public class GridOptionsPrint : ViewPrintOptionsBase
    {
        private bool allowCancelPrintExport = true, showPrintExportProgress = true;
        private bool printHeader = true, printFooter = true, printGroupFooter = true, printSelectedRowsOnly, usePrintStyles = true, printPreview, expandAllGroups = true;
        [DefaultValue(true)] public virtual bool PrintHeader { get => printHeader; set => Set(ref printHeader, value, nameof(PrintHeader)); }
        [DefaultValue(true)] public virtual bool PrintFooter { get => printFooter; set => Set(ref printFooter, value, nameof(PrintFooter)); }
        [DefaultValue(true)] public virtual bool PrintGroupFooter { get => printGroupFooter; set => Set(ref printGroupFooter, value, nameof(PrintGroupFooter)); }
        [DefaultValue(false)] public virtual bool PrintSelectedRowsOnly { get => printSelectedRowsOnly; set => Set(ref printSelectedRowsOnly, value, nameof(PrintSelectedRowsOnly)); }
        [DefaultValue(true)] public virtual bool UsePrintStyles { get => usePrintStyles; set => Set(ref usePrintStyles, value, nameof(UsePrintStyles)); }
        [DefaultValue(false)] public virtual bool PrintPreview { get => printPreview; set => Set(ref printPreview, value, nameof(PrintPreview)); }
        [DefaultValue(true)] public virtual bool AllowCancelPrintExport { get => allowCancelPrintExport; set => Set(ref allowCancelPrintExport, value, nameof(AllowCancelPrintExport)); }
        [DefaultValue(true)] public virtual bool ShowPrintExportProgress { get => showPrintExportProgress; set => Set(ref showPrintExportProgress, value, nameof(ShowPrintExportProgress)); }
        [DefaultValue(true)] public virtual bool ExpandAllGroups { get => expandAllGroups; set => Set(ref expandAllGroups, value, nameof(ExpandAllGroups)); }
    }

    public class GridOptionsCustomization : ViewBaseOptions
    {
        private bool allowFilter = true, allowSort = true, allowGroup = true, allowColumnMoving = true, allowColumnResizing = true, allowQuickHideColumns = true,
            allowRowSizing, allowChangeColumnParent, customizationFormSearchBoxVisible;
        [DefaultValue(true)] public virtual bool AllowFilter { get => allowFilter; set => Set(ref allowFilter, value, nameof(AllowFilter)); }
        [DefaultValue(true)] public virtual bool AllowSort { get => allowSort; set => Set(ref allowSort, value, nameof(AllowSort)); }
        [DefaultValue(true)] public virtual bool AllowGroup { get => allowGroup; set => Set(ref allowGroup, value, nameof(AllowGroup)); }
        [DefaultValue(true)] public virtual bool AllowColumnMoving { get => allowColumnMoving; set => Set(ref allowColumnMoving, value, nameof(AllowColumnMoving)); }
        [DefaultValue(true)] public virtual bool AllowColumnResizing { get => allowColumnResizing; set => Set(ref allowColumnResizing, value, nameof(AllowColumnResizing)); }
        [DefaultValue(true)] public virtual bool AllowQuickHideColumns { get => allowQuickHideColumns; set => Set(ref allowQuickHideColumns, value, nameof(AllowQuickHideColumns)); }
        [DefaultValue(false)] public virtual bool AllowRowSizing { get => allowRowSizing; set => Set(ref allowRowSizing, value, nameof(AllowRowSizing)); }
        [DefaultValue(false)] public virtual bool CustomizationFormSearchBoxVisible { get => customizationFormSearchBoxVisible; set => Set(ref customizationFormSearchBoxVisible, value, nameof(CustomizationFormSearchBoxVisible)); }
    }

    public class GridOptionsMenu : ViewBaseOptions
    {
        private bool enableColumnMenu = true, enableFooterMenu = true, enableGroupPanelMenu = true, showAutoFilterRowItem = true, showGroupSortSummaryItems = true,
            showDateTimeGroupIntervalItems = true, showSplitItem = true, showConditionalFormattingItem;
        [DefaultValue(true)] public virtual bool EnableColumnMenu { get => enableColumnMenu; set => Set(ref enableColumnMenu, value, nameof(EnableColumnMenu)); }
        [DefaultValue(true)] public virtual bool EnableFooterMenu { get => enableFooterMenu; set => Set(ref enableFooterMenu, value, nameof(EnableFooterMenu)); }
        [DefaultValue(true)] public virtual bool EnableGroupPanelMenu { get => enableGroupPanelMenu; set => Set(ref enableGroupPanelMenu, value, nameof(EnableGroupPanelMenu)); }
        [DefaultValue(true)] public virtual bool ShowAutoFilterRowItem { get => showAutoFilterRowItem; set => Set(ref showAutoFilterRowItem, value, nameof(ShowAutoFilterRowItem)); }
        [DefaultValue(true)] public virtual bool ShowGroupSortSummaryItems { get => showGroupSortSummaryItems; set => Set(ref showGroupSortSummaryItems, value, nameof(ShowGroupSortSummaryItems)); }
        [DefaultValue(true)] public virtual bool ShowDateTimeGroupIntervalItems { get => showDateTimeGroupIntervalItems; set => Set(ref showDateTimeGroupIntervalItems, value, nameof(ShowDateTimeGroupIntervalItems)); }
        [DefaultValue(true)] public virtual bool ShowSplitItem { get => showSplitItem; set => Set(ref showSplitItem, value, nameof(ShowSplitItem)); }
        [DefaultValue(false)] public virtual bool ShowConditionalFormattingItem { get => showConditionalFormattingItem; set => Set(ref showConditionalFormattingItem, value, nameof(ShowConditionalFormattingItem)); }
    }

    public class GridOptionsNavigation : ViewBaseOptions
    {
        private bool useTabKey = true, autoFocusNewRow, autoMoveRowFocus = true, enterMoveNextColumn, useOfficePageNavigation = true;
        [DefaultValue(true)] public virtual bool UseTabKey { get => useTabKey; set => Set(ref useTabKey, value, nameof(UseTabKey)); }
        [DefaultValue(false)] public virtual bool AutoFocusNewRow { get => autoFocusNewRow; set => Set(ref autoFocusNewRow, value, nameof(AutoFocusNewRow)); }
        [DefaultValue(true)] public virtual bool AutoMoveRowFocus { get => autoMoveRowFocus; set => Set(ref autoMoveRowFocus, value, nameof(AutoMoveRowFocus)); }
        [DefaultValue(false)] public virtual bool EnterMoveNextColumn { get => enterMoveNextColumn; set => Set(ref enterMoveNextColumn, value, nameof(EnterMoveNextColumn)); }
    }

    public class GridOptionsClipboard : ViewBaseOptions
    {
        public GridOptionsClipboard() { }
        public GridOptionsClipboard(ColumnView view) { }
        /// <summary>Options whose copying is on (True) or left to the default.</summary>
        public GridOptionsClipboard(bool allowCopy) { if (allowCopy) AllowCopy = DefaultBoolean.True; }
        private DefaultBoolean copyColumnHeaders = DefaultBoolean.Default, allowCopy = DefaultBoolean.Default;
        [DefaultValue(DefaultBoolean.Default)] public virtual DefaultBoolean CopyColumnHeaders { get => copyColumnHeaders; set => Set(ref copyColumnHeaders, value, nameof(CopyColumnHeaders)); }
        [DefaultValue(DefaultBoolean.Default)] public virtual DefaultBoolean AllowCopy { get => allowCopy; set => Set(ref allowCopy, value, nameof(AllowCopy)); }
    }

    public class GridOptionsHint : ViewBaseOptions
    {
        private bool showCellHints = true, showColumnHeaderHints = true, showFooterHints = true;
        [DefaultValue(true)] public virtual bool ShowCellHints { get => showCellHints; set => Set(ref showCellHints, value, nameof(ShowCellHints)); }
        [DefaultValue(true)] public virtual bool ShowColumnHeaderHints { get => showColumnHeaderHints; set => Set(ref showColumnHeaderHints, value, nameof(ShowColumnHeaderHints)); }
        [DefaultValue(true)] public virtual bool ShowFooterHints { get => showFooterHints; set => Set(ref showFooterHints, value, nameof(ShowFooterHints)); }
    }

    public class GridOptionsDetail : ViewBaseOptions
    {
        private DetailExpandButtonMode smartDetailExpandButtonMode = DetailExpandButtonMode.Default;
        private bool enableMasterViewMode = true, showDetailTabs = true, allowZoomDetail = true, smartDetailExpand = true, allowExpandEmptyDetails;
        [DefaultValue(true)] public virtual bool EnableMasterViewMode { get => enableMasterViewMode; set => Set(ref enableMasterViewMode, value, nameof(EnableMasterViewMode)); }
        [DefaultValue(true)] public virtual bool ShowDetailTabs { get => showDetailTabs; set => Set(ref showDetailTabs, value, nameof(ShowDetailTabs)); }
        [DefaultValue(true)] public virtual bool AllowZoomDetail { get => allowZoomDetail; set => Set(ref allowZoomDetail, value, nameof(AllowZoomDetail)); }
        [DefaultValue(true)] public virtual bool SmartDetailExpand { get => smartDetailExpand; set => Set(ref smartDetailExpand, value, nameof(SmartDetailExpand)); }
        [DefaultValue(DetailExpandButtonMode.Default)] public virtual DetailExpandButtonMode SmartDetailExpandButtonMode { get => smartDetailExpandButtonMode; set => Set(ref smartDetailExpandButtonMode, value, nameof(SmartDetailExpandButtonMode)); }
        [DefaultValue(false)] public virtual bool AllowExpandEmptyDetails { get => allowExpandEmptyDetails; set => Set(ref allowExpandEmptyDetails, value, nameof(AllowExpandEmptyDetails)); }
    }

    /// <summary>
    /// GridOptionsEditForm holds no settings in this stub. The real class holds the edit form's
    /// layout and behaviour options.
    /// </summary>
    public class GridOptionsEditForm : ViewBaseOptions { }
    /// <summary>
    /// GridViewOptionsImageLoad holds no settings in this stub. The real class holds the options
    /// for loading images asynchronously.
    /// </summary>
    public class GridViewOptionsImageLoad : ViewBaseOptions { }
    /// <summary>
    /// This stub keeps no settings and ignores the view it is given. The real class holds which
    /// marks, such as errors or the focused row, the scroll bar shows.
    /// </summary>
    public class GridOptionsScrollAnnotations : ViewBaseOptions { public GridOptionsScrollAnnotations() { } public GridOptionsScrollAnnotations(ColumnView view) { } }

    public enum GridAnimationType { Default, NeverAnimate, AnimateAllContent, AnimateFocusedItem }
    public enum DetailExpandButtonMode { Default, AlwaysEnabled, CheckAllDetails, CheckDefaultDetail }
    public enum RowVisibleState { Hidden, Visible, Partially }
    public enum GroupFooterShowMode { Hidden, VisibleIfExpanded, VisibleAlways }
    public enum NewItemRowPosition { None, Top, Bottom }
    public enum GridEditingMode { Default, Inplace, EditForm, EditFormInplace, EditFormInplaceHideCurrentRow }
    public enum GridMultiSelectMode { RowSelect, CellSelect, CheckBoxRowSelect }
}

namespace DevExpress.Utils
{
    /// <summary>Which parts of a grid view's layout are saved and restored.</summary>
    public class OptionsLayoutGrid : DevExpress.Utils.OptionsLayoutBase
    {
        /// <summary>The ratio of the screen scaling a restored layout was saved at to the current one (null: none restored, or saved at the same scaling).</summary>
        [Browsable(false)] public System.Drawing.SizeF? LayoutScaleFactor { get; set; }
        public OptionsLayoutGrid() { Columns = new OptionsColumnLayout(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)] public virtual OptionsColumnLayout Columns { get; }
        [DefaultValue(true)] public virtual bool StoreAllOptions { get; set; }
        [DefaultValue(true)] public virtual bool StoreAppearance { get; set; }
        [DefaultValue(true)] public virtual bool StoreDataSettings { get; set; } = true;
        [DefaultValue(true)] public virtual bool StoreVisualOptions { get; set; } = true;
        [DefaultValue(true)] public virtual bool StoreFormatRules { get; set; }
        public override void Assign(DevExpress.Utils.Controls.BaseOptions options)
        {
            base.Assign(options);
            if (options is OptionsLayoutGrid g) Columns.Assign(g.Columns);
        }
    }
}
