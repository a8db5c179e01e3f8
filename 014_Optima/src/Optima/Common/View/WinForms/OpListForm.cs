/*
 * Hosts a list control in a WinForms form and runs it either as a browse list or as a lookup
 * picker that returns a chosen item. Add, clone, edit, preview and delete requests come from
 * buttons, keys or the list control itself. Each request is checked against the matching disabled
 * flag, the control's read-only state and the button's real state, then handed to the item
 * manipulation strategy that an AttachPresenter overload installs. Custom events are stored in the
 * inherited Events list under static keys, and lookup results are raised only after the form has
 * closed and become hidden. User-added columns and joined tables are pushed into a customizable
 * data provider, and any query failure strips them again.
 */
using ListControlAddNewItemArgs = Priteno.Common.View.WinForms.Controls.ListControlAddNewItemArgs;
using ListControlEditItemArgs = Priteno.Common.View.WinForms.Controls.ListControlEditItemArgs;
using ListControlItemAcceptedEventArgs = Priteno.Common.View.WinForms.Controls.ListControlItemAcceptedEventArgs;
using OpBaseListForm = Priteno.Common.View.WinForms.OpBaseListForm;
using OpDropDownButton = Priteno.Common.View.WinForms.Controls.OpDropDownButton;
using ProviderListViewItemManipulationStrategy = Priteno.Common.View.WinForms.Strategies.ProviderListViewItemManipulationStrategy;
using UiNameProvider = ProcedureNames.UiNameProvider;
using Priteno.Common.View.WinForms.Controls;
namespace Optima.Common.View.WinForms {

    using Optima.Common.Helpers;
    using Optima.Common.DataAccess;
    using Optima.Common.Exceptions;
    using Optima.Common.Messages;
    using Optima.Common.View.Presenters;
    using Optima.Common.View.Presenters.ListEventArgs;
    using Optima.Common.View.WinForms.Controls;
    using Optima.Common.View.WinForms.Controls.GridViews;
    using Optima.Common.View.WinForms.Controls.Helpers;
    using Optima.Common.View.WinForms.ViewResources;
    using Optima.Common.View.WinForms.Strategies;
    using Optima.Common.View.WinForms.Components;
    using Optima.Common.View.WinForms.Common;
    using log4net;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using Optima.Common.Logic;
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using System.Windows.Forms;
    using System.Linq;
    using System;
    using Optima.Common.View.WinForms.GridSupport;
    using Optima.Common.View.WinForms.Settings.Customization;
    using Optima.Common.View.WinForms.Settings.Customization.ListCustomization;
    using Optima.Common.View.WinForms.Settings.Customization.ListDetails;
    using Optima.Common.View.WinForms.Filters;
    using Optima.Common.DataAccess.Slowniki.Infrastructure;
    using SilentCleaning;
    using Grid.Models;
    using ListCustomizationResources = Priteno.Common.View.WinForms.ViewResources.ListCustomizationResources;

    /// <summary>
    /// Combines the base list form with many view interfaces. Most members forward to the attached
    /// list control, the presenter or the change tracker, so several results simply fall back to
    /// empty values when no list control is set.
    /// </summary>
    public class OpListForm : OpBaseListForm, ICustomizableProviderListView, ICustomizableListView, IView, IProviderListView, IListView, ICanTrackSession, IChangeableSessionView, IComListView, ILookupListView, ICanTrackChanges, IFilterableView, IFilterableProviderListView, IDataProviderExpressionManager {
        
        /// <summary>
        /// Shared logger; this type writes to it only when list customization is applied or dropped
        /// after a data error.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(OpListForm));

        #region Private fields.

        /// <summary>
        /// Set by the AttachPresenter overloads, and only when the given presenter is also a lookup
        /// presenter; lookup accept and cancel, customization, UI name, details and the
        /// expression-manager calls all read it.
        /// </summary>
        private ILookupListPresenter presenterBase;
        /// <summary>
        /// Receives every add, clone, edit, preview and delete request. It is dereferenced without
        /// a null check, so an AttachPresenter overload must run before any such request arrives.
        /// </summary>
        private IListViewItemManipulationStrategy itemManipulationStrategy;
        private IListControl listControl;
        private ViewId editViewId;
        private IFilterHandlerView filterHandler;
        /// <summary>
        /// Starts true, but the ViewContext constructor switches it to false through the LookupMode
        /// setter. The parameterless constructor leaves it true without running that setter.
        /// </summary>
        private bool lookupMode = true;
        /// <summary>
        /// Plain storage behind SelectedItemKey; nothing in this type reads it.
        /// </summary>
        private Object selectedItemKey;
        private bool canAcceptManyItems;
        private string staticFilterExpression;
        private CDNBase.IAdoSession session;
        private CDNBase.ICollection collection;
        /// <summary>
        /// Set true only by OnItemAccepted and false by OnChoiceCanceled. Once the form is hidden
        /// after closing, it decides whether ItemAccepted or ChoiceCanceled is raised.
        /// </summary>
        private bool acceptable;
        /// <summary>
        /// True from OnClosing until a FormClosing handler cancels the close. While it is set,
        /// OnCancel does not call Close again.
        /// </summary>
        private bool isClosing;
        /// <summary>
        /// Set when the close was started deliberately (accept, cancel choice or OnCancel), so
        /// OnClosing does not treat it as a user abort and cancel the lookup a second time.
        /// </summary>
        private bool disableCheckClose;
        /// <summary>
        /// Collects registered trackers and session views; OnDataChanged and MakeDirty mark it
        /// dirty, and IsDirty reads it.
        /// </summary>
        private readonly CompositeChangeTracker changeTracker = new CompositeChangeTracker();
        private SaveSessionMode saveSession;
        private SimpleButton addSimpleButton;
        private SimpleButton editSimpleButton;
        private SimpleButton deleteSimpleButton;
        private bool addingDisabled;
        private bool addingSerialDisabled;
        private bool editingDisabled;
        /// <summary>
        /// Starts true, so preview is off until PreviewDisabled is cleared in Normal edit mode.
        /// </summary>
        private bool custom_Printing_PreviewDisabled = true;
        private bool deletingDisabled;
        private bool cloningDisabled;
        /// <summary>
        /// Backing value of DeletingEnabledInLookupMode; while LookupMode is on, deleting is
        /// allowed only when this is set.
        /// </summary>
        private bool custom_Printing_DeletingEnabled;
        private bool custom_Printing_PreviewReadOnly = true;
        /// <summary>
        /// When set, deleting ignores both the deletingDisabled flag and the list control's
        /// read-only state.
        /// </summary>
        private bool custom_Printing_DeletingAlwaysEnabled;
        private ListEditMode defaultEditMode;
        private ListAddMode defaultAddMode;
        private InPlaceRecordsetHelper inPlaceRecordsetHelper;
        private bool askForDelete = true;
        private readonly ListParameters listParameters;
        private LookupSearchInfo searchInfo = null;
        /// <summary>
        /// Mirrors the list control's ReadOnly value and is refreshed only in
        /// RefreshControlReadOnlyInfo. When set, it blocks adding, editing and deleting and makes
        /// preview depend on EnablePreviewWhenReadOnly.
        /// </summary>
        private bool control_Printing_ReadOnly;
        /// <summary>
        /// Holds the edit button's original tooltip while the preview tooltip is shown, so it can
        /// be put back.
        /// </summary>
        private string control_Printing_ToolTipKeeper = string.Empty;
        private bool control_Printing_EditingTooltipSet;
        private readonly UiNameProvider uiNameProvider = new UiNameProvider();
        /// <summary>
        /// These managers report a button's effective visibility and enabled state, which
        /// ButtonIsDisabled uses in place of the raw Visible and Enabled properties.
        /// </summary>
        private readonly VisibilityManager buttonVisibilityManager = new VisibilityManager();
        private readonly EnabledManager buttonEnabledManager = new EnabledManager();
        /// <summary>
        /// Set by OnFormClosed and cleared once OnVisibleChanged has raised the lookup result. This
        /// keeps visibility changes that happen before the close from raising ItemAccepted or
        /// ChoiceCanceled.
        /// </summary>
        private bool analysesBiWasClosed = false;
        private readonly BiAnalysesListHelper biListAnalysesHelper = new BiAnalysesListHelper();
        /// <summary>
        /// True while this form is subscribed to the customizable provider's query and summary
        /// error events. It keeps those subscriptions from being duplicated and tells Dispose and
        /// OnDataProviderChanged whether to remove them.
        /// </summary>
        private bool providerListCustomizationEnabled = false;
        private System.ComponentModel.IContainer components = null;

        protected OpButton uxSelectButton;
        protected OpButton uxCloseButton;
        protected OpBarItemDisabler uxBarItemDisabler;
        #endregion

        #region Events.

        /// <summary>
        /// Keys for the inherited EventHandlerList. Only the identity of each object matters, so
        /// each event needs its own distinct instance.
        /// </summary>
        private static readonly object listEmbededEvent;
        private static readonly object itemAcceptedEvent;
        private static readonly object itemAcceptingEvent;
        private static readonly object choiceCanceledEvent;
        private static readonly object listDataChanged;
        private static readonly object listDataSourceChanged;
        private static readonly object listCollectionChanged;
        private static readonly object filterReadyEvent;

        #endregion

        /// <summary>
        /// Creates one key object per custom event before any instance can add a handler under it.
        /// </summary>
        static OpListForm() {
            listEmbededEvent = new object();
            itemAcceptedEvent = new object();
            itemAcceptingEvent = new object();
            choiceCanceledEvent = new object();
            listDataChanged = new object();
            listDataSourceChanged = new object();
            listCollectionChanged = new object();
            filterReadyEvent = new object();
        }

        #region IView Members

        /// <summary>
        /// Forwards the IView Load event to the form's own Load event, so handlers added through
        /// the interface run with the normal form load.
        /// </summary>
        event EventHandler IView.Load {
            add {
                Load += value;
            }
            remove {
                Load -= value;
            }
        }
        bool IView.Visible { get { return Visible; } }
        void IView.Close() {
            Close();
        }

