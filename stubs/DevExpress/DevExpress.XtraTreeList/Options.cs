// Stands in for the DevExpress.XtraTreeList option sets: plain settings; the view options the TreeView can show are applied on rebuild.
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.Utils.Controls;

using DevExpress.XtraTreeList.Columns;

namespace DevExpress.XtraTreeList
{

    public class TreeListOptionsBehavior : BaseOptions
    {
        public TreeListOptionsBehavior() { }
        /// <summary>
        /// This constructor ignores its TreeList argument, while the DevExpress class keeps the
        /// tree list it is given as the options' owner.
        /// </summary>
        public TreeListOptionsBehavior(TreeList treeList) { }
        private bool editable = true, readOnly, allowExpandOnDblClick = true, autoPopulateColumns = true, expandNodesOnLoad, allowIncrementalSearch,
            expandNodesOnIncrementalSearch, autoNodeHeight = true, enableFiltering, allowRecursiveNodeChecking, immediateEditor = true;
        private void Set<T>(ref T field, T value, string name) { if (Equals(field, value)) return; var old = field; field = value; OnChanged(name, old, value); }
        [DefaultValue(true)] public virtual bool Editable { get => editable; set => Set(ref editable, value, nameof(Editable)); }
        [DefaultValue(false)] public virtual bool ReadOnly { get => readOnly; set => Set(ref readOnly, value, nameof(ReadOnly)); }
        [DefaultValue(true)] public virtual bool AllowExpandOnDblClick { get => allowExpandOnDblClick; set => Set(ref allowExpandOnDblClick, value, nameof(AllowExpandOnDblClick)); }
        [DefaultValue(true)] public virtual bool AutoPopulateColumns { get => autoPopulateColumns; set => Set(ref autoPopulateColumns, value, nameof(AutoPopulateColumns)); }
        [DefaultValue(false)] public virtual bool ExpandNodesOnLoad { get => expandNodesOnLoad; set => Set(ref expandNodesOnLoad, value, nameof(ExpandNodesOnLoad)); }
        [DefaultValue(false)] public virtual bool AllowIncrementalSearch { get => allowIncrementalSearch; set => Set(ref allowIncrementalSearch, value, nameof(AllowIncrementalSearch)); }
        [DefaultValue(false)] public virtual bool ExpandNodesOnIncrementalSearch { get => expandNodesOnIncrementalSearch; set => Set(ref expandNodesOnIncrementalSearch, value, nameof(ExpandNodesOnIncrementalSearch)); }
        [DefaultValue(true)] public virtual bool AutoNodeHeight { get => autoNodeHeight; set => Set(ref autoNodeHeight, value, nameof(AutoNodeHeight)); }
        [DefaultValue(false)] public virtual bool EnableFiltering { get => enableFiltering; set => Set(ref enableFiltering, value, nameof(EnableFiltering)); }
        [DefaultValue(false)] public virtual bool AllowRecursiveNodeChecking { get => allowRecursiveNodeChecking; set => Set(ref allowRecursiveNodeChecking, value, nameof(AllowRecursiveNodeChecking)); }
        /// <summary>
        /// PopulateServiceColumns and ResizeNodes are plain auto-properties here, so setting them
        /// raises no OnChanged; the DevExpress option setters report every change through
        /// OnChanged.
        /// </summary>
        [DefaultValue(true)] public virtual bool PopulateServiceColumns { get; set; }
        [DefaultValue(true)] public virtual bool ResizeNodes { get; set; } = true;
        [DefaultValue(true)] public virtual bool ImmediateEditor { get => immediateEditor; set => Set(ref immediateEditor, value, nameof(ImmediateEditor)); }
        private bool allowIndeterminateCheckState;
        /// <summary>Whether a node's check box also takes the indeterminate state (kept; the TreeView shows two states).</summary>
        [DefaultValue(false)] public virtual bool AllowIndeterminateCheckState { get => allowIndeterminateCheckState; set => Set(ref allowIndeterminateCheckState, value, nameof(AllowIndeterminateCheckState)); }
    }

