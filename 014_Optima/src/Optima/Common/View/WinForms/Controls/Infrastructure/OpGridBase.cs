/*
 * Abstract DevExpress GridControl base that presents a list of business objects through many
 * list-control interfaces, forwarding most queries and commands to its main view and its selection
 * handling to an IGridSelectionBridge. Data arrives through the DataSource setter or lazily:
 * LazyBind stores a loader, and OnVisibleChanged runs it once the control is visible, waiting for
 * an IComplexView form's AfterLoad if needed. Refreshes can nest inside
 * SuspendDataRefresh/ResumeDataRefresh, and requests made meanwhile are folded into one ViewState2
 * and replayed on the final resume. Other parts handle user columns, per-root-view layout
 * persistence, column-choice settings and row drag-and-drop.
 */
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Drawing;
using DevExpress.XtraGrid.Printing;
using DevExpress.XtraGrid.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Links;
using DevExpress.XtraGrid.Views.Printing;
using Optima.Common.DataAccess;
using Optima.Common.Helpers;
using Optima.Common.Properties;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.View.WinForms.Design.Editors;
using Optima.Common.View.WinForms.GridSupport;
using Optima.Common.View.WinForms.Settings;
using Optima.Common.View.WinForms.Settings.Additional;
using Optima.Common.View.WinForms.Settings.Customization;
using Optima.Common.View.WinForms.Settings.Customization.ListCustomization;
using Optima.Common.View.WinForms.Settings.Global;
using Optima.Common.View.WinForms.Settings.View;
using System.Collections.Generic;
using CDNBase;
using System;
using Optima.Common.View.WinForms.Settings.SettingItems;
using App.GridSelection;
using App.ViewState;
using AutoScroll;
using CheckboxGrid;
using Contracts2;
using Events;
using MailSerialSending;
using Grid.Models;
using GridViewContracts;
using ParentVisibility;