        #endregion

        /// <summary>
        /// Designer-time constructor. It does not switch off lookup mode and leaves listParameters
        /// unassigned.
        /// </summary>
        public OpListForm() {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            InitializeForm();

        }

        /// <summary>
        /// Runtime constructor. It turns lookup mode off, which hides the select button and sets
        /// DeletingDisabled once, and then creates the list parameters.
        /// </summary>
        public OpListForm(ViewContext context) : base(context) {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            InitializeForm();

            LookupMode = false;
            listParameters = new ListParameters();
        }

        /// <summary>
        /// Must run after InitializeComponent, because uxBarItemDisabler is created there.
        /// </summary>
        private void InitializeForm() {
            inPlaceRecordsetHelper = new InPlaceRecordsetHelper();
            uxBarItemDisabler.DefaultItemCategory = DefaultCategory;
        }

        #region Properties.

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IFilterHandlerView FilterHandler {
            get { return filterHandler; }
            set { filterHandler = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual int ListId {
            get {
                // Returns 0 when no filter handler is attached.
                return filterHandler != null ? filterHandler.ListID : 0;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public IListDataProvider DataProvider {
            // Write-only; the provider is ignored when no list control is attached yet.
            set {
                if (ListControl != null)
                    ListControl.DataSource = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataRow CurrentRow {
            // Uses an explicit cast, so a current item that is not a DataRow throws
            // InvalidCastException. GetRow uses "as" and returns null in that case instead.
            get { return ListControl == null ? null : (DataRow)ListControl.CurrentItem; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string CurrentFilterExpression {
            get {
                // Returns an empty string rather than null when there is no filter handler.
                return (filterHandler == null ? string.Empty : filterHandler.CurrentFilterExpression);
            }
        }
       
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public string StaticFilterExpression {
            get { return staticFilterExpression; }
            set { staticFilterExpression = value; }
        }

        #endregion

        #region ICustomizableProviderListView Members

        /// <summary>
        /// Moves the error-event subscriptions from the old provider to the new one, but only while
        /// list customization is active. If the new provider is not customizable, customization is
        /// switched off so Dispose does not try to unsubscribe.
        /// </summary>
        public void OnDataProviderChanged(IListDataProvider oldProvider, IListDataProvider newProvider) {
            if (providerListCustomizationEnabled) {
                var oldCustomizableProvider = oldProvider as ICustomizableListDataProvider;
                if (oldCustomizableProvider != null) {
                    oldCustomizableProvider.CustomizedQueryException -= ProviderCustomizedQueryException;
                    oldCustomizableProvider.CustomizedSummaryException -= ProviderCustomizedSummaryException;
                }

                var newCustomizableProvider = newProvider as ICustomizableListDataProvider;
                if (newCustomizableProvider != null) {
                    newCustomizableProvider.CustomizedQueryException += ProviderCustomizedQueryException;
                    newCustomizableProvider.CustomizedSummaryException += ProviderCustomizedSummaryException;
                } else {
                    providerListCustomizationEnabled = false;
                }
            }
        }

        #endregion

        #region Batch operations support. IListView, IComListView, IProviderListView members.

        /// <summary>
        /// Each public entry point routes through the same virtual path as a button click, so the
        /// disabled flags and the button state are checked here too.
        /// </summary>
        public void AddNewItem() {
            OnAddNewItem(AddCause.Other);
        }

        public void EditCurrentItem() {
            OnEditItem(EditCause.Other);
        }

        /// <summary>
        /// Passes false for the button check, so a disabled or hidden Edit button does not block
        /// editing started this way; the disabled flags and read-only state still apply.
        /// </summary>
        public void EditItem(object item) {
            OnEditItem(EditCause.Other, item, false);
        }

        public void CloneCurrentItem() {
            OnCloneItem(AddCause.Other);
        }

        /// <summary>
        /// Overridable factory for list parameters; the constructors in this type create
        /// ListParameters directly and do not call it.
        /// </summary>
        protected virtual ListParameters CreateListParameters() {
            return new ListParameters();
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ListParameters ListParameters {
            get { return listParameters; }
        }

        public void OnComError(System.Runtime.InteropServices.COMException exception) {
            ViewManager.ShowMessage(exception);
        }

        void ISupportLogView.RedirectMessages(Optima.Common.Logic.Log.ILog log) {
            this.ViewManager.RedirectMessages(log);
        }

        /// <summary>
        /// Refreshes the base form first and then the list control, if one is attached.
        /// </summary>
        public override void RefreshData() {
            base.RefreshData();
            ListControl?.RefreshData();
        }

        /// <summary>
        /// Refreshes only the list control and skips the base form refresh.
        /// </summary>
        public void RefreshData(bool keepSelection) {
            if (ListControl != null) {
                ListControl.RefreshData(keepSelection);
            }
        }

        /// <summary>
        /// Returns false when no list control is attached, otherwise whatever the control reports
        /// for selecting the newly added key.
        /// </summary>
        public bool SetAddedItem(object itemKey) {
            if (ListControl != null) {
                return ListControl.SetAddedItemByKey(itemKey);
            }
            else return false;
        }

        public virtual bool SetCurrentItem(object itemKey) {
            if (ListControl != null) {
                return ListControl.SetCurrentItemByKey(itemKey);
            }
            else return false;
        }

        /// <summary>
        /// Shows the error through the context's view manager; the exception is turned into text
        /// with ToStringOrEmpty.
        /// </summary>
        public void OnDeleteFailed(string errorMessage, int errorCode, Exception e) {
            Context.ViewManager.ShowMessage(errorCode, errorMessage, e.ToStringOrEmpty());
        }

        public void OnDeleteFailed(OptimaMessageException e) {
            ViewManager.ShowMessage(e);
        }

        /// <summary>
        /// Returns null when there is no list control, the key is not found, or the item is not a
        /// DataRow.
        /// </summary>
        public DataRow GetRow(object key) {
            return GetItem(key) as DataRow;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string[] CurrentSorting {
            // Returns a new empty array rather than null when no list control is attached.
            get { return ListControl == null ? new string[0] : ListControl.SortingExpressions; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public string ActiveListFilterExpression {
            get {
                // Only controls that implement IFilterableListControl report a filter; all others
                // give an empty string.
                var filterableControl = ListControl as IFilterableListControl;
                if (filterableControl != null) {
                    return filterableControl.ActiveFilterExpression;
                }
                return String.Empty;
            }
        }

        #endregion

        #region Console emulation members.

        /// <summary>
        /// Czy pytac przed usunieciem elementu
        /// </summary>
        [
        Description("Czy pytać przed usunięciem elementu"),
        Category("Behavior"),
        DefaultValue(true)
        ]
        public bool AskForDelete {
            get { return askForDelete; }
            set { askForDelete = value; }
        }

        /// <summary>
        /// Czynnosc, ktora powinna nastac po aktywacji filtru
        /// </summary>
        public virtual void OnActiveFilterChanged() { }
       
        /// <summary>
        /// Does nothing when no list control is attached.
        /// </summary>
        public void MoveLastItem() {
            if (ListControl != null)
                ListControl.MoveLastItem();
        }

        // from ICustomizableListView interface
        IEnumerable<string> ICustomizableListView.GetCustomizableListControlsNames() {
            // Yields at most one name, that of the single ListControl, and an empty sequence when
            // it is not customizable.
            var customizableControl = ListControl as ICustomizableListControl;
            return customizableControl != null
                ? new[] { customizableControl.CustomizationName }
                : new string[0];
        }

        /// <summary>Whether the operator may customize the list (its columns and query); the provider's own rule applies on top.</summary>
        [DefaultValue(true)]
        public bool AllowListCustomization { get; set; } = true;

        /// <summary>
        /// The AllowListCustomization switch vetoes everything. Otherwise customization is allowed
        /// when the presenter allows provider customization or the grid can customize itself
        /// unbound.
        /// </summary>
        bool ICustomizableProviderListView.AllowProviderCustomization {
            get {
                if (AllowListCustomization == false) {
                    return false;
                }
                var listPresenter = presenterBase as ICustomizableProviderListPresenter;
                var unboundGrid = ListControl as ICustomizableUnboundListControl;
                return (listPresenter != null && listPresenter.AllowProviderCustomization) || (unboundGrid != null && unboundGrid.CanCustomizeUnbound);
            }
        }

        ICustomizableListControl ICustomizableProviderListView.CustomizableListControl {
            get { return ListControl as ICustomizableListControl; }
        }

        /// <summary>
        /// Chooses between the grid's own unbound provider and the presenter's. The unbound one
        /// wins when the grid can customize unbound, when there is no customizable presenter, or
        /// when the presenter forbids it. Example: presenter allows customization and
        /// CanCustomizeUnbound is false, so the presenter's provider is returned. The unbound
        /// provider is created on first use.
        /// </summary>
        ICustomizableListDataProvider ICustomizableProviderListView.DataProviderForCustomization {
            get {
                var listPresenter = presenterBase as ICustomizableProviderListPresenter;
                var unboundGrid = ListControl as ICustomizableUnboundListControl;
                if (unboundGrid != null) {
                    var useUnboundGrid = ((unboundGrid.CanCustomizeUnbound) || listPresenter == null || !listPresenter.AllowProviderCustomization);
                    if (useUnboundGrid) {
                        if (unboundGrid.CustomizableUnboundListDataProvider == null) {
                            CreateAndAttachProvider();
                        }
                        return unboundGrid.CustomizableUnboundListDataProvider;    
                    }
                }
                return listPresenter == null ? null : listPresenter.DataProviderForCustomization;
            }
        }

        #endregion

        #region IProviderListView Members

        /// <summary>
        /// Like the other custom events, handlers are kept in the inherited Events list under a
        /// static key, not in a field-backed delegate.
        /// </summary>
        public event EventHandler ItemAccepted {
            add {
                Events.AddHandler(itemAcceptedEvent, value);
            }
            remove {
                Events.RemoveHandler(itemAcceptedEvent, value);
            }
        }

        public event CancelEventHandler ItemAccepting {
            add {
                Events.AddHandler(itemAcceptingEvent, value);
            }
            remove {
                Events.RemoveHandler(itemAcceptingEvent, value);
            }
        }

        public event EventHandler ChoiceCanceled {
            add {
                Events.AddHandler(choiceCanceledEvent, value);
            }
            remove {
                Events.RemoveHandler(choiceCanceledEvent, value);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual bool LookupMode {
            get {
                return lookupMode;
            }
            // Leaves at once if the value is unchanged, so the caption suffix and the delete
            // setting are only touched on a real switch. The caption suffix is appended whenever
            // the mode turns on.
            set {
                if (lookupMode == value)
                    return;
                lookupMode = value;
                uxSelectButton.Visible = value;
                // In lookup mode, deleting follows DeletingEnabledInLookupMode; out of it, the
                // current computed value is written back through the setter.
                DeletingDisabled = lookupMode ? !DeletingEnabledInLookupMode : DeletingDisabled;

                if (lookupMode) {
                    Text += " " + OpListFormResources.SelectCaption;
                }

                if (listControl != null) {
                    listControl.SelectionEnabled = lookupMode;
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual object SelectedItemKey {
            get { return selectedItemKey; }
            set { selectedItemKey = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int SelectedItemsCount {
            get {
                if (listControl == null) {
                    return 0;
                }
                return listControl.SelectedItemCount;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool CanAcceptManyItems {
            get {
                return canAcceptManyItems;
            }
            // Can only switch the control's multi-selection on; setting false leaves a control
            // that already allows multi-selection unchanged.
            set {
                canAcceptManyItems = value;

                if (ListControl != null && !ListControl.MultiSelectionEnabled && canAcceptManyItems) {
                    ListControl.MultiSelectionEnabled = true;
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public object[] SelectedItemsKeys {
            // Returns an empty array without a control; otherwise the control's selected keys, or
            // the current one when nothing is selected.
            get {
                if (listControl == null) {
                    return new Object[0];
                }
                return listControl.GetSelectedOrCurrent();
            }
        }

        #region ILookupListView

        LookupSearchInfo ILookupListView.SearchInfo {
            get { return searchInfo; }
            set { searchInfo = value; }
        }

        #endregion

        /// <summary>
        /// Lets ItemAccepting handlers veto the choice. If none cancels, the form is closed as OK
        /// with disableCheckClose set, so OnClosing will not cancel the lookup. ItemAccepted itself
        /// is raised later, from OnVisibleChanged.
        /// </summary>
        public void OnItemAccepted() {
            CancelEventArgs ea = new CancelEventArgs(false);
            OnItemAccepting(ea);
            if (!ea.Cancel) {
                DialogResult = DialogResult.OK;
                disableCheckClose = true;
                acceptable = true;
                Close();
            }
        }

        /// <summary>
        /// Marks the close so that the next change to hidden raises the lookup result exactly once.
        /// </summary>
        protected override void OnFormClosed(System.Windows.Forms.FormClosedEventArgs e) {
            base.OnFormClosed(e);
            analysesBiWasClosed = true;
        }

        /// <summary>
        /// Raises ItemAccepted or ChoiceCanceled only when the form has closed and is now hidden,
        /// and only in lookup mode. Example: after OnItemAccepted, acceptable is true, so
        /// ItemAccepted fires; after a plain close it is false, so ChoiceCanceled fires. The flag
        /// is then cleared.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e) {
            base.OnVisibleChanged(e);
            if (analysesBiWasClosed && !Visible) {
                if (LookupMode) {
                    if (acceptable) {
                        RaiseItemAcceptedEvent();
                    }
                    else {
                        RaiseChoiceCanceledEvent();
                    }
                }
                analysesBiWasClosed = false;
            }

        }

        private void RaiseItemAcceptedEvent() {
            EventHandler handler = (EventHandler)Events[itemAcceptedEvent];
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void OnItemAccepting(CancelEventArgs e) {
            CancelEventHandler handler = (CancelEventHandler)Events[itemAcceptingEvent];
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Only records the outcome. For a form shown with ShowDialog, setting DialogResult ends
        /// the modal loop, and disableCheckClose keeps OnClosing from cancelling a second time.
        /// </summary>
        public void OnChoiceCanceled() {
            DialogResult = DialogResult.Cancel;
            disableCheckClose = true;
            acceptable = false;
        }

        private void RaiseChoiceCanceledEvent() {
            EventHandler handler = (EventHandler)Events[choiceCanceledEvent];
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        [
        DefaultValue(false)
        ]
        public bool DeletingEnabledInLookupMode {
            get { return custom_Printing_DeletingEnabled; }
            // Outside lookup mode, the stored flag is rebuilt from the DeletingDisabled getter,
            // which also counts the read-only state and the Delete button state. The result is
            // then pushed to the control and the button.
            set {
                custom_Printing_DeletingEnabled = value;
                deletingDisabled = LookupMode ? !custom_Printing_DeletingEnabled : DeletingDisabled;

                if (ListControl != null) {
                    ListControl.DeletingEnabled = !deletingDisabled;
                }

                RefreshDeleteButton();
            }
        }

        [DefaultValue(true)]
        public bool EnablePreviewWhenReadOnly {
            // Preview while read-only is offered only in Normal edit mode, or at design time so
            // the property still shows its stored value in the designer.
            get {
                return custom_Printing_PreviewReadOnly && (DefaultEditMode == ListEditMode.Normal || DesignModeCheck.DesignMode);
            }
            // Re-applies read-only handling immediately only when the control is already
            // read-only; otherwise the value takes effect on the next read-only change.
            set {
                custom_Printing_PreviewReadOnly = value;
                if (IsListControlReadOnly) {
                    RefreshControlReadOnlyInfo();
                }
            }
        }

        #endregion

        #region IComListView

        /// <summary>
        /// Raised from OnLoadData when the list control asks for data. Handlers may replace the
        /// collection or supply a data source through the event args.
        /// </summary>
        event EventHandler<DataSourceEventArgs> IComListView.LoadData {
            add {
                Events.AddHandler(listEmbededEvent, value);
            }
            remove {
                Events.RemoveHandler(listEmbededEvent, value);
            }
        }

        public event EventHandler DataChanged {
            add {
                Events.AddHandler(listDataChanged, value);
            }
            remove {
                Events.RemoveHandler(listDataChanged, value);
            }
        }

        public event EventHandler<DataSourceEventArgs> DataSourceChanged {
            add {
                Events.AddHandler(listDataSourceChanged, value);
            }
            remove {
                Events.RemoveHandler(listDataSourceChanged, value);
            }
        }

        public event EventHandler CollectionChanged {
            add {
                Events.AddHandler(listCollectionChanged, value);
            }
            remove {
                Events.RemoveHandler(listCollectionChanged, value);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CDNBase.IAdoSession Session {
            get { return session; }
            set { session = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CDNBase.ICollection Collection {
            get { return collection; }
            // Ignores a repeated assignment of the same reference. A new collection lends its ADO
            // session only when none was set before. The list control's original collection is
            // then updated, and CollectionChanged is raised.
            set {
                if (collection == value)
                    return;

                collection = value;

                if (collection != null && session == null && collection.Session is CDNBase.IAdoSession)
                    session = (CDNBase.IAdoSession)collection.Session;

                UpdateOriginalCollection(Collection);

                OnCollectionChanged();
            }
        }

        [Browsable(false)]
        public object CurrentItem {
            get { return ListControl == null ? null : ListControl.CurrentItem; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        object IComListView.DataSource {
            // Does nothing, and raises no DataSourceChanged, when no list control is attached.
            set {
                if (ListControl != null) {
                    ListControl.DataSource = value;
                    OnDataSourceChanged(value);
                }
            }
        }

        void IComListView.SetAddedItemByIndex(int index) {
            if (ListControl != null) {
                ListControl.SetAddedItemByIndex(index);
            }
        }

        void IComListView.SetCurrentItemByIndex(int index) {
            if (ListControl != null) {
                ListControl.SetCurrentItemByIndex(index);
            }
        }

        [DefaultValue(true)]
        public bool UpdateControlOriginalCollection { get; set; } = true;

        /// <summary>
        /// Runs the base reload and then RefreshData, which refreshes the base form again and then
        /// the list control.
        /// </summary>
        public override void ReloadData() {
            base.ReloadData();
            RefreshData();
        }

        public void ReloadDataSource() {
            if (ListControl != null) {
                ListControl.ReloadDataSource();
            }
        }

        public void ReloadDataSource(bool keepPosition, bool keepSelection) {
            if (ListControl != null) {
                ListControl.ReloadDataSource(keepPosition, keepSelection);
            }
        }

        #endregion

        #region ICanTrackChanges Members

        /// <summary>
        /// Marks the tracker dirty before notifying DataChanged handlers, so handlers already see
        /// IsDirty as true.
        /// </summary>
        public virtual void OnDataChanged() {
            changeTracker.MakeDirty();

            EventHandler handler = (EventHandler)Events[listDataChanged];
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        #endregion

        #region IListView / IComListView Members

        void IListView.OnEditItem(EditCause cause, object item) {
            OnEditItem(cause, item);
        }

        public object GetItem(object key) {
            return ListControl == null ? null : ListControl.GetItem(key);
        }

        #endregion

        /// <summary>
        /// Obsługa IListView
        /// </summary>
        /// <param name="item"></param>
        /// <param name="editMode"></param>
        /// <returns></returns>
        ViewId IListView.GetEditViewId(object item, EditMode editMode) {
            // Starts from an undefined view id; ResolveEditViewId overwrites it with EditViewId
            // before the virtual GetEditViewId hook runs.
            return ResolveEditViewId(new GetEditViewIdEventArgs(ViewId.Undefined, editMode, EditCause.Button, null, item));
        }

        /// <summary>
        /// Domyslnty sposób edycji elenentu listy
        /// </summary>
        [
        Category("List"),
        DefaultValue(ListEditMode.Normal),
        Description("Domyślnty sposób edycji elenentu listy")
        ]
        public ListEditMode DefaultEditMode { get { return defaultEditMode; } set { defaultEditMode = value; } }

        /// <summary>
        /// Domyślny sposób dodawania nowego elementu
        /// </summary>
        [
        Category("List"),
        DefaultValue(ListAddMode.Normal),
        Description("Domyślny sposób dodawania nowego elementu")
        ]
        public ListAddMode DefaultAddMode { get { return defaultAddMode; } set { defaultAddMode = value; } }

        /// <summary>
        /// The edit cause is ignored here; both defaults just return the designer-set properties
        /// and are handed to the strategy as delegates.
        /// </summary>
        protected ListEditMode GetDefaultEditMode(EditCause cause) {
            return DefaultEditMode;
        }

        protected ListAddMode GetDefaultAddMode() {
            return DefaultAddMode;
        }

        event EventHandler IFilterableView.FilterReady {
            add => Events.AddHandler(filterReadyEvent, value);
            remove => Events.RemoveHandler(filterReadyEvent, value);
        }

        /// <summary>
        /// Null when the presenter is not a filterable provider presenter.
        /// </summary>
        IFilterableListDataProvider IFilterableProviderListView.FilterableListDataProvider => (presenterBase as IFilterableProviderListPresenter)?.FilterableListDataProvider;

        /// <summary>
        /// Both members cast presenterBase directly, so the presenter must implement
        /// IDataProviderExpressionManager or the cast throws.
        /// </summary>
        void IDataProviderExpressionManager.ManageAttributes(Dictionary<string, AttributeGridColumnInfo> shownAttributeFieldNames, Dictionary<string, AttributeGridColumnInfo> hiddenAttributeFieldNames) => ((IDataProviderExpressionManager)presenterBase).ManageAttributes(shownAttributeFieldNames, hiddenAttributeFieldNames);

        void IDataProviderExpressionManager.ChangeExpression(string fieldName, AttributeGridColumnInfo columnInfo, bool changeFieldNameSortGroup) => ((IDataProviderExpressionManager)presenterBase).ChangeExpression(fieldName, columnInfo, changeFieldNameSortGroup);

        #region Implementacja IComListView

        [
        DefaultValue(null),
        Description("Główna kontrolka listy na oknie"),
        Category("List")
        ]
        public IListControl ListControl {
            get { return listControl; }
            // Swapping controls first unhooks every handler and helper from the old control and
            // clears its original collection. Then it hooks the new one and re-exposes it for
            // printing, export and display mode. Only the serial-adding and preview flags are
            // pushed to the new control here. Assigning the same control again repeats the full
            // unhook and hook cycle.
            set {
                if (listControl != null) {
                    listControl.ItemAccepted -= HandlerItemAccepted;
                    listControl.AddNewItem -= HandlerAddNewItem;
                    listControl.AddSerial -= HandlerAddSerial;
                    listControl.CloneItem -= HandlerCloneItem;
                    listControl.EditItem -= HandlerEditItem;
                    listControl.DeleteSelectedItems -= HandlerDeleteSelectedItems;
                    listControl.DataRefreshed -= ControlStateChanged;
                    listControl.ItemSelected -= ControlStateChanged;
                    listControl.MultiSelectionChanged -= ListControl_MultiSelectionChanged;
                    listControl.ReadOnlyChanged -= ListControl_ReadOnlyChanged;
                    listControl.LoadData -= OnLoadData;
                    inPlaceRecordsetHelper.Detach(listControl);

                    PrintableControl = null;
                    ExportableComponent = null;
                    DisplayModeChangableControl = null;
                    // Mail serial sending hooks exist only on controls that implement that view
                    // interface, so they are removed under the same check they were added with.
                    if (this.listControl is MailSerialSending.IMailSerialSendingView) {
                        MailSerialSending.IMailSerialSendingView singleGrid = (MailSerialSending.IMailSerialSendingView)(this.listControl);
                        singleGrid.BeforeSetMenuItemAvailability -= singleGrid_BeforeSetMenuItemAvailability;
                        singleGrid.MailSerialSendingClick -= OpSingleTbGrid_MailSerialSendingClick;
                    }

                    UpdateOriginalCollection(null);
                }

                listControl = value;

                if (listControl != null) {
                    listControl.ItemAccepted += HandlerItemAccepted;
                    listControl.AddNewItem += HandlerAddNewItem;
                    listControl.AddSerial += HandlerAddSerial;
                    listControl.CloneItem += HandlerCloneItem;
                    listControl.EditItem += HandlerEditItem;
                    listControl.DeleteSelectedItems += HandlerDeleteSelectedItems;
                    listControl.DataRefreshed += ControlStateChanged;
                    listControl.ItemSelected += ControlStateChanged;
                    listControl.MultiSelectionChanged += ListControl_MultiSelectionChanged;
                    listControl.ReadOnlyChanged += ListControl_ReadOnlyChanged;

                    listControl.LoadData += OnLoadData;
                    inPlaceRecordsetHelper.Attach(listControl);

                    PrintableControl = listControl as DevExpress.XtraPrinting.IPrintable;
                    ExportableComponent = listControl as IExportableComponent;
                    DisplayModeChangableControl = listControl as Control;

                    // The remaining enable flags reach the control when their own setters run or
                    // when the read-only state changes.
                    listControl.AddingSerialEnabled = !addingSerialDisabled;
                    listControl.PreviewEnabled = !custom_Printing_PreviewDisabled;

                    if (this.listControl is MailSerialSending.IMailSerialSendingView) {
                        MailSerialSending.IMailSerialSendingView singleGrid = (MailSerialSending.IMailSerialSendingView)(this.listControl);
                        singleGrid.BeforeSetMenuItemAvailability += singleGrid_BeforeSetMenuItemAvailability;
                        singleGrid.MailSerialSendingClick += OpSingleTbGrid_MailSerialSendingClick;
                    }
                    UpdateOriginalCollection(Collection);
                }
            }

        }

        /// <summary>
        /// Id formularza edycji elementu listy
        /// </summary>
        [
        DefaultValue(ViewId.Undefined),
        Description("Id formularza edycji elementu listy"),
        Category("List")
        ]
        public ViewId EditViewId {
            get { return editViewId; }
            set { editViewId = value; }
        }

        /// <summary>
        /// Typ edycji in-place
        /// </summary>
        [
        Category("List"),
        Description("Typ edycji in-place"),
        DefaultValue(InPlaceEditType.Default)
        ]
        public InPlaceEditType InPlaceEditType {
            // Stored in the in-place recordset helper, which the ListControl setter attaches to
            // each control.
            get {
                return inPlaceRecordsetHelper.InPlaceEditType;
            }
            set {
                inPlaceRecordsetHelper.InPlaceEditType = value;
            }
        }

        [Browsable(true)]
        public override string XlsExportName {
            get { return base.XlsExportName; }
            set { base.XlsExportName = value; }
        }

        /// <summary>
        /// A list also counts as customized when its grid has at least one user column, even if the
        /// base form reports no customization.
        /// </summary>
        public override bool IsCustomized {
            get {
                if (base.IsCustomized) {
                    return true;
                }
                var gridColumnsCustomizable = ListControl as ICustomizableListControl;
                if (gridColumnsCustomizable != null)
                    return gridColumnsCustomizable.UserColumns != null && gridColumnsCustomizable.UserColumns.Length > 0;
                return false;
            }
        }

        [
        DefaultValue(null),
        Category("List"),
        Description("Przycisk uruchamiający dodawanie nowego elementu listy")
        ]
        public SimpleButton AddButton {
            get { return addSimpleButton; }
            // Besides Click, an OpDropDownButton's popup menu default item is wired, so choosing
            // the default entry can also add, subject to HandleDefaultItemOnDropDownButton. The
            // old button is unhooked the same way before the new one is hooked.
            set {
                if (addSimpleButton != null) {
                    addSimpleButton.Click -= AddClickHandler;
                    var opAddDropDownButton = addSimpleButton as OpDropDownButton;
                    if (opAddDropDownButton?.DropDownControl != null) {
                        var popupMenu = opAddDropDownButton.DropDownControl as OpPopupMenu;
                        if (popupMenu != null)
                            popupMenu.DefaultItemClick -= HandleAddPopupMenuDefaultItemClick;
                    }
                }
                addSimpleButton = value;
                if (addSimpleButton != null) {
                    addSimpleButton.Click += AddClickHandler;
                    var opAddDropDownButton = addSimpleButton as OpDropDownButton;
                    if (opAddDropDownButton?.DropDownControl != null) {
                        var popupMenu = opAddDropDownButton.DropDownControl as OpPopupMenu;
                        if (popupMenu != null)
                            popupMenu.DefaultItemClick += HandleAddPopupMenuDefaultItemClick;
                    }
                }
                RefreshAddButton();
            }
        }

        [
        DefaultValue(null),
        Category("List"),
        Description("Przycisk uruchamiający edycję elementu listy")
        ]
        public SimpleButton EditButton {
            get { return editSimpleButton; }
            set {
                if (editSimpleButton != null) {
                    editSimpleButton.Click -= EditClickHandler;
                }
                editSimpleButton = value;
                if (editSimpleButton != null) {
                    editSimpleButton.Click += EditClickHandler;
                }
                RefreshEditButton();
            }
        }

        [
        DefaultValue(null),
        Category("List"),
        Description("Przycisk uruchamiający usuwanie zaznaczonych elementów listy")
        ]
        public SimpleButton DeleteButton {
            get { return deleteSimpleButton; }
            set {
                if (deleteSimpleButton != null)
                    deleteSimpleButton.Click -= DeleteClickHandler;

                deleteSimpleButton = value;

                if (deleteSimpleButton != null)
                    deleteSimpleButton.Click += DeleteClickHandler;

                RefreshDeleteButton();
            }
        }

        #endregion

        #region IInitialableView Members

        /// <summary>
        /// Creates unbound customizable providers before base initialization. It then gives the
        /// strategy the list control, which is why a presenter must already be attached. Finally it
        /// enables mail serial sending on the grid only when printing both allows it and can start
        /// it.
        /// </summary>
        public override void Initialize() {
            CreateAndAttachProvider();
            base.Initialize();

            // initialize item manipulation strategy

            if (listControl != null) {
                if (itemManipulationStrategy != null) {
                    itemManipulationStrategy.ListControl = listControl;
                }
                if (this.listControl is MailSerialSending.IMailSerialSendingView) {
                    MailSerialSending.IMailSerialSendingView singleGrid = (MailSerialSending.IMailSerialSendingView)(this.listControl);
                    singleGrid.MailSerialSendingAccessible = uxPrinting.MailSerialSendingAccessible && uxPrinting.CanStartMailSerialSend();
                    singleGrid.MailSerialSendingRepresentativeAccessible = uxPrinting.MailSerialSendingRepresentativeAccessible && uxPrinting.CanStartMailSerialSend();
                }
            }
        }

        #endregion

        /// <summary>
        /// When customization is active, unsubscribes from the provider's error events before the
        /// form goes away, then disposes the details handler built in SetupDetails.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                components?.Dispose();
               
                if (providerListCustomizationEnabled) {
                    var customizableProvider = ((ICustomizableProviderListView)this).DataProviderForCustomization;
                    if (customizableProvider != null) {
                        customizableProvider.CustomizedQueryException -= ProviderCustomizedQueryException;
                        customizableProvider.CustomizedSummaryException -= ProviderCustomizedSummaryException;
                    }
                    providerListCustomizationEnabled = false;
                }

                DetailsHandler?.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Private properties.

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected virtual ILookupListPresenter LookupPresenter {
            get { return presenterBase; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected IListViewItemManipulationStrategy ItemManipulationStrategy {
            get { return itemManipulationStrategy; }
            set { itemManipulationStrategy = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AddingDisabled {
            // Reading returns the computed value, which includes read-only and Add button state,
            // while writing stores only the raw flag. Example: with the Add button hidden, setting
            // false still reads back true.
            get { return GetAddingDisabled(); }
            set {
                addingDisabled = value;
                if (ListControl != null) {
                    ListControl.AddingEnabled = !addingDisabled;
                }

                RefreshAddButton();
            }
        }

        /// <summary>
        /// Pobierz informację czy dodawanie jest zablokowane z pominięciem readonly ustawianego programowo
        /// </summary>
        /// <param name="checkButtonDisabled">
        /// Sprawdzaj czy przycisk jest zablokowany
        /// </param>
        /// <returns></returns>
        protected bool GetAddingDisabled(bool checkButtonDisabled = true) {
            // Adding is blocked by the raw flag, the read-only control, or, when
            // checkButtonDisabled is true, an Add button that is hidden, read-only or disabled.
            return AddingDisabledCheck() || (checkButtonDisabled && ButtonIsDisabled(AddButton));
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AddingSerialDisabled {
            get { return GetAddingSerialDisabled(); }
            set {
                addingSerialDisabled = value;
                if (ListControl != null) {
                    ListControl.AddingSerialEnabled = !addingSerialDisabled;
                }
            }
        }

        protected bool GetAddingSerialDisabled(bool checkButtonDisabled = true) {
            // Serial adding and cloning are both also blocked whenever plain adding is blocked.
            return addingSerialDisabled || GetAddingDisabled(checkButtonDisabled);
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool CloningDisabled {
            get { return GetCloningDisabled(); }
            set {
                cloningDisabled = value;
                if (ListControl != null) {
                    ListControl.CloningEnabled = !cloningDisabled;
                }
            }
        }

        protected bool GetCloningDisabled(bool checkButtonDisabled = true) {
            return cloningDisabled || GetAddingDisabled(checkButtonDisabled);
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool EditingDisabled {
            get { return GetEditingDisabled(); }
            // Editing and preview exclude each other. Enabling editing while preview is on turns
            // preview off; that path does not call back into this setter, so there is no loop.
            set {
                editingDisabled = value;
                if (!editingDisabled && !custom_Printing_PreviewDisabled) {
                    PreviewDisabled = true;
                }
                if (listControl != null) {
                    listControl.EditingEnabled = !editingDisabled;
                }

                RefreshEditButton();
            }
        }

        protected bool GetEditingDisabled(bool checkButtonDisabled = true) {
            // The Edit button's real state counts only when checkButtonDisabled is true, the same
            // way the Add and Delete checks work.
            return EditingDisableCheck() || (checkButtonDisabled && ButtonIsDisabled(EditButton));
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool PreviewDisabled {
            // While the control is read-only, preview depends only on EnablePreviewWhenReadOnly
            // and the stored flag is ignored.
            get {
                if (control_Printing_ReadOnly) {
                    return !EnablePreviewWhenReadOnly;
                }
                return custom_Printing_PreviewDisabled;
            }
            set {
                // Outside Normal edit mode the assignment is dropped silently. Turning preview on
                // forces EditingDisabled to true.
                if (DefaultEditMode == ListEditMode.Normal) {
                    custom_Printing_PreviewDisabled = value;
                    if (!custom_Printing_PreviewDisabled) {
                        EditingDisabled = true;
                    }
                    if (listControl != null) {
                        listControl.PreviewEnabled = !custom_Printing_PreviewDisabled;
                    }

                    RefreshEditButton();
                }
            }
        }

        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public bool DeletingDisabled {
            get { return GetDeletingDisabled(); }
            set {
                // In lookup mode the assigned value is ignored; DeletingEnabledInLookupMode
                // decides. Example: lookup on, deleting not enabled in lookup, and
                // DeletingDisabled = false still stores true.
                deletingDisabled = LookupMode ?
                    !custom_Printing_DeletingEnabled :
                    value;
                if (listControl != null) {
                    listControl.DeletingEnabled = !deletingDisabled;
                }

                RefreshDeleteButton();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool DeletingAlwaysEnabled {
            get => custom_Printing_DeletingAlwaysEnabled;
            set => custom_Printing_DeletingAlwaysEnabled = value;
        }

        protected bool GetDeletingDisabled(bool checkButtonState = true) {
            // Reads DeletingDisableCheck, so DeletingAlwaysEnabled overrides the flag and the
            // read-only state, but a hidden or disabled Delete button still blocks when
            // checkButtonState is true.
            return DeletingDisableCheck() || (checkButtonState && ButtonIsDisabled(DeleteButton));
        }

        [
        DefaultValue(false),
        Category("Behavior"),
        Description("Czy obsługiwać domyślny element z dropDownButtona")
        ]
        public bool HandleDefaultItemOnDropDownButton { get; set; } = false;
        #endregion
        #region Private methods.

        /// <summary>
        /// Registers the ribbon disabling group and silently cleans the filter, telling the cleaner
        /// whether view settings are missing. FilterReady is raised before the base after-load
        /// logic runs.
        /// </summary>
        protected internal override void OnAfterLoad() {
            AddDisableOnNoSelectedItemsForCustomerRelatedItemsRibbonGroup(uxBarItemDisabler);

            ISilentCleaner filter = this.FilterHandler as ISilentCleaner;
            if (filter != null)
                filter.CleanSilently(this.viewSettings == null);

            OnFilterReady();
            base.OnAfterLoad();
        }


        protected override bool ShouldProcessKey(Keys keyData) {
            // Also lets list refresh keys through, in addition to whatever the base form
            // processes.
            return base.ShouldProcessKey(keyData) || keyData.IsListRefresh();
        }

        protected bool IsListControlReadOnly {
            get { return control_Printing_ReadOnly; }
        }

        protected bool HasSelectedItem {
            get { return listControl != null && listControl.HasCurrentItem; }
        }

        protected bool HasAllowedMultiSelectionInLookup {
            // Multi-selection counts as a valid choice only in lookup mode, when a subclass allows
            // it and the control has selected items.
            get { return LookupMode && AllowLookupMultiSelect && listControl != null && listControl.HasSelectedItems; }
        }

        /// <summary>
        /// Subclasses override this to accept several selected items in lookup mode; by default
        /// only the current item counts.
        /// </summary>
        protected virtual bool AllowLookupMultiSelect {
            get { return false; }
        }

        #endregion

        #region Methods.

        /// <summary>
        /// Procedura dołączająca podany presenter.
        /// Powinna zostać wywołana zaraz po stworzeniu formularza
        /// po sprawdzeniu podanego Presentera. Presenter może
        /// być jednego z typów:
        /// <list type="bullet">
        /// <item>IListPresenter</item>
        /// <item>ILookupListPresenter</item>
        /// </list>
        /// </summary>
        /// <example>
        /// <code>
        /// ILookupListPresenter presenter = ctx.CreatePresenter&lt;ILookupListPresenter>(this);
        ///  presenter.ProviderName = "DataAccess";
        ///  presenter.AddOwnerName = "PracownikView";
        ///  presenter.EditOwnerName = "PracownikView";
        ///  presenter.LookupOwnerName = "PracownikLookupView";
        ///
        ///  AttachPresenter(presenter);
        /// </code>
        /// </example>
        /// <param name="presenter">Presenter do dołączenia</param>
        protected void AttachPresenter(IProviderListPresenter presenter) {
            // The deletion assurance strategy receives a lambda, so AllowDeleteManyItems is read
            // from the presenter each time a delete is confirmed, not once at attach time. The
            // edit form, add mode and edit mode are also supplied as callbacks into this form.
            itemManipulationStrategy = new ProviderListViewItemManipulationStrategy(
                this, Context, presenter,
                new GetEditViewDelegate(CreateEditForm),
                CreateItemDeletingAssuranceStrategy(() => presenter.AllowDeleteManyItems),
                new GetAddModeDelegate(GetDefaultAddMode),
                new GetEditModeDelegate(GetDefaultEditMode)
            );

            // A presenter that is not a lookup presenter still drives item changes through the
            // strategy but leaves presenterBase as it was.
            if (presenter is ILookupListPresenter) {
                presenterBase = presenter as ILookupListPresenter;
            }
        }

        /// <summary>
        /// Połączenie z presenterem listy kolekcji COM (LookupKolejkaSQLView): items are added, edited and deleted
        /// through ComListViewItemManipulationStrategy, as the provider lists do through theirs.
        /// </summary>
        protected void AttachPresenter(IComListPresenter presenter) {
            itemManipulationStrategy = new ComListViewItemManipulationStrategy(
                this, Context, presenter,
                new GetEditViewDelegate(CreateEditForm),
                CreateItemDeletingAssuranceStrategy(() => presenter.AllowDeleteManyItems),
                new GetAddModeDelegate(GetDefaultAddMode),
                new GetEditModeDelegate(GetDefaultEditMode)
            );
            if (presenter is ILookupListPresenter) {
                presenterBase = presenter as ILookupListPresenter;
            }
        }

        protected void AttachPresenter(Optima.Common.View.Presenters.CallLookupGenericPresenter presenter) {
            // Installs a strategy for lists whose items are not added, edited or deleted from this
            // form.
            itemManipulationStrategy = new EmptyItemManipulationStrategy();
            presenterBase = presenter;
        }

        /// <summary>
        /// Połączenie z podstawowym presenterem bez edycji (edycja w oknie przeglądarki)
        /// </summary>
        /// <param name="presenter"></param>
        protected void AttachSimplePresenter(ILookupListPresenter presenter) {
            itemManipulationStrategy = new EmptyItemManipulationStrategy();
            presenterBase = presenter;
        }

        protected virtual OpEditForm CreateEditForm(GetEditViewIdEventArgs e) {
            // The created view is cast to OpEditForm, so an edit view id that resolves to another
            // form type throws InvalidCastException.
            return (OpEditForm)Context.ViewManager.CreateView(ResolveEditViewId(e));
        }

        // helper method for accessing protected method from other classes
        internal ViewId ResolveEditViewId(GetEditViewIdEventArgs a) {
            // Overwrites whatever id the args carried with EditViewId, then lets the virtual hook
            // choose a different view for the item or edit mode.
            a.ViewId = EditViewId;
            return GetEditViewId(a);
        }

        protected virtual ViewId GetEditViewId(GetEditViewIdEventArgs e) {
            return e.ViewId;
        }

        protected virtual ItemDeletingAssuranceStrategy CreateItemDeletingAssuranceStrategy(Func<DeleteManyItems> allowDeleteManyItems) {
            return new ItemDeletingAssuranceStrategy(Context, allowDeleteManyItems);
        }

        /// <summary>
        /// The virtual overloads always check the button state. Overriders that call the protected
        /// overloads with false can add or edit even when the button is disabled.
        /// </summary>
        protected virtual void OnAddNewItem(AddCause cause) {
            OnAddNewItem(cause, true);
        }

        protected void OnAddNewItem(AddCause cause, bool checkButtonDisabled) {
            if (GetAddingDisabled(checkButtonDisabled)) {
                return;
            }
            itemManipulationStrategy.OnAddNewItem(cause);
        }

        protected virtual void OnAddSerial() {
            OnAddSerial(true);
        }

        /// <summary>
        /// After its own serial check it calls the virtual OnAddNewItem(cause), which checks the
        /// Add button again regardless of checkButtonDisabled.
        /// </summary>
        protected void OnAddSerial(bool checkButtonDisabled) {
            if (GetAddingSerialDisabled(checkButtonDisabled)) {
                return;
            }
            OnAddNewItem(AddCause.AddSerial);
        }

        protected virtual void OnCloneItem(AddCause cause) {
            OnCloneItem(cause, true);
        }

        protected void OnCloneItem(AddCause cause, bool checkButtonDisabled) {
            if (GetCloningDisabled(checkButtonDisabled)) {
                return;
            }
            itemManipulationStrategy.OnCloneItem(cause);
        }

        protected void OnEditItem(EditCause cause) {
            OnEditItem(cause, listControl == null ? null : listControl.CurrentItem);
        }

        /// <summary>
        /// Default on edit item method.
        /// </summary>
        /// <param name="cause">on edit item method cause</param>
        /// <param name="item">specified item to edit</param>
        protected virtual void OnEditItem(EditCause cause, object item) {
            OnEditItem(cause, item, true);
        }

        /// <summary>
        /// When editing is blocked, the item is previewed if preview is allowed; otherwise the
        /// request is dropped silently.
        /// </summary>
        protected void OnEditItem(EditCause cause, object item, bool checkButtonDisabled) {
            if (GetEditingDisabled(checkButtonDisabled)) {
                if (!PreviewDisabled) {
                    itemManipulationStrategy.OnPreviewItem(cause, item);
                }
                return;
            }
            itemManipulationStrategy.OnEditItem(cause, item);
        }

        protected virtual void OnDeleteSelectedItems() {
            OnDeleteSelectedItems(true);
        }

        protected void OnDeleteSelectedItems(bool checkButtonDisabled) {
            if (GetDeletingDisabled(checkButtonDisabled)) {
                return;
            }
            itemManipulationStrategy.OnDeleteSelected();
        }

        protected virtual bool IsLookupAcceptCause(EditCause cause) {
            return cause.LookupAcceptCause();
        }

        /// <summary>
        /// In lookup mode an accepting cause, as decided by IsLookupAcceptCause, selects the item;
        /// any other cause, or a list not in lookup mode, opens it for editing.
        /// </summary>
        protected void OnListItemAccepted(EditCause cause) {
            if (LookupMode && IsLookupAcceptCause(cause)) {
                OnAccept();
            }
            else {
                OnEditItem(cause);
            }
        }

        protected virtual void OnAccept() {
            // Accepting needs a current item or a permitted multi-selection; otherwise the click
            // does nothing.
            if (lookupMode && (CurrentItem != null || HasAllowedMultiSelectionInLookup)) {
                LookupPresenter.AcceptItem();
            }
        }

        /// <summary>
        /// Tells the lookup presenter the choice was cancelled. Close is called only when no close
        /// is already in progress, which prevents re-entering Close from OnClosing.
        /// </summary>
        protected virtual void OnCancel() {
            if (lookupMode) {
                LookupPresenter.Cancel();
            }
            if (!isClosing) {
                disableCheckClose = true;
                Close();
            }
        }

        /// <summary>
        /// Runs after data refreshes, selection changes and read-only changes. The select button is
        /// locked unless there is a current item or a permitted multi-selection, and the ribbon
        /// items are locked without a current item.
        /// </summary>
        protected virtual void CheckControlsEnabled() {
            RefreshAddButton();
            RefreshEditButton();
            RefreshDeleteButton();
            uxSelectButton.Lock(!HasSelectedItem && !HasAllowedMultiSelectionInLookup);

            uxBarItemDisabler.Lock(!HasSelectedItem);
        }

        #endregion

        #region ListForm events.

        /// <summary>
        /// Closing a lookup by any route other than accept or a deliberate cancel counts as cancel.
        /// isClosing is set first so OnCancel does not call Close again.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e) {
            isClosing = true;
            if (lookupMode && !acceptable && !disableCheckClose) {
                OnCancel();
            }

            base.OnClosing(e);
        }

        /// <summary>
        /// If any handler vetoed the close, the in-progress flag is cleared so a later OnCancel can
        /// close the form again.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e) {
            base.OnFormClosing(e);

            if (e.Cancel) {
                isClosing = false;
            }
        }

        /// <summary>
        /// In lookup mode focus moves to the list so the keyboard works on it at once. The
        /// customization row check also runs here, once data can be shown.
        /// </summary>
        protected override void OnShown(EventArgs e) {
            base.OnShown(e);

            if (LookupMode) { // wybierz listę po wyświetleniu okna
                SelectListControl();
            }

            CheckListCustomizationRowCount();
        }

        public override string GetUiName() {
            return uiNameProvider.GetProcedureUiName(presenterBase, ProcedureId);
        }

        protected override bool SupportDisplayModeChange {
            get {
                return true;
            }
        }

        protected void SelectListControl() {
            if (listControl != null) {
                listControl.Select();
            }
        }

        #endregion
        #region Implementacja Events

        /// <summary>
        /// Runs when the list control asks for data. Handlers see the current collection; a
        /// replaced collection goes through the Collection setter and raises CollectionChanged, and
        /// a supplied source goes through the DataSource setter and raises DataSourceChanged. With
        /// no handler nothing happens.
        /// </summary>
        private void OnLoadData(object sender, EventArgs e) {
            var handler = (EventHandler<DataSourceEventArgs>)Events[listEmbededEvent];
            if (handler != null) {
                var dea = new DataSourceEventArgs(Collection);
                handler(this, dea);
                if (dea.CollectionChanged)
                    Collection = dea.Collection;

                if (dea.DataSource != null)
                    ((IComListView)this).DataSource = dea.DataSource;
            }
        }

        private void OnDataSourceChanged(object dataSource) {
            var handler = (EventHandler<DataSourceEventArgs>)Events[listDataSourceChanged];
            if (handler != null)
                handler(this, new DataSourceEventArgs(Collection, dataSource));
        }

        private void OnCollectionChanged() {
            EventHandler handler = (EventHandler)Events[listCollectionChanged];
            if (handler != null)
                handler(this, EventArgs.Empty);

        }

        private void OnFilterReady() {
            var handler = Events[filterReadyEvent] as EventHandler;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }


        #endregion
        #region Implementacja eventow z ListControl

        private void ControlStateChanged(object sender, EventArgs e) {
            CheckControlsEnabled();
        }

        /// <summary>
        /// Without lookup multi-selection the button state does not depend on the selected set, so
        /// the refresh is skipped.
        /// </summary>
        private void ListControl_MultiSelectionChanged(object sender, ListControlMultiSelectionChangedEventArgs e) {
            if (LookupMode && AllowLookupMultiSelect) {
                CheckControlsEnabled();
            }
        }

        private void HandlerDeleteSelectedItems(object sender, EventArgs e) {
            OnDeleteSelectedItems();
        }

        /// <summary>
        /// Set readonly control dependet controls
        /// </summary>
        private void ListControl_ReadOnlyChanged(object sender, EventArgs e) {
            RefreshControlReadOnlyInfo();
        }

        /// <summary>
        /// Acts only when the control's read-only value really changed. Leaving read-only also
        /// restores the editing permission from the flags and the Edit button. The button states
        /// are refreshed in every case.
        /// </summary>
        private void RefreshControlReadOnlyInfo() {
            if (listControl != null && control_Printing_ReadOnly != listControl.ReadOnly) {
                control_Printing_ReadOnly = listControl.ReadOnly;
                if (control_Printing_ReadOnly) {
                    listControl.PreviewEnabled = !PreviewDisabled;
                }
                else {
                    listControl.PreviewEnabled = !PreviewDisabled;
                    listControl.EditingEnabled = !EditingDisabled;
                }
            }
            CheckControlsEnabled();
        }

        #endregion
        #region Buttons support.

        private void RefreshAddButton() {
            if (AddButton != null) {
                // Uses the raw flags and read-only state, not the button's own state, because this
                // call sets that state.
                AddButton.Lock(AddingDisabledCheck() || IsListControlReadOnly);
            }
        }

        private void RefreshEditButton() {
            if (EditButton != null) {
                // While preview is active the edit button shows the preview tooltip and the
                // original text is kept in the keeper. When the first condition fails and the swap
                // flag is set, the saved tooltip is put back and the keeper emptied.
                if (PreviewDisabled == false && control_Printing_EditingTooltipSet == false) {
                    control_Printing_ToolTipKeeper = EditButton.ToolTip;
                    control_Printing_EditingTooltipSet = true;
                    EditButton.ToolTip = OpListFormResources.PreviewToolTip;
                }
                else if (control_Printing_EditingTooltipSet) {
                    control_Printing_EditingTooltipSet = false;
                    EditButton.ToolTip = control_Printing_ToolTipKeeper;
                    control_Printing_ToolTipKeeper = string.Empty;
                }
                // Locked with no current item, or when neither preview nor editing is possible.
                EditButton.Lock(!HasSelectedItem || (PreviewDisabled && EditingDisableCheck()));
            }
        }

        private void RefreshDeleteButton() {
            if (DeleteButton != null) {
                // Locked with no current item; otherwise DeletingAlwaysEnabled bypasses the flag
                // and read-only checks.
                DeleteButton.Lock((!HasSelectedItem) ||
                    (!DeletingAlwaysEnabled && (DeletingDisableCheck() || IsListControlReadOnly))
                );
            }
        }

        private void AcceptActionHandler(object sender, EventArgs e) {
            OnAccept();
        }

        private void CancelBarClickHandler(object sender, EventArgs e) {
            OnCancel();
        }

        /// <summary>
        /// Ctrl takes precedence over Shift. Ctrl clones the current item, Shift adds with the
        /// ButtonWithShiftKey cause, and a plain click adds normally.
        /// </summary>
        private void AddClickHandler(object sender, EventArgs e) {
            if (IsControlPressed) {
                OnCloneItem(AddCause.Button);
            }
            else {
                OnAddNewItem(IsShiftPressed ? AddCause.ButtonWithShiftKey : AddCause.Button);
            }
        }

        private void EditClickHandler(object sender, EventArgs e) {
            OnEditItem(IsShiftPressed ? EditCause.ButtonWithShiftKey : EditCause.Button);
        }

        private void DeleteClickHandler(object sender, EventArgs e) {
            OnDeleteSelectedItems();
        }

        private void HandleAddPopupMenuDefaultItemClick(object sender, EventArgs e) {
            // The popup default entry adds only when the form opts in through
            // HandleDefaultItemOnDropDownButton.
            if (HandleDefaultItemOnDropDownButton) {
                OnAddNewItem(AddCause.Button);
            }
        }

        private void HandlerItemAccepted(object sender, ListControlItemAcceptedEventArgs e) {
            // Control events are translated into this form's causes by the shared mapper, so
            // list-originated actions pass the same checks as button clicks.
            OnListItemAccepted(ListCauseMapping.CauseMapper.MapAcceptCause(e));
        }

        private void HandlerAddNewItem(object sender, ListControlAddNewItemArgs e) {
            OnAddNewItem(ListCauseMapping.CauseMapper.ConvertToAddCause(e));
        }

        private void HandlerAddSerial(object sender, ListControlAddSerialArgs e) {
            OnAddSerial();
        }

        private void HandlerCloneItem(object sender, ListControlCloneItemArgs e) {
            OnCloneItem(ListCauseMapping.CauseMapper.MapCloneCause(e));
        }

        private void HandlerEditItem(object sender, ListControlEditItemArgs e) {
            OnEditItem(ListCauseMapping.CauseMapper.MapEditItemCause(e));
        }

        /// <summary>
        /// Reports the add, edit and delete button states to the grid in that fixed first, second
        /// and third order.
        /// </summary>
        void singleGrid_BeforeSetMenuItemAvailability(object sender, ColumnStateEventArgs e) {
            e.SetFirst(GetButtonState(AddButton));
            e.SetSecond(GetButtonState(EditButton));
            e.SetThird(GetButtonState(DeleteButton));
        }

        void OpSingleTbGrid_MailSerialSendingClick(object sender, MailSerialSendTypeEventArgs e) {
            // Maps the two flags to a send mode: representative only gives the merge mode, both
            // give the representative mode, and the other cases keep the default.
            // PersonalizedEmail then picks the run kind passed to printing.
            OpPrinting.MailSerialSendMode eventType = OpPrinting.MailSerialSendMode.MailSerialSend;
            if (!e.SendRepresentative && e.SendToItemsFromCurrentList) {
                eventType = OpPrinting.MailSerialSendMode.MailSerialSend;
            }
            if (e.SendRepresentative && !e.SendToItemsFromCurrentList) {
                eventType = OpPrinting.MailSerialSendMode.MergeMailSerialSend;
            }
            if (e.SendRepresentative && e.SendToItemsFromCurrentList) {
                eventType = OpPrinting.MailSerialSendMode.RepresentativeMailSerialSend;
            }
            uxPrinting.RunPrintp(e.PersonalizedEmail ? OpPrinting.MailSerialSendMode.MailmergeSeria : OpPrinting.MailSerialSendMode.GenerationSeria, eventType);
        }

        /// <summary>
        /// A missing button counts as accessible, so its grid menu item is not restricted.
        /// Otherwise hidden beats disabled, and read-only support is preferred over Enabled when
        /// the button has it.
        /// </summary>
        private StateDefinitions.HookType GetButtonState(SimpleButton button) {
            if (button == null) {
                return StateDefinitions.HookType.Accessible;
            }
            if (!button.Visible) {
                return StateDefinitions.HookType.Hidden;
            }
            if (button is IReadOnlySupport ? ((IReadOnlySupport)button).ReadOnly : !button.Enabled) {
                return StateDefinitions.HookType.Disabled;
            }

            return StateDefinitions.HookType.Accessible;
        }

        private bool AddingDisabledCheck() {
            return addingDisabled || control_Printing_ReadOnly;
        }

        private bool EditingDisableCheck() {
            return editingDisabled || control_Printing_ReadOnly;
        }

        private bool DeletingDisableCheck() {
            // DeletingAlwaysEnabled short-circuits to false, so neither the flag nor read-only
            // state blocks deleting.
            return !custom_Printing_DeletingAlwaysEnabled && (deletingDisabled || control_Printing_ReadOnly);
        }

        private bool ButtonIsDisabled(SimpleButton button) {
            // A null button never blocks. Otherwise the managers' effective visibility and enabled
            // state are used, with ReadOnly taking the place of Enabled for buttons that support
            // it.
            return button != null &&
                (buttonVisibilityManager.GetRealVisibility(button) == false ||
                ((button is IReadOnlySupport) ? ((IReadOnlySupport)button).ReadOnly : !buttonEnabledManager.GetRealEnabled(button)));
        }

        #endregion

        #region IChangeableSessionView Members

        public virtual bool IsDirty {
            get {
                return changeTracker.IsDirty;
            }
        }

        public virtual void MakeDirty() {
            changeTracker.MakeDirty();
        }

        void IChangeableSessionView.Reset() {
            changeTracker.Reset();
        }

        [
        Description("Czy automatycznie zapisywać sesję"),
        DefaultValue(SaveSessionMode.None),
        Category("Behavior")
        ]
        public SaveSessionMode SaveSession {
            get { return saveSession; }
            set { saveSession = value; }
        }

        /// <summary>
        /// Always reports list mode; assignments are ignored.
        /// </summary>
        ManageSessionObjectStateMode IChangeableSessionView.ManageSessionObjectState {
            get {
                return ManageSessionObjectStateMode.Lists;
            }
            set {
                // ignore it
            }
        }

        void ICanTrackSession.Register(IChangeableSessionView sessionView) {
            changeTracker.AddSessionView(sessionView);
        }

        #endregion

        #region ICanTrackChanges Members

        void ICanTrackChanges.Register(IChangeTracker tracker) {
            // Only trackers that follow changes on lists are added; RegisterCustomChangeTracker
            // below adds any tracker unconditionally.
            if (tracker.TrackChangesOnList) {
                changeTracker.AddTracker(tracker);
            }
        }

        protected void RegisterCustomChangeTracker(IChangeTracker tracker) {
            changeTracker.AddTracker(tracker);
        }

        #endregion

        #region User columns

        /// <summary>
        /// Checks the customized row count before the base completes applying customization.
        /// </summary>
        public override void AfterCustomizationApply() {
            CheckListCustomizationRowCount();
            base.AfterCustomizationApply();
        }

        protected override void ApplyListCustomizationSettings(ListCustomizationInfo listCustomizationInfo) {
            // Previous custom expressions are removed first, so re-applying never stacks columns.
            // Error subscriptions are added only once, guarded by the flag. External customization
            // info is refused with a warning, and its joins and columns are cleared.
            base.ApplyListCustomizationSettings(listCustomizationInfo);
            if (listCustomizationInfo != null) {
                var provider = ((ICustomizableProviderListView)this).DataProviderForCustomization;
                if (provider != null) {
                    provider.RemoveCustomExpressions();
                    var columnsCustomizableControl = ListControl as ICustomizableListControl;
                    if (columnsCustomizableControl != null && columnsCustomizableControl.UserColumnsAvailable && !listCustomizationInfo.IsExternal) {
                        if (providerListCustomizationEnabled == false) {
                            provider.CustomizedQueryException += ProviderCustomizedQueryException;
                            provider.CustomizedSummaryException += ProviderCustomizedSummaryException;
                            providerListCustomizationEnabled = true;
                        }
                        log.Info("Operator ma na liście dodane kolumny lub tabele");
                        provider.CustomJoinExpressions = listCustomizationInfo.TablesInfo.GetTablesExpression();
                        provider.AddCustomExpressions(listCustomizationInfo.ColumnsInfo.GetColumnExpressions());
                        CustomizableListControlHelper.ApplyColumnsCustomization(columnsCustomizableControl, listCustomizationInfo);
                    }
                    else {
                        provider.CustomJoinExpressions = string.Empty;
                        CustomizableListControlHelper.RemoveColumnsCustomization(columnsCustomizableControl, false);

                        if (listCustomizationInfo.IsExternal) {
                            Context.ViewManager.ShowMessage(MessageType.Warning, ListCustomizationResources.InvalidFormatMessage, ListCustomizationResources.DataErrorTitle, MessageButtons.Ok);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Uses |= so a handler that already marked the exception as handled is never reset.
        /// </summary>
        private void ProviderCustomizedQueryException(object sender, CustomizedQueryExceptionEventArgs e) {
            e.Handled |= OnCustomizedProviderDataError(ListCustomizationResources.ProviderCustomizedQueryErrorText);
        }

        private void ProviderCustomizedSummaryException(object sender, CustomizedQueryExceptionEventArgs e) {
            e.Handled |= OnCustomizedProviderSummaryError(ListCustomizationResources.ProviderCustomizedSummaryErrorText);
        }

        /// <summary>
        /// Runs only when custom joins are set and the grid is bound, not customizing unbound. If
        /// the joins multiply rows, the customization is dropped as for a data error.
        /// </summary>
        protected void CheckListCustomizationRowCount() {
            var provider = ((ICustomizableProviderListView)this).DataProviderForCustomization;
            if (provider != null && !string.IsNullOrEmpty(provider.CustomJoinExpressions)) {
                var customizableControl = ListControl as ICustomizableListControl;
                var unboundGrid = ListControl as ICustomizableUnboundListControl;
                if (customizableControl != null && (unboundGrid == null || unboundGrid.CanCustomizeUnbound == false)) {
                    if (!customizableControl.TestCustomizedRowCount()) {
                        OnCustomizedProviderDataError(ListCustomizationResources.MultipleRowsError);
                    }
                }
            }
        }

        /// <summary>
        /// While the operator is still customizing and nothing is being applied, the error is left
        /// unhandled. Otherwise the form unsubscribes, strips custom columns and joins, warns, and
        /// reports handled only if a provider was found. The customization flag is cleared either
        /// way.
        /// </summary>
        private bool OnCustomizedProviderDataError(string messageContent) {
            if (IsCustomizing && !IsCustomizationApplying) {
                return false;
            }
            bool handled = false;
            var provider = ((ICustomizableProviderListView)this).DataProviderForCustomization;
            if (provider != null) {
                provider.CustomizedQueryException -= ProviderCustomizedQueryException;
                provider.CustomizedSummaryException -= ProviderCustomizedSummaryException;
                log.Warn("Błąd pobierania danych na listę. Wyłączanie dodatkowych kolumn i tabel.");
                CustomizableListControlHelper.RemoveCustomizationOnDataError(provider, ListControl as ICustomizableListControl);
                Context.ViewManager.ShowMessage(MessageType.Warning, messageContent, ListCustomizationResources.DataErrorTitle, MessageButtons.Ok);
                handled = true;
            }
            providerListCustomizationEnabled = false;
            return handled;
        }

        /// <summary>
        /// Unlike the data error path, only column summaries are disabled; the provider
        /// subscriptions and custom columns stay.
        /// </summary>
        private bool OnCustomizedProviderSummaryError(string messageContext) {
            var gridColumnsCustomizable = ListControl as ICustomizableListControl;
            CustomizableListControlHelper.DisableCustomizedColumnSummaries(gridColumnsCustomizable);
            Context.ViewManager.ShowMessage(MessageType.Warning, messageContext, ListCustomizationResources.DataErrorTitle, MessageButtons.Ok);
            return true;
        }

        #endregion
        #region Biznes Information

        protected override bool SupportsBIAnalyses {
            get { return true; }
        }

        protected override void OnAnalysesBIGetContextParameters(object sender, AnalysesBIContextParametersEventArgs e) {
            e.ContextParameters = biListAnalysesHelper.GetContextParameters(ListControl, presenterBase as IListPresenterBase);
        }


        #endregion
        #region Private configuration methods

        /// <summary>
        /// Prefers the presenter's data context and falls back to the global one. Every unbound
        /// customizable control found on the form gets its own provider, not only the ListControl.
        /// </summary>
        private void CreateAndAttachProvider() {
            IDataContext dataContext = null;
            if (presenterBase != null && ((IPresenter)presenterBase).Context != null) {
                dataContext = ((IPresenter)presenterBase).Context.Data;
            }
            dataContext = dataContext ?? OptimaContext.Instance.Data;
            if (dataContext != null) {
                var customizableControls = ControlHelper.FindControls<ICustomizableUnboundListControl>(this);
                foreach (var cUnbControl in customizableControls) {
                    cUnbControl.CreateCustomizableUnboundListDataProvider(dataContext);
                }
            }
        }

        /// <summary>
        /// Skipped when UpdateControlOriginalCollection is false and for controls without
        /// original-collection support. Passing null clears the value on a control being detached.
        /// </summary>
        private void UpdateOriginalCollection(CDNBase.ICollection col) {
            if (!UpdateControlOriginalCollection) {
                return;
            }
            var x = listControl as IOriginalCollectionDataControl;
            if (x != null) {
                x.OriginalDataSourceCollection = col;
            }
        }
        #endregion



        #region Print Support

        protected void ShowModalView(IView previewView) {
            // The view must be an OpForm, because it is cast before being shown modally over this
            // form.
            Context.ViewManager.ShowModal(this, (OpForm)previewView);
        }
        #region Details support

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        protected DetailsHandler DetailsHandler { get; private set; }

        /// <summary>
        /// The details handler gets the presenter's custom details provider when there is one, and
        /// null otherwise; Dispose releases it.
        /// </summary>
        protected override void SetupDetails() {
            base.SetupDetails();

            ICustomDetailsDataProvider detailsDataProvider = ((presenterBase as ICustomDetailsProviderListPresenter)?.CustomDetailsDataProvider);
            DetailsHandler = new DetailsHandler(Context, DetailsPanel, ListControl, detailsDataProvider);
        }
        #endregion

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Designer-generated setup. The select button is the form's AcceptButton, so Enter
        /// accepts. The close button skips validation and stays enabled, and the ribbon disabler is
        /// tied to the standard tools group.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(OpListForm));
            this.uxSelectButton = new OpButton();
            this.uxCloseButton = new OpButton();
            this.uxBarItemDisabler = new OpBarItemDisabler(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxBarItemDisabler)).BeginInit();
            this.SuspendLayout();
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSelectButton, resources.GetString("uxSelectButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxCloseButton, resources.GetString("uxCloseButton.StatusMessage"));
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.GroupAnimationLength = 0;
            this.uxRibbon.MaxItemId = 8;
            this.uxRibbon.PageAnimationLength = 0;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // uxSelectButton
            // 
            resources.ApplyResources(this.uxSelectButton, "uxSelectButton");
            this.uxSelectButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.uxSelectButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxSelectButton.ImageOptions.Image")));
            this.uxSelectButton.Name = "uxSelectButton";
            this.uxSelectButton.Click += new System.EventHandler(this.AcceptActionHandler);
            // 
            // uxCloseButton
            // 
            resources.ApplyResources(this.uxCloseButton, "uxCloseButton");
            this.uxCloseButton.CausesValidation = false;
            this.uxCloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.uxCloseButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxCloseButton.ImageOptions.Image")));
            this.uxCloseButton.IsAlwaysEnabled = true;
            this.uxCloseButton.Name = "uxCloseButton";
            this.uxCloseButton.Click += new System.EventHandler(this.CancelBarClickHandler);
            // 
            // uxBarItemDisabler
            // 
            this.uxBarItemDisabler.DefaultPageGroup = this.uxStandardRibbonPageGroup;
            this.uxBarItemDisabler.Page = this.uxRibbonToolsPage;
            // 
            // OpListForm
            // 
            this.AcceptButton = this.uxSelectButton;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.uxCloseButton);
            this.Controls.Add(this.uxSelectButton);
            this.Name = "OpListForm";
            this.SupportExport = true;
            this.SupportPrinting = PrintingModes.Print | PrintingModes.Preview;
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            this.Controls.SetChildIndex(this.uxSelectButton, 0);
            this.Controls.SetChildIndex(this.uxCloseButton, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxBarItemDisabler)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