    public class TreeListOptionsView : BaseOptions
    {
        public TreeListOptionsView() { }
        /// <summary>
        /// This constructor ignores its TreeList argument, while the DevExpress class keeps the
        /// tree list it is given as the options' owner.
        /// </summary>
        public TreeListOptionsView(TreeList treeList) { }
        private bool showCheckBoxes, showRoot = true, showColumns = true, showButtons = true, showSummaryFooter, showRowFooterSummary, showIndicator = true,
            showHorzLines = true, showVertLines = true, autoWidth = true, showAutoFilterRow, showPreview, enableAppearanceEvenRow, enableAppearanceOddRow;
        private DefaultNodeCheckBoxStyle checkBoxStyle = DefaultNodeCheckBoxStyle.Default;
        private void Set<T>(ref T field, T value, string name) { if (Equals(field, value)) return; var old = field; field = value; OnChanged(name, old, value); }
        [DefaultValue(false)] public virtual bool ShowCheckBoxes { get => showCheckBoxes; set => Set(ref showCheckBoxes, value, nameof(ShowCheckBoxes)); }
        [DefaultValue(true)] public virtual bool ShowRoot { get => showRoot; set => Set(ref showRoot, value, nameof(ShowRoot)); }
        [DefaultValue(true)] public virtual bool ShowColumns { get => showColumns; set => Set(ref showColumns, value, nameof(ShowColumns)); }
        [DefaultValue(true)] public virtual bool ShowButtons { get => showButtons; set => Set(ref showButtons, value, nameof(ShowButtons)); }
        [DefaultValue(false)] public virtual bool ShowSummaryFooter { get => showSummaryFooter; set => Set(ref showSummaryFooter, value, nameof(ShowSummaryFooter)); }
        [DefaultValue(false)] public virtual bool ShowRowFooterSummary { get => showRowFooterSummary; set => Set(ref showRowFooterSummary, value, nameof(ShowRowFooterSummary)); }
        [DefaultValue(true)] public virtual bool ShowIndicator { get => showIndicator; set => Set(ref showIndicator, value, nameof(ShowIndicator)); }
        [DefaultValue(true)] public virtual bool ShowHorzLines { get => showHorzLines; set => Set(ref showHorzLines, value, nameof(ShowHorzLines)); }
        [DefaultValue(true)] public virtual bool ShowVertLines { get => showVertLines; set => Set(ref showVertLines, value, nameof(ShowVertLines)); }
        [DefaultValue(true)] public virtual bool AutoWidth { get => autoWidth; set => Set(ref autoWidth, value, nameof(AutoWidth)); }
        [DefaultValue(false)] public virtual bool ShowAutoFilterRow { get => showAutoFilterRow; set => Set(ref showAutoFilterRow, value, nameof(ShowAutoFilterRow)); }
        [DefaultValue(false)] public virtual bool ShowPreview { get => showPreview; set => Set(ref showPreview, value, nameof(ShowPreview)); }
        /// <summary>
        /// ShowFilterPanelMode and NewItemRowPosition are plain auto-properties that raise no
        /// OnChanged, unlike the DevExpress setters, which notify on each change.
        /// </summary>
        [DefaultValue(ShowFilterPanelMode.Default)] public virtual ShowFilterPanelMode ShowFilterPanelMode { get; set; }
        [DefaultValue(NewItemRowPosition.None)] public virtual NewItemRowPosition NewItemRowPosition { get; set; }
        [DefaultValue(DefaultNodeCheckBoxStyle.Default)] public virtual DefaultNodeCheckBoxStyle CheckBoxStyle { get => checkBoxStyle; set => Set(ref checkBoxStyle, value, nameof(CheckBoxStyle)); }
    }

