/*
 * Hosts a configuration view as a WinForms user control and connects it to the view manager's
 * settings repository, help and status plumbing, child-view initialization and lookup-cancellation
 * protocol. The ViewContext constructor chains to the parameterless one, then wires the
 * persistence helper and the config service and access objects; settings are saved and found in
 * the repository under ViewId and the logged operator. Events live in the component's Events list
 * under static keys and are raised by small helper methods. Loading resizes fonts before the base
 * Load event, and the first handle creation fires AfterLoad exactly once. Once parented, the
 * control fills the parent's client area and follows its resizes; closing consults the lookup
 * validity map and the cancelling flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using log4net;
using CancellableLookups;
using ViewLoading;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.Logic.Services;
using Optima.Common.View.Helpers;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Settings;
using Optima.Common.View.WinForms.Settings.Common;
using Optima.Common.View.WinForms.Settings.Global;
using Optima.Common.View.WinForms.Settings.View;
using static Priteno.Common.View.WinForms.Controls.ControlReadOnlyExtensions;

namespace Optima.Common.View.WinForms
{
    /// <summary>
    /// Implements many view interfaces, mostly by forwarding to Control members or returning fixed
    /// values; the explicit implementations are reachable only through the interface type.
    /// </summary>
    [ToolboxItem(false)]
    public class OpConfigUserControl :
        OpBaseUserControl,
        IPersistableView,
        IIdentifiedView,
        IView,
        IDisposable,
        IRegisterable,
        IStatusMessageElement,
        IHelpContextView,
        IContextable,
        ICanSupportInitializeView,
        ILoadSensitiveInitialableView,
        IInitialableView,
        ICreationalView,
        ICancellableLookup,
        IExtendedInitialableView,
        IComplexView,
        IAfterLoadView
    {
        /// <summary>
        /// Each object serves only as an identity key in the Events handler list, so one static
        /// instance per event keeps the handler lists apart for every control instance.
        /// </summary>
        private static readonly object beginWork = new object();
        private static readonly object endWork = new object();
        private static readonly object statusMessageChanged = new object();
        private static readonly object afterLoad = new object();
        private static readonly object closedEvent = new object();
        private static readonly object DisplayModeChangedEvent = new object();

        #region Private Fields

        /// <summary>
        /// Only the ViewContext constructor assigns this and persistableViewHelper, so Context,
        /// ViewManager, the suitable-settings methods and settings persistence need an instance
        /// built with that constructor.
        /// </summary>
        private readonly ViewContext viewContext;
        private readonly ContextHelper contextHelper = new ContextHelper();
        private ICfgView cfgView;
        private IViewSettings viewSettings;
        /// <summary>
        /// Both caches are passed by reference to the helper from either getter, so the helper may
        /// fill or reuse the two lists together.
        /// </summary>
        private ICollection<IPersistDefaultSettings> persistedControls;
        private ICollection<IApplyGlobalSettings> globalPersistedControls;
        private readonly PersistableViewHelper persistableViewHelper;
        private readonly MenuManagerInitializer menuManagerInitializer = new MenuManagerInitializer();
        private ViewMode viewMode;
        /// <summary>
        /// Maps each registered lookup to whether its current value is valid;
        /// CancelClosingOnInvalidLookup requires every value to be true.
        /// </summary>
        private readonly IDictionary<object, bool> lookupValid = new Dictionary<object, bool>();
        /// <summary>
        /// Child views registered through Register; Init later splits them into pre-load and
        /// post-load groups.
        /// </summary>
        private readonly InitialableViewList viewInitializer = new InitialableViewList();
        private string defaultStatusMessage;
        /// <summary>
        /// Null means no explicit value was set, so the help getters fall back to ProcedureId and
        /// ContextId.
        /// </summary>
        private ProcedureId? helpProcedureId;
        private int? helpContextId;
        private IContainer components;
        #endregion

        #region Protected Fields

        protected ConfigService configService;
        protected ConfigAccess configAccess;
        /// <summary>
        /// Set by BeforeClosing and cleared by RaiseNotCancelled; while true, invalid lookups do
        /// not block closing.
        /// </summary>
        protected bool cancelling;
        protected OpHotKeyProvider uxHotKeyProvider;

        #endregion

        #region Constructors

        /// <summary>
        /// Logging runs before InitializeComponent, and both persistence flags are set to true,
        /// matching their DefaultValue attributes.
        /// </summary>
        public OpConfigUserControl()
        {
            if (Logger.IsInfoEnabled)
                Logger.InfoFormat("Construct ConfigControl: {0} - Procedure Id: {1}", GetType(), ProcedureId);
            InitializeComponent();
            AutoPersistSettings = true;
            AutoPersistSettingsForChildren = true;
        }

        /// <summary>
        /// Chaining to this() first means components, the hot key provider and the persistence
        /// defaults exist before the context-dependent fields are set.
        /// </summary>
        public OpConfigUserControl(ViewContext context) : this()
        {
            viewContext = context;
            persistableViewHelper = new PersistableViewHelper(this, InitControl);
            configService = OptimaContext.Instance.ConfigService;
            configAccess = OptimaContext.Instance.ConfigAccess;
        }

        /// <summary>
        /// Handed to PersistableViewHelper as its per-control callback; an override should call the
        /// base to keep menu manager initialization.
        /// </summary>
        protected virtual void InitControl(Control control)
        {
            menuManagerInitializer.Init(control);
        }

        #endregion

        #region Public Properties

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public object Parameter { get; set; }

        #endregion
        
        /// <summary>  Saves the view settings. </summary>
        /// <param name="viewSettings"> Object with view settings. </param>
        public virtual void SaveViewSettings(IViewSettings viewSettings)
        {
            // The DisableSavingControlSettings flag travels with the call, so a derived view can
            // suppress per-control settings while the view settings are still saved.
            persistableViewHelper.SaveViewSettings(DisableSavingControlSettings, viewSettings);
        }

        /// <summary>  Loads the view settings. </summary>
        /// <param name="viewSettings"> Object with view settings. </param>
        public virtual void LoadViewSettings(IViewSettings viewSettings)
        {
            // Unlike saving, loading bypasses persistableViewHelper and builds a
            // DefaultFormSettingsManager around the context's Version object as its settings
            // container.
            var settingsContainer = OptimaContext.Instance.Version;
            var manager = new DefaultFormSettingsManager(settingsContainer);
            manager.LoadSettings(this, viewSettings);
        }

        /// <summary>
        /// When AutoPersistSettings is false nothing happens and the viewSettings field keeps its
        /// previous value.
        /// </summary>
        public void SaveSuitableViewSettings()
        {
            if (AutoPersistSettings)
            {
                // The helper returns the settings to keep; that object replaces the field and is
                // added to the repository under this view's ViewId.
                viewSettings = persistableViewHelper.SaveSuitableViewSettings(viewSettings, Context);
                viewContext.ViewManager.ViewSettingsRepository.Add(ViewId, viewSettings);
            }
        }

        public void LoadSuitableViewSettings()
        {
            if (AutoPersistSettings)
            {
                // The ribbon view is taken from the hosting form and is null when the form is not
                // an IRibbonView; it is set before the helper runs.
                menuManagerInitializer.SetRibbonView(FindForm() as IRibbonView);
                // The field is assigned before the helper call, so ViewSettings already returns
                // the found object while the helper loads.
                viewSettings = viewContext.ViewManager.ViewSettingsRepository.Find(ViewId, OptimaContext.Instance.GetLoggedOperatorId());
                persistableViewHelper.LoadSuitableViewSettings(viewContext);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public IViewSettings ViewSettings
        {
            get
            {
                return viewSettings;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public ICollection<IPersistDefaultSettings> PersistedControls
        {
            get { return persistableViewHelper.PersistedControls(ref persistedControls, ref globalPersistedControls); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public ICollection<IApplyGlobalSettings> GlobalPersistedControls
        {
            get { return persistableViewHelper.GlobalPersistedControls(ref persistedControls, ref globalPersistedControls); }
        }

        [DefaultValue(true)]
        [Category("Settings")]
        [Description("Czy okno ma zapamiętywać ustawienia automatyczne")]
        public bool AutoPersistSettings { get; set; }

        [Category("Settings")]
        [DefaultValue(true)]
        [Description("Jak ma być domyślnie ustawiona opcja zapamiętywania ustawień automatycznych dla kontrolek na formie")]
        public bool AutoPersistSettingsForChildren { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Control AsControl { get { return this; } }

        #region ILoadSensitiveInitializeView Members

        /// <summary>
        /// Registration order and the pre/post-load split are left to InitialableViewList.
        /// </summary>
        public void Register(IInitialableView view)
        {
            viewInitializer.Add(view);
        }

        /// <summary>
        /// Both flags are true, so the initializer calls Init on this control twice, once before
        /// and once after load.
        /// </summary>
        bool ILoadSensitiveInitialableView.InitializeBeforeLoad
        {
            get { return true; }
        }

        bool ILoadSensitiveInitialableView.InitializeAfterLoad
        {
            get { return true; }
        }

        void IInitialableView.Init(IInitializer initializer)
        {
            // With BeforeLoad true only the pre-load children receive Init; otherwise only the
            // post-load children do, so each child is initialised in one phase.
            if (initializer.BeforeLoad)
                viewInitializer.GetPreLoadViews().ForEach(o => o.Init(initializer));
            else
                viewInitializer.GetPostLoadViews().ForEach(o => o.Init(initializer));
        }

        IList<IInitialableView> IExtendedInitialableView.InitializationList
        {
            get { return viewInitializer; }
        }

        #endregion

        #region IHelpContextView Members

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ProcedureId HelpProcedureId
        {
            // Once set, the value can never return to the ProcedureId fallback because the setter
            // takes a non-nullable value.
            get { return helpProcedureId ?? ProcedureId; }
            set { helpProcedureId = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int HelpContextId
        {
            // Same pattern as HelpProcedureId: ContextId is used until a value is assigned.
            get { return helpContextId ?? ContextId; }
            set { helpContextId = value; }
        }

        /// <summary>
        /// Forwards the interface event to Control's own HelpRequested, so either subscription path
        /// reaches the same handlers.
        /// </summary>
        event HelpEventHandler IHelpContextView.HelpRequested
        {
            add { HelpRequested += value; }
            remove { HelpRequested -= value; }
        }

        event QueryAccessibilityHelpEventHandler IHelpContextView.QueryAccessibilityHelp
        {
            add { QueryAccessibilityHelp += value; }
            remove { QueryAccessibilityHelp -= value; }
        }

        #endregion

        #region IContextable Members

        /// <summary>
        /// TabControl dla okna
        /// </summary>
        [Category("Behavior")]
        [Description("TabControl dla okna")]
        [DefaultValue(null)]
        public virtual OpTabControl TabControl { get; set; }

        /// <summary>
        /// Select runs even when the control has no form, so focus still moves within any parent.
        /// </summary>
        public void Activate()
        {
            var form = FindForm();
            if (form != null)
                form.Activate();
            Select();
        }

        [Browsable(false)]
        public virtual int ContextId
        {
            get
            {
                // Recomputed on every read from the current TabControl, so changing TabControl
                // changes the ContextId and, unless overridden, the HelpContextId.
                return contextHelper.CalcLocalContextId(TabControl, this);
            }
        }
     
        #endregion

        #region IStatusMessageElement Members

        [Browsable(false)]
        public string StatusMessage
        {
            get
            {
                // The provider's current message takes precedence; when it is null or empty the
                // default is returned, which stays null until DefaultStatusMessage is set.
                return String.IsNullOrEmpty(uxStatusMessageProvider.CurrentStatusMessage)
                    ? defaultStatusMessage
                    : uxStatusMessageProvider.CurrentStatusMessage;
            }
        }

        [Browsable(false)]
        public bool Modal
        {
            // Returns false when the control is not on a form.
            get { return FindForm() is Form && FindForm().Modal; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public FormStartPosition StartPosition
        {
            // Fixed value; the setter discards assignments.
            get { return FormStartPosition.WindowsDefaultLocation; }
            set { }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public event EventHandler StatusMessageChanged
        {
            // Handlers are stored in the shared Events list under the static key and fired by
            // OnStatusMessageChanged.
            add { Events.AddHandler(statusMessageChanged, value); }
            remove { Events.RemoveHandler(statusMessageChanged, value); }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public event EventHandler BeginWork
        {
            add { Events.AddHandler(beginWork, value); }
            remove { Events.RemoveHandler(beginWork, value); }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public event EventHandler EndWork
        {
            add { Events.AddHandler(endWork, value); }
            remove { Events.RemoveHandler(endWork, value); }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public event EventHandler Closed
        {
            add { Events.AddHandler(closedEvent, value); }
            remove { Events.RemoveHandler(closedEvent, value); }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public event EventHandler DisplayModeChanged
        {
            add { Events.AddHandler(DisplayModeChangedEvent, value); }
            remove { Events.RemoveHandler(DisplayModeChangedEvent, value); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public DisplayMode DisplayMode
        {
            // Always Normal and the setter ignores input; DisplayModeChanged fires only through
            // RaiseDisplayModeChanged.
            get { return DisplayMode.Normal; }
            set { }
        }
        #endregion

        /// <summary> Wyłącza zapisywanie ustawień poszczególnych kontrolek. </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual bool DisableSavingControlSettings { private get; set; }

        /// <summary>  View context. </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ViewContext Context
        {
            get { return viewContext; }
        }

        /// <summary>  View Cfg. </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ICfgView CfgView
        {
            get { return cfgView; }
            set { cfgView = value; }
        }

        public void DisableEditing()
        {
            DisableEditing(false);
        }

        /// <summary>
        /// Locks child controls recursively and disables AutoValidate so focus can leave fields
        /// whose values would fail validation; then records Locked or ReadOnly and calls the
        /// matching hook.
        /// </summary>
        public virtual void DisableEditing(bool lockForm)
        {
            // blokada zagladu na zakladke
            this.LockRecursive(true);
            AutoValidate = AutoValidate.Disable;

            if (lockForm)
            {
                viewMode = ViewMode.Locked;
                EnableLockedControls();
            }
            else
            {
                viewMode = ViewMode.ReadOnly;
                EnableReadOnlyControls();
            }
        }

        public void EnableEditing()
        {
            EnableEditing(null);
        }

        /// <summary>
        /// A null exceptions argument, passed by the parameterless overload, applies no exclusions;
        /// unlike DisableEditing no hook is called afterwards.
        /// </summary>
        public virtual void EnableEditing(IEnumerable<Control> exceptions)
        {
            // AutoValidate is restored before unlocking, the reverse of the order used in
            // DisableEditing.
            AutoValidate = AutoValidate.EnableAllowFocusChange;

            // blokada zagladu na zakladke
            this.LockRecursive(false, exceptions, false);
            viewMode = ViewMode.Normal;
        }

        /// <summary>
        /// Empty hooks run after LockRecursive, so an override can re-enable selected controls in
        /// read-only or locked mode.
        /// </summary>
        protected virtual void EnableReadOnlyControls()
        {
        }

        protected virtual void EnableLockedControls()
        {
        }

        [Browsable(false)]
        public ViewMode ViewMode
        {
            get { return viewMode; }
        }

        /// <summary>
        /// Lets an outer form route keys through OnKeyDown so this control's hot keys apply.
        /// </summary>
        public void ServeKeyDown(KeyEventArgs e)
        {
            OnKeyDown(e);
        }

        protected internal ViewManager ViewManager
        {
            get { return viewContext.ViewManager; }
        }

        protected void RaiseBeginWork()
        {
            // The lookup returns null when no handler is subscribed, so the raise is skipped.
            var eh = Events[beginWork] as EventHandler;
            if (eh != null)
                eh(this, EventArgs.Empty);
        }

        protected void RaiseEndWork()
        {
            var eh = Events[endWork] as EventHandler;
            if (eh != null)
                eh(this, EventArgs.Empty);
        }

        protected void RaiseClosed()
        {
            var eh = Events[closedEvent] as EventHandler;
            if (eh != null)
                eh(this, EventArgs.Empty);
        }

        protected void RaiseDisplayModeChanged()
        {
            var eh = Events[DisplayModeChangedEvent] as EventHandler;
            if (eh != null)
                eh(this, EventArgs.Empty);
        }

        /// <summary>
        /// Subscribed to the status message provider in InitializeComponent; it re-raises with this
        /// control as sender but passes the original arguments.
        /// </summary>
        protected void OnStatusMessageChanged(object sender, EventArgs e)
        {
            var eh = Events[statusMessageChanged] as EventHandler;
            if (eh != null)
                eh(this, e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // The base runs first so KeyDown subscribers can claim a key; only unclaimed keys
            // reach the hot key provider.
            if (!e.Handled && !e.SuppressKeyPress)
            {
                // przekierowanie HotKeyProvidera
                e.Handled = uxHotKeyProvider.HandleKeyPress(e.KeyData);
                // Setting SuppressKeyPress to match Handled stops a KeyPress from following a key
                // the provider consumed; for an unhandled key both stay false.
                e.SuppressKeyPress = e.Handled;
            }
        }

        public void SetRibbonView(IRibbonView ribbonView)
        {
            menuManagerInitializer.SetRibbonView(ribbonView);
        }

        /// <summary>
        /// Shows the COM exception through the view manager, so it needs the ViewContext
        /// constructor.
        /// </summary>
        public void OnComError(COMException exception)
        {
            ViewManager.ShowMessage(exception);
        }

        public string DefaultStatusMessage { set { defaultStatusMessage = value; } }

        #region IAfterLoadView

        event EventHandler IAfterLoadView.AfterLoad
        {
            add { Events.AddHandler(afterLoad, value); }
            remove { Events.RemoveHandler(afterLoad, value); }
        }

        /// <summary>
        /// Set only by CallAfterLoad, after the AfterLoad handlers have returned.
        /// </summary>
        [Browsable(false)]
        public bool AfterLoadFired { get; private set; }
        #endregion

        private static readonly ILog Logger = LogManager.GetLogger(typeof(OpConfigUserControl));

        #region Initialize

        public override void Initialize()
        {
            base.Initialize();
            if (Logger.IsInfoEnabled)
                Logger.InfoFormat("Initialized ConfigControl: {0} - Procedure Id: {1}", GetType(), ProcedureId);
        }

        #endregion

        #region AfterLoad

        private void OnAfterLoad()
        {
            // Handlers run before the log entry is written.
            var eh = Events[afterLoad] as EventHandler;
            if (eh != null)
                eh(this, EventArgs.Empty);
            if (Logger.IsInfoEnabled)
                Logger.InfoFormat("AfterLoad ConfigControl: {0} - Procedure Id: {1}", GetType(), ProcedureId);
        }

        #endregion

        #region OnLoad

        protected override void OnLoad(EventArgs e)
        {
            if (Logger.IsInfoEnabled)
                Logger.InfoFormat("Load ConfigControl: {0} - Procedure Id: {1}", GetType(), ProcedureId);
            // Fonts are resized before the base raises Load, so Load handlers already see the
            // scaled fonts.
            ResizeFonts();
            base.OnLoad(e);
        }

        #endregion

        #region lookup validation management
        
        private void CallAfterLoad()
        {
            // The flag makes AfterLoad fire at most once per instance even if OnCreateControl runs
            // again.
            if (!AfterLoadFired)
            {
                OnAfterLoad();
                AfterLoadFired = true;
            }
        }

        protected override void OnCreateControl()
        {
            // AfterLoad follows the base creation work, so handlers see a control whose creation
            // has finished.
            base.OnCreateControl();
            CallAfterLoad();
        }

        #endregion

        #region OnVisibleChanged

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
        }

        #endregion
        
        #region ICreationalView Members

        IViewFactory ICreationalView.ViewFactory
        {
            get { return this.ViewManager; }
        }

        #endregion

        #region ICancellableLookup Members

        IDictionary<object, bool> ICancellableLookup.LookupValid
        {
            // Exposes the same dictionary instance that CancelClosingOnInvalidLookup reads, so
            // lookups record their validity directly in it.
            get { return lookupValid; }
        }

        bool ICancellableLookup.Cancelling
        {
            get { return cancelling; }
        }

        private static readonly object notCancelled = new object();
        event EventHandler ICancellableLookup.NotCancelled
        {
            add { Events.AddHandler(notCancelled, value); }
            remove { Events.RemoveHandler(notCancelled, value); }
        }
        void ICancellableLookup.RaiseNotCancelled()
        {
            RaiseNotCancelled();
        }

        bool ICancellableLookup.IsFocusing
        {
            // Always true; the setter discards assignments.
            get { return true; }
            set { }
        }

        protected void RaiseNotCancelled()
        {
            // Handlers run first, then cancelling is cleared, so the next closing check consults
            // the lookups again.
            var eh = Events[notCancelled] as EventHandler;
            if (eh != null)
                eh(this, EventArgs.Empty);
            cancelling = false;
        }

        bool ICancellableLookup.IsClosed
        {
            get { return IsDisposed; }
        }

        internal virtual void BeforeClosing()
        {
            cancelling = true;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // With the base BeforeClosing, cancelling is already true when the check runs, so the
            // check returns false; overrides of either internal method change that outcome.
            BeforeClosing();
            base.OnClosing(e);
            // The compound assignment keeps a cancel set by base Closing handlers and can only add
            // one.
            e.Cancel |= CancelClosingOnInvalidLookup();
        }

        internal virtual bool CancelClosingOnInvalidLookup()
        {
            // Example: {a: true, b: false} with cancelling false gives true and closing is
            // cancelled; an empty dictionary gives false because All is true on no items.
            return !lookupValid.All(p => p.Value) && !cancelling;
        }
        #endregion

        public virtual void OnAttatched()
        {
        }

        /// <summary>
        /// Remembers the parent whose Resize handler was attached, so it can be detached when the
        /// control is moved.
        /// </summary>
        private Control parent;
        protected override void OnParentChanged(EventArgs e)
        {
            // The old handler is removed before the base runs and the new one is added after, so
            // at most one parent drives resizing; design mode skips both steps.
            if (parent != null
                && !DesignModeCheck.DesignMode
                )
            {
                parent.Resize -= parent_Resize;
            }
            
            base.OnParentChanged(e);
            
            if (!DesignModeCheck.DesignMode)
            {
                parent = Parent;
                if (parent != null)
                {
                    // Passing true fixes MinimumSize at the size the control had before it was
                    // first fitted to this parent.
                    SetConfigControlSizeOnParentChanged(true);
                    parent.Resize += parent_Resize;
                }
            }
        }

        void parent_Resize(object sender, EventArgs e)
        {
            // Layout runs before and after the resize so the parent arranges siblings around the
            // new size.
            Parent.PerformLayout();
            SetConfigControlSizeOnParentChanged(false);
            Parent.PerformLayout();
        }

        /// <summary>
        /// Example: a 400x300 control placed in an 800x600 client area gets MinimumSize 400x300 and
        /// Size 800x600; shrinking the parent to 300x200 leaves it at 400x300 because WinForms
        /// clamps Size to MinimumSize.
        /// </summary>
        private void SetConfigControlSizeOnParentChanged(bool setMinimumSize)
        {
            if (setMinimumSize)
                MinimumSize = Size;
            Size = Parent.ClientSize;
        }

        #region IRegisterable and IView Members

        bool IRegisterable.Enabled
        {
            get { return Enabled; }
            set { Enabled = value; }
        }

        bool IRegisterable.Visible
        {
            get { return Visible; }
            set { Visible = value; }
        }

        event EventHandler IView.Load
        {
            add { Load += value; }
            remove { Load -= value; }
        }

        bool IView.Visible
        {
            get { return Visible; }
        }

        #endregion

        #region IDispose Members

        protected override void Dispose(bool disposing)
        {
            // Owned designer components are released only on explicit disposal, before the base
            // releases the control itself.
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
            // Logged only on explicit disposal, not from the finalizer path.
            if (disposing && Logger.IsInfoEnabled)
                Logger.InfoFormat("Dispose ConfigControl: {0} - Procedure Id: {1}", GetType(), ProcedureId);
        }

        #endregion

        #region Resizing fonts

        public virtual ViewId ViewId
        {
            get
            {
                // This id keys the settings repository in both the save and load paths.
                return ViewAttributeHelper.GetViewId(this, true);
            }
        }

        private void ResizeFonts()
        {
            // Does nothing unless FontFactory reports a custom factor.
            if (FontFactory.IsCustomFactor)
            {
                var rec = new ControlRecursiveTraverser(this);
                // Finds every IPanelOwner in the tree and, within each, resizes non-default fonts
                // of controls not yet recorded; a control under nested panel owners, or seen again
                // on a later OnLoad, is scaled only once.
                rec.ForEach(
                              c => c is IPanelOwner,
                              c =>
                                      new ControlRecursiveTraverser(c).ForEach(t => !lockedControlsFonts.ContainsKey(t) && FontFactory.IsNonDefaultFont(t),
                                                                               tt =>
                                                                                       {
                                                                                           tt.Font = FontFactory.ResizeFont(tt.Font);
                                                                                           lockedControlsFonts[tt] = true;
                                                                                       })
                    );
            }
        }
        #endregion
        /// <summary>
        /// Only the keys matter: they record controls whose fonts were already scaled, and every
        /// stored value is true.
        /// </summary>
        private readonly IDictionary<Control, bool> lockedControlsFonts = new Dictionary<Control, bool>();

        public static ICollection<string> GetControlsSkippedInConfigurationFilter(string backSlashSeparatedFullPath)
        {
            // Always returns a new, empty list regardless of the path given.
            return new List<string>();
        }

        /// <summary>
        /// Dynamiczne dodawanie resource-ów
        /// </summary>
        /// <returns></returns>
        public static IDictionary<string,ICollection<string>> GetDynamicallyAddedResourcesForControls()
        {
            // Always returns a new, empty dictionary.
            return new Dictionary<string, ICollection<string>>();
        }

        /// <summary>
        /// Creates the hot key provider that OnKeyDown relies on and hooks the status message
        /// event; the BeginInit/EndInit and layout suspension calls bracket all property setup so
        /// nothing reacts mid-way.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(OpConfigUserControl));
            uxHotKeyProvider = new OpHotKeyProvider();
            ((ISupportInitialize)uxStatusMessageProvider).BeginInit();
            ((ISupportInitialize)uxHotKeyProvider).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            SuspendLayout();
            uxStatusMessageProvider.StatusMessageChanged += OnStatusMessageChanged;
            resources.ApplyResources(this, "$this");
            Name = "OpConfigUserControl";
            ((ISupportInitialize)uxStatusMessageProvider).EndInit();
            ((ISupportInitialize)uxHotKeyProvider).EndInit();
            ((ISupportInitialize)this).EndInit();
            ResumeLayout(false);
        }
    }
}
