// Stands in for DevExpress.XtraGrid.Views.Grid.GridView: the tabular view (rows and columns); the grid's DataGridView raises its click and style events.
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridView : ColumnView
    {
        private readonly GridGroupSummaryItemCollection groupSummary;
        private GridOptionsCustomization optionsCustomization;
        private GridOptionsMenu optionsMenu;
        private GridOptionsNavigation optionsNavigation;
        private GridOptionsClipboard optionsClipboard;
        private GridOptionsHint optionsHint;
        private GridOptionsDetail optionsDetail;
        private GridOptionsEditForm optionsEditForm;
        private GridViewOptionsImageLoad optionsImageLoad;
        private GridOptionsScrollAnnotations optionsScrollAnnotations;
        private int topRowIndex;

        public GridView()
        {
            groupSummary = new GridGroupSummaryItemCollection(this);
            groupSummary.CollectionChanged += (s, e) => OnSummaryCollectionChanged(s, e);
        }
        public GridView(GridControl ownerGrid) : this() { if (ownerGrid != null) SetGridControl(ownerGrid); }

        protected override string ViewName => "GridView";

        #region options
        public new GridOptionsView OptionsView => base.OptionsView as GridOptionsView;
        public new GridOptionsBehavior OptionsBehavior => base.OptionsBehavior as GridOptionsBehavior;
        public new GridOptionsSelection OptionsSelection => base.OptionsSelection as GridOptionsSelection;
        public new GridOptionsFilter OptionsFilter => base.OptionsFilter as GridOptionsFilter;
        public new GridViewOptionsFind OptionsFind => base.OptionsFind as GridViewOptionsFind;
        public new GridOptionsPrint OptionsPrint => base.OptionsPrint as GridOptionsPrint;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GridOptionsCustomization OptionsCustomization => optionsCustomization ?? (optionsCustomization = Hook(CreateOptionsCustomization()));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GridOptionsMenu OptionsMenu => optionsMenu ?? (optionsMenu = Hook(CreateOptionsMenu()));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GridOptionsNavigation OptionsNavigation => optionsNavigation ?? (optionsNavigation = Hook(CreateOptionsNavigation()));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GridOptionsClipboard OptionsClipboard => optionsClipboard ?? (optionsClipboard = Hook(CreateOptionsClipboard()));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GridOptionsHint OptionsHint => optionsHint ?? (optionsHint = Hook(CreateOptionsHint()));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GridOptionsDetail OptionsDetail => optionsDetail ?? (optionsDetail = Hook(CreateOptionsDetail()));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GridOptionsEditForm OptionsEditForm => optionsEditForm ?? (optionsEditForm = Hook(CreateOptionsEditForm()));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GridViewOptionsImageLoad OptionsImageLoad => optionsImageLoad ?? (optionsImageLoad = Hook(CreateOptionsImageLoad()));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GridOptionsScrollAnnotations OptionsScrollAnnotations => optionsScrollAnnotations ?? (optionsScrollAnnotations = Hook(CreateOptionsScrollAnnotations()));

        protected override ColumnViewOptionsView CreateOptionsView() => new GridOptionsView();
        protected override ColumnViewOptionsBehavior CreateOptionsBehavior() => new GridOptionsBehavior();
        protected override ColumnViewOptionsSelection CreateOptionsSelection() => new GridOptionsSelection();
        protected override ColumnViewOptionsFilter CreateOptionsFilter() => new GridOptionsFilter();
        protected override ColumnViewOptionsFind CreateOptionsFind() => new GridViewOptionsFind();
        protected override ViewPrintOptionsBase CreateOptionsPrint() => new GridOptionsPrint();
        protected override OptionsLayoutBase CreateOptionsLayout() => new OptionsLayoutGrid();
        protected virtual GridOptionsCustomization CreateOptionsCustomization() => new GridOptionsCustomization();
        protected virtual GridOptionsMenu CreateOptionsMenu() => new GridOptionsMenu();
        protected virtual GridOptionsNavigation CreateOptionsNavigation() => new GridOptionsNavigation();
        protected virtual GridOptionsClipboard CreateOptionsClipboard() => new GridOptionsClipboard();
        protected virtual GridOptionsHint CreateOptionsHint() => new GridOptionsHint();
        protected virtual GridOptionsDetail CreateOptionsDetail() => new GridOptionsDetail();
        protected virtual GridOptionsEditForm CreateOptionsEditForm() => new GridOptionsEditForm();
        protected virtual GridViewOptionsImageLoad CreateOptionsImageLoad() => new GridViewOptionsImageLoad();
        protected virtual GridOptionsScrollAnnotations CreateOptionsScrollAnnotations() => new GridOptionsScrollAnnotations();
        #endregion

        #region layout
        [DefaultValue(-1)] public int RowHeight { get; set; } = -1;
        [DefaultValue(-1)] public int ColumnPanelRowHeight { get; set; } = -1;
        [DefaultValue(-1)] public int FooterPanelHeight { get; set; } = -1;
        [DefaultValue(-1)] public int GroupRowHeight { get; set; } = -1;
        [DefaultValue(-1)] public int IndicatorWidth { get; set; } = -1;
        [DefaultValue(0)] public int LevelIndent { get; set; }
        [DefaultValue(0)] public int PreviewIndent { get; set; }
        [DefaultValue("")] public string PreviewFieldName { get; set; } = string.Empty;
        [DefaultValue(0)] public int PreviewLineCount { get; set; }
        [DefaultValue(DrawFocusRectStyle.CellFocus)] public DrawFocusRectStyle FocusRectStyle { get; set; } = DrawFocusRectStyle.CellFocus;
        [Localizable(true), DefaultValue("")] public string GroupPanelText { get; set; } = string.Empty;
        [Localizable(true), DefaultValue("")] public string NewItemRowText { get; set; } = string.Empty;
        [DefaultValue("")] public string GroupFormat { get; set; } = "{0}: [#image]{1} {2}";
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)] public GridGroupSummaryItemCollection GroupSummary => groupSummary;
        public override int TopRowIndex
        {
            get => topRowIndex;
            set { topRowIndex = Math.Max(0, Math.Min(value, RowCount - 1)); GridControl?.OnViewFocusedRowChanged(this); }
        }
        [Browsable(false)] public bool IsEditorFocused => ActiveEditor != null && ActiveEditor.Focused;
        /// <summary>
        /// This is always false in this stub. DevExpress GridView reports true while a column or
        /// row is being resized.
        /// </summary>
        [Browsable(false)] public bool IsSizingState => false;
        [Browsable(false)] public new GridViewInfo ViewInfo => (GridViewInfo)base.ViewInfo;
        protected override DevExpress.XtraGrid.Views.Base.ViewInfo.BaseViewInfo CreateNullViewInfo() => new GridViewInfo(this);
        internal override DevExpress.XtraGrid.Views.Base.Handler.BaseViewHandler CreateDefaultHandler() => new DevExpress.XtraGrid.Views.Grid.Handler.GridHandler(this);
        private int state;
        [Browsable(false)] public GridState State => (GridState)state;
        /// <summary>Switches the view's state (editing, sizing...).</summary>
        protected virtual void SetState(int value) => state = value;
        protected void SetState(GridState value) => SetState((int)value);
        [Browsable(false)] public bool IsDefaultState => state == (int)GridState.Normal;
        protected virtual bool IsLookupView => false;
        protected int StateInt => state;
        /// <summary>The level of the grid's level tree this view shows.</summary>
        [Browsable(false)] public GridLevelNode LevelNode => GridControl?.LevelTree;
        /// <summary>Whether a row is shown in the grid.</summary>
        public RowVisibleState IsRowVisible(int rowHandle)
        {
            var host = GridControl?.ViewHost;
            if (host == null || !IsDataRow(rowHandle) || rowHandle >= host.RowCount) return RowVisibleState.Hidden;
            if (host.Rows[rowHandle].Displayed) return host.GetRowDisplayRectangle(rowHandle, false).Height < host.Rows[rowHandle].Height ? RowVisibleState.Partially : RowVisibleState.Visible;
            return RowVisibleState.Hidden;
        }
        protected void InternalSetTopRowIndex(int topRowIndex) => TopRowIndex = topRowIndex;
        public void RefreshEditor(bool updateEditorValue) { if (updateEditorValue && ActiveEditor != null) ActiveEditor.EditValue = GetFocusedRowCellValue(FocusedColumn); }
        protected void VisualClientUpdateTotalSummary() => RefreshSummaries();
        /// <summary>Recomputes the summaries after the summary items changed.</summary>
        protected void SynchronizeSummary() => RefreshSummaries();
        protected bool IsViewInfoReady => GridControl != null && GridControl.IsHandleCreated;
        protected virtual void InitializeDataParameters() { }
        protected void SetFocusedRowModifiedCore(bool modified) { if (modified) SetFocusedRowModified(); }
        /// <summary>Whether the focused row may be left (its changes post and validate).</summary>
        protected bool CheckCanLeaveCurrentRow(bool raiseUpdateCurrentRow) => !raiseUpdateCurrentRow || UpdateCurrentRow();
        /// <summary>Whether the data controller works without the binding context's currency manager.</summary>
        /// <summary>The object under the mouse that the tool tip is about.</summary>
        protected object GetHintObjectInfo() => GridControl == null ? null : CalcHitInfo(GridControl.PointToClient(System.Windows.Forms.Control.MousePosition));
        /// <summary>Master-detail (no detail views are shown).</summary>
        public void SetMasterRowExpanded(int rowHandle, bool expanded) { }
        public void SetMasterRowExpanded(int rowHandle, string relationName, bool expanded) { }
        /// <summary>Opens the focused cell's editor for a click (as the editor-show mode asks).</summary>
        protected internal void ShowEditorOnMouse(bool onMouseDown) => ShowEditorOnMouse(onMouseDown, null);
        protected internal void ShowEditorOnMouse(bool onMouseDown, DevExpress.Utils.DXMouseEventArgs e) => ShowEditorByMouse();
        /// <summary>
        /// Master-detail queries give fixed answers in this stub: there is no relation index, no
        /// detail view, and no master row is ever expanded. The expand and collapse calls below do
        /// nothing. DevExpress GridView returns real relations and detail views for expanded master
        /// rows.
        /// </summary>
        public int GetRelationIndex(int rowHandle, string relationName) => -1;
        public BaseView GetDetailView(int rowHandle, int relationIndex) => null;
        /// <summary>The horizontal scroll position.</summary>
        [Browsable(false)] public int LeftCoord { get; set; }
        /// <summary>The column chooser form while it is shown.</summary>
        [Browsable(false)] public System.Windows.Forms.Form CustomizationForm { get; protected set; }
        [Browsable(false)] public Rectangle CustomizationFormBounds { get; set; }
        /// <summary>The view's layout information.</summary>
        public DevExpress.XtraGrid.Views.Base.ViewInfo.BaseViewInfo GetViewInfo() => ViewInfo;
        public void VisualClientUpdateLayout() => LayoutChanged();
        public void ClearDocument() { }
        /// <summary>
        /// Both PDF and RTF export only write the output of ExportToText to the file, unlike
        /// DevExpress, which produces a PDF or RTF document.
        /// </summary>
        public void ExportToPdf(string filePath) => ExportToText(filePath);
        public void ExportToRtf(string filePath) => ExportToText(filePath);
        protected virtual void RaiseFilterPopupEvent(FilterPopup filterPopup) { }
        private int summaryLock;
        public void BeginSummaryUpdate() => summaryLock++;
        public void EndSummaryUpdate() { if (summaryLock > 0 && --summaryLock == 0) RefreshSummaries(); }
        public void RefreshSummaries() => RefreshSummaries(false, false);
        protected void RefreshSummaries(bool updateGroupSummaries, bool updateTotalSummaries) { if (summaryLock == 0) GridControl?.Invalidate(); }
        /// <summary>The group summary item shown in a column for a group row (none: there are no group rows), and its value.</summary>
        protected System.Collections.DictionaryEntry GetRowSummaryItem(int rowHandle, GridColumn column)
        {
            var item = GroupSummary.Cast<GridGroupSummaryItem>().FirstOrDefault(s => s.ShowInGroupColumnFooter == column);
            return new System.Collections.DictionaryEntry(item, item?.SummaryValue);
        }
        /// <summary>
        /// A non-negative handle comes back unchanged, and any negative handle gives
        /// GridControl.InvalidRowHandle. DevExpress maps a group row's negative handle to a data
        /// row inside that group.
        /// </summary>
        public int GetDataRowHandleByGroupRowHandle(int groupRowHandle) => groupRowHandle >= 0 ? groupRowHandle : GridControl.InvalidRowHandle;
        public bool GetMasterRowExpanded(int rowHandle) => false;
        public void ExpandMasterRow(int rowHandle) { }
        public void CollapseDetails(int rowHandle) { }
        public void CollapseAllDetails() { }
        protected virtual bool AllowColumnVisibleOrderBehavior => true;
        protected virtual DevExpress.XtraGrid.Scrolling.ScrollInfo CreateScrollInfo() => new DevExpress.XtraGrid.Scrolling.ScrollInfo(this);
        [Browsable(false)] public DevExpress.XtraGrid.Scrolling.ScrollInfo ScrollInfo => scrollInfo ?? (scrollInfo = CreateScrollInfo());
        private DevExpress.XtraGrid.Scrolling.ScrollInfo scrollInfo;
        protected override DevExpress.XtraGrid.Views.Printing.BaseViewPrintInfo CreatePrintInfoInstance(DevExpress.XtraGrid.Views.Printing.PrintInfoArgs args) => new DevExpress.XtraGrid.Views.Printing.GridViewPrintInfo(args);
        /// <summary>The editor a cell is edited with (CustomRowCellEditForEditing may replace it).</summary>
        protected virtual RepositoryItem RequestCellEditor(GridCellInfo cell)
        {
            var e = new CustomRowCellEditEventArgs(cell.RowHandle, cell.Column, GetRowCellRepositoryItem(cell.RowHandle, cell.Column));
            (Events[customRowCellEditForEditing] as CustomRowCellEditEventHandler)?.Invoke(this, e);
            return e.RepositoryItem;
        }
        protected virtual void ActivateEditor(GridCellInfo cell) => ShowEditor();
        protected virtual ToolTipControlInfo GetCellEditToolTipInfo(DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo vi, Point p, int rowHandle, GridColumn column) => null;
        /// <summary>The error text of a cell (IDXDataErrorInfo of the row).</summary>
        protected virtual string GetColumnError(int rowHandle, GridColumn column)
        {
            if (rowHandle == FocusedRowHandle && column != null && columnErrors.TryGetValue(column, out var set)) return set.Key;
            if (rowHandle == FocusedRowHandle && column == null && !string.IsNullOrEmpty(rowError)) return rowError;
            if (GetRow(rowHandle) is IDataErrorInfo info && column != null) return info[column.FieldName] ?? string.Empty;
            return string.Empty;
        }
        internal string GetCellErrorText(int rowHandle, GridColumn column) => GetColumnError(rowHandle, column);
        private readonly System.Collections.Generic.Dictionary<GridColumn, System.Collections.Generic.KeyValuePair<string, DevExpress.XtraEditors.DXErrorProvider.ErrorType>> columnErrors =
            new System.Collections.Generic.Dictionary<GridColumn, System.Collections.Generic.KeyValuePair<string, DevExpress.XtraEditors.DXErrorProvider.ErrorType>>();
        private string rowError;
        /// <summary>Marks a cell of the focused row (or the row itself, for a null column) as wrong; an empty text clears it.</summary>
        public void SetColumnError(GridColumn column, string errorText) => SetColumnError(column, errorText, DevExpress.XtraEditors.DXErrorProvider.ErrorType.Default);
        public void SetColumnError(GridColumn column, string errorText, DevExpress.XtraEditors.DXErrorProvider.ErrorType errorType)
        {
            if (column == null) rowError = errorText;
            else if (string.IsNullOrEmpty(errorText)) columnErrors.Remove(column);
            else columnErrors[column] = new System.Collections.Generic.KeyValuePair<string, DevExpress.XtraEditors.DXErrorProvider.ErrorType>(errorText, errorType);
            GridControl?.ViewHost?.Invalidate();
        }
        public void ClearColumnErrors() { columnErrors.Clear(); rowError = null; GridControl?.ViewHost?.Invalidate(); }
        [Browsable(false)] public bool HasColumnErrors => columnErrors.Count > 0 || !string.IsNullOrEmpty(rowError);
        /// <summary>The error text of a cell of the focused row.</summary>
        public string GetColumnError(GridColumn column) => GetColumnError(FocusedRowHandle, column);
        protected virtual DevExpress.XtraEditors.DXErrorProvider.ErrorType GetColumnErrorType(int rowHandle, GridColumn column) =>
            rowHandle == FocusedRowHandle && column != null && columnErrors.TryGetValue(column, out var set) ? set.Value : string.IsNullOrEmpty(GetColumnError(rowHandle, column)) ? DevExpress.XtraEditors.DXErrorProvider.ErrorType.None : DevExpress.XtraEditors.DXErrorProvider.ErrorType.Default;
        protected virtual void OnRowMouseEnter(int rowHandle) { }
        protected virtual void OnRowMouseLeave(int rowHandle) { }
        protected virtual void OnSummaryCollectionChanged(object sender, CollectionChangeEventArgs e) => LayoutChanged();
        /// <summary>Pushes the sort and grouping to the data and re-sorts the rows.</summary>
        protected virtual void SynchronizeSortingAndGrouping(bool force) { RefreshData(); appliedGroupCount = GroupCount; }
        protected virtual void OnDataManager_CustomSummaryEvent(object sender, DevExpress.Data.CustomSummaryEventArgs e) =>
            (Events[customSummaryCalculate] as DevExpress.Data.CustomSummaryEventHandler)?.Invoke(this, e);
        public virtual int FixedLineWidth { get; set; } = 2;
        #endregion

        #region groups
        /// <summary>
        /// Grouping is not modelled in this stub. No row is a group row, every row is at level 0
        /// and reports expanded, the group value is null, its text is empty, and the expand and
        /// collapse calls do nothing. DevExpress GridView builds group rows with negative handles
        /// when columns are grouped.
        /// </summary>
        public override bool IsGroupRow(int rowHandle) => false;
        public int GetChildRowCount(int rowHandle) => 0;
        public int GetChildRowHandle(int rowHandle, int childIndex) => GridControl.InvalidRowHandle;
        public int GetParentRowHandle(int rowHandle) => GridControl.InvalidRowHandle;
        public int GetRowLevel(int rowHandle) => 0;
        public bool GetRowExpanded(int rowHandle) => true;
        public void SetRowExpanded(int rowHandle, bool expanded) { }
        public void SetRowExpanded(int rowHandle, bool expanded, bool recursive) { }
        public void ExpandAllGroups() { }
        public void CollapseAllGroups() { }
        public void ExpandGroupRow(int rowHandle) { }
        public void CollapseGroupRow(int rowHandle) { }
        public virtual object GetGroupRowValue(int rowHandle) => null;
        public virtual object GetGroupRowValue(int rowHandle, GridColumn column) => null;
        public virtual string GetGroupRowDisplayText(int rowHandle) => GetGroupRowDisplayText(rowHandle, false, out _);
        protected virtual string GetGroupRowDisplayText(int rowHandle, bool fullText, out string groupValueDisplayText)
        {
            groupValueDisplayText = string.Empty;
            return string.Empty;
        }
        protected virtual string GetGroupRowDisplayText(int rowHandle, GridColumn column, object value, FormatInfo format) => format != null ? format.GetDisplayText(value) : Convert.ToString(value);
        #endregion

        #region hit test
        /// <summary>What lies at a point of the grid: the row and column of the DataGridView cell there.</summary>
        public virtual GridHitInfo CalcHitInfo(Point pt)
        {
            var info = new GridHitInfo { HitPoint = pt, View = this };
            var host = GridControl?.ViewHost;
            if (host == null) return info;
            var hit = host.HitTest(pt.X - host.Left, pt.Y - host.Top);
            switch (hit.Type)
            {
                case DataGridViewHitTestType.Cell:
                    info.HitTest = GridHitTest.RowCell;
                    info.RowHandle = hit.RowIndex;
                    info.Column = host.Columns[hit.ColumnIndex].Tag as GridColumn;
                    break;
                case DataGridViewHitTestType.ColumnHeader:
                    info.HitTest = GridHitTest.Column;
                    info.Column = host.Columns[hit.ColumnIndex].Tag as GridColumn;
                    break;
                case DataGridViewHitTestType.RowHeader:
                    info.HitTest = GridHitTest.RowIndicator;
                    info.RowHandle = hit.RowIndex;
                    break;
                case DataGridViewHitTestType.TopLeftHeader:
                    info.HitTest = GridHitTest.ColumnButton;
                    break;
                // Any other area of the DataGridView, such as blank space below the rows, is
                // reported as EmptyRow. DevExpress GridView tells apart further zones, such as the
                // group panel, the footer and the filter panel, which have no counterpart in this
                // stub.
                default:
                    info.HitTest = GridHitTest.EmptyRow;
                    break;
            }
            return info;
        }
        public GridHitInfo CalcHitInfo(int x, int y) => CalcHitInfo(new Point(x, y));
        #endregion

        #region events
        private static readonly object rowClick = new object(), rowCellClick = new object(), rowStyle = new object(), rowCellStyle = new object(),
            customDrawCell = new object(), customDrawRowIndicator = new object(), customDrawColumnHeader = new object(), customDrawFooterCell = new object(),
            customDrawGroupRow = new object(), customDrawFooter = new object(), customDrawRowFooter = new object(),
            popupMenuShowing = new object(), customRowCellEdit = new object(), customRowCellEditForEditing = new object(),
            calcRowHeight = new object(), topRowChanged = new object(), masterRowExpanded = new object(), customSummaryCalculate = new object(),
            groupRowCollapsed = new object(), groupRowExpanded = new object(), endGrouping = new object(), customDrawEmptyForeground = new object(),
            customColumnGroup = new object(), gridMenuItemClick = new object();

        public event GridMenuItemClickEventHandler GridMenuItemClick { add => Events.AddHandler(gridMenuItemClick, value); remove => Events.RemoveHandler(gridMenuItemClick, value); }
        protected internal virtual void RaiseGridMenuItemClick(GridMenuItemClickEventArgs e) => (Events[gridMenuItemClick] as GridMenuItemClickEventHandler)?.Invoke(this, e);
        public event RowClickEventHandler RowClick { add => Events.AddHandler(rowClick, value); remove => Events.RemoveHandler(rowClick, value); }
        public event RowCellClickEventHandler RowCellClick { add => Events.AddHandler(rowCellClick, value); remove => Events.RemoveHandler(rowCellClick, value); }
        public event RowStyleEventHandler RowStyle { add => Events.AddHandler(rowStyle, value); remove => Events.RemoveHandler(rowStyle, value); }
        public event RowCellStyleEventHandler RowCellStyle { add => Events.AddHandler(rowCellStyle, value); remove => Events.RemoveHandler(rowCellStyle, value); }
        public event RowCellCustomDrawEventHandler CustomDrawCell { add => Events.AddHandler(customDrawCell, value); remove => Events.RemoveHandler(customDrawCell, value); }
        public event RowIndicatorCustomDrawEventHandler CustomDrawRowIndicator { add => Events.AddHandler(customDrawRowIndicator, value); remove => Events.RemoveHandler(customDrawRowIndicator, value); }
        public event ColumnHeaderCustomDrawEventHandler CustomDrawColumnHeader { add => Events.AddHandler(customDrawColumnHeader, value); remove => Events.RemoveHandler(customDrawColumnHeader, value); }
        public event FooterCellCustomDrawEventHandler CustomDrawFooterCell { add => Events.AddHandler(customDrawFooterCell, value); remove => Events.RemoveHandler(customDrawFooterCell, value); }
        public event RowObjectCustomDrawEventHandler CustomDrawGroupRow { add => Events.AddHandler(customDrawGroupRow, value); remove => Events.RemoveHandler(customDrawGroupRow, value); }
        public event RowObjectCustomDrawEventHandler CustomDrawFooter { add => Events.AddHandler(customDrawFooter, value); remove => Events.RemoveHandler(customDrawFooter, value); }
        public event RowObjectCustomDrawEventHandler CustomDrawRowFooter { add => Events.AddHandler(customDrawRowFooter, value); remove => Events.RemoveHandler(customDrawRowFooter, value); }
        public event CustomDrawEventHandler CustomDrawEmptyForeground { add => Events.AddHandler(customDrawEmptyForeground, value); remove => Events.RemoveHandler(customDrawEmptyForeground, value); }
        public event PopupMenuShowingEventHandler PopupMenuShowing { add => Events.AddHandler(popupMenuShowing, value); remove => Events.RemoveHandler(popupMenuShowing, value); }
        public event CustomRowCellEditEventHandler CustomRowCellEdit { add => Events.AddHandler(customRowCellEdit, value); remove => Events.RemoveHandler(customRowCellEdit, value); }
        public event CustomRowCellEditEventHandler CustomRowCellEditForEditing { add => Events.AddHandler(customRowCellEditForEditing, value); remove => Events.RemoveHandler(customRowCellEditForEditing, value); }
        public event RowHeightEventHandler CalcRowHeight { add => Events.AddHandler(calcRowHeight, value); remove => Events.RemoveHandler(calcRowHeight, value); }
        public event EventHandler TopRowChanged { add => Events.AddHandler(topRowChanged, value); remove => Events.RemoveHandler(topRowChanged, value); }
        public event DevExpress.Data.CustomSummaryEventHandler CustomSummaryCalculate { add => Events.AddHandler(customSummaryCalculate, value); remove => Events.RemoveHandler(customSummaryCalculate, value); }
        public event EventHandler EndGrouping { add => Events.AddHandler(endGrouping, value); remove => Events.RemoveHandler(endGrouping, value); }

        protected internal virtual void RaiseRowClick(RowClickEventArgs e) => (Events[rowClick] as RowClickEventHandler)?.Invoke(this, e);
        protected virtual void RaiseRowCellClick(RowCellClickEventArgs e) => (Events[rowCellClick] as RowCellClickEventHandler)?.Invoke(this, e);
        internal void RaiseRowCellClickInternal(RowCellClickEventArgs e) => RaiseRowCellClick(e);
        protected virtual void RaisePopupMenuShowing(PopupMenuShowingEventArgs e) => (Events[popupMenuShowing] as PopupMenuShowingEventHandler)?.Invoke(this, e);
        internal void RaisePopupMenuShowingInternal(PopupMenuShowingEventArgs e) => RaisePopupMenuShowing(e);
        protected virtual void RaiseCustomDrawFooter(RowObjectCustomDrawEventArgs e) => (Events[customDrawFooter] as RowObjectCustomDrawEventHandler)?.Invoke(this, e);
        protected virtual void RaiseCustomDrawGroupRow(RowObjectCustomDrawEventArgs e) => (Events[customDrawGroupRow] as RowObjectCustomDrawEventHandler)?.Invoke(this, e);
        protected virtual void RaiseCustomDrawRowFooter(RowObjectCustomDrawEventArgs e) => (Events[customDrawRowFooter] as RowObjectCustomDrawEventHandler)?.Invoke(this, e);
        protected virtual void RaiseCustomDrawCell(RowCellCustomDrawEventArgs e) => (Events[customDrawCell] as RowCellCustomDrawEventHandler)?.Invoke(this, e);
        internal void RaiseCustomDrawCellInternal(RowCellCustomDrawEventArgs e) => RaiseCustomDrawCell(e);

        /// <summary>The appearance of a row: RowStyle raised over the row appearance.</summary>
        protected virtual AppearanceObject RaiseGetRowStyle(int rowHandle, GridRowCellState state, AppearanceObject appearance, out bool highPriority)
        {
            highPriority = false;
            var handler = Events[rowStyle] as RowStyleEventHandler;
            if (handler == null) return appearance;
            var e = new RowStyleEventArgs(rowHandle, state, appearance);
            handler(this, e);
            highPriority = e.HighPriority;
            return e.Appearance;
        }
        /// <summary>The appearance of a cell as the view's painters get it (row, column cell appearance, then RowCellStyle).</summary>
        internal AppearanceObject GetCellAppearance(int rowHandle, GridColumn column, bool raiseStyle)
        {
            var appearance = new AppearanceObject();
            appearance.Combine(column?.AppearanceCell);
            appearance.Combine(Appearance.Row);
            if (!raiseStyle) return appearance;
            var state = rowHandle == FocusedRowHandle ? GridRowCellState.Focused : GridRowCellState.Default;
            return GetRowCellStyle(rowHandle, column, state, appearance);
        }
        /// <summary>The appearance of a cell.</summary>
        protected virtual AppearanceObject GetRowCellStyle(int rowHandle, GridColumn column, GridRowCellState state, AppearanceObject appearance) =>
            RaiseGetRowCellStyle(rowHandle, column, state, appearance);
        /// <summary>RowCellStyle raised over the row's appearance.</summary>
        protected virtual AppearanceObject RaiseGetRowCellStyle(int rowHandle, GridColumn column, GridRowCellState state, AppearanceObject appearance)
        {
            var handler = Events[rowCellStyle] as RowCellStyleEventHandler;
            if (handler == null) return appearance;
            var e = new RowCellStyleEventArgs(rowHandle, column, state, appearance);
            handler(this, e);
            return e.Appearance;
        }
        internal AppearanceObject GetCellAppearance(int rowHandle, GridColumn column, GridRowCellState state)
        {
            var a = new AppearanceObject();
            a.Assign(Appearance.Row);
            a = RaiseGetRowStyle(rowHandle, state, a, out _) ?? a;
            return GetRowCellStyle(rowHandle, column, state, a) ?? a;
        }
        /// <summary>The editor a cell uses: the column's, or CustomRowCellEdit's choice.</summary>
        protected internal virtual RepositoryItem GetRowCellRepositoryItem(int rowHandle, GridColumn column)
        {
            var e = new CustomRowCellEditEventArgs(rowHandle, column, column?.ColumnEdit);
            (Events[customRowCellEdit] as CustomRowCellEditEventHandler)?.Invoke(this, e);
            return e.RepositoryItem;
        }
        #endregion

        public override void Assign(BaseView v, bool copyEvents)
        {
            BeginUpdate();
            try
            {
                base.Assign(v, copyEvents);
                if (v is GridView gv)
                {
                    OptionsCustomization.Assign(gv.OptionsCustomization);
                    OptionsMenu.Assign(gv.OptionsMenu);
                    OptionsNavigation.Assign(gv.OptionsNavigation);
                    OptionsClipboard.Assign(gv.OptionsClipboard);
                    OptionsDetail.Assign(gv.OptionsDetail);
                    GroupPanelText = gv.GroupPanelText;
                }
            }
            finally { EndUpdate(); }
        }
    }

    public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }
    public enum GridState { Normal, Editing, Sizing, ColumnDown, ColumnDragging, ColumnSizing, RowSizing, Selection, Scrolling, IncrementalSearch, CellSelection, ColumnFilterDown, ColumnButtonDown, RowDetailSizing, FilterCloseButtonPressed, ColumnFilterEditing, GroupPanelButtonDown }
    [Flags] public enum ScrollStyleFlags { None = 0, LiveVertScroll = 1, LiveHorzScroll = 2 }
}