    public class TreeListOptionsSelection : BaseOptions
    {
        private bool multiSelect, enableAppearanceFocusedCell = true, enableAppearanceFocusedRow = true, useIndicatorForSelection = true, invertSelection;
        private void Set<T>(ref T field, T value, string name) { if (Equals(field, value)) return; var old = field; field = value; OnChanged(name, old, value); }
        [DefaultValue(false)] public virtual bool MultiSelect { get => multiSelect; set => Set(ref multiSelect, value, nameof(MultiSelect)); }
        [DefaultValue(true)] public virtual bool EnableAppearanceFocusedCell { get => enableAppearanceFocusedCell; set => Set(ref enableAppearanceFocusedCell, value, nameof(EnableAppearanceFocusedCell)); }
        [DefaultValue(true)] public virtual bool EnableAppearanceFocusedRow { get => enableAppearanceFocusedRow; set => Set(ref enableAppearanceFocusedRow, value, nameof(EnableAppearanceFocusedRow)); }
        [DefaultValue(true)] public virtual bool UseIndicatorForSelection { get => useIndicatorForSelection; set => Set(ref useIndicatorForSelection, value, nameof(UseIndicatorForSelection)); }
        [DefaultValue(false)] public virtual bool InvertSelection { get => invertSelection; set => Set(ref invertSelection, value, nameof(InvertSelection)); }
    }

    public class TreeListOptionsMenu : BaseOptions
    {
        private bool enableColumnMenu = true, enableFooterMenu = true, enableNodeMenu = true, showExpandCollapseItems = true;
        private void Set<T>(ref T field, T value, string name) { if (Equals(field, value)) return; var old = field; field = value; OnChanged(name, old, value); }
        [DefaultValue(true)] public virtual bool EnableColumnMenu { get => enableColumnMenu; set => Set(ref enableColumnMenu, value, nameof(EnableColumnMenu)); }
        [DefaultValue(true)] public virtual bool EnableFooterMenu { get => enableFooterMenu; set => Set(ref enableFooterMenu, value, nameof(EnableFooterMenu)); }
        [DefaultValue(true)] public virtual bool EnableNodeMenu { get => enableNodeMenu; set => Set(ref enableNodeMenu, value, nameof(EnableNodeMenu)); }
        /// <summary>
        /// ShowAddNodeItems and ShowAutoFilterRowItem raise no OnChanged when set, unlike the
        /// DevExpress setters.
        /// </summary>
        [DefaultValue(DefaultBoolean.Default)] public virtual DefaultBoolean ShowAddNodeItems { get; set; }
        [DefaultValue(true)] public virtual bool ShowAutoFilterRowItem { get; set; } = true;
        [DefaultValue(true)] public virtual bool ShowExpandCollapseItems { get => showExpandCollapseItems; set => Set(ref showExpandCollapseItems, value, nameof(ShowExpandCollapseItems)); }
    }

    public class TreeListOptionsDragAndDrop : BaseOptions
    {
        /// <summary>
        /// None of these drag-and-drop settings raises OnChanged when set, unlike DevExpress, where
        /// each option setter reports its change.
        /// </summary>
        [DefaultValue(DragNodesMode.None)] public virtual DragNodesMode DragNodesMode { get; set; }
        [DefaultValue(DropNodesMode.Default)] public virtual DropNodesMode DropNodesMode { get; set; }
        [DefaultValue(false)] public virtual bool CanCloneNodesOnDrop { get; set; }
    }


    public class TreeListOptionsCustomization : BaseOptions
    {
        /// <summary>
        /// None of these customization settings raises OnChanged when set, unlike the DevExpress
        /// option setters.
        /// </summary>
        [DefaultValue(true)] public virtual bool AllowColumnMoving { get; set; } = true;
        [DefaultValue(true)] public virtual bool AllowColumnResizing { get; set; } = true;
        [DefaultValue(true)] public virtual bool AllowSort { get; set; } = true;
        [DefaultValue(true)] public virtual bool AllowFilter { get; set; } = true;
        [DefaultValue(true)] public virtual bool AllowQuickHideColumns { get; set; } = true;
    }

