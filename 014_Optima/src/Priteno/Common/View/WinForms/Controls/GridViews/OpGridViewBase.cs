/*
 * Adapts a DevExpress grid view into an abstract base whose subclasses must create every options
 * object and the popup-menu event arguments. The constructor builds three helpers: a behavior
 * controller, an unbound-list customization handler and an auto-scroller. It then wires the view's
 * own event handlers, including one on a static error-provider event that Dispose detaches. Custom
 * events are kept in the component's Events list under private static keys. Cell text and cell
 * values pass through the behavior controller, which can return display text instead of raw
 * values, alter number formatting and prepend a prefix field. EndInit and OnGridLoadComplete
 * finish setup once designer initialization and grid loading are done, postponing appearance
 * changes while the grid is still loading.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.Utils.Serializing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Columns.Cloner;
using DevExpress.XtraGrid.Columns.Serializing;
using DevExpress.XtraGrid.Design;
using DevExpress.XtraGrid.Helpers;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.Drawing;
using DevExpress.XtraGrid.Views.Base.Editors;
using DevExpress.XtraGrid.Views.Base.Handler;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.Handler;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Priteno.Common.View.WinForms.Components;
using Priteno.Common.View.WinForms.Controls.GridViews.Options;
using Priteno.Common.View.WinForms.Controls.Infrastructure;
using Priteno.Common.View.WinForms.Settings.Customization.ListCustomization;
using Optima.Common.DataAccess;
using Optima.Common.View.WinForms.Controls.Helpers;
using DevExpress.Data;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using Priteno.Common.View.WinForms.Settings.Customization;
using DevExpress.Utils.KeyboardHandler;
using DevExpress.XtraGrid.Columns.Implementations;
using DevExpress.Data.Filtering;
using DevExpress.XtraGrid.Menu;
using System.Linq.Expressions;
using Optima.Common.View.WinForms.Helpers;
using RowSelection;
using GroupKeeping;
using PartialSummaryViews;
using DataViewerCore;
using CheckboxGrid;
using GridViewContracts;
using AutoScroll;
using GridViewBehaviors;
using GridAutoScroll;
using App.GridData;
using MailLinks;

using CustomizableUnboundListDataHandler = Optima.Common.View.WinForms.Settings.Customization.ListCustomization.CustomizableUnboundListDataHandler;
using DisplayMode = Optima.Common.View.WinForms.DisplayMode;
using GridViewSelectionEventArgs = Optima.Common.View.WinForms.Controls.GridViews.GridViewSelectionEventArgs;
using IChangeableDisplayMode = Optima.Common.View.WinForms.Controls.IChangeableDisplayMode;
using ICustomMenuItemsControl = Optima.Common.View.WinForms.Controls.ICustomMenuItemsControl;
using ICustomizableUnboundListViewer = Optima.Common.View.WinForms.Settings.Customization.ListCustomization.ICustomizableUnboundListViewer;
using IDataViewer = Optima.Common.View.WinForms.Controls.IDataViewer;
using IDetailViewer = Optima.Common.View.WinForms.Controls.IDetailViewer;
using IEditableDataViewer = Optima.Common.View.WinForms.Controls.IEditableDataViewer;
using IExportableComponent = Optima.Common.View.WinForms.Components.IExportableComponent;
using IGroupKeepingSource = GroupKeeping.IGroupKeepingSource;
using IListDataViewer = Optima.Common.View.WinForms.Controls.IListDataViewer;
using IListItemManipulationDataViewer = Optima.Common.View.WinForms.Controls.IListItemManipulationDataViewer;
using IMasterViewer = Optima.Common.View.WinForms.Controls.IMasterViewer;
using IMultiSelectionDataViewer = Optima.Common.View.WinForms.Controls.IMultiSelectionDataViewer;
using IRowSelectionViewer = RowSelection.IRowSelectionViewer;
using ISelectionDataViewer = Optima.Common.View.WinForms.Controls.ISelectionDataViewer;
using IServerModeListDataViewer = Optima.Common.View.WinForms.Controls.IServerModeListDataViewer;
using ISuspendUpdate = Optima.Common.View.WinForms.Controls.ISuspendUpdate;
using ListRowStyleEventArgs = Optima.Common.View.WinForms.Controls.GridViews.ListRowStyleEventArgs;
using MenuEventArgs = Optima.Common.View.WinForms.Controls.Infrastructure.MenuEventArgs;
using OpCheckBoxRepositoryItem = Optima.Common.View.WinForms.Controls.Infrastructure.OpCheckBoxRepositoryItem;
using OpDropDownRepositoryItem = Optima.Common.View.WinForms.Controls.Infrastructure.OpDropDownRepositoryItem;
using OpGridBase = Optima.Common.View.WinForms.Controls.Infrastructure.OpGridBase;
using OpGridColumn = Optima.Common.View.WinForms.Controls.OpGridColumn;
using OpGridFilterSummaryEventArgs = Optima.Common.View.WinForms.Controls.GridViews.OpGridFilterSummaryEventArgs;
using OpTextBoxRepositoryItem = Optima.Common.View.WinForms.Controls.Infrastructure.OpTextBoxRepositoryItem;
// The parts of OpGridViewBase that stood under the Priteno namespace; they join the Optima parts (one class).
using Priteno.Common.View.WinForms.Controls.GridViews;
using Priteno.Common.View.WinForms.Controls;
using Priteno.Common.View.WinForms;
namespace Optima.Common.View.WinForms.Controls.GridViews
{
    public abstract partial class OpGridViewBase : GridView
        , IServerModeListDataViewer
        , IListDataViewer
        , IDataViewer
        , IMasterViewer
        , IDetailViewer
        , IRowSelectionViewer
        , ISelectionDataViewer
        , IGroupKeepingSource
        , IPartialSummaryViewer
        , ISummaryHost
        , IMultiSelectionDataViewer
        , IEditableDataViewer
        , IListItemManipulationDataViewer
        , ISuspendUpdate
        , ICustomMenuItemsControl
        , ICheckboxGridView
        , IGridViewFacade
        , IExportableComponent
        , IChangeableDisplayMode
        , ICustomizableUnboundListViewer
        , IAutoScrollable
    {
        #region CreateOptions
        /// <summary>
        /// Each of these base factory methods is re-declared abstract, so every concrete view must
        /// supply its own options objects and no base default is inherited.
        /// </summary>
        protected abstract override ColumnViewOptionsBehavior CreateOptionsBehavior();
        protected abstract override GridOptionsClipboard CreateOptionsClipboard();
        protected abstract override GridOptionsCustomization CreateOptionsCustomization();
        protected abstract override GridOptionsDetail CreateOptionsDetail();
        protected abstract override GridOptionsEditForm CreateOptionsEditForm();
        protected abstract override ColumnViewOptionsFilter CreateOptionsFilter();
        protected abstract override GridOptionsHint CreateOptionsHint();
        protected abstract override GridViewOptionsImageLoad CreateOptionsImageLoad();
        protected abstract override OptionsLayoutBase CreateOptionsLayout();
        protected abstract override GridOptionsMenu CreateOptionsMenu();
        protected abstract override GridOptionsNavigation CreateOptionsNavigation();
        protected abstract override ViewPrintOptionsBase CreateOptionsPrint();
        protected abstract override GridOptionsScrollAnnotations CreateOptionsScrollAnnotations();
        protected abstract override ColumnViewOptionsSelection CreateOptionsSelection();
        protected abstract override ColumnViewOptionsView CreateOptionsView();
        protected abstract override ColumnViewOptionsFind CreateOptionsFind();
        /// <summary>
        /// Derived views decide which argument type wraps a DXPopupMenu when menu events are
        /// raised.
        /// </summary>
        protected abstract MenuEventArgs CreateMenuEventArgs(DXPopupMenu menu);

        #endregion

        /// <summary>
        /// Created in the constructor around this view. It normalizes date format strings, removes
        /// number group separators from display text, shapes exported cell values, and copies grid
        /// layout between views in Assign.
        /// </summary>
        private GridViewController behaviorHandler;
        /// <summary>
        /// Assigned once in the constructor with this view as its owner; readonly so the handler
        /// cannot be swapped later.
        /// </summary>
        private readonly CustomizableUnboundListDataHandler _unboundListCustomizationHandler;
        private GridAutoScroller autoScroller;
        private int pendingCurrentRow = int.MinValue;
        private int topRowIndex;
        private bool restoringSelection;
        private bool restoreSortAfterUpdate;
        private bool? savedAllowCurrentRow = true;
        private bool filterChanging;
        private bool isSorting;
        private bool allowRowStyles = true;
        private bool customizingLayout;
        private bool autoFilterEnabled = true;
        private bool ignoreRowChanges;
        private OpGridColumn checkboxColumn;
        private IList<int> selectedRowHandles = new List<int>();
        private bool invertedSelectionMode;
        private bool allowRangeSelection;
        private bool isRowSelectionPending;
        private int lastGroupRowHandle = int.MinValue;
        private int lastHoveredRow = int.MinValue;
        private int lastSelectedRowHandle = int.MinValue;
        private bool isRangeSelecting;
        private DXMenuItemCollection menuItems;
        private DXMenuItem showColumnsMenuItem;
        private DXMenuItem sortAscMenuItem;
        private DXMenuItem sortDescMenuItem;
        private DXMenuItem clearSortMenuItem;
        private DXMenuItem groupByMenuItem;
        private DXMenuItem clearGroupMenuItem;
        private DXMenuItem filterMenuItem;
        private DXMenuCheckItem showFooterMenuItem;
        private DXMenuCheckItem showGroupPanelMenuItem;
        private DXMenuCheckItem summariesForSelectedRowsMenuItem;
        private DXMenuItem showFindPanelMenuItem;
        private DXMenuItem clearFilterMenuItem;
        private DXSubMenuItem summaryMenu;
        private DXMenuItem copyMenuItem;
        private DXMenuItem exportMenuItem;
        private bool summariesForSelected;
        private EditorButton clearButton;
        private bool showFilterRow = true;
        private bool allowEditing = true;
        private bool allowSorting = true;
        private bool allowGrouping = true;
        private bool allowFiltering = true;
        private bool highlightFocusedRow;
        private bool isMultiSelectEnabled;
        private bool hideSelection;
        private bool showAutoFilterRow;
        private bool customGroupRowPaint;
        private Color focusedRowColor = Color.Empty;
        private Color focusedCellColor = Color.Empty;
        private Color savedEmptyBackColor = Color.Empty;
        private Color groupRowColor = Color.Empty;
        private Color footerColor = Color.Empty;
        private DevExpressListDataController dataControllerWrapper;
        private object customData;
        private bool checkBoxMultiSelect = true;
        private bool focusedCellAppearanceEnabled;
        /// <summary>
        /// IsRefreshingData reports true whenever this depth is above zero, so nested refresh
        /// sections count up and down rather than toggle.
        /// </summary>
        private int lockDepth;
        private GridColumn highlightColumn;
        private int highlightRowHandle = int.MinValue;
        private string currentFilterText = string.Empty;
        private Dictionary<OpGridColumn, OpDropDownRepositoryItem> dropDownEditors = new Dictionary<OpGridColumn, OpDropDownRepositoryItem>();
        private Dictionary<GridColumn, object[]> columnValues = new Dictionary<GridColumn, object[]>();
        /// <summary>
        /// True only while GetRowCellDisplayText runs. GetRowCellValue checks it so that a value
        /// read during display-text formatting returns the real value instead of asking for display
        /// text again.
        /// </summary>
        private bool inDisplayText;
        private bool? savedShowGroupPanel;
        private bool isDisplayModeEnabled;
        private DisplayMode displayMode = DisplayMode.Normal;
        private bool editModeActive;
        private OpCheckBoxRepositoryItem checkBoxEditor;
        private bool isHidingColumn;
        private bool columnsLoading;
        private bool isDataSourceChanging;
        private bool focusRowPending = true;
        private bool allowCellHints = true;
        private bool detailsRefreshPending;
        /// <summary>
        /// Set when ChangeColorAppearance runs before the grid exists or while it is loading;
        /// OnGridLoadComplete sees it and applies the appearance then.
        /// </summary>
        private bool appearanceNeedsUpdate;
        /// <summary>
        /// When true, OnGridLoadComplete returns before recalculating numeric auto-filter
        /// conditions, leaving the restored ones in place.
        /// </summary>
        private bool layoutRestored;
        private bool isSynchronizingSummary;
        private readonly List<GridColumn> groupedColumns = new List<GridColumn>();
        private bool multilineTextCells;
        /// <summary>
        /// Starts true so that the first assignment of MultilineTextCells subscribes its handlers;
        /// after that it stays false and later assignments apply the row sizing directly.
        /// </summary>
        private bool firstMultilineSetup = true;
        private readonly IDictionary<GridColumn, OpTextBoxRepositoryItem> savedColumnEditors = new Dictionary<GridColumn, OpTextBoxRepositoryItem>();
        private bool autoRowHeightEnabled;
        private bool hasPendingExport;
        private bool footerVisible;
        private int lastColumnCount;
        private float? columnWidthScale;
        private bool layoutRestoreEnabled = true;
        private readonly MailLinkHandler cellSelection = new MailLinkHandler();
        private bool cursorOverGrid;
        private bool clickSuppressed;
        private bool doubleClickPending;
        private GridCellInfo currentCellInfo;
        private Image cursorImage;

        /// <summary>
        /// Chains to the main constructor with no grid control, so the view can be created before
        /// it is attached to a grid.
        /// </summary>
        public OpGridViewBase() : this(null)
        {
        }

        /// <summary>
        /// The three helpers are built before FocusRectStyle is set and before any handler is
        /// wired, and each receives this view.
        /// </summary>
        public OpGridViewBase(GridControl grid)
            : base(grid)
        {
            behaviorHandler = new GridViewController(this);
            _unboundListCustomizationHandler = new CustomizableUnboundListDataHandler(this);
            autoScroller = new GridAutoScroller(this);

            // Matches the DefaultValue attribute on the FocusRectStyle property, so a freshly
            // created view holds the declared default.
            FocusRectStyle = DrawFocusRectStyle.RowFocus;

            #region event subscribe
            // Matches the DefaultValue(1) on the FixedLineWidth override, so the designer treats a
            // new view's width as unchanged.
            FixedLineWidth = 1;
            CustomDrawCell += OnCustomDrawCell;
            GridMenuItemClick += OnGridMenuItemClick;
            // GetErrorIcon is a static event, so this subscription ties the view to a type-level
            // list until Dispose removes it.
            DXErrorProvider.GetErrorIcon += ApplyCustomErrorIcon;
            CustomRowCellEdit += ShowFilterRowDropdown;
            CustomRowCellEditForEditing += ReplaceFilterRowTextBox;
            MouseLeave += OnGridMouseLeave;
            MouseMove += OnGridMouseMove;
            RowCellClick += OnHyperlinkCellClick;
            #endregion
        }

        /// <summary>
        /// The instance event subscriptions belong to this view's own objects; the static
        /// GetErrorIcon handler is removed explicitly. Without that removal, the static event would
        /// keep referencing this view after disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                DXErrorProvider.GetErrorIcon -= ApplyCustomErrorIcon;
            }

            base.Dispose(disposing);
        }


        /// <summary>
        /// Each object serves only as a unique identity key into the Events handler list, and its
        /// value is never read. Events and Assign look handlers up by these exact instances, so
        /// reusing one key for two events would merge their handlers.
        /// </summary>
        private static readonly object EventRowStyle = new object(),
                                       ListenerKey02 = new object(),
                                       ListenerKey03 = new object(),
                                       ListenerKey04 = new object(),
                                       ListenerKey05 = new object(),
                                       ListenerKey06 = new object(),
                                       ListenerKey07 = new object(),
                                       ListenerKey08 = new object(),
                                       ListenerKey09 = new object(),
                                       columnVisibilityChangedKey = new object(),
                                       ListenerKey11 = new object(),
                                       BeforeSetMenuItemAvailabilityEventKey = new object(),
                                       ListenerKey13 = new object(),
                                       CustomCursorEventKey = new object();

        private static readonly object ExtraEventKey = new object(),
                                       CustomCellImageEventKey = new object();


		[Category("Appearance")]
        [Description("Enables the appearance settings of individual rows to be changed.")]
        public event EventHandler<ListRowStyleEventArgs> RowStyle
        {
            // Handlers added under the same key are combined into one delegate, and removing one
            // takes it out of that combination.
            add { Events.AddHandler(EventRowStyle, value); }
            remove { Events.RemoveHandler(EventRowStyle, value); }
        }


		[Category("Appearance")]
        [Description("Enables the appearance settings of individual group rows to be changed.")]
        public event EventHandler<ListRowStyleEventArgs> GroupRowStyle
        {
            add { Events.AddHandler(ListenerKey02, value); }
            remove { Events.RemoveHandler(ListenerKey02, value); }
        }


        public event EventHandler<GridViewSelectionEventArgs> SaveSelection
        {
            add { Events.AddHandler(ListenerKey03, value); }
            remove { Events.RemoveHandler(ListenerKey03, value); }
        }


        public event EventHandler<GridViewSelectionEventArgs> RestoreSelection
        {
            add { Events.AddHandler(ListenerKey04, value); }
            remove { Events.RemoveHandler(ListenerKey04, value); }
        }


        public event EventHandler<GridViewSelectionEventArgs> AfterRestoreSelection
        {
            add { Events.AddHandler(ListenerKey05, value); }
            remove { Events.RemoveHandler(ListenerKey05, value); }
        }


        public event EventHandler<ColumnEventArgs> ColumnVisibilityChanged
        {
            add { Events.AddHandler(columnVisibilityChangedKey, value); }
            remove { Events.RemoveHandler(columnVisibilityChangedKey, value); }
        }


        /// <summary>
        /// A subscriber hears two sources: column total-summary changes, raised from
        /// OnColumnSummaryCollectionChanged through the Events entry, and group-summary changes,
        /// received directly from GroupSummary.CollectionChanged.
        /// </summary>
        public event CollectionChangeEventHandler SummariesChanged
        {
            add
            {
                Events.AddHandler(ListenerKey11, value);
                GroupSummary.CollectionChanged += value;
            }
            // Removal mirrors add on both sources; dropping either line would leave the handler
            // attached to one of them.
            remove
            {
                Events.RemoveHandler(ListenerKey11, value);
                GroupSummary.CollectionChanged -= value;
            }
        }

        public event EventHandler<CustomCursorInGridCellEventArgs> CustomCursorInGridCell
        {
            add { Events.AddHandler(CustomCursorEventKey, value); }
            remove { Events.RemoveHandler(CustomCursorEventKey, value); }
        }

        /// <summary>
        /// Base handling runs first. Then, when ControlsConfig.UseLowerCaseFieldNames is set, a
        /// summary item's field name is lower-cased, e.g. "Amount" becomes "amount", before
        /// SummariesChanged subscribers see the change. Elements that are not column summary items,
        /// or that have an empty field name, pass through untouched.
        /// </summary>
        protected override void OnColumnSummaryCollectionChanged(GridColumn column, CollectionChangeEventArgs e)
        {
            base.OnColumnSummaryCollectionChanged(column, e);

            GridColumnSummaryItem summaryItem = e.Element as GridColumnSummaryItem;
            if (summaryItem != null && !string.IsNullOrEmpty(summaryItem.FieldName))
            {
                if (ControlsConfig.UseLowerCaseFieldNames)
                {
                    summaryItem.FieldName = summaryItem.FieldName.ToLowerInvariant();
                }
            }

            // The stored delegate is null when nobody subscribed, so the check avoids raising an
            // empty event.
            CollectionChangeEventHandler handler = Events[ListenerKey11] as CollectionChangeEventHandler;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Zdarzenie do filtrowania wierszy dla podsumowań (tylko w trybie klienckim).
        /// Wymaga włączonej opcji OptionsBehavior.EnableSummaryFilteringInClientMode.
        /// </summary>
        [Description("Zdarzenie do filtrowania wierszy dla podsumowań (tylko w trybie klienckim). Wymaga włączonej opcji OptionsBehavior.EnableSummaryFilteringInClientMode.")]
        public event EventHandler<OpGridFilterSummaryEventArgs> FilterSummary
        {
            add { Events.AddHandler(ExtraEventKey, value); }
            remove { Events.RemoveHandler(ExtraEventKey, value); }
        }
        /// <summary>
        /// Virtual so derived views can add work around raising; with no subscribers the lookup
        /// yields null and nothing is invoked.
        /// </summary>
        protected virtual void RaiseFilterSummary(OpGridFilterSummaryEventArgs e)
        {
            EventHandler<OpGridFilterSummaryEventArgs> handler = (EventHandler<OpGridFilterSummaryEventArgs>)Events[ExtraEventKey];
            if (handler != null)
            {
                handler(this, e);
            }
        }


        /// <summary>
        /// The first assignment, whatever its value, only stores the flag and subscribes row-count,
        /// layout-reset and layout handlers. Every later assignment calls ApplyRowSizingMode
        /// directly, so the handlers are attached just once.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool MultilineTextCells
        {
            get { return multilineTextCells; }
            set
            {
                multilineTextCells = value;
                if (firstMultilineSetup)
                {
                    RowCountChanged += OnRowCountChangedOnce;
                    // LayoutReset exists only on OpGridBase; when the view sits in another kind of
                    // grid control, or in none, that subscription is skipped and the other two
                    // still happen.
                    var gridBase = (base.GridControl as OpGridBase);
                    if (gridBase != null)
                    {
                        gridBase.LayoutReset += OnLayoutRefreshRequested;
                    }
                    Layout += OnColumnsChanged;
                    firstMultilineSetup = false;
                        }
                else ApplyRowSizingMode();
            }
        }

        /// <summary>
        /// Re-declared with new only to attach a RowFocus default, which matches the constructor,
        /// and to hide the property from layout serialization; get and set pass straight to the
        /// base.
        /// </summary>
        [DefaultValue(DrawFocusRectStyle.RowFocus)]
        [DevExpress.Utils.Serializing.XtraSerializableProperty(XtraSerializationVisibility.Hidden)]
        [Description("Gets or sets a value specifying how the focus rectangle is painted.")]
        [Category("Appearance")]
        public new DrawFocusRectStyle FocusRectStyle
        {
            get { return base.FocusRectStyle; }
            set { base.FocusRectStyle = value; }
        }


        /// <summary>
        /// The getter is true only when the stored flag and AllowSummariesForSelectedRows are both
        /// true. The setter compares against the stored flag, so with the flag true and summaries
        /// not allowed, reading gives false, yet assigning true returns early without reapplying
        /// server-mode settings.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DevExpress.Utils.Serializing.XtraSerializableProperty, XtraSerializablePropertyId(4)]
        [Browsable(false)]
        public bool SummariesForSelectedRows
        {
            get
            {
                return summariesForSelected && AllowSummariesForSelectedRows;
            }
            set
            {
                if (summariesForSelected == value) return;
                summariesForSelected = value;

                // The menu check item may not exist yet. It is written only when its state
                // differs, keeping the menu in step with programmatic changes without reassigning
                // an equal value.
                if (summariesForSelectedRowsMenuItem != null && summariesForSelectedRowsMenuItem.Checked != value)
                {
                    summariesForSelectedRowsMenuItem.Checked = value;
                }

                // Runs after every real change of the stored flag so the data settings follow the
                // new summary mode.
                ApplyServerModeSettings();
            }
        }

        #region View Overrides
        /// <summary>
        /// These overrides and new members pass values to the base unchanged; they exist to attach
        /// designer, browsing and layout-serialization attributes.
        /// </summary>
        [XtraSerializableProperty(XtraSerializationVisibility.Hidden)]
        [DefaultValue(true)]
        [Category("Behavior")]
        public override bool ActiveFilterEnabled
        {
            get { return base.ActiveFilterEnabled; }
            set { base.ActiveFilterEnabled = value; }
        }

        [XtraSerializableProperty(XtraSerializationVisibility.Hidden)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string FindFilterText
        {
            get { return base.FindFilterText; }
            set { base.FindFilterText = value; }
        }

        [XtraSerializableProperty(XtraSerializationVisibility.Hidden)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool FindPanelVisible
        {
            get { return base.FindPanelVisible; }
            set { base.FindPanelVisible = value; }
        }

        [DefaultValue(1)]
        public override int FixedLineWidth
        {
            get { return base.FixedLineWidth; }
            set { base.FixedLineWidth = value; }
        }

        /// <summary>
        /// Read-only view of filterChanging, letting callers tell whether a filter change is in
        /// progress.
        /// </summary>
        [Browsable(false)]
        public bool IsFilterChanging
        {
            get { return filterChanging; }
        }

        [Browsable(false)]
        public bool IsRefreshingData
        {
            get { return lockDepth > 0; }
        }


        [Browsable(false)]
        public bool IsSorting
        {
            get { return isSorting; }
        }

        /// <summary>
        /// Base initialization must finish before the checkbox column and select-all button are
        /// synced. At run time the built-in focused-cell appearance is switched off and remembered
        /// in focusedCellAppearanceEnabled, and drop-down editors are rebuilt; in design mode both
        /// steps are skipped so the designer keeps the stored settings.
        /// </summary>
        public override void EndInit()
        {
            base.EndInit();

            SyncCheckBoxMultiSelectColumn();
            UpdateSelectAllButton();

            if (!DesignModeCheck.DesignMode)
            {
                if (OptionsSelection.EnableAppearanceFocusedCell)
                {
                    focusedCellAppearanceEnabled = true;
                    OptionsSelection.EnableAppearanceFocusedCell = false;
                }

                RebuildDropDownEditors();
            }

            CheckLastVisibleColumn();

            behaviorHandler.NormalizeDateFormatStrings();

            // Called last, after column and format setup; if the grid is still loading it only
            // marks the appearance for OnGridLoadComplete.
            ChangeColorAppearance();
        }

        /// <summary>
        /// A null source is ignored. BeginUpdate and EndUpdate bracket the copy in try/finally so
        /// the update lock is released even if base.Assign throws.
        /// </summary>
        public override void Assign(BaseView v, bool copyEvents)
        {
            if (v != null)
            {
                BeginUpdate();
                try
                {
                    base.Assign(v, copyEvents);

                    // Private state is copied only when the source is also an OpGridViewBase;
                    // other views get just the base assignment.
                    OpGridViewBase view = v as OpGridViewBase;
                    if (view != null)
                    {
                        checkBoxMultiSelect = view.checkBoxMultiSelect;
                        summariesForSelected = view.summariesForSelected;
                        OptionsSelection.CheckBoxMultiSelect = view.OptionsSelection.CheckBoxMultiSelect;
                        behaviorHandler.CopyGridLayoutFrom(view.behaviorHandler);

                        // Only the handlers under ListenerKey06 and under the GroupRowStyle key
                        // are copied here; handlers under the other static keys are not added by
                        // this method.
                        if (copyEvents)
                        {
                            Events.AddHandler(ListenerKey06, view.Events[ListenerKey06]);
                            Events.AddHandler(ListenerKey02, view.Events[ListenerKey02]);
                        }
                    }
                }
                finally
                {
                    EndUpdate();
                }
            }
        }
        #endregion // View Overrides

        #region Highlight prefixed column
        /// <summary>
        /// Appearance can only be set once a grid exists and has finished loading. Otherwise the
        /// flag is raised and OnGridLoadComplete calls this method again; a successful run clears
        /// the flag.
        /// </summary>
        protected virtual void ChangeColorAppearance()
        {
            if (GridControl == null || GridControl.IsLoading)
            {
                appearanceNeedsUpdate = true;
            }
            else
            {
                appearanceNeedsUpdate = false;
                ViewAppearanceHelper.SetAppearance(Appearance.FocusedRow, Appearance.HideSelectionRow);
            }
        }

        #endregion Hilight prefixed column

        #region IDataViewer

        /// <summary>
        /// The postponed appearance is applied before base completion. When a saved layout was
        /// restored, the method stops before resetting numeric auto-filter conditions, so those
        /// conditions are only recalculated for a view without a restored layout.
        /// </summary>
        protected override void OnGridLoadComplete()
        {
            if (appearanceNeedsUpdate)
            {
                ChangeColorAppearance();
            }
            base.OnGridLoadComplete();

            if (layoutRestored)
                return;

            foreach (GridColumn column in Columns)
            {
                UpdateNumericColumnAutoFilterCondition(column);
            }
        }

        /// <summary>
        /// For OpGridColumns the group value is read from a different data column:
        /// FieldNameSortGroup wins when set, otherwise the first SortFieldNames entry passed
        /// through CutSortDirection. Columns with neither, and non-OpGridColumns, use the base
        /// value.
        /// </summary>
        public override object GetGroupRowValue(int rowHandle, GridColumn column)
        {
            OpGridColumn gridColumn = column as OpGridColumn;
            if (gridColumn != null)
            {
                if (!string.IsNullOrEmpty(gridColumn.FieldNameSortGroup))
                {
                    return DataController.GetGroupRowValue(rowHandle, DataController.Columns[gridColumn.FieldNameSortGroup]);
                }
                else if (gridColumn.SortFieldNames != null && gridColumn.SortFieldNames.Length > 0)
                {
                    string fieldName = SortExpressionHelper.CutSortDirection(gridColumn.SortFieldNames[0]);
                    return DataController.GetGroupRowValue(rowHandle, DataController.Columns[fieldName]);
                }
            }
            return base.GetGroupRowValue(rowHandle, column);
        }


        /// <summary>
        /// The checkbox column always shows empty text. Other text comes from the base, loses
        /// number group separators through the behavior controller, and gets a prefix when the
        /// column names a prefix field: prefix "PL" with text "123" gives "PL 123". A null, empty
        /// or non-string prefix leaves the text unchanged.
        /// </summary>
        public override string GetRowCellDisplayText(int rowHandle, GridColumn column)
        {
            inDisplayText = true;
            try
            {
                if (IsCheckBoxColumn(column)) return string.Empty;

                string result = base.GetRowCellDisplayText(rowHandle, column);

                result = behaviorHandler.RemoveNumberGroupSeparator(result, column);

                OpGridColumn opGridColumn = column as OpGridColumn;
                if (opGridColumn != null && !string.IsNullOrEmpty(opGridColumn.PrefixFieldName))
                {
                    string prefix = GetRowCellValue(rowHandle, opGridColumn.PrefixFieldName) as string;
                    if (!string.IsNullOrEmpty(prefix))
                    {
                        return prefix + " " + result;
                    }
                }
                return result;
            }
            finally
            {
                inDisplayText = false;
            }
        }

        /// <summary>
        /// When the behavior controller says a column exports display text, callers get the
        /// formatted string instead of the raw value. Inside GetRowCellDisplayText the flag forces
        /// the raw path, so if base formatting reads the value through this override it cannot loop
        /// back into display text.
        /// </summary>
        public override object GetRowCellValue(int rowHandle, GridColumn column)
        {
            if (!inDisplayText && behaviorHandler.CanExportDisplayText(column))
            {
                return GetRowCellDisplayText(rowHandle, column);
            }
            else
            {
                // The raw value still passes through GetExportCellValue, which also receives the
                // flag and may change the value before it is returned.
                object result = base.GetRowCellValue(rowHandle, column);
                result = behaviorHandler.GetExportCellValue(result, rowHandle, column, inDisplayText);
                return result;
            }
        }

        #endregion

    }
}
