/*
 * Wraps a list or tree list control in a user control with insert, change and delete buttons, and
 * turns the list's events and button clicks into add, serial add, clone, edit, preview and delete
 * requests. Each request is checked against the disable flags, which also count the list's
 * read-only state, and then goes to an item-manipulation strategy that AttachPresenter builds.
 * When the control is sited, it finds its container; if that is an OpForm, it takes the form's
 * context and subscribes to Initialized, which runs Initialize to give the list control to the
 * strategy, and to AfterLoad. Adding, editing and deleting need AttachPresenter to have run, and
 * anything using ViewManager needs the OpForm context. After refreshes, selections and read-only
 * changes, the three buttons are locked or unlocked again.
 */
using static Priteno.Common.View.WinForms.Controls.ControlReadOnlyExtensions;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;
using Optima.Common.DataAccess;
using Optima.Common.Logic.Log;
using Optima.Common.View.Presenters;
using Optima.Common.View.Presenters.ListEventArgs;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Strategies;
using Optima.Common.View.WinForms.ViewResources;
using Optima.Common.Exceptions;
using Optima.Common.Helpers;

using ListControlAddNewItemArgs = Priteno.Common.View.WinForms.Controls.ListControlAddNewItemArgs;
using ListControlEditItemArgs = Priteno.Common.View.WinForms.Controls.ListControlEditItemArgs;
using ListControlItemAcceptedEventArgs = Priteno.Common.View.WinForms.Controls.ListControlItemAcceptedEventArgs;
using ProviderListViewItemManipulationStrategy = Priteno.Common.View.WinForms.Strategies.ProviderListViewItemManipulationStrategy;
namespace Optima.Common.View.WinForms
{
    /// <summary>
    /// List host meant to be placed on an OpForm. ToolboxItem(false) keeps it out of the designer
    /// toolbox.
    /// </summary>
    [ToolboxItem(false)]
    public class OpListControl : OpBaseUserControl, IProviderListView, ISupportLogView, ICreationalView, IModificationDisable,
        ILookupListView, IAfterLoadView
    {
        #region Eventy klasy OpListControl

        /// <summary>
        /// Static key objects for the inherited Events handler list. Handlers are stored and looked
        /// up by these object identities, so each event needs its own key.
        /// </summary>
        private static readonly object EventItemAccepted = new object();
        private static readonly object EventItemAccepting = new object();
        private static readonly object EventAfterLoadForm = new object();
        #endregion
        #region Zmienne klasy OpListControl

        /// <summary>
        /// Assigned only in AttachPresenter. The add, clone, edit and delete paths call it without
        /// a null check, so AttachPresenter must run before any of them is reached.
        /// </summary>
        IListViewItemManipulationStrategy itemStrategy = null;
        /// <summary>
        /// Holds either a plain list or the tree list, because the TreeListControl setter also
        /// stores the tree here. All list operations in this class go through this field.
        /// </summary>
        IListControl mainListControl = null;
        ITreeListControl mainTreeListControl = null;
        ViewId editViewId = 0;
        string staticFilterExpression = null;
        ViewContext context = null;
        OpForm mainForm = null;
        ContainerControl containerControl = null;

        /// <summary>
        /// Explicit disable flags. The public getters OR some of them with isListControlReadOnly,
        /// so a read-only list reports adding, editing and deleting as disabled without changing
        /// these fields.
        /// </summary>
        bool addingDisabled = false;
        bool editingDisabled = false;
        bool deletingDisabled = false;
        bool addingSerialDisabled = false;
        bool cloningDisabled = false;
        /// <summary>
        /// Preview starts disabled. The EditingDisabled and PreviewDisabled setters keep preview
        /// and editing from both being enabled.
        /// </summary>
        bool previewDisabled = true;
        /// <summary>
        /// Backing field for DeletingEnabledInLookupMode.
        /// </summary>
        bool noneLibraryListMode = false;
        bool canLookupListAcceptManyItems = false;
        bool enablePreviewWhenReadOnly = true;
        bool isListControlReadOnly = false;

        /// <summary>
        /// Keeps the change button's tooltip while it is replaced by the preview tooltip, so
        /// UpdateChangeButton can put it back.
        /// </summary>
        string editBackupText = string.Empty;
        bool editButtonTextChanged = false;

        ListParameters listParameters = new ListParameters();

        private ViewMode viewMode = ViewMode.Normal;

        LookupSearchInfo lookupSearchInfo = null;

        /// <summary>
        /// Set to true in MainForm_AfterLoad before subscribers are notified, and exposed through
        /// IAfterLoadView.AfterLoadFired.
        /// </summary>
        bool afterLoadFired = false;
        bool AskForDeleteValue = true;

        private System.ComponentModel.IContainer components = null;
        protected OpButton uxDelete;
        protected OpButton uxChange;
        protected OpButton uxInsert;
        #endregion

        #region Konstruktory

        public OpListControl()
            : base()
        {
            InitializeComponent();
        }

        #endregion

        #region Właściwości klasy OpListControl

        /// <summary>
        /// Starts as Normal and changes only in DisableEditing.
        /// </summary>
        public ViewMode ViewMode
        {
            get { return this.viewMode; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IFilterHandlerView FilterHandler
        {
            // Always null here, so callers get no filter handler from this view.
            get { return null; }
        }


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int ListId
        {
            get { return 0; }
        }

        //Ustaw providera dla głównej listy
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IListDataProvider DataProvider
        {
            // Write-only. The provider is passed to the list control as its DataSource, and it is
            // dropped if no list control is set yet.
            set
            {
                if (ListControl != null)
                    ListControl.DataSource = value;
            }
        }


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public string CurrentFilterExpression
        {
            get { return string.Empty; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string StaticFilterExpression
        {
            get { return staticFilterExpression; }
            set { staticFilterExpression = value; }
        }
        public void OnDataProviderChanged(IListDataProvider oldProvider, IListDataProvider newProvider)
        {

        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataRow CurrentRow
        {
            // Direct cast of the current item, so an item that is not a DataRow throws
            // InvalidCastException. GetRow uses 'as' and returns null in that case.
            get
            {
                if (ListControl != null)
                    return (DataRow)ListControl.CurrentItem;
                return null;
            }
        }


        public DataRow GetRow(object key)
        {
            return GetItem(key) as DataRow;
        }

        void IListView.OnEditItem(EditCause cause, object item)
        {
            this.OnEditItem(cause, item);
        }

        public object GetItem(object key)
        {
            return ListControl != null ? ListControl.GetItem(key) : null;
        }

        /// <summary>
        /// Builds arguments with EditCause.Button and a default ViewId. ResolveEditViewId then puts
        /// in the configured EditViewId, and an override of GetEditViewId can still choose another
        /// id.
        /// </summary>
        ViewId IListView.GetEditViewId(object item, EditMode editMode)
        {
            return this.ResolveEditViewId(new GetEditViewIdEventArgs(default(ViewId), editMode, EditCause.Button, null, item));
        }

        public string[] CurrentSorting
        {
            // Returns an empty array rather than null when no list control is attached.
            get { return ListControl != null ? this.ListControl.SortingExpressions : new string[0]; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public string ActiveListFilterExpression
        {
            get
            {
                // Only lists that implement IFilterableListControl expose an active filter. For
                // any other list the result is an empty string.
                IFilterableListControl filterableListControl =
                    this.ListControl as IFilterableListControl;
                if (filterableListControl != null)
                    return filterableListControl.ActiveFilterExpression;
                return string.Empty;
            }
        }

        [DefaultValue(true), Description("Czy pytać przed usunięciem elementu"), Category("Behavior")]
        public bool AskForDelete
        {
            get { return this.AskForDeleteValue; }
            set { this.AskForDeleteValue = value; }
        }
        public void AddNewItem()
        {
            // The public entry points pass fixed causes: Shortcut for add, edit and clone, and
            // SetCurrentItem for EditItem with an explicit item.
            OnAddNewItem(AddCause.Shortcut);
        }

        public void EditCurrentItem()
        {
            OnEditItem(EditCause.Shortcut);
        }

        public void EditItem(object item)
        {
            OnEditItem(EditCause.SetCurrentItem, item);
        }

        public void CloneCurrentItem()
        {
            OnCloneItem(AddCause.Shortcut);
        }

        public bool SetAddedItem(object itemKey)
        {
            if (this.ListControl != null)
                return this.ListControl.SetAddedItemByKey(itemKey);
            return false;
        }

        public bool SetCurrentItem(object itemKey)
        {
            if (this.ListControl == null)
                return false;
            // Moves only when the key differs from the current one, and reports true when it is
            // already current. object.Equals treats two null keys as equal.
            if (!object.Equals(this.ListControl.CurrentKey, itemKey))
                return this.ListControl.SetCurrentItemByKey(itemKey);
            return true;
        }

        public void MoveLastItem()
        {
            if (ListControl != null)
                ListControl.MoveLastItem();
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ListParameters ListParameters
        {
            get { return listParameters; }
        }
        public void RefreshData()
        {
            if (ListControl != null)
                ListControl.RefreshData();
        }

        public void RefreshData(bool keepSelection)
        {
            if (ListControl != null)
                ListControl.RefreshData(keepSelection);
        }

        public void OnDeleteFailed(string errorMessage, int errorCode, Exception e)
        {
            // Shows the error through the context's ViewManager, so a hosting OpForm context is
            // needed.
            ViewManager.ShowMessage(errorCode, errorMessage, e.ToStringOrEmpty());
        }

        public void OnDeleteFailed(OptimaMessageException e)
        {
            this.ViewManager.ShowMessage(e);
        }

        public virtual void OnActiveFilterChanged()
        {
        }

        public virtual void OnDataChanged()
        {
        }
        public event EventHandler ItemAccepted
        {
            // Handlers go into the Events list under the static key; RaiseItemAccepted reads them
            // back from there.
            add { Events.AddHandler(EventItemAccepted, value); }
            remove { Events.RemoveHandler(EventItemAccepted, value); }
        }

        public event CancelEventHandler ItemAccepting
        {
            add { Events.AddHandler(EventItemAccepting, value); }
            remove { Events.RemoveHandler(EventItemAccepting, value); }
        }

        event EventHandler ILookupListView.ChoiceCanceled
        {
            // Empty accessors discard subscriptions, so ChoiceCanceled handlers are never stored
            // or called.
            add { }
            remove { }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object SelectedItemKey
        {
            get
            {
                if (ListControl == null)
                    return null;
                else return ListControl.CurrentKey;
            }
            // Ignores whether SetCurrentItemByKey found the key.
            set
            {
                if (ListControl != null)
                    ListControl.SetCurrentItemByKey(value);
            }
        }

        bool ILookupListView.LookupMode
        {
            // Always reports lookup mode; assigning it throws NotSupportedException.
            get { return true; }
            set { throw new NotSupportedException(); }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool CanAcceptManyItems
        {
            get { return this.canLookupListAcceptManyItems; }
            set { canLookupListAcceptManyItems = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object[] SelectedItemsKeys
        {
            get
            {
                if (ListControl == null)
                    return new object[0];
                // Leaves the choice between selected items and the current item to the list
                // control.
                return ListControl.GetSelectedOrCurrent();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectedItemsCount
        {
            get
            {
                if (ListControl == null)
                    return 0;
                return ListControl.SelectedItemCount;
            }
        }
        LookupSearchInfo ILookupListView.SearchInfo
        {
            get { return lookupSearchInfo; }
            set { lookupSearchInfo = value; }
        }

        public void OnItemAccepted()
        {
            RaiseItemAccepted();
        }

        void ILookupListView.OnChoiceCanceled()
        {
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool DeletingEnabledInLookupMode
        {
            get { return this.noneLibraryListMode; }
            // Also sets DeletingDisabled to the opposite value. For example, true enables deleting
            // and re-evaluates the delete button. Setting DeletingDisabled directly does not
            // change this flag.
            set
            {
                this.noneLibraryListMode = value;
                this.DeletingDisabled = !this.noneLibraryListMode;
            }
        }

        [DefaultValue(true)]
        public bool EnablePreviewWhenReadOnly
        {
            get { return this.enablePreviewWhenReadOnly; }
            set
            {
                this.enablePreviewWhenReadOnly = value;
                // PreviewDisabled reads this setting only while the list is read-only, so a
                // refresh is needed only in that state.
                if (IsListControlReadOnly)
                    UpdateReadOnlyState();
            }
        }

        void IInitialableView.Init(IInitializer initializer)
        {
        }

        event EventHandler IAfterLoadView.AfterLoad
        {
            add { Events.AddHandler(EventAfterLoadForm, value); }
            remove { Events.RemoveHandler(EventAfterLoadForm, value); }
        }

        bool IAfterLoadView.AfterLoadFired
        {
            get { return afterLoadFired; }
        }
        public void DisableEditing(bool lockForm)
        {
            // Locks the control tree through LockRecursive, then records the lock kind: true gives
            // LockForm and false gives LockScreen.
            this.LockRecursive(true);
            if (lockForm)
                viewMode = ViewMode.LockForm;
            else
                viewMode = ViewMode.LockScreen;
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool AddingDisabled
        {
            // Effective value: disabled if set explicitly or if the list is read-only. The setter
            // stores and pushes only the explicit flag.
            get { return addingDisabled || isListControlReadOnly; }
            set
            {
                addingDisabled = value;
                if (ListControl != null)
                    ListControl.AddingEnabled = !addingDisabled;
                UpdateInsertButton();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AddingSerialDisabled
        {
            // Also reports disabled whenever adding is disabled. For example, with AddingDisabled
            // true and addingSerialDisabled false this returns true, while the list's
            // AddingSerialEnabled stays true.
            get { return addingSerialDisabled || AddingDisabled; }
            set
            {
                addingSerialDisabled = value;
                if (ListControl != null)
                    ListControl.AddingSerialEnabled = !addingSerialDisabled;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool CloningDisabled
        {
            // Like serial add, cloning counts as disabled whenever adding is disabled.
            get { return cloningDisabled || AddingDisabled; }
            set
            {
                cloningDisabled = value;
                if (ListControl != null)
                    ListControl.CloningEnabled = !cloningDisabled;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool EditingDisabled
        {
            get { return editingDisabled || isListControlReadOnly; }
            set
            {
                editingDisabled = value;
                // Enabling editing turns preview off. Trace: EditingDisabled = false while preview
                // is on sets PreviewDisabled = true; that setter sees previewDisabled true and
                // does not touch editing again, so the calls do not recurse.
                if (!editingDisabled && !previewDisabled)
                    PreviewDisabled = true;
                if (ListControl != null)
                    ListControl.EditingEnabled = !editingDisabled;
                UpdateChangeButton();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool PreviewDisabled
        {
            // While the list is read-only, the preview state comes only from
            // EnablePreviewWhenReadOnly and the stored previewDisabled is ignored.
            get { return isListControlReadOnly ? !EnablePreviewWhenReadOnly : previewDisabled; }
            set
            {
                previewDisabled = value;
                // The opposite rule: enabling preview disables editing. EditingDisabled = true
                // then leaves preview alone, because its condition needs editing to be enabled.
                if (!previewDisabled)
                    EditingDisabled = true;
                if (ListControl != null)
                    ListControl.PreviewEnabled = !previewDisabled;
                UpdateChangeButton();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool DeletingDisabled
        {
            // Read-only lists always report deleting as disabled, whatever the stored flag is.
            get { return deletingDisabled || isListControlReadOnly; }
            set
            {
                deletingDisabled = value;
                if (ListControl != null)
                    ListControl.DeletingEnabled = !deletingDisabled;
                UpdateDeleteButton();
            }
        }

        void ISupportLogView.RedirectMessages(ILog log)
        {
            this.ViewManager.RedirectMessages(log);
        }

        [Browsable(false)]
        public virtual ContainerControl ContainerControl
        {
            get { return this.containerControl; }
            set
            {
                containerControl = value;

                // Only an OpForm container supplies the context and the Initialized and AfterLoad
                // hooks. With any other container the context is not set from here, and
                // ViewManager, which reads it, cannot be used.
                mainForm = containerControl as OpForm;
                if (mainForm != null)
                {
                    mainForm.Initialized += new EventHandler(MainForm_Initialized);
                    this.context = mainForm.Context;
                    ((IAfterLoadView)mainForm).AfterLoad += new EventHandler(MainForm_AfterLoad);
                }
            }
        }
        public override ISite Site
        {
            get { return base.Site; }
            set
            {
                base.Site = value;
                // When the control is sited, its container is resolved from the site, and the
                // ContainerControl setter runs with the same wiring as a direct assignment.
                this.ContainerControl = ContainerControlFinder.GetContainerControl(value);
            }
        }

        [Category("List"), Description("Główna kontrolka listy na oknie"), DefaultValue(null)]
        public IListControl ListControl
        {
            get { return this.mainListControl; }
            set
            {
                // A tree list goes through TreeListControl, which also stores it in
                // mainListControl, so its events are subscribed only once.
                if (value is ITreeListControl)
                {
                    this.TreeListControl = value as ITreeListControl;
                }
                else
                {
                    // When switching from a tree to a plain list, the tree is detached first. That
                    // also clears mainListControl, so the next block finds nothing to unsubscribe.
                    if (this.mainTreeListControl != null)
                        this.TreeListControl = null;
                    if (this.mainListControl != null)
                    {
                        // Detaching the old list's handlers stops it from sending requests here
                        // after it is replaced.
                        this.mainListControl.ItemSelected -= ListControl_ItemSelected;
                        this.mainListControl.ItemAccepted -= ListControl_ItemAccepted;
                        this.mainListControl.AddNewItem -= ListControl_AddNewItem;
                        this.mainListControl.AddSerial -= ListControl_AddSerial;
                        this.mainListControl.CloneItem -= ListControl_CloneItem;
                        this.mainListControl.EditItem -= ListControl_EditItem;
                        this.mainListControl.DeleteSelectedItems -= DeleteRequested;
                        this.mainListControl.DataRefreshed -= ListControl_DataRefreshed;
                        // ItemSelected has two handlers: one raises ItemAccepted and this one
                        // updates the button locks.
                        this.mainListControl.ItemSelected -= ListControl_DataRefreshed;
                        this.mainListControl.ReadOnlyChanged -= ListControl_ReadOnlyChanged;
                    }

                    this.mainListControl = value;

                    if (this.mainListControl != null)
                    {
                        this.mainListControl.ItemSelected += ListControl_ItemSelected;
                        this.mainListControl.ItemAccepted += ListControl_ItemAccepted;
                        this.mainListControl.AddNewItem += ListControl_AddNewItem;
                        this.mainListControl.AddSerial += ListControl_AddSerial;
                        this.mainListControl.CloneItem += ListControl_CloneItem;
                        this.mainListControl.EditItem += ListControl_EditItem;
                        this.mainListControl.DeleteSelectedItems += DeleteRequested;
                        this.mainListControl.DataRefreshed += ListControl_DataRefreshed;
                        this.mainListControl.ItemSelected += ListControl_DataRefreshed;
                        this.mainListControl.ReadOnlyChanged += ListControl_ReadOnlyChanged;

                        // Only the serial-add flag is passed to a new list here. The other enable
                        // flags reach the list only when their own setters run.
                        this.mainListControl.AddingSerialEnabled = !this.addingSerialDisabled;
                    }
                }
            }
        }

        /// <summary>
        /// Selecting an item in the list raises this control's ItemAccepted event.
        /// </summary>
        void ListControl_ItemSelected(object sender, EventArgs e)
        {
            this.OnItemAccepted();
        }
        [Category("List"), Description("Główna kontrolka drzewa na oknie"), DefaultValue(null), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ITreeListControl TreeListControl
        {
            get { return mainTreeListControl; }
            set
            {
                // Same subscription set as the plain list. The old tree is detached before the
                // field is replaced.
                if (mainTreeListControl != null)
                {
                    mainTreeListControl.ItemSelected -= ListControl_ItemSelected;
                    mainTreeListControl.ItemAccepted -= ListControl_ItemAccepted;
                    mainTreeListControl.AddNewItem -= ListControl_AddNewItem;
                    mainTreeListControl.AddSerial -= ListControl_AddSerial;
                    mainTreeListControl.CloneItem -= ListControl_CloneItem;
                    mainTreeListControl.EditItem -= ListControl_EditItem;
                    mainTreeListControl.DeleteSelectedItems -= DeleteRequested;
                    mainTreeListControl.DataRefreshed -= ListControl_DataRefreshed;
                    mainTreeListControl.ItemSelected -= ListControl_DataRefreshed;
                    mainTreeListControl.ReadOnlyChanged -= ListControl_ReadOnlyChanged;
                }
                mainTreeListControl = value;
                if (mainTreeListControl != null)
                {
                    mainTreeListControl.ItemSelected += ListControl_ItemSelected;
                    mainTreeListControl.ItemAccepted += ListControl_ItemAccepted;
                    mainTreeListControl.AddNewItem += ListControl_AddNewItem;
                    mainTreeListControl.AddSerial += ListControl_AddSerial;
                    mainTreeListControl.CloneItem += ListControl_CloneItem;
                    mainTreeListControl.EditItem += ListControl_EditItem;
                    mainTreeListControl.DeleteSelectedItems += DeleteRequested;
                    mainTreeListControl.DataRefreshed += ListControl_DataRefreshed;
                    mainTreeListControl.ItemSelected += ListControl_DataRefreshed;
                    mainTreeListControl.ReadOnlyChanged += ListControl_ReadOnlyChanged;

                    mainTreeListControl.AddingSerialEnabled = !addingSerialDisabled;
                }
                // Aliases the tree as the main list, so ListControl and every list operation use
                // it. Assigning null clears both fields.
                mainListControl = mainTreeListControl;
            }
        }

        /// <summary>
        /// Ustawia lokalny edit view - ten najwyżej w hierarchii
        /// </summary>
        [Category("List"), Description("Id formularza edycji elementu listy"), DefaultValue(default(ViewId))]
        public ViewId EditViewId
        {
            // Base edit view id. ResolveEditViewId copies it into the request, and GetEditViewId
            // overrides can change it.
            get { return editViewId; }
            set { editViewId = value; }
        }

        protected ViewContext Context
        {
            get { return context; }
        }

        protected ViewManager ViewManager
        {
            // Goes through the context, which is only set when the container is an OpForm.
            get { return context.ViewManager; }
        }

        protected bool IsListControlReadOnly
        {
            get { return this.isListControlReadOnly; }
        }

        protected bool HasSelectedItem
        {
            get { return this.ListControl != null && this.ListControl.HasCurrentItem; }
        }

        IViewFactory ICreationalView.ViewFactory
        {
            get { return context.ViewManager; }
        }

        event EventHandler IView.Load
        {
            add { this.Load += value; }
            remove { this.Load -= value; }
        }

        bool IView.Visible
        {
            get { return base.Visible; }
        }

        #endregion

        #region Metody klasy OpListControl

        // Metoda ustawia strategię dla którejś z aplikacji 
        protected void AttachPresenter(IProviderListPresenter presenter)
        {            
            // The strategy receives the host form, the context, the presenter and CreateEditForm
            // as the edit-view factory. Add and edit always use WithEFNotifier mode, whatever the
            // cause. The lambda reads presenter.AllowDeleteManyItems each time it is called, not
            // once here.
            itemStrategy =
                new ProviderListViewItemManipulationStrategy(
                    this.mainForm,
                    context,
                    presenter,
                    CreateEditForm,
                    CreateItemDeletingAssuranceStrategy(presenter.Context.LoginData, () => presenter.AllowDeleteManyItems),
                    () => ListAddMode.WithEFNotifier,
                    (cause) => ListEditMode.WithEFNotifier);
        }
        /// <summary>
        /// tworzy edytowanego widoku potomnego (okna edycji) na podstawie poszczególnych parametrów umieszczonych
        /// we właściwościach klasy OpListControl
        /// </summary>
        protected OpEditForm CreateEditForm(GetEditViewIdEventArgs e)
        {

            // The created view is cast to OpEditForm, so an id that resolves to another view type
            // throws InvalidCastException.
            return (OpEditForm)this.Context.ViewManager.CreateView(this.ResolveEditViewId(e));
        }

        internal ViewId ResolveEditViewId(GetEditViewIdEventArgs e)
        {
            // Overwrites any ViewId already in the arguments. For example, the IListView path
            // passes default(ViewId), and it is replaced by editViewId before the virtual hook
            // runs.
            e.ViewId = editViewId;
            return GetEditViewId(e);
        }

        protected virtual ViewId GetEditViewId(GetEditViewIdEventArgs e)
        {
            return e.ViewId;
        }

        protected virtual ItemDeletingAssuranceStrategy CreateItemDeletingAssuranceStrategy(
            ILoginData loginData, Func<DeleteManyItems> allowDeleteManyItems)
        {
            // The base implementation does not use loginData; overrides receive it.
            return new ItemDeletingAssuranceStrategy(Context, allowDeleteManyItems);
        }


        public override void Initialize()
        {
            base.Initialize();
            // Runs when the host form raises Initialized and gives the current list control to the
            // strategy. Without a list control or a strategy, nothing is assigned.
            if (mainListControl != null)
            {
                if (this.itemStrategy != null)
                    itemStrategy.ListControl = this.mainListControl;
            }
        }
        protected virtual void OnDataRefreshed()
        {
            // Re-evaluates all three button locks after data refreshes, selections and read-only
            // changes.
            UpdateInsertButton();
            UpdateChangeButton();
            UpdateDeleteButton();
        }

        protected virtual void OnAddNewItem(AddCause cause)
        {
            if (!AddingDisabled)
                this.itemStrategy.OnAddNewItem(cause);
        }
        protected virtual void OnAddSerial()
        {
            // Checks AddingSerialDisabled, which includes AddingDisabled, and then OnAddNewItem
            // checks AddingDisabled again before passing the SerialPartAdd cause.
            if (!AddingSerialDisabled)
                OnAddNewItem(AddCause.SerialPartAdd);
        }
        protected virtual void OnCloneItem(AddCause cause)
        {
            if (!CloningDisabled)
                this.itemStrategy.OnCloneItem(cause);
        }

        /// <summary>
        /// Aktualnie zaznaczony element listy jest edytowany.
        /// </summary>
        protected void OnEditItem(EditCause cause)
        {
            // Passes a null item when no list control is attached.
            OnEditItem(cause, this.ListControl == null ? null : this.ListControl.CurrentItem);
        }
        /// <summary>
        /// Element listy przekazany parametrem jest edytowany.
        /// </summary>
        protected virtual void OnEditItem(EditCause cause, object item)
        {
            // Editing takes priority. When it is disabled, preview is used if allowed; if both are
            // disabled, the request is ignored.
            if (!EditingDisabled)
                itemStrategy.OnEditItem(cause, item);
            else if (!PreviewDisabled)
                itemStrategy.OnPreviewItem(cause, item);
        }

        protected virtual void OnDeleteSelectedItems()
        {
            if (!DeletingDisabled)
                this.itemStrategy.OnDeleteSelected();
        }
        protected virtual void OnAfterLoad()
        {
            // Reads the combined delegate for the AfterLoad key, which is null when nobody has
            // subscribed.
            EventHandler handler = (EventHandler)Events[EventAfterLoadForm];
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
        #region EventHandlers

        void ListControl_DataRefreshed(object sender, EventArgs e)
        {
            OnDataRefreshed();
        }

        void ListControl_ItemAccepted(object sender, ListControlItemAcceptedEventArgs e)
        {
            // CauseMapper turns list-specific event arguments into the cause values the strategy
            // understands.
            OnEditItem(ListCauseMapping.CauseMapper.MapAcceptCause(e));
        }

        void ListControl_AddNewItem(object sender, ListControlAddNewItemArgs e)
        {
            OnAddNewItem(ListCauseMapping.CauseMapper.MapAddCause(e));
        }

        void ListControl_AddSerial(object sender, ListControlAddSerialArgs e)
        {
            OnAddSerial();
        }

        void ListControl_CloneItem(object sender, ListControlCloneItemArgs e)
        {
            OnCloneItem(ListCauseMapping.CauseMapper.MapCloneCause(e));
        }

        void ListControl_EditItem(object sender, ListControlEditItemArgs e)
        {
            OnEditItem(ListCauseMapping.CauseMapper.MapEditItemCause(e));
        }
        void uxInsert_Click(object sender, EventArgs e)
        {
            // Ctrl+click clones, Shift+click adds with the current values copied, and a plain
            // click adds with the Button cause.
            if (this.IsControlPressed)
                OnCloneItem(AddCause.Button);
            else
                OnAddNewItem(this.IsShiftPressed ? AddCause.CopyCurrentValues : AddCause.Button);
        }

        void uxChange_Click(object sender, EventArgs e)
        {
            // Shift+click asks for RecordIdInfo instead of a normal edit.
            OnEditItem(this.IsShiftPressed ? EditCause.RecordIdInfo : EditCause.Button);
        }

        /// <summary>
        /// Shared by the list's DeleteSelectedItems event and the delete button click.
        /// </summary>
        void DeleteRequested(object sender, EventArgs e)
        {
            OnDeleteSelectedItems();
        }

        void ListControl_ReadOnlyChanged(object sender, EventArgs e)
        {
            UpdateReadOnlyState();
        }
        private void UpdateReadOnlyState()
        {
            // Acts only when the cached flag differs from the list. When the list becomes
            // read-only, only PreviewEnabled is pushed, taken from EnablePreviewWhenReadOnly. When
            // it becomes writable, preview and editing are pushed from the stored flags. The
            // buttons are refreshed in every case.
            if (ListControl != null && !(this.isListControlReadOnly == ListControl.ReadOnly))
            {
                this.isListControlReadOnly = ListControl.ReadOnly;
                if (this.isListControlReadOnly)
                    ListControl.PreviewEnabled = !PreviewDisabled;
                else
                {
                    ListControl.PreviewEnabled = !PreviewDisabled;
                    ListControl.EditingEnabled = !EditingDisabled;
                }
            }

            OnDataRefreshed();
        }

        private void UpdateInsertButton()
        {
            this.uxInsert.Lock(AddingDisabled || IsListControlReadOnly);
        }

        private void UpdateChangeButton()
        {
            // editButtonTextChanged records that the tooltip currently shows the preview text.
            // When it does, the second branch puts the saved text back and clears the backup.
            if (!PreviewDisabled && !editButtonTextChanged)
            {
                editBackupText = this.uxChange.ToolTip;
                editButtonTextChanged = true;
                this.uxChange.ToolTip = OpListFormResources.PreviewToolTip;
            }
            else if (editButtonTextChanged)
            {
                editButtonTextChanged = false;
                this.uxChange.ToolTip = editBackupText;
                editBackupText = string.Empty;
            }
            // The change button is usable only with a current item and with editing or preview
            // available.
            this.uxChange.Lock(!HasSelectedItem || (PreviewDisabled && EditingDisabled));
        }

        private void UpdateDeleteButton()
        {
            // Delete needs a current item, deleting enabled and a writable list.
            this.uxDelete.Lock(!HasSelectedItem || DeletingDisabled || IsListControlReadOnly);
        }

        void MainForm_AfterLoad(object sender, EventArgs e)
        {
            // The flag is set before notifying, so handlers already see AfterLoadFired as true.
            afterLoadFired = true;
            OnAfterLoad();
        }

        private void RaiseItemAccepted()
        {
            // Raised both by list selections and by OnItemAccepted.
            EventHandler handler = (EventHandler)Events[EventItemAccepted];
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        #endregion
        #endregion

        /// <summary>
        /// The host form's Initialized event runs Initialize, which links the strategy to the list.
        /// </summary>
        private void MainForm_Initialized(object sender, EventArgs e)
            => Initialize();

        protected override void Dispose(bool disposing)
        {
            // Disposes components created by the layout code, then the base control.
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the three buttons, applies their texts, images and status messages from
        /// resources, and wires their clicks: delete to DeleteRequested, change to uxChange_Click
        /// and insert to uxInsert_Click.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(OpListControl));
            this.uxDelete = new OpButton();
            this.uxChange = new OpButton();
            this.uxInsert = new OpButton();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // uxStatusMessageProvider
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this.uxDelete, resources.GetString("uxDelete.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxChange, resources.GetString("uxChange.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxInsert, resources.GetString("uxInsert.StatusMessage"));
            // 
            // uxDelete
            // 
            resources.ApplyResources(this.uxDelete, "uxDelete");
            this.uxDelete.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxDelete.ImageOptions.Image")));
            this.uxDelete.Name = "uxDelete";
            this.uxDelete.Click += new EventHandler(this.DeleteRequested);
            // 
            // uxChange
            // 
            resources.ApplyResources(this.uxChange, "uxChange");
            this.uxChange.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxChange.ImageOptions.Image")));
            this.uxChange.Name = "uxChange";
            this.uxChange.Click += new EventHandler(this.uxChange_Click);
            // 
            // uxInsert
            // 
            resources.ApplyResources(this.uxInsert, "uxInsert");
            this.uxInsert.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxInsert.ImageOptions.Image")));
            this.uxInsert.Name = "uxInsert";
            this.uxInsert.Click += new EventHandler(this.uxInsert_Click);
            // 
            // OpListControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uxDelete);
            this.Controls.Add(this.uxChange);
            this.Controls.Add(this.uxInsert);
            this.Name = "OpListControl";
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