using IGridSelectionBridge = GridSelection.IGridSelectionBridge;
using IMailSerialSendingView = MailSerialSending.IMailSerialSendingView;
using ListControlAddNewItemArgs = Priteno.Common.View.WinForms.Controls.ListControlAddNewItemArgs;
using ListControlEditItemArgs = Priteno.Common.View.WinForms.Controls.ListControlEditItemArgs;
using ListControlItemAcceptedEventArgs = Priteno.Common.View.WinForms.Controls.ListControlItemAcceptedEventArgs;
using OpImageFromGlobalResourceManager = Priteno.Common.View.WinForms.Controls.Infrastructure.OpImageFromGlobalResourceManager;
using SettingListControlName = Optima.Common.View.WinForms.Settings.SettingItems.SettingListControlName;
namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
	//---------------------------------------------------------------------
	/// <summary>
	/// Bazowa klasa dla wszystkich kontrolek grid.
	/// </summary>
	//---------------------------------------------------------------------
	public abstract class OpGridBase : GridControl, IMasterDetailListControl, IListControl, IReadOnlySupport, IPersistDefaultSettings, ISettingVersionDependent, IGlobalResourceBackgroundImage, IServerModeListControl,
		IInitialableView, ICustomizableUnboundListControl, ICustomizableListControl, IColumnChoice, IRefreshableDataControl, IOriginalCollectionDataControl, ILayoutResetableView, IEnterSensitiveControl, IApplyGlobalSettings, IManagedByRollableControl,
		IEscapeSensitiveControl, ILockable, IExtendedPrintableControl, IPrintable, IBasePrintable, ISearchSupportListControl, ICaptureKeyControl, IParentVisibilityListener, IChangeableDisplayMode, IExtendedExportableComponent, IExportableComponent, IFilterableListControl,
		IMailSerialSendingView, IFocusable, IRowDragDropControl, IListControlEx
	{
		/// <summary>
		/// Created in the constructor, assigned as ToolTipController and disposed in Dispose.
		/// </summary>
		private readonly OpGridToolTipController tooltipController;
		private readonly OpImageFromGlobalResourceManager imageResourceManager;

		/// <summary>
		/// Does all row-item wrapping, selection and key lookups against the data source. Its
		/// selection-changed callback, OnSelectionBridgeDataSourceChanged, writes straight into
		/// base.DataSource.
		/// </summary>
		private IGridSelectionBridge selectionBridge;
		private bool useServerMode;
		/// <summary>
		/// Loader stored by LazyBind. ApplyLazyBind calls it once, assigns the result to DataSource
		/// and nulls it, so later binds only reload.
		/// </summary>
		private LoadDataSourceDelegate lazyLoadDataSource;
		/// <summary>
		/// Callback run once, right after the lazy loader's data is assigned, and then cleared.
		/// </summary>
		private Action afterDataLoaded;
		/// <summary>
		/// Guards CreateMainView, so the main view's handlers are attached only once even if
		/// CreateMainView runs again.
		/// </summary>
		private bool mainViewHandlersAttached;
		/// <summary>
		/// Set when a lazy bind has run or when DataSource first becomes non-null. Once true,
		/// PerformReloadDataSource may reload while the control is hidden, and OnVisibleChanged no
		/// longer schedules a lazy bind.
		/// </summary>
		private bool lazyBindApplied;
		/// <summary>
		/// True while PerformReloadDataSource runs the LoadData handlers. A DataSource assignment
		/// made inside a handler then skips its own DataRefreshed, and PerformReloadDataSource
		/// raises a single one afterwards.
		/// </summary>
		private bool isReloading;
		/// <summary>
		/// True while OnContainerAfterLoad is subscribed to the form's AfterLoad. It prevents a
		/// double subscription across repeated visibility changes.
		/// </summary>
		private bool afterLoadSubscribed;

		private string dataProviderTypeName;	// nazwa typu providera
		private ContainerControl containerControl;
		private bool enterProcess;
		private bool escProcess;
		private bool locked;
		private ListFocusManager focusManager;
		/// <summary>
		/// Keys into the Component.Events list; each event stores its handlers under its own key.
		/// The Raise/On methods look a handler up by the same key, cast it to the expected delegate
		/// type and skip the call when the cast fails.
		/// </summary>
		private static readonly object ItemAcceptedEventKey = new object();
		private static readonly object ItemSelectedEventKey = new object();
		private static readonly object MultiSelectionChangedEventKey = new object();
		private static readonly object AddNewItemEventKey = new object();
		private static readonly object EditItemEventKey = new object();
		private static readonly object CloneItemEventKey = new object();
		private static readonly object BeforePopupMenuEventKey = new object();
		private static readonly object DataReloadedEventKey = new object();
		private static readonly object DataRefreshedEventKey = new object();
		private static readonly object DeleteSelectedItemsEventKey = new object();
		private static readonly object LayoutResettingEventKey = new object();
		private static readonly object LayoutResetEventKey = new object();
		private static readonly object LoadDataEventKey = new object();
		private static readonly object AddSerialEventKey = new object();
		private static readonly object BeforeSaveDefaultLayoutEventKey = new object();
		private static readonly object AfterRestoreLayoutEventKey = new object();
		private static readonly object BeforeSetMenuItemAvailabilityEventKey = new object();
		private static readonly object MailSerialSendingClickEventKey = new object();

		/// <summary>
		/// Set on the first visible change that happens with a main view. It drives the one-time
		/// layout restore and lets ClearUserColumns decide whether to defer a refresh.
		/// </summary>
		private bool firstShown;
		/// <summary>
		/// Snapshot of each ColumnView's per-column AllowShowHide, taken by
		/// ApplyAllowShowColumnSetting before any setting changes it. While it is null,
		/// AvailableColumnNames reads AllowShowHide directly from the columns.
		/// </summary>
		private Dictionary<ColumnView, Dictionary<GridColumn, bool>> allowShowHideCache = null;

		/// <summary>
		/// Depth counter for OnBindingContextChanged, nested calls included. While it is non-zero,
		/// IsLoading reports true.
		/// </summary>
		private int bindingContextChangingCount;
		/// <summary>
		/// Set by ClearUserColumns after a data error that happens before the first show.
		/// OnVisibleChanged then calls RefreshData once the grid appears.
		/// </summary>
		private bool refreshOnFirstShow;
		/// <summary>
		/// While true, CurrentItem returns null and HasCurrentItem returns false. The data source
		/// being detached and reattached in ClearUserColumns is therefore not read through the
		/// selection bridge.
		/// </summary>
		private bool clearingUserColumns;
		/// <summary>
		/// Skips CheckDisableServerModeFeatures in the DataSource setter while ClearUserColumns
		/// rebinds the adapter.
		/// </summary>
		private bool suppressServerModeCheck;
		private ControlSettingPersistenceMode persistenceMode;
		private Type customizableElementType;
		private CDNBase.ICollection originalDataSourceCollection;
		private string backgroundImageResourceName;

		/// <summary>
		/// Sets defaults that match the DefaultValue attributes below, such as EnterProcess true,
		/// EscProcess false and PersistenceMode SameAsParentView. It uses -1 as "no row" for the
		/// drag handles, then installs the tooltip controller and wires the bridge callback and
		/// FocusedViewChanged.
		/// </summary>
		protected OpGridBase()
		{
			imageResourceManager = OpImageFromGlobalResourceManager.Instance;

			selectionBridge = new GridSelectionHelper();
			useServerMode = false;
			lazyLoadDataSource = null;
			afterDataLoaded = null;
			mainViewHandlersAttached = false;
			lazyBindApplied = false;
			isReloading = false;
			afterLoadSubscribed = false;
			dataProviderTypeName = string.Empty;

			containerControl = null;
			enterProcess = true;
			escProcess = false;
			locked = false;
			focusManager = null;

			firstShown = false;

			dataRefreshSuspendCount = 0;
			pendingRefreshState = null;
			bindingContextChangingCount = 0;
			userColumnsAvailable = true;
			refreshOnFirstShow = false;
			includeAllColumns = false;

			persistenceMode = ControlSettingPersistenceMode.SameAsParentView;

			customizableElementType = null;
			originalDataSourceCollection = null;
			backgroundImageResourceName = null;

			this.rowDragDropEnabled = false;
			this.dragStartHitInfo = null;
			this.dragSourceRowHandle = -1;
			this.dropTargetRowHandle = -1;

			tooltipController = new OpGridToolTipController();
			this.ToolTipController = tooltipController;
			// The bridge reports a new row-item source through this callback. FocusedViewChanged
			// is used to raise DataRefreshed when focus moves between two views.
			selectionBridge.AddSelectionChangedHandler(OnSelectionBridgeDataSourceChanged);
			this.FocusedViewChanged += OnFocusedViewChanged;
		}

		#region Public Events
		//-------------------------------------------------------------------------
		/// <summary>
		/// Title: ItemAccepted
		///
		/// Notes: An event raised when an item is accepted from the list.
		///        Accepted means pressing ENTER or double-clicking the item.
		/// </summary>
		//-------------------------------------------------------------------------
		public event System.EventHandler<ListControlItemAcceptedEventArgs> ItemAccepted
		{
			add { Events.AddHandler(ItemAcceptedEventKey, value); }
			remove { Events.RemoveHandler(ItemAcceptedEventKey, value); }
		}


		//-------------------------------------------------------------------------
		/// <summary>
		/// Title: ItemSelected
		///
		/// Notes: An event raised when an item is selected in the list.
		///        Selected means a currently focused single item.
		/// </summary>
		//-------------------------------------------------------------------------
		public event System.EventHandler ItemSelected
		{
			add { Events.AddHandler(ItemSelectedEventKey, value); }
			remove { Events.RemoveHandler(ItemSelectedEventKey, value); }
		}
		//-------------------------------------------------------------------------
		/// <summary>
		/// Title: MultiSelectionChanged
		///
		/// Notes: An event fired whenever the multi-selection changes.
		/// </summary>
		//-------------------------------------------------------------------------
		public event EventHandler<ListControlMultiSelectionChangedEventArgs> MultiSelectionChanged
		{
			add { Events.AddHandler(MultiSelectionChangedEventKey, value); }
			remove { Events.RemoveHandler(MultiSelectionChangedEventKey, value); }
		}
		//-------------------------------------------------------------------------
		/// <summary>
		/// Title: AddNewItem
		///
		/// Notes: Zdarzenie jest wywoływane po wybraniu opcji dodania nowego elementu do
		///        rejestru z poziomu menu kontekstowego "Rejestr".
		/// </summary>
		//-------------------------------------------------------------------------
		public event System.EventHandler<ListControlAddNewItemArgs> AddNewItem
		{
			add { Events.AddHandler(AddNewItemEventKey, value); }
			remove { Events.RemoveHandler(AddNewItemEventKey, value); }
		}
		//-------------------------------------------------------------------------
		/// <summary>
		/// Title: AddSerial
		///
		/// Notes: The event is fired after item has been selected for adding serial
		///        from context menu "Register" or from the panel.
		/// </summary>
		//-------------------------------------------------------------------------
		public event System.EventHandler<ListControlAddSerialArgs> AddSerial
		{
			add { Events.AddHandler(AddSerialEventKey, value); }
			remove { Events.RemoveHandler(AddSerialEventKey, value); }
		}
		//-------------------------------------------------------------------------
		/// <summary>
		/// Title: EditItem
		///
		/// Notes: Zdarzenie jest wywoływane po wybraniu opcji edycji aktualnego (bieżącego) elementu
		///        w rejestrze z poziomu menu kontekstowego "Rejestr".
		/// </summary>
		//-------------------------------------------------------------------------
		public event System.EventHandler<ListControlEditItemArgs> EditItem
		{
			add { Events.AddHandler(EditItemEventKey, value); }
			remove { Events.RemoveHandler(EditItemEventKey, value); }
		}
		//-------------------------------------------------------------------------
		/// <summary>
		/// Title: CloneItem
		///
		/// Notes: Zdarzenie jest wywoływane po wybraniu opcji sklonowania aktualnego (bieżącego) elementu
		///        w rejestrze z poziomu menu kontekstowego "Rejestr".
		/// </summary>
		//-------------------------------------------------------------------------
		public event System.EventHandler<ListControlCloneItemArgs> CloneItem
		{
			add { Events.AddHandler(CloneItemEventKey, value); }
			remove { Events.RemoveHandler(CloneItemEventKey, value); }
		}
		//-------------------------------------------------------------------------
		/// <summary>
		/// Title: DeleteSelectedItems
		///
		/// Notes: Zdarzenie jest wywoływane po wybraniu opcji usunięcia elementów
		///        w rejestrze z poziomu menu kontekstowego "Rejestr".
		/// </summary>
		//-------------------------------------------------------------------------
		public event System.EventHandler DeleteSelectedItems
		{
			add { Events.AddHandler(DeleteSelectedItemsEventKey, value); }
			remove { Events.RemoveHandler(DeleteSelectedItemsEventKey, value); }
		}
		//-------------------------------------------------------------------------
		/// <summary>
		/// Title: DataReloaded
		///
		/// Notes: Zdarzenie jest wywoływane po odświeżeniu zawartości kontrolki
		/// </summary>
		//-------------------------------------------------------------------------
		public event System.EventHandler DataReloaded
		{
			add { Events.AddHandler(DataReloadedEventKey, value); }
			remove { Events.RemoveHandler(DataReloadedEventKey, value); }
		}

		/// <summary>
		/// Raised after RefreshData with a source, after PerformReloadDataSource, on a DataSource
		/// assignment made outside a reload, on a main-view column filter change, and when focus
		/// moves between two views.
		/// </summary>
		public event System.EventHandler DataRefreshed {
			add { Events.AddHandler(DataRefreshedEventKey, value); }
			remove { Events.RemoveHandler(DataRefreshedEventKey, value); }
		}

		//-------------------------------------------------------------------------
		/// <summary>
		/// Title: BeforePopupMenu
		///
		/// Notes: Zdarzenie jest wywoływane przed otwarciem menu kontekstowego
		/// </summary>
		//-------------------------------------------------------------------------
		public event System.EventHandler<MenuEventArgs> BeforePopupMenu
		{
			add { Events.AddHandler(BeforePopupMenuEventKey, value); }
			remove { Events.RemoveHandler(BeforePopupMenuEventKey, value); }
		}
		#endregion

		#region Public Properties

		/// <summary>
		/// The setter runs a fixed sequence. It releases the old source from the bridge, restores
		/// layouts before binding, flags the focused view as changing, hands the raw value to the
		/// unbound handler and binds the bridge's wrapped row item. Then it restores focus,
		/// re-suspends the new adapter, checks server-mode features and raises events. Reordering
		/// these steps can rebuild column state after binding or leave the wrong adapter suspended.
		/// </summary>
		public override object DataSource
		{
			get { return base.DataSource; }

			set
			{
				if (base.DataSource != null)
				{
					// Runs only when a previous source exists: the bridge drops its row-item
					// wrapper for that source before anything else changes.
					selectionBridge.SetRowItem(base.DataSource, base.MainView); // odhaczenie zbioru danych

					// ResumeDataRefresh later resumes only the adapter that DataSource holds at
					// that moment, so the outgoing adapter is resumed here. keepSelection is false
					// because this source is being replaced.
					if (IsDataRefreshSuspended)
						ResumeAdapterDataLoad(keepSelection: false);
				}

				RestoreViewLayouts(); // restore layout before DataSource assignment (to avoid column state recreation after assignment) 

				var focusedView = base.FocusedView as IGridViewFacade;

				// Tells the view that a source change is in progress until
				// SetFocusedRowAfterDataSourceChanged has run below.
				if (focusedView != null)
					focusedView.IsDataSourceChanging = true;

				if (GetUnboundDataHandler() != null)
				{
					// The unbound handler receives the raw value. The grid itself is bound to
					// whatever the bridge's GetRowItem returns for it, which depends on
					// UseServerMode.
					GetUnboundDataHandler().SetDataSource(value);
				}

				base.DataSource = selectionBridge.GetRowItem(value, UseServerMode, base.MainView);

				// Column unbound types depend on CanCustomizeUnbound, which reads the new
				// DataSource, so this call must follow the assignment.
				UpdateUserColumnsUnboundTypes();

				if (focusedView != null)
				{
					focusedView.SetFocusedRowAfterDataSourceChanged();
					focusedView.IsDataSourceChanging = false;
				}

				// Carries an active suspension over to the new adapter, pairing with the resume of
				// the old one above.
				if (IsDataRefreshSuspended)
					SuspendAdapterDataLoad();

				if (UseServerMode && !suppressServerModeCheck && this.MainView is OpGridViewBase mainView)
					mainView.CheckDisableServerModeFeatures();

				// DataReloaded is raised on every assignment, null included. DataRefreshed is held
				// back while PerformReloadDataSource is running its LoadData handlers.
				OnDataReloaded();

				if (!isReloading)
					RaiseDataRefreshed();

				// Assigning a non-null source counts as a completed lazy bind. A later null
				// assignment does not reset the flag.
				if (!lazyBindApplied)
					lazyBindApplied = (DataSource != null);
			}
		}

		//-------------------------------------------------------------------------
		/// <summary>
		/// Title: CurrentItem
		///
		/// Notes: returns currently focused business object
		/// </summary>
		//-------------------------------------------------------------------------

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object CurrentItem => clearingUserColumns ? null : selectionBridge.GetFocusedItem(base.FocusedView);

		/// <summary>
		/// CurrentItem and HasCurrentItem read the focused view, which may be a detail view. The
		/// count and permission properties below read MainView instead. Both report no item while
		/// ClearUserColumns is rebinding.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasCurrentItem => clearingUserColumns ? false : selectionBridge.HasFocusedItem(base.FocusedView);

		//-------------------------------------------------------------------------
		/// <summary>
		/// Title: NextItem
		///
		/// Notes: returns the next business object from the list
		/// </summary>
		//-------------------------------------------------------------------------
		public object NextItem(bool cyclic)
		{
			return NextItem(cyclic, false);
		}

		//-------------------------------------------------------------------------
		public object NextItem(bool cyclic, bool setAsCurrent)
		{
			// Acts on MainView even when a detail view has focus. It returns null when the main
			// view is not an IListItemManipulationDataViewer.
			return MainView is IListItemManipulationDataViewer focusedView ? focusedView.NextItem(cyclic, setAsCurrent) : default;
		}

		//-------------------------------------------------------------------------
		public object PreviousItem(bool cyclic)
		{
			return PreviousItem(cyclic, false);
		}

		//-------------------------------------------------------------------------
		public object PreviousItem(bool cyclic, bool setAsCurrent)
		{
			return MainView is IListItemManipulationDataViewer focusedView ? focusedView.PreviousItem(cyclic, setAsCurrent) : default;
		}

		//-------------------------------------------------------------------------
		/// <summary>
		/// Title: LevelItemCount
		///
		/// Notes: return the number of items on the current level
		/// </summary>
		//-------------------------------------------------------------------------
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int LevelItemCount => this.MainView.DataRowCount;

		//-------------------------------------------------------------------------
		/// <summary>
		/// Tytuł: CurrentKey
		///
		/// Uwagi: zwraca identyfikator aktualnie aktywnego obiektu biznesowego
		/// </summary>
		//-------------------------------------------------------------------------
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object CurrentKey => selectionBridge.GetPropertyValue(DataSource, CurrentItem);

		/// <summary>
		/// Selection is checked on the focused view, while SelectedItemCount below counts the main
		/// view's selection.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasSelectedItems => selectionBridge.HasSelection(base.FocusedView);

		/// <summary>
		/// When the main view lacks IListItemManipulationDataViewer, the grid reports empty, zero
		/// items and zero selected items.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsEmpty => MainView is IListItemManipulationDataViewer focusedView ? focusedView.IsEmpty : true;

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int ItemCount => MainView is IListItemManipulationDataViewer focusedView ? focusedView.ItemCount : 0;

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int SelectedItemCount => MainView is IListItemManipulationDataViewer focusedView ? focusedView.SelectedItemCount : 0;

		/// <summary>
		/// The flags from AddingEnabled to MultiSelectionEnabled live on the main view. Without an
		/// IListItemManipulationDataViewer main view they read false and writes are dropped.
		/// DeletingAlwaysEnabled needs an OpGridViewBase instead.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool AddingEnabled
		{
			get { return MainView is IListItemManipulationDataViewer focusedView ? focusedView.AddingEnabled : false; }

			set
			{
				if (MainView is IListItemManipulationDataViewer focusedView)
					focusedView.AddingEnabled = value;
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool AddingSerialEnabled
		{
			get { return MainView is IListItemManipulationDataViewer focusedView ? focusedView.AddingSerialEnabled : false; }

			set
			{
				if (MainView is IListItemManipulationDataViewer focusedView)
					focusedView.AddingSerialEnabled = value;
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool EditingEnabled
		{
			get { return MainView is IListItemManipulationDataViewer focusedView ? focusedView.EditingEnabled : false; }

			set
			{
				if (MainView is IListItemManipulationDataViewer focusedView)
					focusedView.EditingEnabled = value;
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool PreviewEnabled
		{
			get { return MainView is IListItemManipulationDataViewer focusedView ? focusedView.PreviewEnabled : false; }

			set
			{
				if (MainView is IListItemManipulationDataViewer focusedView)
					focusedView.PreviewEnabled = value;
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool DeletingEnabled
		{
			get { return MainView is IListItemManipulationDataViewer focusedView ? focusedView.DeletingEnabled : false; }

			set
			{
				if (MainView is IListItemManipulationDataViewer focusedView)
					focusedView.DeletingEnabled = value;
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool CloningEnabled
		{
			get { return MainView is IListItemManipulationDataViewer focusedView ? focusedView.CloningEnabled : false; }

			set
			{
				if (MainView is IListItemManipulationDataViewer focusedView)
					focusedView.CloningEnabled = value;
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool SelectionEnabled
		{
			get { return MainView is IListItemManipulationDataViewer focusedView ? focusedView.SelectionEnabled : false; }

			set
			{
				if (MainView is IListItemManipulationDataViewer focusedView)
					focusedView.SelectionEnabled = value;
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool MultiSelectionEnabled
		{
			get { return MainView is IListItemManipulationDataViewer focusedView ? focusedView.MultiSelectionEnabled : false; }

			set
			{
				if (MainView is IListItemManipulationDataViewer focusedView)
					focusedView.MultiSelectionEnabled = value;
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool DeletingAlwaysEnabled
		{
			get { return MainView is OpGridViewBase focusedView ? focusedView.DeletingAlwaysEnabled : false; }

			set
			{
				if (MainView is OpGridViewBase focusedView)
					focusedView.DeletingAlwaysEnabled = value;
			}
		}
		#endregion

		#region IListControl Implementation
		public object[] GetSelectedItems()
		{
			return GetSelectedItems(false);
		}

		//-------------------------------------------------------------------------
		public object[] GetSelectedItems(bool sort)
		{
			// The sort flag is passed on to the bridge; the parameterless overload passes false.
			return selectionBridge.GetSelectedItems(DataSource, base.MainView, sort);
		}

		//-------------------------------------------------------------------------
		public object[] GetSelectedOrCurrent()
		{
			return selectionBridge.GetCheckedItems(DataSource, base.MainView);
		}

		//-------------------------------------------------------------------------
		public object[] GetSelectedOrCurrent(bool sort)
		{
			return selectionBridge.GetCheckedItems(DataSource, base.MainView, sort);
		}

		//-------------------------------------------------------------------------
		public bool SetAddedItemByKey(object key)
		{
			// Focuses the added item by key. Only if that succeeded, and the main view is a
			// checkbox view in both checkbox multi-select and inverted selection mode, is the
			// focused row's checkbox inverted.
			bool result = SetCurrentItemByKey(key);

			if (result && base.MainView is ICheckboxGridView dataViewer &&
				dataViewer.IsCheckboxMultiSelect && dataViewer.IsInvertedSelectionMode)
			{
				dataViewer.InvertCurrentRowCheckboxSelection();
			}

			return result;
		}

		//-------------------------------------------------------------------------
		public void SetAddedItemByIndex(int index)
		{
			// SetCurrentItemByIndex reports no success, so before inverting the code checks that
			// the focused row is a data row and is the row this index maps to. Otherwise a
			// different row's checkbox would be flipped.
			SetCurrentItemByIndex(index);

			if (base.MainView is ICheckboxGridView dataViewer &&
				base.MainView is ColumnView view &&
				view.IsDataRow(view.FocusedRowHandle) &&
				view.GetRowHandle(index) == view.FocusedRowHandle &&
				dataViewer.IsCheckboxMultiSelect && dataViewer.IsInvertedSelectionMode)
			{
				dataViewer.InvertCurrentRowCheckboxSelection();
			}
		}

		//-------------------------------------------------------------------------
		public bool SetCurrentItemByKey(object key)
		{
			return SetCurrentItemByKey(key, null);
		}

		//-------------------------------------------------------------------------
		public void MoveFirstItem()
		{
			if (MainView is IGridViewFacade focusedView)
				focusedView.SetCurrentRow(0);
		}

		//--------------------------------------------------------------------
		public void MoveLastItem()
		{
			// Row 0 and DataRowCount - 1 are positions in the view. On an empty view MoveLastItem
			// passes -1 to SetCurrentRow.
			if (MainView is IGridViewFacade focusedView)
				focusedView.SetCurrentRow(focusedView.DataRowCount - 1);
		}

		//-------------------------------------------------------------------------
		public void SelectAll()
		{
			// Both methods do nothing when the main view does not implement
			// IMultiSelectionDataViewer.
			if (MainView is IMultiSelectionDataViewer focusedView)
				focusedView.SelectAllRows();
		}

		//-------------------------------------------------------------------------
		public void UnselectAll()
		{
			if (MainView is IMultiSelectionDataViewer focusedView)
				focusedView.ClearRowSelection();
		}

		//-------------------------------------------------------------------------
		public void AddItemsToSelection(object[] items)
		{
			// Adding and removing share SortAndSelectItems. The bool chooses removal (true) or
			// addition (false), and the optional indexSelector gives the bridge an int per item.
			selectionBridge.SortAndSelectItems(base.DataSource, base.MainView, items, false, null);
		}

		//-------------------------------------------------------------------------
		public void AddItemsToSelection(object[] items, Func<object, int> indexSelector)
		{
			selectionBridge.SortAndSelectItems(base.DataSource, base.MainView, items, false, indexSelector);
		}

		//-------------------------------------------------------------------------
		public void RemoveItemsFromSelection(object[] items)
		{
			selectionBridge.SortAndSelectItems(base.DataSource, base.MainView, items, true, null);
		}

		//-------------------------------------------------------------------------
		public void RemoveItemsFromSelection(object[] items, Func<object, int> indexSelector)
		{
			selectionBridge.SortAndSelectItems(base.DataSource, base.MainView, items, true, indexSelector);
		}

		//-------------------------------------------------------------------------
		public void SetCurrentItemByIndex(int dataSourceIndex)
		{
			selectionBridge.SetCurrentItemByIndex(dataSourceIndex, base.MainView);
		}

		/// <summary>
		/// The explicit IListControl.Select maps to Control.Select, which moves focus to this
		/// control.
		/// </summary>
		void IListControl.Select() => base.Select();
		#endregion

		#region Lazy Binding

		//-------------------------------------------------------------------------
		public void LazyBind(LoadDataSourceDelegate loadDataSource)
		{
			// Only stores the loader; nothing loads until the control becomes visible or
			// ForceLazyBind is called. A second call before binding replaces the loader.
			lazyLoadDataSource = loadDataSource;
		}

		//-------------------------------------------------------------------------
		public void LazyBind(LoadDataSourceDelegate loadDataSource, Action afterDataLoaded)
		{
			LazyBind(loadDataSource);
			// ApplyLazyBind runs this callback only together with a loader, so setting it after
			// the lazy bind has already happened has no effect.
			this.afterDataLoaded = afterDataLoaded;
		}

		//-------------------------------------------------------------------------
		public void RefreshData()
		{
			RefreshData(true);
		}

		//-------------------------------------------------------------------------
		public void RefreshData(bool keepSelection)
		{
			// Outside suspension, the bridge refresh is bracketed by
			// BeginRefreshData/EndRefreshData, with EndRefreshData in finally. DataReloaded and
			// DataRefreshed are raised only when a source exists. Under suspension the request is
			// only recorded for ResumeDataRefresh.
			if (!IsDataRefreshSuspended)
			{
				if (base.MainView is IGridViewFacade focusedView)
				{
					focusedView.BeginRefreshData();
					try
					{
						selectionBridge.RefreshData(base.DataSource, base.MainView, true, keepSelection);

						if (DataSource != null)
						{
							OnDataReloaded();
							RaiseDataRefreshed();
						}
					}
					finally
					{
						focusedView.EndRefreshData();
					}
				}
			}
			else
			{
				// IsEnabled is combined with AND, so once any deferred call asks not to keep
				// selection, the replay will not keep it either, until Clear runs.
				GetPendingRefreshState().IsLocked = true; // please refresh
				GetPendingRefreshState().IsEnabled = GetPendingRefreshState().IsEnabled && keepSelection; // keepSelection
			}
		}
		#endregion

		#region IExportable Implementation
		public void ExportView(string filePath, string sheetName, ViewExportType exportType, bool selectedOnly)
		{
			// Export members forward to the main view only when it implements
			// IExportableComponent. Otherwise they do nothing and the flags read false.
			if (base.MainView is IExportableComponent viewExportable)
				viewExportable.ExportView(filePath, sheetName, exportType, selectedOnly);
		}

		//-------------------------------------------------------------------------
		[Browsable(false)]
		public bool AllowExportToIBard24 => base.MainView is IExportableComponent viewExportable && viewExportable.AllowExportToIBard24;

		[Browsable(false)]
		public bool SupportsSelectedOnlyExport => MainView is IExportableComponent viewExportable ? viewExportable.SupportsSelectedOnlyExport : false;

		//-------------------------------------------------------------------------
		public void ExportDataToXls(string filePath, string sheetName, bool selectedOnly)
		{
			if (base.MainView is IExportableComponent viewExportable)
				viewExportable.ExportDataToXls(filePath, sheetName, selectedOnly);
		}

		//-------------------------------------------------------------------------
		public void ExportToClipboard(string title, bool selectedOnly)
		{
			if (base.MainView is IExportableComponent viewExportable)
				viewExportable.ExportToClipboard(title, selectedOnly);
		}
		#endregion

		#region ICustomizableUnboundListControl Members

		//-------------------------------------------------------------------------
		string ICustomizableListControl.CurrentLayout
		{
			// Layout string of the main view. It is empty when the main view is not an
			// IGridViewFacade, and setting it is then ignored.
			get {
				if (base.MainView is IGridViewFacade focusedView)
				{
					return focusedView.GridLayout;
				}

				return string.Empty;
			}

			set {
				if (base.MainView is IGridViewFacade focusedView)
					focusedView.GridLayout = value;
			}
		}

		//-------------------------------------------------------------------------
		/// <summary>
		/// The array of field names of columns that were not customized (bound
		/// to a data source). Valid only after data is loaded.
		/// </summary>
		//-------------------------------------------------------------------------
		public string[] CurrentNonCustomizedFieldNames
		{
			get
			{
				// With unbound customization the handler supplies the list. Otherwise the main
				// view's field names are taken and each user column's field and style fields are
				// removed. Example: fields Id, Name, Extra and ExtraColor, with user column Extra
				// whose style field is ExtraColor, give Id and Name. List.Remove drops only the
				// first match.
				if (CanCustomizeUnbound)
				{
					return GetUnboundDataHandler() != null ? GetUnboundDataHandler().CurrentNonCustomizedFieldNames : new string[0];
				}

				if (!(base.MainView is IDataViewer focusedView))
				{
					return new string[0];
				}

				var allFieldNames = focusedView.FieldNames.ToList();
				foreach (var userColumn in UserColumns)
				{
					allFieldNames.Remove(userColumn.FieldName);
					if (userColumn.StyleFieldNames != null)
						foreach (var styleFieldName in userColumn.StyleFieldNames)
						{
							allFieldNames.Remove(styleFieldName);
						}
				}

				return allFieldNames.ToArray();
			}
		}

		//-------------------------------------------------------------------------
		public bool IsDefaultLayoutSaved
		{
			get { return MainView is OpGridViewBase focusedView ? focusedView.IsDefaultLayoutSaved : false; }
		}
		#endregion

		#region IUserColumnProvider Members

		//-------------------------------------------------------------------------
		/// <summary>
		/// Available user columns.
		/// </summary>
		//-------------------------------------------------------------------------
		public IUserColumn[] UserColumns
		{
			// Keeps only the main view's columns flagged IsUserColumn. It returns an empty array
			// without an IGridViewFacade main view.
			get { return MainView is IGridViewFacade focusedView ? focusedView.Columns.FindAll<IUserColumn>(column => column.IsUserColumn) : new IUserColumn[] { }; }
		}

		/// <summary>
		/// Set to true in the constructor; this class only stores it and never reads it itself.
		/// </summary>
		private bool userColumnsAvailable;

		//-------------------------------------------------------------------------
		/// <summary>
		/// Indicates if user has right to view user columns.
		/// Set by active data provider that has knowledge of the current security rights.
		/// </summary>
		//-------------------------------------------------------------------------
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool UserColumnsAvailable
		{
			get { return userColumnsAvailable; }
			set { userColumnsAvailable = value; }
		}

		//-------------------------------------------------------------------------
		/// <summary>
		/// Adds user column to the list of the available columns.
		/// </summary>
		//-------------------------------------------------------------------------
		public IUserColumn AddUserColumn(UserColumnInfo columnInfo)
		{
			// Reuses a column already bound to the alias, so repeated calls with the same alias
			// update one column instead of adding another. Caption, name, tooltip and format are
			// overwritten each time, and sorting and grouping are forced on.
			if (MainView is IGridViewFacade focusedView)
			{
				var column = focusedView.Columns.ColumnByFieldName(columnInfo.Alias) ?? focusedView.Columns.AddField(columnInfo.Alias);

				// A column that is not an IUserColumn is still configured, but the method returns
				// null for it.
				var userColumn = column as IUserColumn;
				if (userColumn != null)
				{
					userColumn.IsUserColumn = true;
					userColumn.StyleFieldNames = columnInfo.StyleFieldNames;
				}

				column.Caption = columnInfo.Caption;
				column.Name = columnInfo.Alias;
				column.ToolTip = columnInfo.Description;
				ApplyUserColumnFormat(column, columnInfo);

				column.OptionsColumn.AllowSort = DefaultBoolean.True;
				column.OptionsColumn.AllowGroup = DefaultBoolean.True;

				// Under unbound customization the column becomes an Object unbound column.
				// UpdateUserColumnsUnboundTypes adjusts such columns when CanCustomizeUnbound
				// changes.
				if (CanCustomizeUnbound)
				{
					column.UnboundType = DevExpress.Data.UnboundColumnType.Object;
				}

				focusedView.UpdateColumnFilterModeInServerMode(column);

				// Mapowanie Numeric na AutoFilterCondition, ze względu na to, że aby filtr tekstowy działał w EqualTo musi być type string a nie decimal
				focusedView.UpdateNumericColumnAutoFilterCondition(column);
				return userColumn;
			}

			return null;
		}

		//-------------------------------------------------------------------------
		public void ClearUserColumns(bool afterDataError = false)
		{
			// With a grid data adapter bound, the grid is first detached, both DataSource and the
			// view's DataController. Then user columns are hidden, ungrouped and queued for
			// removal, the unbound cache is cleared, and the adapter recomputes its field names
			// before its DataProvider is bound again. Without an adapter, only the column and
			// cache steps run.
			if (this.MainView is ColumnView view)
			{
				var adapter = this.DataSource as IGridDataAdapter;
				if (adapter != null)
				{
					clearingUserColumns = true;
					suppressServerModeCheck = true;
					DataSource = null;
					if (view.DataController != null)
						view.DataController.DataSource = null;
				}

				foreach (var userColumn in this.UserColumns)
				{
					if (userColumn is GridColumn column)
					{
						// Ungrouping and hiding happen at once, while RemoveColumnWhenReady
						// decides when the column actually leaves the view.
						column.UnGroup();
						column.Visible = false;
						((IGridViewFacade)view).RemoveColumnWhenReady(column);
					}
				}

				if (this.GetUnboundDataHandler() != null)
					this.GetUnboundDataHandler().ClearCache();

				if (adapter != null)
				{
					adapter.UpdateFieldNames();
					// The flags are lowered before rebinding, so the new binding takes the normal
					// DataSource path, including the server-mode check.
					clearingUserColumns = false;
					suppressServerModeCheck = false;
					DataSource = adapter.DataProvider;
					if (view.DataController != null)
						view.DataController.DataSource = DataSource;
				}

				// After a data error that happens before the grid was ever shown, the refresh is
				// deferred to the first show in OnVisibleChanged.
				if (afterDataError && !firstShown)
					refreshOnFirstShow = true;
			}
		}

		/// <summary>
		/// Compares the rows the view shows with the provider's row count without customization,
		/// under the same active filter. It returns true whenever there is no main view, no adapter
		/// or no customizable provider, so only an actual mismatch yields false.
		/// </summary>
		public bool TestCustomizedRowCount()
		{
			if (this.MainView != null)
			{
				if (this.DataSource is IGridDataAdapter adapter)
				{
					if (adapter.DataProvider is ICustomizableListDataProvider provider)
					{
						var rowCountCache = provider.GetNonCustomizedRowCount(adapter.ActiveFilterExpression);
						return this.MainView.DataRowCount == rowCountCache;
					}
				}
			}
			return true;
		}

		//-------------------------------------------------------------------------
		/// <summary>
		/// Removes user column from the list of columns.
		/// </summary>
		//-------------------------------------------------------------------------
		public void RemoveUserColumn(IUserColumn column)
		{
			// Only columns flagged IsUserColumn on an IGridViewFacade main view are removed.
			// Unlike ClearUserColumns, removal is immediate and the data source is not rebound.
			if (column is GridColumn gridColumn && column.IsUserColumn)
				if (MainView is IGridViewFacade focusedView)
				{
					gridColumn.UnGroup();
					gridColumn.Visible = false;
					focusedView.Columns.Remove(gridColumn);
				}
		}

		//-------------------------------------------------------------------------
		/// <summary>
		/// Clears totals set on user columns.
		/// </summary>
		//-------------------------------------------------------------------------
		public void DisableUserColumnSummaries()
		{
			// Begin/EndSummaryUpdate bracket the work, with the end in finally. Footer summaries
			// of user columns are cleared. Group summary items on their fields are kept but set to
			// SummaryType None.
			var gridView = MainView as GridView;
			if (gridView != null)
				gridView.BeginSummaryUpdate();
			try
			{
				List<string> userColumnNames = new List<string>();

				foreach (var userColumn in UserColumns)
				{
					if (userColumn is GridColumn gridColumn)
						gridColumn.Summary.Clear();

					userColumnNames.Add(userColumn.FieldName);
				}

				if (userColumnNames.Count > 0)
				{
					if (MainView is GridView view)
					{
						foreach (GridSummaryItem item in view.GroupSummary)
						{
							if (userColumnNames.Contains(item.FieldName))
								item.SummaryType = DevExpress.Data.SummaryItemType.None;
						}
					}
				}
			}
			finally
			{
				if (gridView != null)
					gridView.EndSummaryUpdate();
			}
		}

		//-------------------------------------------------------------------------
		/// <summary>
		/// Indicates whether data customization (user columns, unbound columns)
		/// is enabled by this control. Customization is never allowed when
		/// a grid data adapter is used.
		/// </summary>
		//-------------------------------------------------------------------------
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool CanCustomizeUnbound
		{
			get
			{
				// The checks run in order. The main view must support unbound customization. An
				// OriginalDataSourceCollection enables it whatever the source is. Otherwise any
				// non-null source that is not an IGridDataAdapter enables it. Example: a
				// customizable view, no original collection and a plain list give true; the same
				// with a grid data adapter gives false.
				if (!(base.MainView is ICustomizableUnboundListViewer))
				{
					return false;
				}

				if (this.OriginalDataSourceCollection != null)
				{
					return true;
				}

				if (this.DataSource == null)
				{
					return false;
				}

				return !(DataSource is IGridDataAdapter);
			}
		}
		#endregion

		#region ICustomizableListControl Members

		//-------------------------------------------------------------------------
		/// <summary>
		/// Type of the list element that is used for customization during design time.
		/// </summary>
		//-------------------------------------------------------------------------
		[DefaultValue(null)]
		[Category("Data")]
		[Description("Typ elementu listy dla personalizacji kolumn użytkownika")]
		public Type CustomizableElementType
		{
			get { return customizableElementType; }

			set { customizableElementType = value; }
		}

		//-------------------------------------------------------------------------
		/// <summary>
		/// The provider of the data that may be customized with unbound columns
		/// and expressions. Null if data customization is not enabled or the data
		/// source has not been set yet. Valid only if control's data source is populated.
		/// </summary>
		//-------------------------------------------------------------------------
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ICustomizableUnboundListDataProvider CustomizableUnboundListDataProvider => GetUnboundDataHandler() != null ? GetUnboundDataHandler().CustomizableUnboundListDataProvider : null;

		//-------------------------------------------------------------------------
		/// <summary>
		/// Indicates if data has been set and data source provider created.
		/// </summary>
		//-------------------------------------------------------------------------
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool DataReadyForCustomization => GetUnboundDataHandler() != null ? GetUnboundDataHandler().DataReadyForCustomization : false;

		//-------------------------------------------------------------------------
		/// <summary>
		/// Indicates whtether the generic data source was actually set.
		/// </summary>
		//-------------------------------------------------------------------------
		public bool DataSourceSet => this.DataSource != null;

		//-------------------------------------------------------------------------
		/// <summary>
		/// Creates data provider for the given data context.
		/// Does nothing if the data handler is not available.
		/// </summary>
		//-------------------------------------------------------------------------
		public void CreateCustomizableUnboundListDataProvider(IDataContext dataContext)
		{
			// Without an OpGridViewBase main view there is no handler, and the data context is
			// ignored.
			if (GetUnboundDataHandler() != null)
				GetUnboundDataHandler().CreateDataProvider(dataContext);
		}

		//-------------------------------------------------------------------------
		/// <summary>
		/// Updates user columns column types according to the main view setting
		/// after its customization/decustomization.
		/// </summary>
		//-------------------------------------------------------------------------
		public void UpdateUserColumnsUnboundTypes()
		{
			// Called from the DataSource setter after binding, so user columns follow the
			// CanCustomizeUnbound result for the new source.
			if (MainView is ICustomizableUnboundListViewer focusedView)
				focusedView.UpdateUserColumnsUnboundTypes(CanCustomizeUnbound);
		}
		#endregion

		#region ICustomizableListControl Members

		//-------------------------------------------------------------------------
		/// <summary>
		/// Original unbound collection applied. Null by default.
		/// </summary>
		//-------------------------------------------------------------------------
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CDNBase.ICollection OriginalDataSourceCollection
		{
			get { return originalDataSourceCollection; }

			set { originalDataSourceCollection = value; }
		}
		#endregion

		#region IColumnChoice Members

		//-------------------------------------------------------------------------
		/// <summary>
		/// Returns the focused view name.
		/// </summary>
		//-------------------------------------------------------------------------
		[Browsable(false)]
		public string CurrentViewName => base.FocusedView != null ? base.FocusedView.Name : string.Empty;
		#endregion

		#region IMasterDetailListControl Members

		//-------------------------------------------------------------------------
		/// <summary>
		/// Indicates whether the focused view is equal to the detail view.
		/// </summary>
		//-------------------------------------------------------------------------
		[Browsable(false)]
		public bool IsDetailsViewFocused => base.FocusedView != null ? base.FocusedView.IsDetailView : false;

		//-------------------------------------------------------------------------
		/// <summary>
		/// Gets the business object for the current master view row.
		/// </summary>
		//-------------------------------------------------------------------------
		[Browsable(false)]
		public object GetCurrentMasterItem()
		{
			// In a focused detail view, SourceRow is the master row that the detail view belongs
			// to. Otherwise this is the focused view's current item.
			return IsDetailsViewFocused ? base.FocusedView.SourceRow : CurrentItem;
		}

		#endregion

		#region IResourceImageSupport Members

		//-------------------------------------------------------------------------
		/// <summary>
		/// Gets or sets the background image from local resources.
		/// </summary>
		//-------------------------------------------------------------------------
		[Localizable(true), DefaultValue(null), Category("Appearance"),
		Description("Gets or sets the background image from local resources"),
		RefreshProperties(RefreshProperties.Repaint),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]

		public Image BackgroundImageFromLocalResource
		{
			// Setting a local image clears the stored global resource name, so BackgroundImage
			// then reads null.
			get
			{
				return imageResourceManager.GetBackgroundImageFromLocalResource(this);
			}
			set
			{
				base.BackgroundImage = value;
				backgroundImageResourceName = null;
			}
		}

		//-------------------------------------------------------------------------
		/// <summary>
		/// Gets or sets the background image from remote resources.
		/// </summary>
		//-------------------------------------------------------------------------
		[Description("Gets or sets the background image from remote resources"), Category("Appearance"),
		DefaultValue(null), Localizable(true),
		Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(UITypeEditor)),
		RefreshProperties(RefreshProperties.Repaint)]
		public string BackgroundImage
		{
			// Hides the inherited Image-typed BackgroundImage with a string that stores a global
			// resource name. Setting it resolves the image through ResourceManager.GetImage into
			// the base property.
			get { return backgroundImageResourceName; }

			set
			{
				backgroundImageResourceName = value;
				base.BackgroundImage = ResourceManager.GetImage(value);
			}
		}

		//-------------------------------------------------------------------------
		/// <summary>
		/// Gets or sets the background image shown on control.
		/// </summary>
		//-------------------------------------------------------------------------
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		ReadOnly(true), Category("Appearance"),
		Description("Background image shown on control")]
		public Image BackgroundImageBase
		{
			// Gives direct access to the inherited image, bypassing the resource-name bookkeeping.
			get { return base.BackgroundImage; }

			set { base.BackgroundImage = value; }
		}

		//-------------------------------------------------------------------------
		/// <summary>
		/// Serialized property that contains the background image.
		/// </summary>
		//-------------------------------------------------------------------------
		[Browsable(false), Localizable(true),
		DefaultValue(null), RefreshProperties(RefreshProperties.Repaint)]
		public Image BackgroundImageSerialized
		{
			get
			{
				return imageResourceManager.GetBackgroundImageSerialized(this);
			}
			set
			{
				base.BackgroundImage = value;
			}
		}

		//-------------------------------------------------------------------------
		/// <summary>
		/// Clears background image from remote resource.
		/// If true also clears the backround image.
		/// </summary>
		//-------------------------------------------------------------------------
		public void ClearBackgroundImageFromGlobalResource(bool clearImage)
		{
			// The resource manager receives the name field by reference, so it can clear it.
			imageResourceManager.ClearBackgroundImageRemoteResource(this, clearImage, ref backgroundImageResourceName);
		}

		#endregion

		#region IPersistInDefaultSettingsControl Members

		//-------------------------------------------------------------------------
		/// <summary>
		/// Control settings persistence mode.
		/// </summary>
		//-------------------------------------------------------------------------
		[DefaultValue(ControlSettingPersistenceMode.SameAsParentView), Category("Settings")]
		public ControlSettingPersistenceMode PersistenceMode
		{
			get { return persistenceMode; }
			set { persistenceMode = value; }
		}
		#endregion

		#region IPersistInDefaultSettingsView Members

		//-------------------------------------------------------------------------
		/// <summary>
		/// Saves all layouts registered in list control to the given settings store.
		/// </summary>
		//-------------------------------------------------------------------------
		public virtual void SaveDefaultSettings(IControlSettings settings)
		{
			// Each root view is stored under its name, except the main view, which is stored under
			// the empty key; its auto-filter-row flag is stored alongside. Loading uses the same
			// keys, so renaming a non-main view leaves its saved layout unread.
			foreach (var view in GetRootViews())
			{
				var viewName = view == this.MainView ? string.Empty : view.Name;
				settings[viewName] = view.GetLayoutSettings();
				SaveAutoFilterRowSetting(view, settings);
			}
		}

		public void SaveDefaultSettings(IControlSettings settings, string settingsKeyName)
		{
			// Keys are prefixed with settingsKeyName and a dot. With key Grid, the main view goes
			// to "Grid." and a view named Details to "Grid.Details". This overload does not save
			// the auto-filter-row flag.
			foreach (var view in GetRootViews())
			{
				var viewName = view == this.MainView ? string.Empty : view.Name;
				var layout = view.GetLayoutSettings();
				settings[settingsKeyName + "." + viewName] = view.GetLayoutSettings();
			}
		}

		private IEnumerable<IGridViewFacade> GetRootViews()
		{
			// Returns only top-level views that implement IGridViewFacade; views with a ParentView
			// are skipped. The list is built fresh on every call.
			ICollection<IGridViewFacade> list = new List<IGridViewFacade>();
			foreach (BaseView c in this.ViewCollection)
			{
				if (c.ParentView == null && c is IGridViewFacade)
					list.Add((IGridViewFacade)c);
			}
			return list;
		}

		//-------------------------------------------------------------------------
		/// <summary>
		/// Loads all layouts registered in list control from the given settings store.
		/// </summary>
		//-------------------------------------------------------------------------
		public virtual void LoadDefaultSettings(IControlSettings settings)
		{
			// Uses the same keys as SaveDefaultSettings, then restores the auto-filter-row flag if
			// the view stores it.
			foreach (var view in GetRootViews())
			{
				var viewName = view == this.MainView ? string.Empty : view.Name;
				view.SetLayoutSettings(settings[viewName]);
				LoadAutoFilterRowSetting(view, settings);
			}
		}

		public void LoadDefaultSettings(IControlSettings settings, string settingsKeyName)
		{
			// Reads the prefixed keys written by the two-argument SaveDefaultSettings; no
			// auto-filter-row flag is restored.
			foreach (var view in GetRootViews())
			{
				var viewName = view == this.MainView ? string.Empty : view.Name;
				var layout = settings[settingsKeyName + "." + viewName];
				view.SetLayoutSettings(settings[settingsKeyName + "." + viewName]);
			}
		}
		#endregion

		#region ISettingVersionDependent Members

		//---------------------------------------------------------------------
		/// <summary>
		/// A version string used to distinguish between different
		/// incompatible layouts stored in this control.
		/// </summary>
		//---------------------------------------------------------------------
		public Version Version
		{
			set
			{
				// Write-only. The version string goes to the main view's LayoutVersion, with null
				// becoming empty; it is ignored without a main view.
				if (base.MainView != null)
				{
					base.MainView.OptionsLayout.LayoutVersion = value != null ? value.ToString() : string.Empty;
				}
			}
		}
		#endregion

		#region IReadOnlySupport Members
		//---------------------------------------------------------------------
		private static readonly object ReadOnlyChangedEventKey = new object();


		[Category("Behavior"), Description("Tryb tylko do odczytu został zmieniony.")]
		public event System.EventHandler ReadOnlyChanged
		{
			add { Events.AddHandler(ReadOnlyChangedEventKey, value); }
			remove { Events.RemoveHandler(ReadOnlyChangedEventKey, value); }
		}

		//-------------------------------------------------------------------------
		/// <summary>
		/// The read only has been changed event is fired when readonly property is being changed.
		/// </summary>
		//-------------------------------------------------------------------------
		protected void OnReadOnlyChanged(EventArgs e)
		{
			if (Events[ReadOnlyChangedEventKey] is System.EventHandler eventDelegate)
			{
				eventDelegate(this, e);
			}
		}

		//-------------------------------------------------------------------------
		/// <summary>
		/// Ustanawia i pobiera wartość określającą, czem dany widok jest w trybie
		/// tylko do odczytu.
		/// </summary>
		//-------------------------------------------------------------------------
		[Category("Properties"), Description("Tryb tylko do odczytu."), DefaultValue(false)]
		public bool ReadOnly
		{
			get
			{
				return MainView is IListItemManipulationDataViewer focusedView ? focusedView.ReadOnly : false;
			}

			set
			{
				// ReadOnlyChanged is raised only on an actual change. Without an
				// IListItemManipulationDataViewer main view, the property reads false and ignores
				// writes.
				if (MainView is IListItemManipulationDataViewer focusedView && focusedView.ReadOnly != value)
				{
					focusedView.ReadOnly = value;
					OnReadOnlyChanged(EventArgs.Empty);
				}
			}
		}
		#endregion

		#region IEnterSensitiveControl Members

		//-------------------------------------------------------------------------
		/// <summary>
		/// Allows to signal whether the control takes an over driving on ENTER
		/// key handling. When set to true the Enter key is being ignored by the form.
		/// </summary>
		//-------------------------------------------------------------------------
		[Category("Behavior"),
		Description("Czy wciśnięcie klawisza ENTER ma być zawsze przekazywane do kontrolki"),
		DefaultValue(true)]
		public bool EnterProcess
		{
			get
			{
				// At run time the stored flag is combined with the main view's CanProcessEnterKey
				// by AND, so a true setting can still read false. The designer sees the stored
				// value alone.
				if (!DesignModeCheck.DesignMode)
				{
					if (MainView is IListItemManipulationDataViewer focusedView)
					{
						return enterProcess && focusedView.CanProcessEnterKey;
					}
				}

				return enterProcess;
			}

			set
			{
				enterProcess = value;
			}
		}
		#endregion

		#region IEscapeSensitiveControl Members

		//-------------------------------------------------------------------------
		/// <summary>
		/// Allows to signal whether the control takes an over driving on ESC
		/// key handling. When set to true the Esc key is being ignored by the form.
		/// </summary>
		//-------------------------------------------------------------------------
		[Category("Behavior"),
		Description("Czy wciśnięcie klawisza ESC ma być zawsze przekazywane do kontrolki"),
		DefaultValue(false)]
		public bool EscProcess
		{
			get
			{
				if (!DesignModeCheck.DesignMode)
				{
					// At run time the result is also true while the main view is editing in place,
					// even when the stored flag is false.
					if (MainView is IEditInPlaceViewer focusedView)
					{
						return escProcess || focusedView.IsEditing;
					}
				}

				return escProcess;
			}

			set { escProcess = value; }
		}
		#endregion

		#region IApplyGlobalSettings Members

		//-------------------------------------------------------------------------
		/// <summary>
		/// Applies global settings to the control.
		/// </summary>
		//-------------------------------------------------------------------------
		public void ApplyGlobalSettings(GlobalSettings globalViewSettings)
		{
			foreach (var item in GetRootViews())
			{
				if (item is OpGridViewBase gridView)
				{
					// The operator setting is compared to bool.TrueString with ordinal ==, so only
					// the exact string "True" enables multiline cells and "true" does not. Only
					// root views that are OpGridViewBase are touched.
					gridView.MultilineTextCells = globalViewSettings.Operator[GlobalSettingId.MultilineTextCellsOnLists] == bool.TrueString;
				}
			}
		}
		#endregion

		#region IExportableControl members

		/// <summary>
		/// The print and export hooks forward to the main view's matching methods and do nothing
		/// without an IGridViewFacade main view.
		/// </summary>
		public void OnBeforePrint()
		{
			if (MainView is IGridViewFacade focusedView)
				focusedView.OnBeforePrint();
		}

		public void OnAfterPrint()
		{
			if (MainView is IGridViewFacade focusedView)
				focusedView.OnAfterPrint();
		}

		public void OnBeforeExport()
		{
			if (MainView is IGridViewFacade focusedView)
				focusedView.OnBeforeExport();
		}

		public void OnAfterExport()
		{
			if (MainView is IGridViewFacade focusedView)
				focusedView.OnAfterExport();
		}
		#endregion

		#region Public Events

		//-------------------------------------------------------------------------
		/// <summary>
		/// The LoadData event is fired when view loads its data.
		/// Data is first loaded after the form is shown.
		/// </summary>
		//-------------------------------------------------------------------------
		public event System.EventHandler LoadData
		{
			// PerformReloadDataSource runs these handlers. With no handler, a reload loads nothing
			// but still raises DataRefreshed.
			add { Events.AddHandler(LoadDataEventKey, value); }
			remove { Events.RemoveHandler(LoadDataEventKey, value); }
		}

		//-------------------------------------------------------------------------
		/// <summary>
		/// Fired before default grid layout is saved.
		/// </summary>
		//-------------------------------------------------------------------------
		public event System.EventHandler BeforeSaveDefaultLayout
		{
			add { Events.AddHandler(BeforeSaveDefaultLayoutEventKey, value); }
			remove { Events.RemoveHandler(BeforeSaveDefaultLayoutEventKey, value); }
		}

		//-------------------------------------------------------------------------
		/// <summary>
		/// Fires after the control restores its layout.
		/// </summary>
		//-------------------------------------------------------------------------
		public event System.EventHandler AfterRestoreLayout
		{
			add { Events.AddHandler(AfterRestoreLayoutEventKey, value); }
			remove { Events.RemoveHandler(AfterRestoreLayoutEventKey, value); }
		}

		/// <summary>
		/// Raised through RaiseBeforeSaveGridLayout and RaiseAfterSaveGridLayout; their keys are
		/// declared beside the drag-drop fields.
		/// </summary>
		public event System.EventHandler BeforeSaveGridLayout
		{
			add { Events.AddHandler(BeforeSaveGridLayoutEventKey, value); }
			remove { Events.RemoveHandler(BeforeSaveGridLayoutEventKey, value); }
		}

		public event System.EventHandler AfterSaveGridLayout
		{
			add { Events.AddHandler(AfterSaveGridLayoutEventKey, value); }
			remove { Events.RemoveHandler(AfterSaveGridLayoutEventKey, value); }
		}

		//-------------------------------------------------------------------------
		/// <summary>
		/// Enables blocking layout reset.
		/// </summary>
		//-------------------------------------------------------------------------
		[Category("Behavior"), Description("Pozwala zablokować resetowanie layoutu")]
		public event CancelEventHandler LayoutResetting
		{
			add { Events.AddHandler(LayoutResettingEventKey, value); }
			remove { Events.RemoveHandler(LayoutResettingEventKey, value); }
		}

		//-------------------------------------------------------------------------
		/// <summary>
		/// Fires after layout has been reset.
		/// </summary>
		//-------------------------------------------------------------------------
		[Category("Behavior"), Description("Odpalane po zesetowaniu layoutu")]
		public event System.EventHandler LayoutReset
		{
			add { Events.AddHandler(LayoutResetEventKey, value); }
			remove { Events.RemoveHandler(LayoutResetEventKey, value); }
		}
		#endregion

		#region Public Properties

		//-------------------------------------------------------------------------
		/// <summary>
		/// Title: UseServerMode
		///
		/// Notes: Should the data source be bound in the server mode?
		/// </summary>
		//-------------------------------------------------------------------------
		[Category("Data"), DefaultValue(false), Description("Czy używać trybu serwerowego?")]
		public bool UseServerMode
		{
			// Read by the DataSource setter when the bridge wraps the source, so a change takes
			// effect at the next assignment.
			get { return useServerMode; }
			set { useServerMode = value; }
		}
		//-------------------------------------------------------------------------
		/// <summary>
		/// Title: DataProviderTypeName
		///
		/// Notes: Name of the data provider type used for field hints in the designer.
		/// </summary>
		//-------------------------------------------------------------------------
		[Category("Data"), Description(
			 "Nazwa typu providera danych. " +
			 "Umożliwia podpowiadanie pól w designerze"
		 ), DefaultValue("")]
		public string DataProviderTypeName
		{
			get { return dataProviderTypeName; }
			set { dataProviderTypeName = value; }
		}
		#endregion

		#region Public Methods/Functions

		//-------------------------------------------------------------------------
		/// <summary>
		/// Title: ForceLazyBind
		///
		/// Notes: Forces data binding anyway.
		/// </summary>
		//-------------------------------------------------------------------------
		public void ForceLazyBind()
		{
			// Binds now even if the control is hidden. Once a bind or a non-null assignment has
			// set lazyBindApplied, it does nothing.
			if (!lazyBindApplied)
			{
				ApplyLazyBind(ignoreVisible: true);
			}
		}
		//-------------------------------------------------------------------------
		/// <summary>
		/// Title: ReloadDataSource
		///
		/// Notes: Simply performs default refresh / reload of the data.
		/// </summary>
		//-------------------------------------------------------------------------
		public void ReloadDataSource()
		{
			ReloadDataSource(false, true);
		}

		//-------------------------------------------------------------------------
		/// <summary>
		/// Title: ReloadDataSource
		///
		/// Notes: Simply performs default refresh / reload of the data. Tries to restore
		///        the most recent defined program state.
		/// </summary>
		//-------------------------------------------------------------------------
		public void ReloadDataSource(bool keepPosition)
		{
			ReloadDataSource(keepPosition, true);
		}

		//-------------------------------------------------------------------------
		/// <summary>
		/// Title: ReloadDataSource
		///
		/// Notes: Simply performs default refresh / reload of the data. Tries to restore
		///        the most recent defined program state.
		/// </summary>
		//-------------------------------------------------------------------------
		public void ReloadDataSource(bool keepPosition, bool keepSelection)
		{
			PerformReloadDataSource(keepPosition, keepSelection, false);
		}

		/// <summary>
		/// Outside suspension, a reload happens only when the control is visible, has been bound
		/// before, or ignoreVisible is set. Selection is captured before the LoadData handlers and
		/// restored after them, following keepPosition and keepSelection. Under suspension the
		/// request is recorded instead.
		/// </summary>
		private void PerformReloadDataSource(bool keepPosition, bool keepSelection, bool ignoreVisible)
		{
			if (!IsDataRefreshSuspended)
			{
				if (base.Visible || lazyBindApplied || ignoreVisible)
				{
					// isReloading spans the handlers, so a DataSource assignment made inside them
					// skips its own DataRefreshed; the single one below covers the whole reload.
					isReloading = true;
					EventHandler handler = Events[LoadDataEventKey] as EventHandler;
					if (handler != null)
					{
						selectionBridge.ApplyItemSelection(DataSource, base.MainView);
						handler(this, EventArgs.Empty);
						selectionBridge.UpdateItemSelection(DataSource, base.MainView, keepPosition, keepSelection);
					}
					isReloading = false;

					RaiseDataRefreshed();
				}
			}
			else
			{
				// Deferred flags combine across calls. Position and selection are kept on replay
				// only if every deferred call asked for it. Visibility is ignored if any call
				// ignored it.
				GetPendingRefreshState().IsSorted = true; // refresh all
				GetPendingRefreshState().IsVisible = GetPendingRefreshState().IsVisible && keepPosition; // keep position of the rows
				GetPendingRefreshState().IsEnabled = GetPendingRefreshState().IsEnabled && keepSelection; // keep selection of the rows
				GetPendingRefreshState().IsReadOnly = GetPendingRefreshState().IsReadOnly || ignoreVisible; // ignore visibility
			}
		}

		//-------------------------------------------------------------------------
		public override void RefreshDataSource()
		{
		}

		//-------------------------------------------------------------------------
		/// <summary>
		/// Title: RefreshRow
		///
		/// Notes: Simply performs default refresh / reload of a single row.
		/// </summary>
		//-------------------------------------------------------------------------
		public void RefreshRow(object key)
		{
			RefreshRowByKey(key, true);
		}

		/// <summary>
		/// Only a ServerModeGridDataAdapter with a non-null key gets a single-row refresh; every
		/// other case falls back to a full RefreshData that keeps selection. Under suspension, keys
		/// are collected without duplicates and resetSelection is combined with OR across them. The
		/// fallback RefreshData records itself as a pending full refresh.
		/// </summary>
		internal void RefreshRowByKey(object key, bool resetSelection)
		{
			if (!IsDataRefreshSuspended)
			{
				if (base.MainView is IGridViewFacade focusedView)
				{
					focusedView.BeginRefreshData();
					try
					{
						if (base.DataSource is ServerModeGridDataAdapter && key != null)
						{
							selectionBridge.RefreshData(base.DataSource, base.MainView, true, true, key, resetSelection);
						}
						else
						{
							RefreshData();
						}
					}
					finally
					{
						focusedView.EndRefreshData();
					}
				}
			}
			else
			{
				if (base.DataSource is ServerModeGridDataAdapter && key != null)
				{
					GetPendingRefreshState().Items.AddIfNotContains(key); // different keys
					GetPendingRefreshState().IsDirty = GetPendingRefreshState().IsDirty || resetSelection; // resetSelection
				}
				else
				{
					RefreshData();
				}
			}
		}

		//-------------------------------------------------------------------------
		public override ISite Site
		{
			get { return base.Site; }

			set
			{
				base.Site = value;
				// Each new site re-resolves the container control. That container registers this
				// grid if it supports ICanSupportInitializeView.
				ContainerControl = ContainerControlFinder.GetContainerControl(value);
			}
		}

		//-------------------------------------------------------------------------
		[DefaultValue(null), Browsable(false)]
		public virtual ContainerControl ContainerControl
		{
			get { return containerControl; }

			set
			{
				containerControl = value;
				if (containerControl is ICanSupportInitializeView initializableContainerControl)
					initializableContainerControl.Register(this);
			}
		}

		//-------------------------------------------------------------------------
		/// <summary>
		/// Ustawia bieżącą pozycję na pierwszą napotkaną, która dla podanej funkcji selektora
		/// obiektu unikalnego (np. Id lub KodTow) [keySelector] zwraca właściwość (np. id lub kod)
		/// o konkretnej wartości określonej przez [key].
		/// </summary>
		//-------------------------------------------------------------------------
		public bool SetCurrentItemByKey(object key, Func<object, object> keySelector)
		{
			// Without a selector, or when the main view is not an OpGridViewBase, the bridge looks
			// the key up, with mainView possibly null. With both present,
			// OpGridViewBase.FindRowByValue applies the selector.
			var mainView = base.MainView as OpGridViewBase;
			if (keySelector == null || mainView == null)
				return selectionBridge.SetCurrentItemByKey(base.DataSource, key, mainView);
			else
				return mainView.FindRowByValue(key, keySelector);
		}

		//-------------------------------------------------------------------------
		/// <summary>
		/// Pozwala przeładować dane [newDataSource] w kontrolce grid.
		/// Opcjonalnie, zapamiętuje bieżący key (np. id) i po nowym zassaniu danych focusuje na nim.
		/// Więcej o key - zobacz metody SetCurrentItemByKey, RefreshData.
		/// </summary>
		//-------------------------------------------------------------------------
		public void ReloadDataSource(object newDataSource, Func<object, object> keySelector, bool restoreSelection)
		{
			OpGridViewBase mainView = base.MainView as OpGridViewBase;
			object selectedKey = null;

			// The key is read from the old current item before the source is swapped, then used to
			// focus the matching row in the new data. With no selector, restoreSelection false, no
			// current item or a null key, focus stays where the DataSource setter put it.
			if (keySelector != null && mainView != null && restoreSelection)
			{
				var currentItem = mainView.CurrentItem;
				if (currentItem != null)
					selectedKey = keySelector(mainView.CurrentItem);
			}

			this.DataSource = newDataSource;

			if (selectedKey != null)
				this.SetCurrentItemByKey(selectedKey, keySelector);
		}

		//-------------------------------------------------------------------------
		/// <summary>
		/// Pobiera element o podanym kluczu [key].
		/// </summary>
		//-------------------------------------------------------------------------
		public object GetItem(object key)
		{
			// Only adapters can look rows up by key; any other source returns null.
			if (DataSource is IGridDataAdapter adapter)
			{
				return adapter.GetRowByKey(key);
			}
			else
			{
				return null;
			}
		}
		#endregion

		#region ICustomizableListControl implementation

		//-------------------------------------------------------------------------
		/// <summary>
		/// Zwraca informację o stanie sortowania kolumn.
		/// </summary>
		//-------------------------------------------------------------------------
		[Browsable(false)]
		public string[] SortingExpressions
		{
			get
			{
				if (base.MainView is OpGridViewBase mainView)
				{
					// Converts the main view's data column sort infos into order-by strings. The
					// result is empty without an OpGridViewBase main view.
					return GridSortExpressionConverter.GetOrderByClause(mainView.GetDataColumnSortInfos());
				}
				else
				{
					return new string[] { };
				}
			}
		}
		#endregion

		#region IRefreshableDataControl Members
		/// <summary>
		/// True while at least one SuspendDataRefresh is still unmatched by ResumeDataRefresh.
		/// </summary>
		public bool IsDataRefreshSuspended => dataRefreshSuspendCount > 0;

		private int dataRefreshSuspendCount;
		/// <summary>
		/// Collects refresh requests made while suspended. Its general-purpose flags are reused
		/// with the meanings given in the inline comments where they are set. It is created on
		/// first use and cleared after the final resume.
		/// </summary>
		private ViewState2 pendingRefreshState;

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		private ViewState2 GetPendingRefreshState()
		{
			if (pendingRefreshState == null)
			{
				pendingRefreshState = new ViewState2();
			}
			return pendingRefreshState;
		}

		//-------------------------------------------------------------------------
		public void SuspendDataRefresh()
		{
			// Suspensions nest, so two calls need two resumes. Each call also forwards the
			// suspension to the current adapter and to the main view.
			dataRefreshSuspendCount++;
			SuspendAdapterDataLoad();
			SuspendViewDataRefresh();
		}

		//-------------------------------------------------------------------------
		public void ResumeDataRefresh()
		{
			// Calls made at count zero are ignored. Only the call that brings the count to zero
			// resumes, replays and clears. Example: with a server-mode adapter, Suspend, Suspend,
			// RefreshRow(5), RefreshRow(5), then Resume leaves count 1 and does nothing. A second
			// Resume reaches 0 and refreshes key 5 once.
			if (dataRefreshSuspendCount > 0)
			{
				dataRefreshSuspendCount--;
				if (dataRefreshSuspendCount == 0)
				{
					// The adapter keeps its selection unless a full reload or refresh is pending;
					// in that case it keeps it only if the view needs a refresh on resume.
					// Example: with only row keys pending, keepSelection is true.
					var resumeDataLoad = GetPendingRefreshState().IsSorted || GetPendingRefreshState().IsLocked; // refresh all || please refresh
					ResumeAdapterDataLoad(keepSelection: !resumeDataLoad || NeedsRefreshOnResume());
					// A pending full reload wins over a pending refresh, which wins over
					// single-row refreshes; the lower ones are dropped. When the view reports
					// NeedsRefreshOnResume, the refresh and row replays are skipped, but a full
					// reload still runs.
					if (GetPendingRefreshState().IsSorted) // refresh all
					{
						PerformReloadDataSource(
							GetPendingRefreshState().IsVisible, // keep position of the rows
							GetPendingRefreshState().IsEnabled, // keep selection of the rows
							GetPendingRefreshState().IsReadOnly // ignore visibility
						);
					}
					else if (!NeedsRefreshOnResume())
					{
						if (GetPendingRefreshState().IsLocked) // please refresh
						{
							RefreshData(GetPendingRefreshState().IsEnabled); // keep selection
						}
						else if (GetPendingRefreshState().Items.Count > 0) // different keys
						{
							foreach (var key in GetPendingRefreshState().Items)
							{
								RefreshRowByKey(key, GetPendingRefreshState().IsDirty); // reset selection
							}
						}
					}
					// The view is resumed after the replays, so replayed refreshes run while the
					// view is still suspended. Clear then empties the state for the next
					// suspension.
					ResumeViewDataRefresh();
					GetPendingRefreshState().Clear();
				}
			}
		}
		#endregion

		#region PublicInternalMembers
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		internal GridEditorContainerHelper GetEditorHelper() => base.EditorHelper;

		/// <summary>
		/// Enable suspends the main view's detail refresh. Disable lifts that suspension and
		/// applies any detail refresh that accumulated meanwhile.
		/// </summary>
		internal void EnableMainViewSelectionSync()
		{
			if (this.MainView is OpGridViewBase view)
				view.SetDetailRefreshSuspended(true);
		}

		internal void DisableMainViewSelectionSync()
		{
			if (this.MainView is OpGridViewBase view)
			{
				view.SetDetailRefreshSuspended(false);
				view.ApplyPendingDetailsRefresh();
			}
		}

		/// <summary>
		/// Handlers share the caller's CancelEventArgs, so a Cancel they set is visible to the
		/// caller after the call returns.
		/// </summary>
		protected internal virtual void RaiseLayoutResetting(CancelEventArgs e)
		{
			if (Events[LayoutResettingEventKey] is CancelEventHandler handler)
			{
				handler(this, e);
			}
		}

		/// <summary>
		/// The columns of the grid's views that carry a filter (GridViewController asks for them before it captures the
		/// default layout).
		/// </summary>
		internal GridColumn[] EnumerateFilteredColumns()
		{
			// Covers every ColumnView in Views and keeps the columns whose FilterInfo exists with
			// a type other than ColumnFilterType.None.
			return Views.OfType<ColumnView>()
				.SelectMany(view => view.Columns.Cast<GridColumn>())
				.Where(column => column.FilterInfo != null && column.FilterInfo.Type != ColumnFilterType.None)
				.ToArray();
		}

		/// <summary>
		/// These Raise helpers look up their key and call the handler only if it has the expected
		/// delegate type.
		/// </summary>
		internal void RaiseLayoutReset()
		{
			if (Events[LayoutResetEventKey] is EventHandler handler)
			{
				handler(this, EventArgs.Empty);
			}
		}

		internal void RaiseBeforeSaveDefaultLayout()
		{
			if (Events[BeforeSaveDefaultLayoutEventKey] is EventHandler handler)
			{
				handler(this, EventArgs.Empty);
			}
		}

		internal void RaiseAfterRestoreLayout()
		{
			if (Events[AfterRestoreLayoutEventKey] is EventHandler handler)
			{
				handler(this, EventArgs.Empty);
			}
		}

		internal void RaiseBeforeSaveGridLayout()
		{
			if (Events[BeforeSaveGridLayoutEventKey] is EventHandler handler)
			{
				handler(this, EventArgs.Empty);
			}
		}

		internal void RaiseAfterSaveGridLayout()
		{
			if (Events[AfterSaveGridLayoutEventKey] is EventHandler handler)
			{
				handler(this, EventArgs.Empty);
			}
		}
		#endregion

		#region ProtectedMembers
		//-------------------------------------------------------------------------
		/// <summary>
		/// Inherited from IEditorContainer.
		/// </summary>
		//-------------------------------------------------------------------------
		protected internal GridEditorContainerHelper EditorHelper
		{
			get { return base.EditorHelper; }
		}

		//-------------------------------------------------------------------------
		/// <summary>
		/// Inherited from IEditorContainer.
		/// </summary>
		//-------------------------------------------------------------------------
		protected internal BaseView MouseCaptureOwner
		{
			// Exposes the base grid's mouse capture owner to subclasses and to code in the same
			// assembly.
			get { return base.MouseCaptureOwner; }
			set { base.MouseCaptureOwner = value; }
		}

		//-------------------------------------------------------------------------
		protected internal void RaiseAddNewItem(ListControlAddNewItemArgs args)
		{
			// Handlers receive the caller's args instance, so values they set on it reach the
			// caller. CloneItem and EditItem below create fresh args that only the handlers see.
			if (Events[AddNewItemEventKey] is EventHandler<ListControlAddNewItemArgs> handler)
			{
				handler(this, args);
			}
		}

		//-------------------------------------------------------------------------
		protected internal void RaiseAddSerial(ListControlAddSerialArgs args)
		{
			if (Events[AddSerialEventKey] is EventHandler<ListControlAddSerialArgs> handler)
			{
				handler(this, args);
			}
		}

		//-------------------------------------------------------------------------
		protected internal void RaiseCloneItem()
		{
			if (Events[CloneItemEventKey] is EventHandler<ListControlCloneItemArgs> handler)
			{
				handler(this, new ListControlCloneItemArgs());
			}
		}

		//-------------------------------------------------------------------------
		protected internal void RaiseEditItem()
		{
			if (Events[EditItemEventKey] is EventHandler<ListControlEditItemArgs> handler)
			{
				handler(this, new ListControlEditItemArgs());
			}
		}

		//-------------------------------------------------------------------------
		protected internal void RaiseDeleteSelectedItems()
		{
			if (Events[DeleteSelectedItemsEventKey] is EventHandler handler)
			{
				handler(this, EventArgs.Empty);
			}
		}

		//-------------------------------------------------------------------------
		/// <summary>
		/// Locks the control, so the focus cannot leave the control.
		/// </summary>
		//-------------------------------------------------------------------------
		protected internal void LockControl()
		{
			// The focus manager is created once, with ValidateCurrentItem as its callback. Later
			// locks and UnlockControl reuse it, and Dispose disposes it.
			if (focusManager == null)
			{
				focusManager = new ListFocusManager(this, ValidateCurrentItem);
			}

			focusManager.LockFocuseMove();
		}

		//-------------------------------------------------------------------------
		/// <summary>
		/// Unlocks the control, so the focus can leave the control.
		/// </summary>
		//-------------------------------------------------------------------------
		protected internal void UnlockControl()
		{
			// Unlocking before any lock has been taken does nothing.
			if (focusManager != null)
			{
				focusManager.UnockFocuseMove();
			}
		}

		//-------------------------------------------------------------------------
		/// <summary>
		/// Sprawdza czy kontrolka ma szansę zachować focusa po błędzie walidacji.
		/// </summary>
		//-------------------------------------------------------------------------
		protected internal bool CanKeepFocus()
		{
			// True only inside an active OpForm; any other form, or no form, gives false.
			OpForm form = FindForm() as OpForm;

			return form != null && form.IsActive;
		}

		//-------------------------------------------------------------------------
		/// <summary>
		/// If the control keeps focus after validation showe the editor.
		/// </summary>
		//-------------------------------------------------------------------------
		protected override void OnValidating(CancelEventArgs e)
		{
			base.OnValidating(e);

			// When validation is cancelled and the hosting OpForm is active, the focused view's
			// editor is opened again.
			if (e.Cancel && CanKeepFocus())
			{
				this.FocusedView.ShowEditor();
			}
		}
		#endregion

		#region Overriden Methods/Functions

		//-------------------------------------------------------------------------
		protected override DevExpress.XtraEditors.Container.EditorContainerHelper CreateHelper()
		{
			// Supplies this grid's editor container helper; EditorHelper and GetEditorHelper
			// return the one the base keeps from here.
			return new OpGridEditorContainerHelper(this);
		}

		/// <summary>
		/// A subclass returning false keeps CreateMainView from attaching this class's handlers to
		/// the main view.
		/// </summary>
		protected virtual bool HandleViewCreation
		{
			get { return true; }
		}

		protected override bool AllowScaleOnLoad => true;

		protected override ViewPrintWrapper CreateViewPrintWrapper()
		{
			// The grid's own view gets the root print wrapper.
			return new OpViewPrintWrapper(this.DefaultView, isRootWrapper: true);
		}

		//-------------------------------------------------------------------------
		/// <summary>
		/// Title: CreateMainView
		///
		/// Notes: Creates the main view and attaches its handlers.
		/// </summary>
		//-------------------------------------------------------------------------
		protected override void CreateMainView()
		{
			// Handlers are attached once, after the base has created the view. Selection save and
			// restore need an OpGridViewBase, while the menu, filter, menu-availability and
			// mail-sending events need only IGridViewFacade. This class never detaches these
			// handlers.
			base.CreateMainView();

			if (MainView is IGridViewFacade focusedView && !mainViewHandlersAttached && HandleViewCreation)
			{
				if (MainView is OpGridViewBase focusedViewBase)
				{
					focusedViewBase.SaveSelection += OnSaveSelection;
					focusedViewBase.RestoreSelection += OnRestoreSelection;
				}
				
				focusedView.PopupMenuShowing += OnViewPopupMenuShowing;
				focusedView.ColumnFilterChanged += OnColumnFilterChanged;
				focusedView.BeforeSetMenuItemAvailability += OnViewBeforeSetMenuItemAvailability;
				focusedView.MailSerialSendingClick += OnViewMailSerialSendingClick;

				mainViewHandlersAttached = true;
			}
		}

		protected void OnFocusedViewChanged(object sender, ViewFocusEventArgs e)
		{
			// Only a switch between two views counts; gaining focus from no view, or losing it,
			// raises nothing.
			if (e.View != null && e.PreviousView != null)
				RaiseDataRefreshed();
		}

		/// <summary>
		/// Any column filter change on the main view raises DataRefreshed.
		/// </summary>
		protected void OnColumnFilterChanged(object sender, EventArgs e)
		{
			RaiseDataRefreshed();
		}

		//-------------------------------------------------------------------------
		/// <summary>
		/// Title: OnVisibleChanged
		///
		/// Notes: Obsługa pierwszego pokazania się controla.
		/// </summary>
		//-------------------------------------------------------------------------
		protected override void OnVisibleChanged(EventArgs e)
		{
			// The first time the control is visible, it restores saved layouts and runs any
			// refresh deferred by ClearUserColumns. While no bind has happened it starts the lazy
			// bind, either now or on the form's AfterLoad. Hiding the control while waiting
			// unsubscribes, so a later show decides again.
			base.OnVisibleChanged(e);

			if (base.MainView != null)
			{
				var container = this.FindForm() as IComplexView;
				if (base.Visible && !firstShown)
				{
					firstShown = true;

					RestoreViewLayouts();

					if (refreshOnFirstShow)
						RefreshData();
				}

				if (base.Visible && !lazyBindApplied && !afterLoadSubscribed)
				{
					// Inside an IComplexView form whose AfterLoad has not fired yet, binding waits
					// for that event; in any other case it binds at once.
					if (container != null && !container.AfterLoadFired)
					{
						container.AfterLoad += OnContainerAfterLoad;
						afterLoadSubscribed = true;
					}
					else
					{
						TryLazyBind();
					}
				}
				else if (!base.Visible && afterLoadSubscribed)
				{
					if (container != null)
					{
						container.AfterLoad -= OnContainerAfterLoad;
						afterLoadSubscribed = false;
					}
				}
			}
		}

		/// <summary>
		/// Also reports loading while a binding-context change is in progress, nested changes
		/// included.
		/// </summary>
		public override bool IsLoading => base.IsLoading || bindingContextChangingCount != 0;

		protected override void OnBindingContextChanged(EventArgs e)
		{
			// The try/finally keeps the counter balanced even if the base throws.
			bindingContextChangingCount++;
			try
			{
				base.OnBindingContextChanged(e);
			}
			finally
			{
				bindingContextChangingCount--;
			}
		}
		#endregion

		#region Event raising methods
		/// <summary>
		/// The bridge makes the handle current before ItemAccepted fires, so by the time handlers
		/// run the current item has been set from focusedRowHandle.
		/// </summary>
		internal void AcceptItemFromView(int focusedRowHandle, OpGridViewBase view, ListControlAcceptCause acceptCause)
		{
			selectionBridge.SetCurrentItemHandle(focusedRowHandle, view);
			RaiseAcceptItem(acceptCause);
		}

		//-------------------------------------------------------------------------
		/// <summary>
		/// Raises item accepted event.
		/// </summary>
		//-------------------------------------------------------------------------
		protected internal virtual void RaiseAcceptItem(ListControlAcceptCause acceptCause)
		{
			if (Events[ItemAcceptedEventKey] is EventHandler<ListControlItemAcceptedEventArgs> handler)
			{
				handler(this, new ListControlItemAcceptedEventArgs(acceptCause));
			}
		}

		//-------------------------------------------------------------------------
		public void RaiseSelectItem()
		{
			// Public, unlike the other raisers, so code outside the class hierarchy can fire
			// ItemSelected.
			if (Events[ItemSelectedEventKey] is EventHandler handler)
			{
				handler(this, EventArgs.Empty);
			}
		}

		//-------------------------------------------------------------------------
		protected internal void RaiseMultiSelectionChanged(ListControlMultiSelectionChangedEventArgs e)
		{
			if (Events[MultiSelectionChangedEventKey] is EventHandler<ListControlMultiSelectionChangedEventArgs> handler)
				handler(this, e);
		}

		//-------------------------------------------------------------------------
		/// <summary>
		/// Notifies subscribers about menu popup.
		/// </summary>
		//-------------------------------------------------------------------------
		protected virtual void OnBeforePopupMenu(MenuEventArgs e)
		{
			if (Events[BeforePopupMenuEventKey] is EventHandler<MenuEventArgs> handler)
			{
				handler(this, e);
			}
		}

		//-------------------------------------------------------------------------
		/// <summary>
		/// Raises event about data reloading.
		/// </summary>
		//-------------------------------------------------------------------------
		protected virtual void OnDataReloaded()
		{
			// Virtual; a subclass override that does not call the base suppresses DataReloaded.
			if (Events[DataReloadedEventKey] is EventHandler handler)
			{
				handler(this, EventArgs.Empty);
			}
		}

		protected internal void RaiseDataRefreshed()
		{
			if (Events[DataRefreshedEventKey] is EventHandler handler)
			{
				handler(this, EventArgs.Empty);
			}
		}
		#endregion

		#region System events overrides

		//-------------------------------------------------------------------------
		protected override void RaiseEditorKeyUp(KeyEventArgs e)
		{
			// Releasing Shift ends checkbox syncing on an OpGridViewBase main view before the base
			// handles the key-up.
			if (e.KeyData == Keys.ShiftKey)
			{
				if (base.MainView is OpGridViewBase gridView)
				{
					gridView.SetSyncingCheckboxes(false);
				}
			}

			base.RaiseEditorKeyUp(e);
		}

		protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
		{
			// When width is scaled, each column's prefix width and margin scale too, rounded by
			// Convert.ToInt32 with ties to even. Example: factor 1.5 turns width 16 into 24 and
			// margin 3 (4.5) into 4. The foreach cast requires every main-view column to be an
			// OpGridColumn.
			base.ScaleControl(factor, specified);

			if ((specified & BoundsSpecified.Width) > 0)
			{
				if (this.MainView is OpGridViewBase gridView)
				{
					foreach (OpGridColumn column in gridView.Columns)
					{
						column.PrefixWidth = System.Convert.ToInt32(column.PrefixWidth * factor.Width);
						column.PrefixMargin = System.Convert.ToInt32(column.PrefixMargin * factor.Width);
					}
				}
			}
		}

		/// <summary>
		/// Only the DevExpress menu is wrapped here; the other arguments stay null unless a
		/// subclass override supplies them.
		/// </summary>
		protected virtual MenuEventArgs CreateMenuEventArgs(DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs menu)
		{
			return new MenuEventArgs(menu.Menu, null, null, null, null, null);
		}

		//-------------------------------------------------------------------------
		/// <summary>
		/// Walidacja biezącego elementu na liście.
		/// </summary>
		//-------------------------------------------------------------------------
		protected virtual bool ValidateCurrentItem()
		{
			// The default accepts any item. This method is the callback handed to the focus
			// manager in LockControl.
			return true;
		}

		protected override void OnMouseDown(MouseEventArgs ev)
		{
			// The mouse, paint and drag overrides let the base grid handle the event first, then
			// run the matching row drag-and-drop step. Each step returns early while
			// RowDragDropEnabled is false.
			base.OnMouseDown(ev);
			ProcessRowDragDropOnMouseDown(ev);
		}

		protected override void OnMouseMove(MouseEventArgs ev)
		{
			base.OnMouseMove(ev);
			ProcessRowDragDropOnMouseMove(ev);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			ProcessRowDragDropOnPaint(e);
		}

		protected override void OnDragOver(DragEventArgs drgevent)
		{
			base.OnDragOver(drgevent);
			ProcessRowDragDropOnDragOver(drgevent);
		}

		protected override void OnDragLeave(EventArgs e)
		{
			base.OnDragLeave(e);
			ProcessRowDragDropOnDragLeave(e);
		}

		protected override void OnDragDrop(DragEventArgs drgevent)
		{
			base.OnDragDrop(drgevent);
			ProcessRowDragDropOnDragDrop(drgevent);
		}

		protected override void Dispose(bool disposing)
		{
			// Managed parts are released only when disposing. The focus manager exists only after
			// LockControl, hence the null-tolerant call.
			if (disposing)
			{
				((IDisposable)focusManager).DisposeIfNotNull();
				tooltipController?.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Private Members

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		private CustomizableUnboundListDataHandler GetUnboundDataHandler()
		{
			// All unbound-customization members go through this. Without an OpGridViewBase main
			// view there is no handler, and those members fall back to empty, false or null.
			return MainView is OpGridViewBase focusedView ? focusedView.GetUnboundListDataHandler() : null;
		}

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		private bool NeedsRefreshOnResume()
		{
			// Lets the main view skip the deferred refresh and row replays in ResumeDataRefresh.
			return MainView is IGridViewFacade focusedView && focusedView.NeedsRefreshOnResume;
		}

		//-------------------------------------------------------------------------
		private void RestoreViewLayouts()
		{
			// Runs for every root view, then raises AfterRestoreLayout regardless of what the
			// views restored. It is called from the DataSource setter and on the first show.
			foreach (var view in GetRootViews())
			{
				view.TryRestoreLayout();
			}

			RaiseAfterRestoreLayout();
		}

		/// <summary>
		/// If the control is hidden by the time the form's AfterLoad fires, the subscription flag
		/// is reset so the next OnVisibleChanged can schedule the bind again.
		/// </summary>
		private void TryLazyBind()
		{
			if (base.Visible)
			{
				ApplyLazyBind(ignoreVisible: false);
			}
			else
			{
				afterLoadSubscribed = false;
			}
		}

		//-------------------------------------------------------------------------
		private void ApplyLazyBind(bool ignoreVisible)
		{
			// The loader and afterDataLoaded run at most once; later calls go straight to the
			// reload. The reload at the end always runs, with keepPosition false and keepSelection
			// true, so LoadData handlers fire even when no loader was registered.
			if (lazyLoadDataSource != null)
			{
				DataSource = lazyLoadDataSource();

				if (this.afterDataLoaded != null)
				{
					this.afterDataLoaded();
					afterDataLoaded = null;
				}

				lazyLoadDataSource = null;
				lazyBindApplied = true; // prevent lazyLoad from executing in future
			}

			PerformReloadDataSource(false, true, ignoreVisible);
		}

		//-------------------------------------------------------------------------
		private void OnContainerAfterLoad(object sender, EventArgs e)
		{
			TryLazyBind();
		}

		//-------------------------------------------------------------------------
		private void OnSelectionBridgeDataSourceChanged(object sender, PayloadEventArgs e)
		{
			// Writes base.DataSource directly, bypassing this class's setter, so no layout
			// restore, events or lazy-bind flag are involved. Clearing to null first means that
			// even a payload equal to the current source is assigned anew.
			base.DataSource = null;
			if (e.Payload() != null)
			{
				base.DataSource = e.Payload();
			}
		}

		private void OnSaveSelection(object sender, GridViewSelectionEventArgs e)
		{
			// Main-view requests to save or restore selection go to the bridge, with
			// KeepCheckboxSelection passed through.
			selectionBridge.SaveSelection(DataSource, base.MainView, e.KeepCheckboxSelection);
		}

		private void OnRestoreSelection(object sender, GridViewSelectionEventArgs e)
		{
			selectionBridge.RestoreSelection(DataSource, base.MainView, e.KeepCheckboxSelection);
		}

		private void OnViewPopupMenuShowing(object sender, DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e)
		{
			// Each menu popup on the main view becomes a BeforePopupMenu event, with args built by
			// CreateMenuEventArgs.
			OnBeforePopupMenu(CreateMenuEventArgs(e));
		}

		//-------------------------------------------------------------------------
		private void OnViewBeforeSetMenuItemAvailability(object sender, ColumnStateEventArgs e)
		{
			// Forwards the view's event to handlers added through the explicit
			// IMailSerialSendingView event. The mail-sending click handler below works the same
			// way.
			EventHandler<ColumnStateEventArgs> eventDelegate = Events[BeforeSetMenuItemAvailabilityEventKey] as EventHandler<ColumnStateEventArgs>;
			if (eventDelegate != null)
			{
				eventDelegate(this, e);
			}
		}

		//-------------------------------------------------------------------------
		private void OnViewMailSerialSendingClick(object sender, MailSerialSendTypeEventArgs e)
		{
			EventHandler<MailSerialSendTypeEventArgs> eventDelegate = Events[MailSerialSendingClickEventKey] as EventHandler<MailSerialSendTypeEventArgs>;
			if (eventDelegate != null)
			{
				eventDelegate(this, e);
			}
		}

		//-------------------------------------------------------------------------
		private void SuspendAdapterDataLoad()
		{
			// Adapter-level suspension applies only to IGridDataAdapter sources; other sources are
			// suspended at view level only.
			if (DataSource is IGridDataAdapter adapter)
				adapter.SuspendDataLoad();
		}

		//-------------------------------------------------------------------------
		private void ResumeAdapterDataLoad(bool keepSelection)
		{
			if (DataSource is IGridDataAdapter adapter)
				adapter.ResumeDataLoad(keepSelection);
		}

		//-------------------------------------------------------------------------
		private void SuspendViewDataRefresh()
		{
			if (MainView is IGridViewFacade focusedView)
				focusedView.SuspendDataRefresh();
		}

		//-------------------------------------------------------------------------
		private void ResumeViewDataRefresh()
		{
			if (MainView is IGridViewFacade focusedView)
				focusedView.ResumeDataRefresh();
		}

		//-------------------------------------------------------------------------
		private void SaveAutoFilterRowSetting(IGridViewFacade view, IControlSettings settings)
		{
			// Stored as a string under the view name plus ".ViewShowAutoFilterRow", for example
			// gridView1.ViewShowAutoFilterRow = True. Views that do not store the flag are
			// skipped.
			if (view.LayoutStoreShowAutoFilterRow)
				settings[view.Name + ".ViewShowAutoFilterRow"] = view.ViewShowAutoFilterRow.ToString();
		}

		//-------------------------------------------------------------------------
		private void LoadAutoFilterRowSetting(IGridViewFacade view, IControlSettings settings)
		{
			// Read back with bool.Parse only when the key is present; settings without the key
			// leave the row as it is.
			if (view.LayoutStoreShowAutoFilterRow && settings.Contains(view.Name + ".ViewShowAutoFilterRow"))
				view.ViewShowAutoFilterRow = bool.Parse(settings[view.Name + ".ViewShowAutoFilterRow"]);
		}

		//-------------------------------------------------------------------------
		private void ApplyUserColumnFormat(GridColumn column, UserColumnInfo columnInfo)
		{
			// A hyperlink column gets a new single-click hyperlink editor, added to the grid's
			// repository items, and is made read-only. Other formats cast the extended format type
			// to FormatType and copy the format string. Each hyperlink call adds another
			// repository item.
			if (columnInfo.DisplayFormatType == DisplayFormatTypeExtended.Hyperlink)
			{
				var repository = new OpHyperLinkEditRepositoryItem { SingleClick = true };
				repository.OpenLink += OnHyperlinkOpenLink;
				RepositoryItems.Add(repository);

				column.ColumnEdit = repository;
				column.OptionsColumn.ReadOnly = true;
			}
			else
			{
				column.DisplayFormat.FormatType = (FormatType)columnInfo.DisplayFormatType;
				column.DisplayFormat.FormatString = columnInfo.DisplayFormatString;
			}
		}
		private void OnHyperlinkOpenLink(object sender, OpenLinkEventArgs e)
		{
			// Marks every link click as handled, so the editor's default link opening does not
			// run.
			e.Handled = true;
		}

		public void Init(IInitializer initializer)
		{
			// The initializer receives this grid as ILayoutResetableView.
			initializer.Init((ILayoutResetableView)this);
		}
		#endregion

		#region ILockable implementation

		//-------------------------------------------------------------------------
		bool ILockable.Locked
		{
			get { return locked; }

			set
			{
				// A locked grid clears the Selectable and UserMouse control styles; unlocking
				// restores both.
				locked = value;

				SetStyle(ControlStyles.Selectable, !locked);
				SetStyle(ControlStyles.UserMouse, !locked);
			}
		}
		#endregion

		#region ISearchSupportListControl implementation

		/// <summary>
		/// filtruje dane w view po podanym tekście
		/// </summary>
		/// <param name="text">Tekst</param>
		public void SearchText(string text)
		{
			// Does nothing unless the main view is an OpGridViewBase.
			if (this.MainView is OpGridViewBase gridView)
			{
				gridView.SearchText(text);
			}
		}

		#endregion

		#region ICaptureKeyControl Implementation

		bool ICaptureKeyControl.SupportProcessKey(KeyEventArgs e)
		{
			// jeśli edytujemy to obsłuż come klawisze
			if (CanProcessKeyWhileEditing())
				return true;

			// Outside editing, keys are claimed only when the control is visible and enabled. Only
			// insert, Shift+Enter, Shift+Delete, list refresh, select-active-list and
			// focus-first-filter keys qualify, as the key extension methods define them.
			return this.Visible && this.Enabled &&
				   (e.KeyData.IsInsertItem() ||
					 e.KeyData == (Keys.Shift | Keys.Enter) ||    // Shift+Enter
					 e.KeyData == (Keys.Shift | Keys.Delete) ||    // Shift+Del
					 e.KeyData.IsListRefresh() ||
					 e.KeyData.IsSelectActiveList() ||
					 e.KeyData.IsFocusFirstVisibleFilter());
		}

		private bool CanProcessKeyWhileEditing()
		{
			return base.MainView is IEditInPlaceViewer dv && dv.IsEditing;
		}

		void ICaptureKeyControl.ProcessKey(KeyEventArgs e)
		{
			// While editing, the key is marked handled here without reaching OnKeyDown; otherwise
			// it goes through the normal OnKeyDown path.
			if (CanProcessKeyWhileEditing())
				e.Handled = true;
			else
				this.OnKeyDown(e);
		}
		#endregion

		#region IParentVisibilityListener implementation
		void IParentVisibilityListener.OnParentVisibleChanged()
		{
			// When the parent's visibility changes, the main view's column customization window is
			// hidden.
			if (this.MainView is IGridViewFacade view)
				view.HideColumnCustomization();
		}

		#endregion

		#region IChangableDisplayMode implementation

		/// <summary>
		/// Czy kontrolka na której działamy obsługuje zmianę trybu pracy
		/// </summary>
		bool IChangeableDisplayMode.SupportDisplayModeChange
		{
			get
			{
				// Both members forward to the main view. Without IChangeableDisplayMode they read
				// false and Normal and ignore writes.
				if (MainView is IChangeableDisplayMode changable)
					return changable.SupportDisplayModeChange;

				return false;
			}

			set
			{
				if (MainView is IChangeableDisplayMode changable)
					changable.SupportDisplayModeChange = value;
			}
		}

		/// <summary>
		/// Tryb wyświetlania kontrolki na której działamy
		/// </summary>
		DisplayMode IChangeableDisplayMode.DisplayMode
		{
			get
			{
				if (MainView is IChangeableDisplayMode changable)
					return changable.DisplayMode;

				return DisplayMode.Normal;
			}

			set
			{
				if (MainView is IChangeableDisplayMode changable)
					changable.DisplayMode = value;
			}
		}
		#endregion

		#region IFilterableListControl implementation

		/// <summary>
		/// Aktywne wyrażenie filtrujące w kontrolce
		/// </summary>
		string IFilterableListControl.ActiveFilterExpression
		{
			get
			{
				// Turns the main view's active filter criteria into a where-clause string, using
				// the view's column types. It is an empty string without an IGridViewFacade main
				// view.
				if (MainView is IGridViewFacade focusedView)
					return DevExFilterConverter.GetWhereClauseWithFieldTypes(focusedView.ActiveFilterCriteria, focusedView.GetFilterColumnTypes(), null);

				return string.Empty;
			}
		}

		#endregion

		void IColumnChoice.ApplyColumnChoiceSetting(bool canChoose)
		{
			// Forwarded to each root view.
			foreach (var gridView in GetRootViews())
			{
				gridView.ApplyColumnChoiceSetting(canChoose);
			}
		}

		/// <summary>
		/// True only for the duration of AllAvailableColumnNames, so AvailableColumnNames returns
		/// its list even when that list would otherwise be emptied.
		/// </summary>
		private bool includeAllColumns;

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		List<ColumnViewItem> IColumnChoice.AvailableColumnNames
		{
			get
			{
				// Builds one item for each captioned, enabled customizable column of each root
				// ColumnView. A visible column is always listed, with isAllowShow taken from the
				// last-visible override, the snapshot or the column. A hidden column is listed
				// only if it shows in the customization form and its AllowShowHide, from the
				// snapshot when one exists, allows it.
				var availableColumnsNames = new List<ColumnViewItem>();
				int serialNumber = 1;
				bool clearResult = true;
				ColumnViewItem lastItem = null;

				foreach (var gridView in GetRootViews())
				{
					var columnView = gridView as ColumnView;
					if (columnView != null)
					{
						string viewName = columnView.Name;
						var columnCollection = gridView.CustomizableColumns;
						int columnNotApplicableCount = 0;
						int columnCount = 0;

						foreach (GridColumn column in columnCollection)
						{
							IGridColumn gridColumn = (IGridColumn)column;
							var userColumn = column as IUserColumn;
							// Columns without a caption are never listed.
							bool columnVisible = !string.IsNullOrEmpty(column.Caption);

							if (columnVisible)
							{
								bool enabled = true;
								bool isAllowShow = true;

								if (column.Visible)
								{
									if (gridView.IsLastVisibleColumn(column) && gridView.LastVisibleColumnAllowShowHide != null)
									{
										// The view's explicit value for its last visible column
										// takes priority over the column's own setting.
										isAllowShow = (bool)gridView.LastVisibleColumnAllowShowHide;
									}
									else
									{
										// With a snapshot, a column missing from it counts as
										// allowed.
										isAllowShow = allowShowHideCache == null
											? column.OptionsColumn.AllowShowHide
											: !allowShowHideCache[columnView].ContainsKey(column) ||
											  allowShowHideCache[columnView][column];
									}
								}
								else
								{
									if (!column.OptionsColumn.ShowInCustomizationForm)
									{
										enabled = false;
									}
									else
									{
										if (allowShowHideCache == null)
										{
											if (!column.OptionsColumn.AllowShowHide)
											{
												enabled = false;
											}
										}
										else
										{
											if (allowShowHideCache[columnView].ContainsKey(column) &&
												!allowShowHideCache[columnView][column])
											{
												enabled = false;
											}
										}
									}
								}

								if (enabled)
								{
									bool isUserColumn = userColumn != null && userColumn.IsUserColumn;
									ColumnViewItem item = new ColumnViewItem(
										column.Caption,
										column.Name,
										column.VisibleIndex,
										((IColumnChoice)this).CustomizationName,
										viewName,
										gridColumn.EditableInEip,
										isAllowShow,
										serialNumber,
										isUserColumn
									);

									availableColumnsNames.Add(item);
									lastItem = item;

									// Editable items increase the counter named
									// columnNotApplicableCount, which decides below whether the
									// list is kept.
									if (item.Editable)
										columnNotApplicableCount++;

									columnCount++;
								}
							}
						}

						// The result is kept if any view lists two or more columns or one editable
						// column, or if includeAllColumns is set. Example: a single root view
						// listing one non-editable column leaves clearResult true, and the
						// property returns an empty list.
						if (!(columnNotApplicableCount <= 0 && columnCount <= 1) || includeAllColumns)
							clearResult = false;

						// A view listing exactly one column marks that item as not editable for
						// availability. lastItem is certain to come from this view, because
						// columnCount counts only this view's items.
						if (columnCount == 1)
							lastItem.CanEditAvailability = false;

						// serialNumber starts at 1 and advances for each view with customizable
						// columns, even if none of them were listed.
						if (columnCollection.Count > 0)
							serialNumber++;
					}
				}

				return clearResult ? new List<ColumnViewItem>() : availableColumnsNames;
			}
		}

		List<ColumnViewItem> IColumnChoice.AllAvailableColumnNames
		{
			get
			{
				// The flag is set only around this call, and only AvailableColumnNames reads it.
				includeAllColumns = true;
				var result = ((IColumnChoice)this).AvailableColumnNames;
				includeAllColumns = false;

				return result;
			}
		}

		void IColumnChoice.ApplyAllowShowColumnSetting(SettingListControlName settingListControlName)
		{
			// The first call for each view stores every column's AllowShowHide before any setting
			// changes it. Later calls leave that snapshot alone, so settings are applied against
			// the original values. Views added later get their snapshot on the next call.
			if (allowShowHideCache == null)
			{
				allowShowHideCache = new Dictionary<ColumnView, Dictionary<GridColumn, bool>>();
			}

			foreach (object v1 in base.ViewCollection)
			{
				ColumnView view = v1 as ColumnView;

				if (view != null && !allowShowHideCache.ContainsKey(view))
				{
					allowShowHideCache[view] = new Dictionary<GridColumn, bool>();

					foreach (GridColumn c1 in view.Columns)
					{
						allowShowHideCache[view][c1] = c1.OptionsColumn.AllowShowHide;
					}
				}
			}

			foreach (SettingListViewName listViewItem in settingListControlName.Collection)
			{
				var listView = base.ViewCollection.Find<ColumnView>(v => v.Name == listViewItem.Name);
				if (listView == null)
					continue;

				foreach (SettingListColumnName lvi in listViewItem.Collection)
				{
					// Views and columns are matched by Name; a view that is not found is skipped.
					var column = listView.Columns.ColumnByName(lvi.Name);

					if (column != null)
					{
						// The column receives the setting together with its original
						// AllowShowHide, which counts as true when the column was not in the
						// snapshot.
						var columnAllowShowHideCache = allowShowHideCache[listView];
						((IGridColumn)column).ApplyAllowShowColumnSetting(lvi.Value,
							!columnAllowShowHideCache.ContainsKey(column) || columnAllowShowHideCache[column]);
					}
					else
					{
						// A hide setting for a column that does not exist yet is registered with
						// the view to apply later. Show settings for missing columns are dropped.
						if (!lvi.Value && listView is ILazyApplyCustomiaztionColumnSettings customizableView)
						{
							customizableView.RegisterNotAppliedAllowShowColumnSettings(lvi.Name);
						}
					}
				}
			}
		}

		void IColumnChoice.ApplyColumnVisibilitySetting(SettingListControlName settingListControlName, bool changed)
		{
			foreach (SettingListViewName viewItem in settingListControlName.Collection)
			{
				// Views are matched by name, and the settings are handed over for lazy application
				// together with the changed flag.
				var view = (IGridViewFacade)base.ViewCollection.Find<ColumnView>(v => v.Name == viewItem.Name);
				if (view != null)
				{
					view.SetLazyColumnVisibilitySettings(viewItem.Collection, changed);
				}
			}
		}

		[Browsable(false)]
		public int MainViewId
		{
			get
			{
				// One-based position of the main view among the root views, in ViewCollection
				// order.
				var mainView = this.MainView as IGridViewFacade;

				return GetRootViews().IndexOf(mainView) + 1;
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		string IColumnChoice.MainViewName
		{
			get { return this.MainView == null ? string.Empty : this.MainView.Name; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		IDictionary<string, ViewTypeVisibilityItem> IColumnChoice.ViewsTypes
		{
			get
			{
				var allViewsTypes = new Dictionary<string, ViewTypeVisibilityItem>();

				// Keyed by view name, so when two views share a name the later one wins.
				GetRootViews().ForEach(item => allViewsTypes[item.Name] = item.ViewType);

				return allViewsTypes;
			}
		}

		string IColumnChoice.GetDefaultLayoutByViewName(string viewName)
		{
			// The root view is looked up by name, and the result is used without a check, so
			// viewName has to match a root view.
			var view = (IGridViewFacade)GetRootViews().Find<IGridViewFacade>(item => item.Name == viewName);
			return view.GetDefaultGridLayout();
		}

		string IColumnChoice.GetCurrentLayoutByViewName(string viewName)
		{
			var view = (IGridViewFacade)GetRootViews().Find<IGridViewFacade>(item => item.Name == viewName);
			return view.GetLayoutSettings();
		}

		Component IColumnChoice.GetColumnByName(string viewName, string columnName)
		{
			// Searches any ColumnView in ViewCollection, not only root views, and looks the column
			// up by Name.
			var view = base.ViewCollection.Find<ColumnView>(v => v.Name == viewName);
			return view.Columns.ColumnByName(columnName);
		}

		string IColumnChoice.CustomizationName
		{
			// The same name is written into every ColumnViewItem built in AvailableColumnNames.
			get { return this.NameForCustomization(); }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual string ViewSettingsName
		{
			// Virtual, and defaults to the control's Name.
			get { return this.Name; }
		}

		#region IMailSerialSendingView Members

		event EventHandler<ColumnStateEventArgs> IMailSerialSendingView.BeforeSetMenuItemAvailability
		{
			add { Events.AddHandler(BeforeSetMenuItemAvailabilityEventKey, value); }
			remove { Events.RemoveHandler(BeforeSetMenuItemAvailabilityEventKey, value); }
		}

		event EventHandler<MailSerialSendTypeEventArgs> IMailSerialSendingView.MailSerialSendingClick
		{
			add { Events.AddHandler(MailSerialSendingClickEventKey, value); }
			remove { Events.RemoveHandler(MailSerialSendingClickEventKey, value); }
		}

		bool IMailSerialSendingView.MailSerialSendingAccessible
		{
			set
			{
				// Both mail-sending flags are write-only and forwarded to an IGridViewFacade main
				// view. The representative flag maps to MailSerialSendingRepresentative, and both
				// are dropped otherwise.
				if (this.MainView is IGridViewFacade)
				{
					IGridViewFacade view = (IGridViewFacade)this.MainView;
					view.MailSerialSendingAccessible = value;
				}
			}
		}

		bool IMailSerialSendingView.MailSerialSendingRepresentativeAccessible
		{
			set
			{
				if (this.MainView is IGridViewFacade)
				{
					IGridViewFacade view = (IGridViewFacade)this.MainView;
					view.MailSerialSendingRepresentative = value;
				}
			}
		}
		#endregion

		#region IRowDragDropControl

		[Description("Włącza i wyłącza funkcjonalność przeciągnij/upuść dla wierszy")]
		[DefaultValue(false)]
		public bool RowDragDropEnabled
		{
			// Turning the feature on also sets AllowDrop. Turning it off leaves AllowDrop as it
			// was, and the drag steps then return early.
			get { return this.rowDragDropEnabled; }
			set
			{
				this.rowDragDropEnabled = value;
				if (this.rowDragDropEnabled)
				{
					this.AllowDrop = true;
				}
			}
		}

		[Description("Zdarzenie - upuszczenie przeciągniętego wiersza. Wymaga ustawienia właściwości RowDragDropEnabled na true.")]
		public event EventHandler<ListRowDragDropEventArgs> RowDragDrop
		{
			add { Events.AddHandler(RowDragDropEventKey, value); }
			remove { Events.RemoveHandler(RowDragDropEventKey, value); }
		}

		/// <summary>
		/// ProcessRowDragDropOnDragDrop passes GridHitInfo row handles here.
		/// </summary>
		protected void RaiseRowDragDrop(int dragSourceIndex, int dropTargetIndex)
		{
			var handler = (EventHandler<ListRowDragDropEventArgs>)Events[RowDragDropEventKey];
			handler?.Invoke(this, new ListRowDragDropEventArgs(dragSourceIndex, dropTargetIndex));
		}

		private bool rowDragDropEnabled;
		/// <summary>
		/// Hit info of a left press on a data row. Mouse down sets it, the start of a drag clears
		/// it, and it also serves as the drag payload.
		/// </summary>
		private GridHitInfo dragStartHitInfo;
		private static readonly object RowDragDropEventKey = new object();

		private static readonly object BeforeSaveGridLayoutEventKey = new object();
		private static readonly object AfterSaveGridLayoutEventKey = new object();
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		private int GetDropTargetRowHandle()
		{
			return dropTargetRowHandle;
		}

		/// <summary>
		/// Each change invalidates the control so ProcessRowDragDropOnPaint redraws the drop
		/// marker; -1 means no target.
		/// </summary>
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		private void SetDropTargetRowHandle(int value)
		{
			dropTargetRowHandle = value;
			Invalidate();
		}

		/// <summary>
		/// Drag candidates are reset on every press, then recorded only for a left press without
		/// modifier keys inside a row other than the new-item row.
		/// </summary>
		protected void ProcessRowDragDropOnMouseDown(MouseEventArgs e)
		{
			dragStartHitInfo = null;
			dragSourceRowHandle = -1;

			if (!RowDragDropEnabled)
			{
				return;
			}

			var gridView = MainView as GridView;
			if (gridView != null && e.Button == MouseButtons.Left && ModifierKeys == Keys.None)
			{
				GridHitInfo hitInfo = gridView.CalcHitInfo(new Point(e.X, e.Y));

				if (hitInfo.InRow && hitInfo.RowHandle != GridControl.NewItemRowHandle)
				{
					dragStartHitInfo = hitInfo;
					dragSourceRowHandle = hitInfo.RowHandle;
				}
			}
		}

		protected void ProcessRowDragDropOnMouseMove(MouseEventArgs e)
		{
			if (!RowDragDropEnabled)
			{
				return;
			}

			var gridView = MainView as GridView;
			if (gridView != null && e.Button == MouseButtons.Left && dragStartHitInfo != null)
			{
				// The drag starts only once the pointer leaves a DragSize box centred on the press
				// point. Example: DragSize 4x4 and a press at (100,50) give a box from (98,48) up
				// to (102,52). A move to (103,50) starts the drag, while a move to (101,51) does
				// not.
				Size dragSize = SystemInformation.DragSize;
				Rectangle dragRect = new Rectangle(
					new Point(
						dragStartHitInfo.HitPoint.X - dragSize.Width / 2,
						dragStartHitInfo.HitPoint.Y - dragSize.Height / 2),
					dragSize);

				if (!dragRect.Contains(new Point(e.X, e.Y)))
				{
					// DoDragDrop blocks until the drop ends; the start info is then cleared, so
					// the same press cannot start a second drag.
					gridView.GridControl.DoDragDrop(dragStartHitInfo, DragDropEffects.All);
					dragStartHitInfo = null;
				}
			}
		}

		/// <summary>
		/// Row handle where the drag started, -1 when there is none. It is compared with the drop
		/// target to choose the marker edge.
		/// </summary>
		private int dragSourceRowHandle;
		/// <summary>
		/// Row under the pointer during drag-over: DataRowCount over empty space, -1 when idle.
		/// </summary>
		private int dropTargetRowHandle;

		/// <summary>
		/// Draws only while the drop target row has row info in the current view layout.
		/// </summary>
		protected void ProcessRowDragDropOnPaint(PaintEventArgs e)
		{
			var gridView = MainView as GridView;
			if (!RowDragDropEnabled || gridView == null)
			{
				return;
			}

			GridViewInfo viewInfo = gridView.GetViewInfo() as GridViewInfo;
			if (viewInfo == null)
			{
				return;
			}

			GridRowInfo dropSelectedRow = viewInfo.GetGridRowInfo(GetDropTargetRowHandle());

			if (dropSelectedRow == null)
			{
				return;
			}

			// A line marks the insert point. It is drawn on the bottom edge when the target handle
			// is greater than the source, and on the top edge otherwise. Example: source 2 and
			// target 5 draw at the bottom of row 5. No line is drawn over the source row or beyond
			// the last data row.
			if (GetDropTargetRowHandle() >= 0 && GetDropTargetRowHandle() != dragSourceRowHandle && GetDropTargetRowHandle() < gridView.DataRowCount)
			{
				bool isDownDrag = GetDropTargetRowHandle() > dragSourceRowHandle;

				Point firstPoint, secondPoint;
				if (isDownDrag)
				{
					firstPoint = new Point(dropSelectedRow.Bounds.Left, dropSelectedRow.Bounds.Bottom - 1);
					secondPoint = new Point(dropSelectedRow.Bounds.Right, dropSelectedRow.Bounds.Bottom - 1);
				}
				else
				{
					firstPoint = new Point(dropSelectedRow.Bounds.Left, dropSelectedRow.Bounds.Top - 1);
					secondPoint = new Point(dropSelectedRow.Bounds.Right, dropSelectedRow.Bounds.Top - 1);
				}

				// The line uses the skin's WindowText colour and is 2 pixels wide.
				Color color = SkinColorHelper.GetSkinColor(SystemColors.WindowText);
				e.Graphics.DrawLine(new Pen(color, 2), firstPoint, secondPoint);
			}

			// Independently of the line, a band 500 pixels wide and one row high is drawn at the
			// cursor, centred on it vertically. It fades from half-opaque gray to transparent.
			Point p = PointToClient(Cursor.Position);
			p.Offset(0, -dropSelectedRow.Bounds.Height / 2);
			Point p2 = new Point(p.X + 500, p.Y);
			Color color2 = Color.Gray;
			LinearGradientBrush bru = new LinearGradientBrush(p, p2, Color.FromArgb(128, color2), Color.FromArgb(0, color2));
			e.Graphics.FillRectangle(bru, new Rectangle(p, new Size(500, dropSelectedRow.Bounds.Height)));
		}

		protected void ProcessRowDragDropOnDragOver(DragEventArgs e)
		{
			// Handles only drags that carry a GridHitInfo, such as the one
			// ProcessRowDragDropOnMouseMove starts. Auto-scroll runs on every such drag-over.
			if (RowDragDropEnabled && e.Data.GetDataPresent(typeof(GridHitInfo)))
			{
				if (MainView is IAutoScrollable autoScroll)
					autoScroll.DoAutoScroll();

				GridHitInfo dragSourceHitInfo = e.Data.GetData(typeof(GridHitInfo)) as GridHitInfo;
				if (dragSourceHitInfo == null)
				{
					return;
				}

				var gridView = MainView as GridView;
				if (gridView != null)
				{
					GridHitInfo hitInfo = gridView.CalcHitInfo(PointToClient(new Point(e.X, e.Y)));
					// Over empty space below the rows the target becomes DataRowCount, for which
					// no line is drawn.
					SetDropTargetRowHandle(hitInfo.HitTest == GridHitTest.EmptyRow ? gridView.DataRowCount : hitInfo.RowHandle);
					// Move is allowed only onto a different data row that is neither the new-item
					// nor the auto-filter row; elsewhere the effect is None.
					if (hitInfo.InRow && hitInfo.RowHandle != dragSourceHitInfo.RowHandle &&
						hitInfo.RowHandle != GridControl.NewItemRowHandle &&
						hitInfo.RowHandle != GridControl.AutoFilterRowHandle)
					{
						e.Effect = DragDropEffects.Move;
					}
					else
					{
						e.Effect = DragDropEffects.None;
					}
				}
			}
		}

		protected void ProcessRowDragDropOnDragLeave(EventArgs e)
		{
			if (!RowDragDropEnabled)
			{
				return;
			}

			// Clearing the target repaints the control without the marker.
			SetDropTargetRowHandle(-1);
		}

		protected void ProcessRowDragDropOnDragDrop(DragEventArgs e)
		{
			if (!RowDragDropEnabled)
			{
				return;
			}

			// The marker state is cleared before the event fires, and the target handle is
			// recalculated from the drop point.
			dragSourceRowHandle = -1;
			SetDropTargetRowHandle(-1);

			var gridView = MainView as GridView;
			GridHitInfo dropSourceHitInfo = e.Data.GetData(typeof(GridHitInfo)) as GridHitInfo;

			if (gridView != null && dropSourceHitInfo != null)
			{
				GridHitInfo dropTargetHitInfo = gridView.CalcHitInfo(PointToClient(new Point(e.X, e.Y)));
				RaiseRowDragDrop(dropSourceHitInfo.RowHandle, dropTargetHitInfo.RowHandle);
			}
		}
		#endregion

		protected override void RemoveFromDefaultTooltipController()
		{
			base.RemoveFromDefaultTooltipController();
			// After the base detaches from the default tooltip controller, the current
			// ToolTipController is set up again through OpGridToolTipController.
			OpGridToolTipController.SetupController(this.ToolTipController);
		}
	}
}