    public class TreeListOptionsFilter : BaseOptions
    {
        /// <summary>
        /// None of these filter settings raises OnChanged when set, unlike the DevExpress option
        /// setters.
        /// </summary>
        [DefaultValue(true)] public virtual bool AllowFilterEditor { get; set; } = true;
        [DefaultValue(FilterMode.Default)] public virtual FilterMode FilterMode { get; set; }
        [DefaultValue(false)] public virtual bool ExpandNodesOnFiltering { get; set; }
    }

    public class TreeListOptionsNavigation : BaseOptions
    {
        /// <summary>
        /// None of these navigation settings raises OnChanged when set, unlike the DevExpress
        /// option setters.
        /// </summary>
        [DefaultValue(true)] public virtual bool AutoMoveRowFocus { get; set; } = true;
        [DefaultValue(false)] public virtual bool EnterMovesNextColumn { get; set; }
    }

    public class TreeListOptionsPrint : BaseOptions
    {
        /// <summary>
        /// None of these print settings raises OnChanged when set, unlike the DevExpress option
        /// setters.
        /// </summary>
        [DefaultValue(true)] public virtual bool PrintTree { get; set; } = true;
        [DefaultValue(true)] public virtual bool PrintHorzLines { get; set; } = true;
        [DefaultValue(true)] public virtual bool PrintVertLines { get; set; } = true;
        [DefaultValue(false)] public virtual bool AutoRowHeight { get; set; }
        [DefaultValue(true)] public virtual bool AutoWidth { get; set; } = true;
    }

    public class TreeListOptionsClipboard : BaseOptions
    {
        public TreeListOptionsClipboard() { }
        public TreeListOptionsClipboard(bool copyColumnHeaders) { CopyColumnHeaders = copyColumnHeaders ? DefaultBoolean.True : DefaultBoolean.False; }
        /// <summary>
        /// None of these clipboard settings raises OnChanged when set, unlike the DevExpress option
        /// setters.
        /// </summary>
        [DefaultValue(DefaultBoolean.Default)] public virtual DefaultBoolean CopyColumnHeaders { get; set; }
        [DefaultValue(DefaultBoolean.Default)] public virtual DefaultBoolean AllowCopy { get; set; }
    }

    /// <summary>Which parts of the tree's layout are saved and restored.</summary>
    public class OptionsLayoutTreeList : OptionsLayoutBase
    {
        [DefaultValue(true)] public virtual bool StoreAllOptions { get; set; }
        [DefaultValue(true)] public virtual bool StoreAppearance { get; set; }
        [DefaultValue(true)] public virtual bool AddNewColumns { get; set; } = true;
        [DefaultValue(true)] public virtual bool RemoveOldColumns { get; set; } = true;
    }

    public enum NewItemRowPosition { None, Top, Bottom }
    public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedRow, ShowForFocusedCell, ShowOnlyInEditor }
    public enum TreeListState { Regular, Editing, IncrementalSearch, ColumnPressed, ColumnDragging, ColumnSizing, NodeDragging, NodePressed, OuterDragging, RowSizing }
    public enum ShowFilterPanelMode { Default, ShowAlways, Never }
    public enum DefaultNodeCheckBoxStyle { Default, Check, Radio }
    public enum DragNodesMode { None, Single, Multiple }
    public enum DropNodesMode { Default, Standard, Advanced }
    public enum FilterMode { Default, Standard, Smart, Extended, ParentBranch, EntireBranch, Matches, DisplayText, Value }
}

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListOptionsFind : BaseOptions
    {
        public TreeListOptionsFind() { }
        public TreeListOptionsFind(TreeList treeList) { }
        [DefaultValue(true)] public virtual bool AllowFindPanel { get; set; } = true;
        [DefaultValue(false)] public virtual bool AlwaysVisible { get; set; }
        /// <summary>Typing in a column searches its nodes (TreeList.CanIncrementalSearch reads it).</summary>
        [DefaultValue(false)] public virtual bool AllowIncrementalSearch { get; set; }
        /// <summary>An incremental search expands the nodes it passes through.</summary>
        [DefaultValue(false)] public virtual bool ExpandNodesOnIncrementalSearch { get; set; }
    }
}
