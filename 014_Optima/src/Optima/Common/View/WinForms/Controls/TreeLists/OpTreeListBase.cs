/*
 * An abstract, partial DevExpress TreeList control that takes on the program's list, data-viewer,
 * settings and printing contracts. This part covers four areas. It stores every public event in
 * the component's shared Events list under its own static key. It keeps the background image as
 * either a plain image or a named global resource, through one resource manager. It saves and
 * reloads default layout settings. It also navigates between nodes relative to the focused one,
 * handing callers the node's data through GetData and GetKey rather than the node itself.
 */
#pragma warning disable 1591
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using Optima.Common.DataAccess;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Controls.TreeLists.Infrastructure;
using Optima.Common.View.WinForms.Settings.Additional;
using Optima.Common.View.WinForms.Settings.Customization.ListCustomization;
using Optima.Common.View.WinForms.Settings.Global;
using Optima.Common.View.WinForms.Settings.SettingItems;
using Optima.Common.View.WinForms.Settings.View;
using DataViewerFieldNamesChangedEventArgs = Priteno.Common.View.WinForms.Controls.DataViewerFieldNamesChangedEventArgs;
using ListControlAddNewItemArgs = Priteno.Common.View.WinForms.Controls.ListControlAddNewItemArgs;
using ListControlEditItemArgs = Priteno.Common.View.WinForms.Controls.ListControlEditItemArgs;
using ListControlItemAcceptedEventArgs = Priteno.Common.View.WinForms.Controls.ListControlItemAcceptedEventArgs;
using OpImageFromGlobalResourceManager = Priteno.Common.View.WinForms.Controls.Infrastructure.OpImageFromGlobalResourceManager;
using OpTreeListBaseHandler = Priteno.Common.View.WinForms.Controls.TreeLists.Infrastructure.OpTreeListBaseHandler;
using OpTreeListScrollInfo = Priteno.Common.View.WinForms.Controls.TreeLists.Infrastructure.OpTreeListScrollInfo;
namespace Optima.Common.View.WinForms.Controls.TreeLists
{
    /// <summary>
    /// Kontrolka dzedzicząca po typie TreeList. Zawiera wszelkie rozszerzenia kontrolki TreeList niezbędne w procesie tworzenia aplikacji Optima
    /// </summary>
    public abstract partial class OpTreeListBase : TreeList,
        IPersistDefaultSettings,
        ISettingVersionDependent,
        IGlobalResourceBackgroundImage,
        ITreeListControl,
        IListControl,
        IReadOnlySupport,
        ILayoutResetableView,
        IInitialableView,
        IEnterSensitiveControl,
        IApplyGlobalSettings,
        IEditableDataViewer,
        ICustomizableListControl,
        IColumnChoice,
        IRefreshableDataControl,
        IManagedByRollableControl,
        IDataViewer,
        ISuspendUpdate,
        IEscapeSensitiveControl,
        Contracts2.ILockable,
        ICustomMenuItemsControl,
        IExtendedPrintableControl,
        DevExpress.XtraPrinting.IPrintable,
        DevExpress.XtraPrinting.IBasePrintable,
        IExtendedExportableComponent,
        IExportableComponent,
        ISearchSupportListControl,
        ICaptureKeyControl,
        ParentVisibility.IParentVisibilityListener,
        IChangeableDisplayMode,
        MailSerialSending.IMailSerialSendingView,
        ICustomizableUnboundListControl,
        IOriginalCollectionDataControl,
        ICustomizableUnboundListViewer,
        ITreeNodeDragDropControl
    {
        #region Static Fields

        /// <summary>
        /// Each event below stores its handlers in the inherited Events list under one of these
        /// keys. Every key must be a distinct object, because two events sharing a key would add to
        /// and raise the same handler chain. A new event needs a new key here.
        /// </summary>
        private static readonly object itemAcceptedKey = new object();
        private static readonly object itemSelectedKey = new object();
        private static readonly object multiSelectionChangedKey = new object();
        private static readonly object addNewItemKey = new object();
        private static readonly object editItemKey = new object();
        private static readonly object cloneItemKey = new object();
        private static readonly object beforePopupMenuKey = new object();
        private static readonly object useCustomPopupMenuKey = new object();
        private static readonly object dataReloadedKey = new object();
        private static readonly object deleteSelectedItemsKey = new object();
        private static readonly object dataBoundKey = new object();
        private static readonly object customizationChangedKey = new object();
        private static readonly object customShowNodeCheckBoxKey = new object();
        private static readonly object editingStartedKey = new object();
        private static readonly object editingFinishedKey = new object();
        private static readonly object layoutResetKey = new object();
        private static readonly object dataRefreshedKey = new object();
        private static readonly object serialNumberKey = new object();
        private static readonly object invalidColumnValueKey = new object();
        private static readonly object checkBoxSelectionChangedKey = new object();
        private static readonly object addSerialKey = new object();
        private static readonly object beforeSaveDefaultLayoutKey = new object();
        private static readonly object afterRestoreLayoutKey = new object();
        private static readonly object beforeFilterNodesKey = new object();
        private static readonly object afterFilterNodesKey = new object();
        private static readonly object fieldNamesChangedKey = new object();
        private static readonly object valueChangedKey = new object();
        private static readonly object selectionRestoredKey = new object();
        private static readonly object nodeChangedKey = new object();
        private static readonly object columnPropertyChangedKey = new object();
        private static readonly object settingListChangedKey = new object();
        private static readonly object dragDropKey = new object();

        #endregion Static Fields

        #region Private Fields

        /// <summary>
        /// Menadżer grafik ze zdalnego zasobu
        /// </summary>
        private OpImageFromGlobalResourceManager imageResourceManager;

        private DXMenuItemCollection columnMenuItems;
        private DXMenuItemCollection nodeMenuItems;
        private DXMenuItem expandMenuItem;
        private DXMenuItem collapseMenuItem;
        private DXMenuItem summaryMenuItem;
        private DXMenuItem exportMenuItem;
        private string dataProviderTypeName = string.Empty;
        private DXMenuItem filterMenuItem;
        private DXMenuItem sortAscMenuItem;
        private DXMenuItem sortDescMenuItem;
        private DXMenuItem clearSortMenuItem;
        private DXMenuItem groupMenuItem;
        private DXMenuItem ungroupMenuItem;
        private DXMenuItem hideColumnMenuItem;
        private DXMenuItem showColumnsMenuItem;
        private DXMenuCheckItem autoFitMenuItem;
        private DXMenuCheckItem multiSelectMenuItem;
        private DXSubMenuItem additionalSubMenuItem;
        private DXMenuCheckItem summariesForSelectedRowsMenuItem;
        private DXSubMenuItem mailSerialSendingMenuItem;
        private int restoringFocusCount;
        private bool isLegacyMode;
        private bool isMenuBuilt;
        private bool needToApplyVisibilityOnFocusSetting;
        private static readonly object auxiliaryEventKey;
        private DXMenuItem resetLayoutMenuItem;
        private bool isSummaryEnabled;
        private bool isLoadingSettings;
        private LoadDataSourceDelegate dataSourceLoader;
        private Action refreshAction;
        private ITreeListDataAdapter dataAdapter;
        private TreeListChecking.SelectionManager selectionState;
        private DXMenuCheckItem checkBoxMenuItem;
        private bool isCheckBoxColumnVisible;
        private Dictionary<TreeListColumn, bool> columnVisibilityMap = new Dictionary<TreeListColumn, bool>();
        private OpTreeListBaseHandler treeListHandler;
        /// <summary>
        /// Starts at SameAsParentView, matching the DefaultValue attribute on PersistenceMode, so
        /// the designer does not serialize the property unless it has been changed.
        /// </summary>
        private ControlSettingPersistenceMode persistenceModeValue = ControlSettingPersistenceMode.SameAsParentView;
        private bool addNewColumnsEnabled = true;
        private bool isFocusTracking = true;
        private string defaultLayoutName = string.Empty;
        private bool isDirty;
        private List<TreeListColumn> visibleColumns;
        private List<TreeListColumn> sortedColumns;
        private bool isSearchActive;
        private DXMenuItem searchMenuItem;
        private TreeListColumn focusedColumn;
        private ContainerControl hostContainer;
        private bool enterProcessEnabled = true;
        private bool isPrinting;
        private bool isRowSelectable = true;
        private bool isDragEnabled = true;
        private bool isKeyboardNavigation = true;
        private bool isFilterEnabled = true;
        private bool isGroupingEnabled = true;
        private bool isCustomDrawing;
        private bool isHeaderColorSet;
        private bool isBandedMode;
        private Color dirtyRowColor = Color.Empty;
        private Color selectedRowColor = Color.Empty;
        private Color focusedRowColor = Color.Empty;
        private bool escProcessEnabled;
        private bool isPaintSuspended;
        private EventHandler<DataProviderSchemaChangedEventArgs> schemaChangedHandler;
        private bool isAutoExpand;
        /// <summary>
        /// Holds the Default text from the last LoadDefaultSettings call. While it is empty,
        /// SaveDefaultSettings writes the current layout XML instead of this value.
        /// </summary>
        private string defaultSettingsValue = string.Empty;
        private bool isDefaultLoaded;
        private bool isSummaryVisible = true;
        private int autoSaveDelay;
        private bool isHeaderCustomized;
        private bool isColumnResizing;
        private bool isNodeDragging;
        private int lastSortIndex;
        private bool isSelectionLocked;
        private DisplayMode displayMode = DisplayMode.Normal;
        private OpTreeListScrollInfo scrollInfo;
        private readonly DrawingSuspender drawingSuspender = new DrawingSuspender();
        private Dictionary<TreeListColumn, bool> columnEditableMap;
        private Dictionary<TreeListColumn, bool> columnSortMap;
        private List<TreeListColumn> selectedColumns;
        private bool isOptionsApplied = true;
        private bool isLayoutRestorable = true;
        private bool isInitializing;
        private object cachedFocusedItem;
        private TreeListNode lastFocusedNode;
        private bool isNodeSelectable = true;
        private int pageIndex;
        private int firstVisibleIndex;
        private int lastVisibleIndex = -1;
        private bool isFastRendering = true;
        private bool isAutoRefreshing;
        private TreeListNode hoverNode;
        private int updateCounter;
        private bool isExpandOnDoubleClick = true;
        private bool isHotTracking;
        private bool isKeyboardEnabled = true;
        /// <summary>
        /// Created once in the constructor around this control and never replaced.
        /// </summary>
        private readonly CustomizableUnboundListDataHandler unboundDataHandler;
        private Type itemType;
        private CDNBase.ICollection dataCollection;
        private bool clientBoundModeEnabled;
        private bool isReloading;
        private bool isRefreshing;
        private readonly Dictionary<TreeListColumn, SummaryItemType> summaryTypeByColumn = new Dictionary<TreeListColumn, SummaryItemType>();
        private readonly Dictionary<TreeListColumn, string> summaryFormatByColumn = new Dictionary<TreeListColumn, string>();
        private bool isGroupingChanged;
        private readonly MailLinks.MailLinkHandler settingsPersistence = new MailLinks.MailLinkHandler();
        /// <summary>
        /// Name of the image taken from global resources. It is set to null whenever an image is
        /// assigned through BackgroundImageFromLocalResource, so the string BackgroundImage
        /// property then reports no resource name.
        /// </summary>
        private string backgroundImageName;
        private bool isResourceLoaded;
        private readonly Dictionary<TreeListColumn, string> captionByColumn = new Dictionary<TreeListColumn, string>();
        private bool isAllowExport = true;
        private List<SettingListColumnName> settingColumnNames;
        private bool columnsInitialized;
        private bool isExpandingAll;
        private bool isRestoringLayout;
        private bool isSearchPanelVisible;
        private bool isHeaderLocked;
        private TreeListHitInfo hitInfo;

        #endregion Private Fields

        #region Constructors

        /// <summary>
        /// The resource manager is created first, through a virtual factory. A derived override of
        /// CreateResourceImageManager therefore runs before the derived class's own constructor
        /// body and must not depend on fields that body sets.
        /// </summary>
        public OpTreeListBase()
        {
            imageResourceManager = CreateResourceImageManager();

            // Editor buttons in cells are shown only while a cell editor is open, not on every
            // row.
            ShowButtonMode = ShowButtonModeEnum.ShowOnlyInEditor;
            FixedLineWidth = 1;
            // The handler delegate is kept in a field so the same instance can be used both to
            // subscribe to a data provider's schema change and to unsubscribe from it later.
            schemaChangedHandler = OnDataProviderSchemaChanged;
            unboundDataHandler = new CustomizableUnboundListDataHandler(this);
            FocusedNodeIsDirty = false;
            // Cell clicks are routed to the hyperlink handler from the start, so no later setup is
            // needed for hyperlink cells to react.
            RowCellClick += OnCellHyperlinkClick;
        }

        #endregion Constructors

        #region BackgroundImage Methods

        public event EventHandler<DataViewerFieldNamesChangedEventArgs> FieldNamesChanged
        {
            add { Events.AddHandler(fieldNamesChangedKey, value); }
            remove { Events.RemoveHandler(fieldNamesChangedKey, value); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public string[] FieldNames
        {
            // Collects the field names a data source must supply. Each column adds its FieldName
            // only when it is visible and the name is non-empty, but its sort and style field
            // names are added whether the column is visible or not. Example: a visible column
            // "Name" with sort names {"Code"}, and a hidden column "Price" with style names
            // {"Color"}, give ["Name", "Code", "Color"]. Price is left out because its column is
            // hidden.
            get
            {
                List<string> fieldNames = new List<string>();

                // The foreach casts each column to OpTreeListColumn, so any column of another
                // TreeListColumn type makes this getter throw InvalidCastException.
                foreach (OpTreeListColumn item in Columns)
                {
                    if (item.Visible && !string.IsNullOrEmpty(item.FieldName))
                        fieldNames.AddIfNotContains(item.FieldName);

                    if (item.SortFieldNames != null)
                    {
                        foreach (var name in item.SortFieldNames)
                        {
                            if (!string.IsNullOrEmpty(name))
                                fieldNames.AddIfNotContains(name);
                        }
                    }

                    if (item.StyleFieldNames != null)
                    {
                        foreach (var name in item.StyleFieldNames)
                        {
                            if (!string.IsNullOrEmpty(name))
                                fieldNames.AddIfNotContains(name);
                        }
                    }
                }

                return fieldNames.ToArray();
            }
        }


        [Localizable(true)]
        [Description("Gets or sets the background image from local resources")]
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DefaultValue(null)]
        public Image BackgroundImageFromLocalResource
        {
            // The getter asks the resource manager. The setter writes the image straight to the
            // base control and drops the resource name, so a local image and a resource name are
            // never held together.
            get { return imageResourceManager.GetBackgroundImageFromLocalResource(this); }
            set
            {
                base.BackgroundImage = value;
                backgroundImageName = null;
            }
        }

        [RefreshProperties(RefreshProperties.Repaint)]
        [Localizable(true)]
        [DefaultValue(null)]
        [Editor(typeof(Design.Editors.OpImageFromGlobalResourcesEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Appearance")]
        [Description("Gets or sets the background image from remote resources")]
        public string BackgroundImage
        {
            get { return backgroundImageName; }
            // The name is stored first, then resolved to an image through ResourceManager.GetImage
            // and assigned to the base control. This string property hides the inherited
            // Image-typed BackgroundImage.
            set
            {
                backgroundImageName = value;
                base.BackgroundImage = ResourceManager.GetImage(value);
            }
        }

        [Category("Appearance")]
        [Description("Background image shown on control")]
        [ReadOnly(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image BackgroundImageBase
        {
            // Gives access to the inherited Image property, which the string BackgroundImage
            // property hides.
            get { return base.BackgroundImage; }
            set { base.BackgroundImage = value; }
        }

        [RefreshProperties(RefreshProperties.Repaint)]
        [Localizable(true)]
        [Browsable(false)]
        [DefaultValue(null)]
        public Image BackgroundImageSerialized
        {
            // Used for serialization only. The setter changes the base image but leaves
            // backgroundImageName untouched, unlike BackgroundImageFromLocalResource.
            get { return imageResourceManager.GetBackgroundImageSerialized(this); }
            set { base.BackgroundImage = value; }
        }

        public void ClearBackgroundImageFromGlobalResource(bool clearImage)
        {
            // The name field is passed by reference so the manager can reset it together with, or
            // without, clearing the image itself, as clearImage asks.
            imageResourceManager.ClearBackgroundImageRemoteResource(this, clearImage, ref backgroundImageName);
        }

        /// <summary>
        /// Override this to supply another manager. It is called from the base constructor, before
        /// any derived constructor body runs.
        /// </summary>
        protected virtual OpImageFromGlobalResourceManager CreateResourceImageManager()
        {
            return new OpImageFromGlobalResourceManager();
        }

        #endregion BackgroundImage Methods

        #region OpTreeListBase Methods

        #region IPersistSetting Members

        [Category("Settings")]
        [Description("Czy zapamiętywać ustawienia dla kontrolki")]
        [DefaultValue(ControlSettingPersistenceMode.SameAsParentView)]
        public ControlSettingPersistenceMode PersistenceMode
        {
            get { return persistenceModeValue; }
            set
            {
                persistenceModeValue = value;
            }
        }

        public void SaveDefaultSettings(IControlSettings settings)
        {
            // When defaults were loaded earlier, they are written back unchanged. Only when none
            // were loaded, or the loaded text was empty, is the current layout captured as XML.
            if (String.IsNullOrEmpty(defaultSettingsValue))
            {
                settings.Default = GetLayoutXml();
            }
            else
            {
                settings.Default = defaultSettingsValue;
            }
            //zapisuje ustawienia dodatkowe
            settings["SummariesForSelectedNodes"] = SummariesForSelectedNodes.ToString();
        }
        public void LoadDefaultSettings(IControlSettings settings)
        {
            // An empty or null Default makes the next SaveDefaultSettings fall back to the live
            // layout. The summary-visibility flag is reset on every load.
            defaultSettingsValue = settings.Default;
            isSummaryVisible = true;
            // A missing key leaves SummariesForSelectedNodes as it is. A stored value other than a
            // bool string makes Boolean.Parse throw FormatException.
            if (settings.Contains("SummariesForSelectedNodes"))
                SummariesForSelectedNodes = Boolean.Parse(settings["SummariesForSelectedNodes"]);
        }

        #endregion IPersistSetting Members

        #region ISettingVersionDependent Members

        public Version Version
        {
            // Write-only. A version object is stored as its string form, so 2.1 becomes "2.1",
            // while null stores an empty string.
            set
            {
                if (value != null)
                    OptionsLayout.LayoutVersion = value.ToString();
                else
                    OptionsLayout.LayoutVersion = String.Empty;
            }
        }

        #endregion ISettingVersionDependent Members

        #region ListControl Members

        /// <summary>
        /// Like every event in this control, handlers are stored in the Events list under the
        /// matching static key rather than in a delegate field.
        /// </summary>
        public event EventHandler<ListControlItemAcceptedEventArgs> ItemAccepted
        {
            add { Events.AddHandler(itemAcceptedKey, value); }
            remove { Events.RemoveHandler(itemAcceptedKey, value); }
        }

        #endregion ListControl Members

        public event EventHandler ItemSelected
        {
            add { Events.AddHandler(itemSelectedKey, value); }
            remove { Events.RemoveHandler(itemSelectedKey, value); }
        }

        public event EventHandler<ListControlMultiSelectionChangedEventArgs> MultiSelectionChanged
        {
            add { Events.AddHandler(multiSelectionChangedKey, value); }
            remove { Events.RemoveHandler(multiSelectionChangedKey, value); }
        }

        #region AdditionalFunctionality Members

        public event EventHandler<ListControlAddNewItemArgs> AddNewItem
        {
            add { Events.AddHandler(addNewItemKey, value); }
            remove { Events.RemoveHandler(addNewItemKey, value); }
        }
        public event EventHandler<ListControlAddSerialArgs> AddSerial
        {
            add { Events.AddHandler(addSerialKey, value); }
            remove { Events.RemoveHandler(addSerialKey, value); }
        }

        public event EventHandler<ListControlEditItemArgs> EditItem
        {
            add { Events.AddHandler(editItemKey, value); }
            remove { Events.RemoveHandler(editItemKey, value); }
        }

        public event EventHandler<ListControlCloneItemArgs> CloneItem
        {
            add { Events.AddHandler(cloneItemKey, value); }
            remove { Events.RemoveHandler(cloneItemKey, value); }
        }
        public event EventHandler DeleteSelectedItems
        {
            add { Events.AddHandler(deleteSelectedItemsKey, value); }
            remove { Events.RemoveHandler(deleteSelectedItemsKey, value); }
        }

        public event EventHandler DataReloaded
        {
            add { Events.AddHandler(dataReloadedKey, value); }
            remove { Events.RemoveHandler(dataReloadedKey, value); }
        }
        public event EventHandler DataRefreshed
        {
            add { Events.AddHandler(dataRefreshedKey, value); }
            remove { Events.RemoveHandler(dataRefreshedKey, value); }
        }

        public event EventHandler AfterRestoreLayout
        {
            add { Events.AddHandler(afterRestoreLayoutKey, value); }
            remove { Events.RemoveHandler(afterRestoreLayoutKey, value); }
        }

        #endregion AdditionalFunctionality Members

        #region IMenuItems Members

        public event EventHandler<Optima.Common.View.WinForms.Controls.Infrastructure.MenuEventArgs> BeforePopupMenu
        {
            add { Events.AddHandler(beforePopupMenuKey, value); }
            remove { Events.RemoveHandler(beforePopupMenuKey, value); }
        }

        public event EventHandler<PopupMenuShowingEventArgs> UseCustomPopupMenu
        {
            add { Events.AddHandler(useCustomPopupMenuKey, value); }
            remove { Events.RemoveHandler(useCustomPopupMenuKey, value); }
        }

        #endregion IMenuItems Members

        #region IDataViewer Members

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int SelectedItemCount
        {
            // Counts only through the multi-selection helper, and only when check-box multi-select
            // is on. In every other case it reports 0, even if nodes are selected in some other
            // way.
            get
            {
                if (GetMultiSelectionHelper() != null && OptionsSelection.CheckBoxMultiSelect)
                    return GetMultiSelectionHelper().SelectedItemsCount;
                else
                    return 0;
            }
        }

        /// <summary>
        /// The index is a visible index, and the node object itself is returned, not its data as
        /// CurrentItem returns. Collapsed or filtered-out nodes cannot be reached this way.
        /// </summary>
        object IEditableDataViewer.GetItemByIndex(int index)
        {
            return GetNodeByVisibleIndex(index);
        }

        #endregion IDataViewer Members

        #region INavigableListDataViewer Members

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ItemCount
        {
            // Reports the tree's AllNodesCount rather than a visible-row count.
            get { return AllNodesCount; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual object CurrentItem
        {
            // GetData is called even when no node has focus, so what comes back then depends on
            // how GetData treats a null node. Check HasCurrentItem first when that matters.
            get { return GetData(FocusedNode); }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasCurrentItem
        {
            //node z filtrem nigdy nie jest traktowany jako rzeczywisty node co zaciera wartość.
            get { return FocusedNode != null && !IsFilterNode(FocusedNode); }
        }

        /// <summary>
        /// Defaults: focus is not moved, and the search stays on the focused node's level.
        /// </summary>
        public object NextItem(bool cyclic)
        {
            return NextItem(cyclic, false);
        }

        public object NextItem(bool cyclic, bool setAsCurrent)
        {
            return NextItem(cyclic, setAsCurrent, true);
        }

        /// <summary>
        /// Returns null when nothing has focus. The candidate is the focused node's NextNode. With
        /// onTheSameLevel, the loop exits only when that candidate is null or sits on the focused
        /// node's level.
        /// </summary>
        public object NextItem(bool cyclic, bool setAsCurrent, bool onTheSameLevel)
        {
            if (FocusedNode != null)
            {
                // The owner is the node collection that holds the focused node, so the cyclic wrap
                // lands on that collection's first node and not on the tree's first root.
                TreeListNodes ownerList = FocusedNode.GetOwner();
                int level = FocusedNode.Level;
                TreeListNode nextNode;

                if (onTheSameLevel)
                {
                    while (true)
                    {
                        nextNode = FocusedNode.NextNode;
                        if (nextNode == null)
                            break;
                        else
                            if (nextNode.Level == level)
                                break;
                    }

                }
                else
                {
                    nextNode = FocusedNode.NextNode;
                }

                // Example: the owner holds A, B and C with C focused. Cyclic navigation gives A.
                // Without cyclic, nextNode stays null, and with setAsCurrent focus is cleared.
                if (cyclic && (nextNode == null) && (ownerList != null))
                    nextNode = ownerList.FirstNode;
                if (setAsCurrent)
                    FocusedNode = nextNode;
                // Data is read from the chosen node, which can be null at the end of the
                // collection.
                return GetData(nextNode);
            }
            else
                return null;
        }

        /// <summary>
        /// Mirrors NextItem(bool): focus is not moved and the search stays on the same level.
        /// </summary>
        public object PreviousItem(bool cyclic)
        {
            return PreviousItem(cyclic, false);
        }

        public object PreviousItem(bool cyclic, bool setAsCurrent)
        {
            return PreviousItem(cyclic, setAsCurrent, true);
        }

        /// <summary>
        /// Mirror of the three-argument NextItem. The candidate is PrevNode, and a cyclic wrap goes
        /// to the owner's LastNode.
        /// </summary>
        public object PreviousItem(bool cyclic, bool setAsCurrent, bool onTheSameLevel)
        {
            if (FocusedNode != null)
            {

                // Captured before any focus change, so a wrap uses the collection of the node that
                // had focus when the call began.
                TreeListNodes ownerList = FocusedNode.GetOwner();
                int level = FocusedNode.Level;
                TreeListNode prevNode;
                if (onTheSameLevel)
                {

                    while (true)
                    {
                        prevNode = FocusedNode.PrevNode;
                        if (prevNode == null)
                            break;
                        else
                            if (prevNode.Level == level)
                                break;
                    }
                }
                else
                {
                    prevNode = FocusedNode.PrevNode;
                }

                // Example: the owner holds A, B and C with A focused. Cyclic navigation gives C.
                // Without cyclic, the result is the data of a null node, and with setAsCurrent
                // focus is cleared.
                if (cyclic && (prevNode == null) && (ownerList != null))
                    prevNode = ownerList.LastNode;
                if (setAsCurrent)
                    FocusedNode = prevNode;
                return GetData(prevNode);
            }
            else
                return null;
        }

        #endregion INavigableListDataViewer Members

        #region IGrid Members

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int LevelItemCount
        {
            // Returns 0 without focus. Otherwise it returns the size of the focused node's owner
            // collection, or 1 when the node has no owner. Example: a child node focused among
            // four siblings gives 4.
            get { return (FocusedNode != null) ? (FocusedNode.GetOwner() != null) ? FocusedNode.GetOwner().Count : 1 : 0; }
        }

        #endregion IGrid Members

        #region IOpGrid Members

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object CurrentKey
        {
            // Keys the focused node through GetKey. Like CurrentItem, it does not exclude the
            // filter node, so check HasCurrentItem when that matters.
            get { return GetKey(FocusedNode); }
        }

        #endregion IOpGrid Members

        #endregion OpTreeListBase Methods
    }
}
