/*
 * Provides the base window for editing one item. It tracks changes, validates input and runs the
 * save and cancel flows either by itself or through an attached IEditPresenter. Saving validates
 * with data-source updates suspended, ends the edit in the composite change tracker, then goes
 * through SavingCore. Cancelling locks validation and then goes to the presenter or to
 * OnCancelled. The cancelEventHandlerState field records which outcome is pending, so the Saved or
 * Cancelled event is raised once, either when the window closes or at once for a save that keeps
 * it open. The caption is rebuilt from the edit mode, Sex and the item's number, and the class
 * also applies required-field settings, sublist column customizations and Prev/Next serial
 * navigation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using CDNBase;
using CDNHeal;
using CDNKH;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Ribbon;
using Optima.Common.DataAccess;
using Optima.Common.Exceptions;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.Logic.Messages;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Ribbon;
using Optima.Common.View.WinForms.Settings.Customization;
using Optima.Common.View.WinForms.Settings.Customization.ListCustomization;
using Optima.Common.View.WinForms.Settings.Common;
using Optima.Common.View.WinForms.ViewResources;
using Optima.Common.View.WinForms.Controls.Inner;
using Optima.Common.View.WinForms.Controls.Helpers;
using DevExpress.XtraEditors;
using Optima.Common.View.WinForms.Lookups;
using System.Linq;
using DevExpress.XtraEditors.DXErrorProvider;
using Optima.Common.View.WinForms.RejestrOperacji;
using Optima.Common.Messages;
using DevExpress.Images;
using log4net;
using ListCustomizationResources = Priteno.Common.View.WinForms.ViewResources.ListCustomizationResources;
using static Priteno.Common.View.WinForms.Controls.ControlReadOnlyExtensions;

namespace Optima.Common.View.WinForms
{
    public class OpEditForm : OpRibbonForm, IEditByKeyView, IEditView, IProceduralView, IView, IDisposable, IChangeableSessionView, ISessionView, ISavableView, IExtendedInitialableView, IInitialableView, IComplexView, IAfterLoadView, IIdentifiedView, ISupportLogView, IContextualView, ICanTrackSession, IValidatingView, IEditCollectionItemView, IEditSerialView, ICanTrackChanges, ICanTrackBindings, ICustomizableUnboundListView, ICustomizableListView, ICustomizableView, ICustomizableCommonView
    {
        /// <summary>
        /// Stays null until AttachPresenter is called. While it is null, SavingCore and
        /// CancelingCore run OnSaving/OnSaved and OnCancelled directly instead of delegating.
        /// </summary>
        private IEditPresenter presenter;
        /// <summary>
        /// Collects every registered tracker and session view. IsDirty, IsCurrentDirty, EndEdit,
        /// CancelEdit and Reset all go through this one object.
        /// </summary>
        private readonly CompositeChangeTracker changeTracker = new CompositeChangeTracker();
        private readonly BindingManager bindingManager;
        /// <summary>
        /// Locked by OnCancel and by a WM_CLOSE message. Unlocked by OnClosing, by OnCancelled
        /// after its close attempt, and by OnNotCancelled. It is created only by the ViewContext
        /// constructor.
        /// </summary>
        private readonly ValidationLocker validationLocker;

        private object itemKey = null;
        private IAdoSession session = null;
        private ICollection collection = null;
        private object item = null;
        private object previousItem = null;

        /// <summary>
        /// Starts as Add, so ShouldSave is true until the first save. The EditMode setter reformats
        /// the caption when the mode changes.
        /// </summary>
        private EditMode editMode = EditMode.Add;

        private bool clone;
        /// <summary>
        /// Initialize sets this false. While it is false, OnFormClosing refuses the close and
        /// starts the cancel path. AllowClose sets it true after a save or cancel;
        /// CanCloseImmediately reads and writes the same field.
        /// </summary>
        private bool allowClose = true;
        /// <summary>
        /// Set for the duration of OnFormClosing so that AllowClose, called from inside it, does
        /// not call Close a second time.
        /// </summary>
        private bool progarmClosing = false;
        private bool trackChanges = true;
        private bool askToSaveOnCancel = true;
        /// <summary>
        /// The caption without the title format applied. FormatText builds from this text every
        /// time, so formats do not stack on top of each other.
        /// </summary>
        private string originalText = String.Empty;
        /// <summary>
        /// True while FormatText assigns Text. OnTextChanged then lets the change through instead
        /// of treating the formatted caption as a new base text.
        /// </summary>
        private bool formatingText = false;
        private bool canValidateOnShow = true;
        private SaveSessionMode saveSession = SaveSessionMode.DoNotSave;
        private bool addingSerial;
        private Control startupField;
        private bool afterFirstValidated;
        private readonly ILog log = LogManager.GetLogger(typeof(OpEditForm));
        private ManageSessionObjectStateMode manageSessionObjectState;
        private bool bulkValidation;
        /// <summary>
        /// bulkValidation is true while ValidateInput runs; onShownValidating is true during the
        /// validation done when the form is shown. Both are published read-only through properties.
        /// </summary>
        private bool onShownValidating;

        /// <summary>
        /// Keys for the Saved and Cancelled handlers kept in the component Events list.
        /// </summary>
        private static readonly object EventCancelled = new object();
        private static readonly object EventSaved = new object();

        #region Events

        /// <summary>
        /// Leaves validationLocker null and builds the binding manager without a view manager.
        /// </summary>
        public OpEditForm()
        {
            InitializeComponent();
            presenter = null;
            bindingManager = new BindingManager(uxBindingOptionsProvider);
        }

        /// <summary>
        /// Builds the validation locker for this form and a binding manager tied to the context's
        /// view manager.
        /// </summary>
        public OpEditForm(ViewContext context)
            : base(context)
        {
            InitializeComponent();
            presenter = null;
            validationLocker = new ValidationLocker(this);
            PanelShiftingEnabled = true;
            bindingManager = new BindingManager(context.ViewManager, uxBindingOptionsProvider);
        }

        [Category("Settings")]
        [DefaultValue(true)]
        [Description("Czy dla okna możliwe jest przestawianie jego paneli")]
        public override bool PanelShiftingEnabled { get; set; }

        public bool CanCloseImmediately
        {
            get { return allowClose; }
            set { allowClose = value; }
        }

        [Description("Kontrolka, która dostanie focusa przy pokazaniu tab paga, null - dostanie pierwsza edytowalna")]
        [Category("Behavior")]
        [DefaultValue(null)]
        public Control StartupField
        {
            get { return startupField; }
            set { startupField = value; }
        }

        [DefaultValue(true)]
        [Category("Behavior")]
        [Description("Czy walidować okno w momencie pojawienia się")]
        public bool ValidateOnShow
        {
            get { return canValidateOnShow; }
            set { canValidateOnShow = value; }
        }

        public OpValidationProvider ValidationProvider
        {
            get { return uxValidationProvider; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object ItemKey
        {
            get { return itemKey; }
            set { itemKey = value; }
        }

        /// <summary>
        /// In Add mode this is true until the first OnSaved, even with no edits, and after that
        /// only when dirty. Example: a new item opened and saved untouched gives true (not saved
        /// yet); saving it again untouched gives false. Change, Preview and any other mode depend
        /// on IsDirty alone.
        /// </summary>
        [Browsable(false)]
        public bool ShouldSave
        {
            get
            {
                switch (EditMode)
                {
                    case EditMode.Add:
                        return !WasSaved || IsDirty;
                    case EditMode.Change:
                    case EditMode.Preview:
                        return IsDirty;
                }

                return IsDirty;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool Clone
        {
            get { return clone; }
            set { clone = value; }
        }

        [DefaultValue(SaveSessionMode.DoNotSave)]
        [Category("Behavior")]
        [Description("Czy automatycznie zapisywać sesję")]
        public SaveSessionMode SaveSession
        {
            get { return saveSession; }
            set { saveSession = value; }
        }

        ManageSessionObjectStateMode IChangeableSessionView.ManageSessionObjectState
        {
            get { return manageSessionObjectState; }
            set { manageSessionObjectState = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IAdoSession Session { get { return session; } set { session = value; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public ICollection Collection { get { return collection; } set { collection = value; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual object Item
        {
            get { return item; }
            set
            {
                // Compares references, so assigning the same object again does not reformat the
                // caption.
                if (item != value)
                {
                    item = value;
                    NotifyCurrentItemChanged();
                }
            }
        }

        private void NotifyCurrentItemChanged()
        {
            if (item != null)
            {
                // The item's session is adopted only when no session is set yet, so later items
                // never replace an existing session.
                if (session == null && item is ISessionable) session = (IAdoSession)((ISessionable)item).Session;
            }

            FormatText();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public object PreviousItem
        {
            get { return previousItem; }
            set { previousItem = value; }
        }

        private bool cloneHandled;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual bool CloneHandled
        {
            get { return cloneHandled; }
            set { cloneHandled = value; }
        }

        private bool wasSaved = false;

        [Browsable(false)]
        public bool WasSaved { get { return wasSaved; } }

        [Browsable(false)]
        public bool ShouldDeleteItemOnCancelled
        {
            // True until the first OnSaved.
            get { return !WasSaved; }
        }

        private EditSerial editSerialResult;
        private bool allowEditSerial;
        /// <summary>
        /// The value Cancelled marks a pending Saved event and NotCancelled marks a pending
        /// Cancelled event. It returns to NotExecuted once the event is raised or when closing
        /// throws.
        /// </summary>
        private PendingEventKind cancelEventHandlerState = PendingEventKind.NotExecuted;
        private bool zapisKsiegowyButtonVisibled = true;
        private bool predekretowany = false;
        /// <summary>
        /// The required flag each control had before the settings marked it required;
        /// ApplyRequirementSettings restores it when the name drops out of the list.
        /// </summary>
        private readonly Dictionary<Control, bool> requiredControlsBindings = new Dictionary<Control, bool>();
        /// <summary>
        /// The customization names applied by the last ApplyRequirementSettings call, used to
        /// compute the difference on the next call.
        /// </summary>
        private readonly List<string> requiredControlsNames = new List<string>();
        /// <summary>
        /// Sublist names whose provider already has the exception handlers attached. This keeps a
        /// repeated customization from subscribing twice; entries are removed by
        /// OnCustomizedColumnsException after it unsubscribes.
        /// </summary>
        private readonly IList<string> sublistsNotAvailable = new List<string>();
        /// <summary>
        /// Maps each provider to its list control so that error handlers can name the sublist in
        /// messages.
        /// </summary>
        private readonly IDictionary<ICustomizableUnboundListDataProvider, Control> _controlsForProviders = new Dictionary<ICustomizableUnboundListDataProvider, Control>();
        private IContainer components = null;
        private enum PendingEventKind { NotExecuted = 0, Cancelled = 1, NotCancelled = 2 }

        public event SavedEventHandler Saved
        {
            add { Events.AddHandler(EventSaved, value); }
            remove { Events.RemoveHandler(EventSaved, value); }
        }

        public event EventHandler Cancelled
        {
            add { Events.AddHandler(EventCancelled, value); }
            remove { Events.RemoveHandler(EventCancelled, value); }
        }

        #endregion

        #region IChangeableSessionView Members

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IsDirty
        {
            get { return changeTracker.IsDirty; }
        }

        public virtual void MakeDirty()
        {
            changeTracker.MakeDirty();
        }

        void IChangeableSessionView.Reset()
        {
            changeTracker.Reset();
        }

        #endregion

        #region IEditByKeyView Members

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public EditMode EditMode
        {
            get { return editMode; }
            set
            {
                if (editMode != value)
                {
                    editMode = value;
                    NotifyEditModeChanged();
                }
            }
        }

        /// <summary>
        /// The first mode change captures the current Text as the base caption if none has been
        /// stored yet.
        /// </summary>
        private void NotifyEditModeChanged()
        {
            if (String.IsNullOrEmpty(originalText)) originalText = Text;
            FormatText();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool AddingSerial
        {
            get { return addingSerial; }
            set { addingSerial = value; }
        }

        #endregion

        #region IEditView Members

        /// <summary>
        /// With lockForm set, auto-validation is turned off before the base locks the controls.
        /// Switching to Preview makes GetTitleFormat return the Preview format.
        /// </summary>
        public override void DisableEditing(bool lockForm)
        {
            if (DesignModeCheck.DesignMode) return;

            if (lockForm) AutoValidate = AutoValidate.Disable;
            base.DisableEditing(lockForm);
            EditMode = EditMode.Preview;
        }

        /// <summary>
        /// Has no effect in ReadOnlyNoEdit. Otherwise it restores auto-validation with focus change
        /// allowed and switches to Change mode.
        /// </summary>
        public override void EnableEditing(IEnumerable<Control> exceptions)
        {
            if (DesignModeCheck.DesignMode) return;

            if (ViewMode != ViewMode.ReadOnlyNoEdit)
            {
                AutoValidate = AutoValidate.EnableAllowFocusChange;
                base.EnableEditing(exceptions);
                EditMode = EditMode.Change;
            }
        }

        /// <summary>
        /// Keeps the cancel button usable after the base re-enables locked controls.
        /// </summary>
        protected override void EnableLockedControls()
        {
            base.EnableLockedControls();
            uxCancelButton.ReadOnly = false;
        }

        /// <summary>
        /// Leaves an earlier cancel in place. It cancels the save only when the before-save
        /// automatic function both reports a cancel and returns a true result.
        /// </summary>
        public virtual void OnSaving(CancelEventArgs e)
        {
            if (!e.Cancel)
            {
                bool result;
                bool cancel = RunAutomaticFunctionBeforeSave(out result);

                if (cancel && result)
                    e.Cancel = true;
            }
        }

        /// <summary>
        /// ShouldSave is read before wasSaved is set, so after-save functions run only when there
        /// was something to save. Example: the first save of a new item gives true and they run;
        /// saving an unchanged item in Change mode gives false and they are skipped.
        /// </summary>
        public virtual void OnSaved(bool requestClose)
        {
            var requestRunAfterSaveFunctions = ShouldSave;

            wasSaved = true;
            // Marks a Saved event as pending. It is raised from RaiseViewClosed with true when the
            // form closes, or from RaiseEditViewSaved below with false when it stays open.
            cancelEventHandlerState = PendingEventKind.Cancelled;

            if (requestRunAfterSaveFunctions)
                RunAutomaticFunctionAfterSave();

            if (requestClose)
            {
                DialogResult = DialogResult.OK;
                try
                {
                    AllowClose();
                    log.InfoFormat("Form Saved {0} : {1}, Type: {2} - Procedure Id: {3}", IsDirty ? "dirty" : "not dirty", Guid, GetType(), ProcedureId);
                }
                catch
                {
                    // A failed close drops the pending event so that no Saved event fires later
                    // for it.
                    cancelEventHandlerState = PendingEventKind.NotExecuted;
                    throw;
                }
            }
            else
            {
                // Staying open: the bindings are refreshed so the controls show the values as they
                // stand after the save.
                bindingManager.RefreshBindings();
            }

            // Without a close, Saved is raised now and the tracker is reset. wasSaved stays true,
            // so ShouldSave from here on follows IsDirty alone.
            if (!requestClose)
            {
                RaiseEditViewSaved(new SavedEventArgs(false));
                ChangeTracker.Reset();
            }
        }

        /// <summary>
        /// All binding contexts stay suspended while changes are rolled back and the close is
        /// attempted. They are resumed only if the form is still visible, for example when the
        /// close was refused.
        /// </summary>
        public virtual void OnCancelled()
        {
            DialogResult = DialogResult.Cancel;
            bindingManager.SuspendBinding(Optima.Common.View.WinForms.BindingContext.All);
            try
            {
                CancelEdit();
                // Marks a Cancelled event as pending, to be raised by RaiseViewClosed.
                cancelEventHandlerState = PendingEventKind.NotCancelled;
                try
                {
                    AllowClose();
                    log.InfoFormat("Form Cancelled {0} : {1}, Type: {2} - Procedure Id: {3}", IsDirty ? "dirty" : "not dirty", Guid, GetType(), ProcedureId);
                }
                catch
                {
                    cancelEventHandlerState = PendingEventKind.NotExecuted;
                    throw;
                }
                finally
                {
                    // Validation is unlocked whether or not the close succeeded.
                    validationLocker.UnLockValidation();
                }
            }
            finally
            {
                if (Visible) bindingManager.ResumeBinding(Optima.Common.View.WinForms.BindingContext.All);
            }
        }
       
        /// <summary>
        /// Fires only when a save is pending. The state is reset in finally, so a handler that
        /// throws does not leave the event pending.
        /// </summary>
        private void RaiseEditViewSaved(SavedEventArgs args)
        {
            if (cancelEventHandlerState == PendingEventKind.Cancelled)
            {
                try
                {
                    SavedEventHandler eventHandler = Events[EventSaved] as SavedEventHandler;
                    if (eventHandler != null)
                        eventHandler(this, args);
                }
                finally
                {
                    cancelEventHandlerState = PendingEventKind.NotExecuted;
                }
            }
        }

        private void RaiseEditViewCancelled()
        {
            if (cancelEventHandlerState == PendingEventKind.NotCancelled)
            {
                try
                {
                    EventHandler eventHandler = Events[EventCancelled] as EventHandler;
                    if (eventHandler != null)
                        eventHandler(this, EventArgs.Empty);
                }
                finally
                {
                    cancelEventHandlerState = PendingEventKind.NotExecuted;
                }
            }
        }

        /// <summary>
        /// Turns the pending state into the matching Saved(true) or Cancelled event before the base
        /// close notification runs.
        /// </summary>
        protected override void RaiseViewClosed()
        {
            if (cancelEventHandlerState == PendingEventKind.Cancelled)
            {
                RaiseEditViewSaved(new SavedEventArgs(true));
            }
            else if (cancelEventHandlerState == PendingEventKind.NotCancelled)
            {
                RaiseEditViewCancelled();
            }

            base.RaiseViewClosed();
        }

        /// <summary>
        /// Called when the cancel is declined. It unlocks validation and clears any Prev/Next
        /// choice made by OnEditSerialResult.
        /// </summary>
        public virtual void OnNotCancelled()
        {
            validationLocker.UnLockValidation();
            editSerialResult = EditSerial.None;
            RaiseNotCancelled();
        }

        /// <summary>
        /// Returns true when the changes may be discarded. Yes saves through OnSave(true) and
        /// returns false, because the save closes the form itself. No returns true; any other
        /// answer returns false. With AskToSaveOnCancel off it returns true without asking.
        /// </summary>
        public bool AskToDiscardChanges()
        {
            if (AskToSaveOnCancel)
            {
                OptimaMessage optimaMessage = Context.MessageManager.GetMessage(OptimaMessageId.DiscardChanges);
                DialogResult result = Context.ViewManager.ShowMessage(optimaMessage);

                if (result == DialogResult.Yes)
                {
                    OnSave();
                    return false;
                }

                if (result == DialogResult.No)
                    return true;

                return false;
            }

            return true;
        }

        /// <summary>
        /// Looks up the message for the exception's id and fills it with the exception's parameters
        /// before showing it.
        /// </summary>
        public void OnSavingError(OptimaMessageException optimaMessageException)
        {
            OptimaMessage exMessage = Context.MessageManager.GetMessage(optimaMessageException.MessageId);
            exMessage.Format(optimaMessageException.Parameters);
            ViewManager.ShowMessage(exMessage);
        }

        #endregion

        #region IProceduralView Members

        public bool ValidateInput(ValidationOptions options)
        {
            // With nothing to save, validation is skipped and the input counts as valid unless
            // Forced is set.
            if (options.ContainsFlag(ValidationOptions.Forced) || ShouldSave)
            {
                // ShowInvalid also moves focus to the first control left with an error text.
                return options.ContainsFlag(ValidationOptions.ShowInvalid) ? ValidateInputShowInvalid() : ValidateInput();
            }

            return true;
        }

        #endregion

        #region ICanTrackChanges Members

        /// <summary>
        /// Entry points through which child components add their trackers, session views and
        /// binding views to this form's composite tracker and binding manager.
        /// </summary>
        void ICanTrackChanges.Register(IChangeTracker tracker)
        {
            changeTracker.AddTracker(tracker);
        }

        void ICanTrackSession.Register(IChangeableSessionView sessionView)
        {
            changeTracker.AddSessionView(sessionView);
        }

        #endregion

        #region ICanTrackBindings Members

        void ICanTrackBindings.Register(IBindingView bindingView)
        {
            bindingManager.Register(bindingView);
        }
        #endregion

        #region ICustomizableListForm Members

        /// <summary>
        /// Returns the customization name of every ICustomizableUnboundListControl found under the
        /// form.
        /// </summary>
        public IEnumerable<string> GetCustomizableListControlsNames()
        {
            return ControlHelper.FindControls(this, typeof(ICustomizableUnboundListControl)).Select(control => control.NameForCustomization());
        }

        public ICustomizableUnboundListControl GetCustomizableUnboundListControl(string customizationName)
        {
            return this.FindChildControlByCustomizationName(customizationName) as ICustomizableUnboundListControl;
        }
        #endregion

        #region Private Evenants
        /// <summary>
        /// An Id parameter from the command line becomes the item key and puts the form in Change
        /// mode.
        /// </summary>
        protected override void OnCommandLineParameterChanged()
        {
            base.OnCommandLineParameterChanged();

            if (CommandLineParameter.IsId)
            {
                ItemKey = CommandLineParameter.Parameter;
                EditMode = EditMode.Change;
            }
        }

        /// <summary>
        /// allowClose is set false here, so closing the window from now on goes through the cancel
        /// path. Sublist data providers are created before the base initialization runs.
        /// </summary>
        public override void Initialize()
        {
            allowClose = false;
            changeTracker.AddTracker(uxChangeTrackingProvider);
            bindingManager.BindingError += OnBindingError;
            CreateCustomizableQueryProviders();
            base.Initialize();
        }
        #endregion

        #region Event Overridings

        /// <summary>
        /// Data-source updates stay suspended through the base load and the history-button check,
        /// then are resumed.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (addingSerial)
                log.InfoFormat("Adding serial {0} : {1}, Type: {2} - Procedure Id: {3}", PreviousItem == null ? "first" : "next", Guid, GetType(), ProcedureId);
            if (!AllowReactivateParent)
                log.InfoFormat("Editing serial : {0}, Type: {1} - Procedure Id: {2}", Guid, GetType(), ProcedureId);

            bindingManager.SuspendBinding(Optima.Common.View.WinForms.BindingContext.DataSourceUpdate);

            base.OnLoad(e);

            // The Stempel property is found by reflection and read dynamically. The history button
            // appears only when DokumentId > 0 and DokumentTyp is nonzero.
            if (Item != null)
                if (Item.GetType().GetProperty("Stempel") != null)
                {
                    var stempelHost = (IStempel)((dynamic)item).Stempel;
                    //historia dokumentu
                    var documentId = stempelHost.DokumentId;
                    var documentTyp = stempelHost.DokumentTyp;
                    if (documentId > 0 && documentTyp != 0)
                    {
                        HistoriaDokumentuButtonItem_Show(true);
                    }
                }
            
            bindingManager.ResumeBinding(Optima.Common.View.WinForms.BindingContext.DataSourceUpdate);
        }

        /// <summary>
        /// Uses the same Stempel checks as OnLoad and opens the document history list modally; a
        /// nonzero ConfigDB is passed as a flag.
        /// </summary>
        protected override void OnHistoriaDokumentuButtonItemClick()
        {
            if (Item != null)
                if (Item.GetType().GetProperty("Stempel") != null)
                {
                    var stempelHost = (IStempel)((dynamic)item).Stempel;

                    var documentId = stempelHost.DokumentId;
                    var documentTyp = stempelHost.DokumentTyp;
                    if (documentId > 0 && documentTyp != 0)
                    {
                        var view = new RejestrOperacjiDokumentListaView(Context, stempelHost.ConfigDB != 0, stempelHost.DokumentTyp, stempelHost.DokumentId);
                        Context.ViewManager.ShowModal(this, view);
                    }
                }
        }

        /// <summary>
        /// A Text set from outside becomes the new base caption and is reformatted. The base
        /// handler runs on the nested change raised when FormatText assigns Text with formatingText
        /// set.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            if (!formatingText)
            {
                originalText = Text;
                FormatText();
            }
            else
            {
                base.OnTextChanged(e);
            }
        }

        protected override void OnSexChanged()
        {
            base.OnSexChanged();
            FormatText();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (StartupField != null && Visible)
            {
                // BeginInvoke defers the selection until the visibility change has been processed.
                BeginInvoke(new InvokeDelegate(SelectControlDelegate));
            }
        }

        protected delegate void InvokeDelegate();

        protected void SelectControlDelegate()
        {
            if (StartupField != null)
            {
                StartupField.SelectSelectingText();
            }
        }

        protected CompositeChangeTracker ChangeTracker
        {
            get { return changeTracker; }
        }

        /// <summary>
        /// Switches change tracking and the save button's visibility together. When it is false,
        /// CancelingCore skips the presenter and cancels directly.
        /// </summary>
        protected bool TrackChanges
        {
            get { return trackChanges; }
            set
            {
                trackChanges = value;
                ChangeTracker.Enabled = value;
                uxSaveButton.Visible = value;
            }
        }

        protected bool AskToSaveOnCancel
        {
            get { return askToSaveOnCancel; }
            set { askToSaveOnCancel = value; }
        }

        protected BindingManager BindingManager { get { return bindingManager; } }

        /// <summary>
        /// After the base reload, bindings are refreshed and every IListControl on the form reloads
        /// its data source.
        /// </summary>
        public override void ReloadData()
        {
            base.ReloadData();
            BindingManager.RefreshBindings();

            ControlHelper.FindControls<IListControl>(this).ForEach(l => l.ReloadDataSource());
        }

        protected virtual void AttachPresenter(IEditPresenter presenter)
        {
            this.presenter = presenter;
        }

        /// <summary>
        /// Returns false when validation fails or the save is refused. Data-source updates are held
        /// only when the form is to close, covering validation and EndEdit, and are resumed before
        /// the actual save.
        /// </summary>
        protected virtual bool OnSave(bool requestClose)
        {
            if (requestClose)
            {
                bindingManager.SuspendBinding(Optima.Common.View.WinForms.BindingContext.DataSourceUpdate);
            }

            bool valid;
            bool result = false;

            try
            {
                // result mirrors valid here, so an invalid form returns false; a valid one takes
                // SavingCore's answer.
                result = valid = ValidateInput();
                if (valid)
                    EndEdit();
            }
            finally
            {
                if (requestClose)
                {
                    bindingManager.ResumeBinding(Optima.Common.View.WinForms.BindingContext.DataSourceUpdate);
                }
            }

            if (valid)
            {
                result = SavingCore(requestClose);
            }
            else
            {
                ShowFirstInvalidControl();
            }

            return result;
        }

        /// <summary>
        /// Without a presenter, OnSaving may cancel and OnSaved finishes the save. With one, the
        /// presenter decides and reports back through these methods.
        /// </summary>
        protected bool SavingCore(bool requestClose)
        {
            if (presenter == null)
            {
                CancelEventArgs e = new CancelEventArgs();
                OnSaving(e);
                if (e.Cancel) return false;
                OnSaved(requestClose);
                return true;
            }
            else
            {
                return presenter.Save(requestClose);
            }
        }

        protected bool OnSave()
        {
            return OnSave(true);
        }

        /// <summary>
        /// Cancelling is set and validation locked before the cancel path starts. OnCancelled or
        /// OnNotCancelled unlock it again.
        /// </summary>
        protected virtual void OnCancel()
        {
            Cancelling = true;

            validationLocker.LockValidation();
            CancelingCore();
        }

        protected virtual void CancelingCore()
        {
            if (presenter == null || !trackChanges)
            {
                OnCancelled();
            }
            else
            {
                presenter.Cancel();
            }
        }

        /// <summary>
        /// Skipped in design mode and in ReadOnlyNoEdit, which return true. Each non-read-only
        /// control is made Selectable and the provider switched to Manual only for the duration;
        /// the ValueContext objects restore the old values on dispose. The &amp;= operator runs
        /// both checks, so errors from both get marked.
        /// </summary>
        public virtual bool ValidateInput()
        {
            bulkValidation = true;
            bool valid = true;
            if (!DesignModeCheck.DesignMode && ViewMode != ViewMode.ReadOnlyNoEdit)
            {
                var changeAllViewControlsStyle = new ValueContext<Control, bool>(new ControlRecursiveTraverser(this).FindAll(c=>!c.IsReadOnly(), true), ctrl => ctrl.GetControlStyle(ControlStyles.Selectable), (ctrl, val)=>ctrl.SetControlStyle(ControlStyles.Selectable, val), false);
                var changeControlsValidationMode = new ValueContext<DXValidationProvider, ValidationMode>(new [] {uxValidationProvider}, p=>p.ValidationMode, (p,v)=>p.ValidationMode = v, ValidationMode.Manual);
                using (changeAllViewControlsStyle)
                using (changeControlsValidationMode)
                {
                    valid &= uxValidationProvider.Validate();
                    valid &= ValidateChildren(ValidationConstraints.Selectable | ValidationConstraints.Enabled);
                }
            }
            bulkValidation = false;
            return valid;
        }

        /// <summary>
        /// Validates and, when the input is invalid or validation throws, brings the first invalid
        /// control into view.
        /// </summary>
        public bool ValidateInputShowInvalid()
        {
            var valid = false;

            try
            {
                valid = ValidateInput();
            }
            finally
            {
                if (!valid)
                {
                    ShowFirstInvalidControl();
                }
            }

            return valid;
        }

        #endregion

        #region IValidatingView Members

        [Browsable(false)]
        public bool IsCurrentDirty
        {
            get { return changeTracker.IsCurrentDirty; }
        }

        IBindingManager IEditView.BindingManager
        {
            get { return BindingManager; }
        }

        #endregion

        #region Helper Methods

        protected virtual void EndEdit()
        {
            changeTracker.EndEdit();
        }

        protected virtual void CancelEdit()
        {
            changeTracker.CancelEdit();
        }

        /// <summary>
        /// Errors from reading a COM property are only logged. For other COM errors the message is
        /// looked up by HRESULT, with the COM text forced in; when no message is found,
        /// GetComExMessage supplies the text.
        /// </summary>
        protected virtual void OnBindingError(object sender, BindingCompleteEventArgs e)
        {
            COMException comException = e.Exception.GetComException();
            string msg = (comException ?? e.Exception).Message;
            OptimaMessage message = null;
            if (!ExceptionExtensions.IsReadCOMPropertyException(comException))
            {
                if (comException != null)
                {
                    message = Context.MessageManager.GetMessage(comException.ErrorCode);
                    if(message != null)
                    {
                        message.ForceMessageString(msg);
                        msg = message.MessageText;
                    }
                    else
                    {
                        msg = GetComExMessage(comException.ErrorCode, e.Binding);
                    }
                }

                // Without a binding the error is shown in a message box. With a binding it goes to
                // the binding manager, but only when a text was found.
                if (e.Binding == null)
                {
                    if (message != null)
                    {
                        message.AppendAdvanced(e.Exception.ToString());
                        ViewManager.ShowMessage(message);
                    }
                    else
                    {

                        ViewManager.ShowMessage(MessageType.Error, msg, MessageViewResources.DefaultError, string.Empty, string.Empty, e.Exception.ToString());
                    }
                }
                else if (!string.IsNullOrEmpty(msg))
                {
                    bindingManager.HandleBindingException(e, msg);
                }
            }

            // Every binding error is logged, whether or not it was shown.
            log.Warn(String.Format("Błąd databindingu: {0} {1} na oknie {2}", e.Binding?.Control?.Name, e.Binding?.PropertyName, Guid), e.Exception);
        }

        /// <summary>
        /// Metoda obsługująca nieobsługiwane błędy kontrolek i podpowiadająca użytkownikowi co mogło być przyczyną.
        /// </summary>
        private string GetComExMessage(int errorCode, Binding binding)
        {
            // Only for this error code: the bound property's value is encoded in code page 1250
            // with exception fallbacks. Example: a value with a character that page cannot encode
            // throws EncoderFallbackException and yields ForbiddenCharacterInfo. Any other outcome
            // returns an empty string, which OnBindingError does not pass on.
            if (errorCode == -2147217887)
            {
                //sprawdzenie czy użytkownik wklejał coś do pola przez paste, wtedy mógł tam wkleić znaki, które nie są obsługiwane
                var encoding = System.Text.Encoding.GetEncoding(1250, EncoderFallback.ExceptionFallback, DecoderFallback.ExceptionFallback);
                var value = string.Empty;
                try
                {
                    var 
                     propertyValue = ReflectionHelper.GetProperty(binding.Control, binding.PropertyName);
                        value = propertyValue.ToStringOrEmpty();
                }
                catch
                {
                    //nie udało się pobrać, nie zamreaj i nie komunikuj
                }

              bool canPass = false;
                if(!string.IsNullOrEmpty(value))
                { 
                try
                {
                    var b = encoding.GetBytes(value);
                }
                    catch(EncoderFallbackException)
                {
                    canPass = true;
                    }
                    catch (Exception)
                    {

                    //nie rozpoznajemy jczeli jest inny wyjątek
                }

                    if (canPass)
                {
                    return OpEditFormResources.ForbiddenCharacterInfo;
                }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Marks the form closable. The form is closed here unless OnFormClosing is already
        /// running, in which case that handler completes the close.
        /// </summary>
        private void AllowClose()
        {
            allowClose = true;
            if (!progarmClosing)
            {
                Close();
            }
        }

        /// <summary>
        /// Runs only outside design mode and after OnAfterLoad. Example: base caption "Order", item
        /// FullNumber "A-7", not predekretowany: the text "Order [A-7]" is passed to string.Format
        /// with the format chosen by GetTitleFormat.
        /// </summary>
        protected virtual void FormatText()
        {
            if (!DesignModeCheck.DesignMode && AfterLoadFired)
            {
                formatingText = true;

                var isWaitingToAdd = editMode == EditMode.Add;
                var titleFormat = GetTitleFormat(Sex, isWaitingToAdd);
                string additionalText = GetAdditionalItemText();
                bool additionaTextExists = !String.IsNullOrEmpty(additionalText);
                var predekretText = predekretowany ? " - " + OpEditFormResources.Predekretowany : string.Empty;
                var mainWindowCaption = additionaTextExists ? originalText + " [" + additionalText + "]" : originalText;
                var fullText = mainWindowCaption + predekretText;
                Text = string.Format(titleFormat, fullText);
            
                formatingText = false;
            }
        }
        /// <summary>
        /// Set true on Predekretowany - false if not
        /// </summary>
        public void SetPreDekretInfoVisibility(bool value)
        {
            if (predekretowany != value)
            {
                predekretowany = value;
                FormatText();
            }
        }
        /// <summary>
        /// Supplies the bracketed part of the caption; empty when the item does not implement
        /// IOptimaObjectTypeInfo.
        /// </summary>
        protected virtual string GetAdditionalItemText()
        {
            var item = Item as IOptimaObjectTypeInfo;
            if (item != null)
                return item.FullNumber;
            return String.Empty;
        }

        protected internal override void OnAfterLoad()
        {
            base.OnAfterLoad();
            FormatText();
        }

        /// <summary>
        /// Preview takes priority over Sex. A Sex value outside the three listed falls back to
        /// NeutralFormat.
        /// </summary>
        protected virtual string GetTitleFormat(FormSex sex, bool adding)
        {
            if (editMode == EditMode.Preview)
                return OpEditFormResources.Preview;

            switch (sex)
            {
                case FormSex.Male:
                    return adding ? OpEditFormResources.MaleWillBeAdded : OpEditFormResources.MaleWillBeChanged;
                case FormSex.Female:
                    return adding ? OpEditFormResources.FemaleWillBeAdded : OpEditFormResources.FemaleWillBeChanged;
                case FormSex.Neutral:
                    return adding ? OpEditFormResources.NeutralWillBeAdded : OpEditFormResources.NeutralWillBeChanged;
            }

            return OpEditFormResources.NeutralFormat;
        }

        /// <summary>
        /// Selecting the button first moves focus off the current editor so it validates and
        /// commits before the save. Holding Shift saves without closing.
        /// </summary>
        private void OnSaveButtonClick(object sender, EventArgs e)
        {
            uxSaveButton.Select();
            OnSave((Control.ModifierKeys).ContainsFlag(Keys.Shift) == false);
        }

        /// <summary>
        /// Skipped while a modal child or dialog is open. It is also skipped on a modal form whose
        /// button has DialogResult Cancel, where the closing goes through OnFormClosing instead.
        /// </summary>
        private void OnCancelButtonClick(object sender, EventArgs e)
        {
            if (!ModalWindowIsActiveAndObDialog() && (!Modal || !(uxCancelButton.DialogResult == DialogResult.Cancel)))
                OnCancel();
        }

        private const int WM_CLOSE = 0x0010;

        /// <summary>
        /// The Windows close message locks validation before closing starts; OnClosing unlocks it.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_CLOSE)
            {
                validationLocker.LockValidation();
            }
            base.WndProc(ref m);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            validationLocker.UnLockValidation();
            base.OnClosing(e);
        }

        /// <summary>
        /// If the form is not yet allowed to close, the cancel path runs here. A successful cancel
        /// calls AllowClose, which sets allowClose without calling Close again. A declined cancel
        /// leaves it false, and the close is cancelled.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);

            if (!e.Cancel && !ModalWindowIsActiveAndObDialog())
            {
                progarmClosing = true;
                if (Context != null)
                {
                        if (!allowClose)
                        {
                                OnCancel();
                        }
                    }
                e.Cancel = !allowClose;
                    progarmClosing = false;
            }
        }

        void ISupportLogView.RedirectMessages(Optima.Common.Logic.Log.ILog log)
        {
            this.ViewManager.RedirectMessages(log);
        }

        /// <summary>
        /// True when the view manager reports modal children or dialogs over this form.
        /// </summary>
        private bool ModalWindowIsActiveAndObDialog()
        {
            return ViewManager.HasModalChildrenOrDialogs(this);
        }

        /// <summary>
        /// An invalid lookup blocks closing only when the form has changes.
        /// </summary>
        internal override bool CancelClosingOnInvalidLookup()
        {
            return base.CancelClosingOnInvalidLookup() && IsDirty;
        }

        /// <summary>
        /// Overrides the base pre-closing step with nothing.
        /// </summary>
        internal override void BeforeFormClosing()
        {
        }
        /// <summary>
        /// The navigation group is excluded from the general ribbon-group display; AllowEditSerial
        /// controls its visibility.
        /// </summary>
        protected override bool CanShowPageGroup(RibbonPageGroup group)
        {
            return base.CanShowPageGroup(group) && group.Name != uxNavigationRibbonPageGroup.Name;
        }

        /// <summary>
        /// Finds the first control with a non-empty error text and shows and selects it.
        /// </summary>
        protected void ShowFirstInvalidControl()
        {
            var controlRecursiveTraverser = new ControlRecursiveTraverser(this);
            var invalidControl = controlRecursiveTraverser.FirstControlWithNotEmptyErrorText;
            if (invalidControl != null)
            {
                controlRecursiveTraverser.ShowAndSelectControl(invalidControl);
            }
        }

        [Browsable(false)]
        public bool BulkValidation
        {
            get { return bulkValidation; }
        }

        [Browsable(false)]
        public bool OnShownValidating
        {
            get { return onShownValidating; }
        }

        [Browsable(false)]
        public bool AfterFirstValidated
        {
            get { return afterFirstValidated; }
        }

        /// <summary>
        /// Trackers are reset after the validation on show, so whatever that pass touched starts
        /// from a clean baseline.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            OnShownInternal();
            ChangeTracker.ResetTrackers();
            base.OnShown(e);            
        }

        /// <summary>
        /// Either full validation runs with data-source updates suspended, or the
        /// CustomOnShownValidation hook runs. AfterFirstValidated becomes true in both cases.
        /// </summary>
        private void OnShownInternal()
        {
            if (!DesignModeCheck.DesignMode)
            {
                onShownValidating = true;
                if (ValidateOnShow)
                {
                    bindingManager.SuspendBinding(Optima.Common.View.WinForms.BindingContext.DataSourceUpdate);
                    try
                    {
                        ValidateInput();
                    }
                    finally
                    {
                        bindingManager.ResumeBinding(Optima.Common.View.WinForms.BindingContext.DataSourceUpdate);
                    }
                }
                else
                {
                    //wariant specjalny dla okien, które nie mają ValidateOnShow, a i tak chcą podpiąć event
                    CustomOnShownValidation();
                }
                onShownValidating = false;
                afterFirstValidated = true;
            }
        }

        protected virtual void CustomOnShownValidation()
        {
        }

        /// <summary>
        /// A save-form key that the base did not handle clicks the AcceptButton, which
        /// InitializeComponent sets to the save button.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            bool processed = base.ProcessDialogKey(keyData);
            if (!processed && keyData.IsSaveForm() && AcceptButton != null)
            {
                processed = true;
                AcceptButton.PerformClick();
            }

            return processed;
        }

        /// <summary>
        /// Shift+Insert, Shift+Enter and Shift+Delete are processed here regardless of the base
        /// filter.
        /// </summary>
        protected override bool ShouldProcessKey(Keys keyData)
        {
            if (
                    keyData == (Keys.Shift | Keys.Insert)
                 || keyData == (Keys.Shift | Keys.Enter)
                 || keyData == (Keys.Shift | Keys.Delete))
            {
                return true;
            }
            return base.ShouldProcessKey(keyData);
        }

        /// <summary>
        /// The binding manager is disposed only together with the designer components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                bindingManager.Dispose();
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public bool ZapisKsiegowyButtonVisibled
        {
            get { return zapisKsiegowyButtonVisibled; }
            set { zapisKsiegowyButtonVisibled = value; }
        }

        /// <summary>
        /// Applies only the difference from the last call. Example: previous {A,B}, new {B,C}: A
        /// gets its stored required flag back; C's current flag is stored, then C is marked
        /// required; B is left as it is. The name list then becomes {B,C}.
        /// </summary>
        public override void ApplyRequirementSettings(List<string> requiredControls)
        {
            foreach (var dtCtrlName in requiredControlsNames)
            {
                if (!requiredControls.Contains(dtCtrlName))
                {
                    var ctrl = FindForCustName(dtCtrlName);
                    if (ctrl != this)
                    {
                        uxValidationProvider.SetRequired(ctrl, requiredControlsBindings[ctrl]);
                    }
                }
            }
            foreach (var nCtrlName in requiredControls)
            {
                if (!requiredControlsNames.Contains(nCtrlName))
                {
                    var ctrl = FindForCustName(nCtrlName);
                    if (ctrl != this)
                    {
                        requiredControlsBindings[ctrl] = uxValidationProvider.GetRequired(ctrl);
                        uxValidationProvider.MarkRequired(ctrl);
                    }
                }
            }
            requiredControlsNames.Clear();
            requiredControlsNames.AddRange(requiredControls);
            base.ApplyRequirementSettings(requiredControls);
        }
        /// <summary>
        /// An inner drop-down grid is replaced by the OpGridLookupControl that encloses it. If the
        /// walk reaches the form without finding one, the grid itself is returned.
        /// </summary>
        private Control FindForCustName(string ctrlName)
        {
            var ctrl = this.FindChildControlByCustomizationName(ctrlName);
            if (ctrl is OpInnerDropDownGrid)
            {
                var parent = ctrl.Parent;
                bool foundLookup = false;
                while (!foundLookup && parent != this)
                {
                    if (parent is OpGridLookupControl)
                    {
                        foundLookup = true;
                    }
                    else
                    {
                        parent = parent.Parent;
                    }
                }
                return parent == this ? ctrl : parent;
            }
            return ctrl;
        }
        #endregion

        #region IEditSerialView Members

        /// <summary>
        /// Shows or hides the Prev/Next group both in this form's ribbon and in the merged tools
        /// page, if there is one.
        /// </summary>
        public bool AllowEditSerial
        {
            get { return allowEditSerial; }
            set
            {
                if (allowEditSerial != value)
                {
                    allowEditSerial = value;
                    uxNavigationRibbonPageGroup.Visible = value;
                    var page = MergedToolsPage;
                    if (page != null)
                        page.Groups[uxNavigationRibbonPageGroup.Name].SetVisibility(value);
                }
            }
        }

        [Browsable(false)]
        public EditSerial EditSerialResult { get { return editSerialResult; } }

        protected void SetEditSerialResult(EditSerial editSerial)
        {
            editSerialResult = editSerial;
        }

        bool IEditSerialView.AllowReactivateParent
        {
            get { return base.AllowReactivateParent; }
            set { base.AllowReactivateParent = value; }
        }

        /// <summary>
        /// The names of the controls from the form down to the focused one, kept between serial additions.
        /// </summary>
        [Browsable(false)]
        public ActiveControlInfo ActiveControlInfo
        {
            // Follows ActiveControl through nested ContainerControls. Example: form → panel → text
            // box gives the names of the panel and the text box.
            get
            {
                var names = new List<string>();
                for (Control control = ActiveControl; control != null; control = (control as ContainerControl)?.ActiveControl)
                    names.Add(control.Name);
                return new ActiveControlInfo(names.ToArray());
            }
        }

        /// <summary>
        /// Focuses the control the names lead to, as far as this form holds them.
        /// </summary>
        public void ActivateControls(ActiveControlInfo activeControlInfo)
        {
            Control control = this;
            foreach (string name in activeControlInfo.ControlNames ?? new string[0])
            {
                Control[] found = control.Controls.Find(name, true);
                if (found.Length == 0)
                    break;
                control = found[0];
            }
            if (control != this)
            {
                HasActiveControlState = true;
                control.Select();
            }
        }

        public void OnComError(COMException comException)
        {
            ViewManager.ShowMessage(comException);
        }

        /// <summary>
        /// Validates, records Prev or Next, then starts the cancel path. OnNotCancelled clears the
        /// choice if the cancel is declined.
        /// </summary>
        private void OnEditSerialResult(object sender, ItemClickEventArgs e)
        {
            if (AllowEditSerial)
            {
                Validate(true);
                editSerialResult = (object)e.Item == (object)uxEditPrevRibbonButton ? EditSerial.Prev : EditSerial.Next;
                OnCancel();
            }
        }

        #endregion

        /// <summary>
        /// The type comes from the item when it implements IOptimaObjectTypeInfo, otherwise from
        /// the base.
        /// </summary>
        public override int OptimaObjectType
        {
            get
            {
                var item = Item as IOptimaObjectTypeInfo;
                return item != null ? item.Type : base.OptimaObjectType;
            }
        }

        /// <summary>
        /// Tried in this order: the item's ID, then a nullable int key, then the Id of a TypAndId
        /// key, then the base value.
        /// </summary>
        public override int OptimaObjectId
        {
            get
            {
                var item = Item as IOptimaObjectTypeInfo;
                if (item != null) return item.ID;

                if (ItemKey is int?)
                    return ((int?)ItemKey).Value;

                if (ItemKey is TypAndId)
                    return ((TypAndId)ItemKey).Id;

                return base.OptimaObjectId;
            }
        }

        public override string OptimaObjectName
        {
            get
            {
                var item = Item as IOptimaObjectTypeInfo;
                return item != null ? item.FullNumber : base.OptimaObjectName;
            }
        }

        public bool FormatingText { get => formatingText; set => formatingText = value; }

        public override AutoValidate AutoValidate
        {
            // The effective value is computed from the binding manager and the base setting by a
            // helper extension.
            get { return ContainerControlExtensions.AutoValidate(this, BindingManager, base.AutoValidate); }
            set { base.AutoValidate = value; }
        }

        protected override bool SupportsBIAnalyses
        {
            get
            {
                return true;
            }
        }

        #region IBIAnalysesContextParametersTransmiter Members

        /// <summary>
        /// A TypAndId key gives two parameters, type then id. Any other convertible key gives its
        /// invariant-culture text; other keys set nothing.
        /// </summary>
        protected override void OnAnalysesBIGetContextParameters(object sender, AnalysesBIContextParametersEventArgs e)
        {
            var item = ItemKey as TypAndId;
            if (item != null)
            {
                e.ContextParameters = new List<string> { item.Typ.ToString(), item.Id.ToString() };
            }
            else if (ItemKey is IConvertible)
            {
                e.ContextParameters = new List<string> { ((IConvertible)ItemKey).ToString(CultureInfo.InvariantCulture) };
            }
        }

        #endregion

        #region ICustomizableListForm Members

        /// <summary>
        /// Providers are created on demand, and a missing provider after that throws. Custom
        /// expressions are cleared first. User columns and tables are applied only when the control
        /// allows them and the settings are not external; otherwise custom joins and columns are
        /// removed, and external settings produce an information message.
        /// </summary>
        protected override void ApplyListCustomizationSettings(ListCustomizationInfo listCustomizationInfo)
        {
            base.ApplyListCustomizationSettings(listCustomizationInfo);

            if (listCustomizationInfo != null && !String.IsNullOrEmpty(listCustomizationInfo.SublistName))
            {
                var control = this.FindChildControlByCustomizationName(listCustomizationInfo.SublistName);
                ICustomizableUnboundListControl unboundListControl = control as ICustomizableUnboundListControl;

                if (unboundListControl != null)
                {
                    if (unboundListControl.CustomizableUnboundListDataProvider == null)
                    {
                        CreateCustomizableQueryProviders();
                    }
                    ICustomizableUnboundListDataProvider provider = unboundListControl.CustomizableUnboundListDataProvider;
                    if (provider == null)
                    {
                        throw new InvalidOperationException();
                    }
                    _controlsForProviders[provider] = control;
                    provider.RemoveCustomExpressions();

                    if (unboundListControl.UserColumnsAvailable && !listCustomizationInfo.IsExternal)
                    {
                        // Handlers are attached only once per sublist name; the name is removed
                        // again when a query error unsubscribes them.
                        if (!sublistsNotAvailable.Contains(listCustomizationInfo.SublistName))
                        {
                            provider.CustomizedQueryException += OnCustomizedQueryException;
                            provider.CustomizedSummaryException += OnCustomizedSummaryException;
                            sublistsNotAvailable.Add(listCustomizationInfo.SublistName);
                        }
                        log.Info("Operator ma na subliście " + listCustomizationInfo.SublistName + " dodane kolumny lub tabele");

                        provider.CustomJoinExpressions = listCustomizationInfo.TablesInfo.GetTablesExpression();
                        provider.AddCustomExpressions(listCustomizationInfo.ColumnsInfo.GetColumnExpressions());

                        CustomizableListControlHelper.ApplyColumnsCustomization(unboundListControl, listCustomizationInfo);
                    }
                    else
                    {
                        provider.CustomJoinExpressions = string.Empty;
                        CustomizableListControlHelper.RemoveColumnsCustomization(unboundListControl, false);
                        if(listCustomizationInfo.IsExternal)
                        {
                            var message = String.Format(ListCustomizationResources.InvalidFormatMessageForSublist, listCustomizationInfo.SublistName);
                            Context.ViewManager.ShowMessage(MessageType.Information, message,
                                            ListCustomizationResources.DataErrorTitle, MessageButtons.OK);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Marks the provider's exception handled once the error has been dealt with.
        /// </summary>
        private void OnCustomizedQueryException(object sender, CustomizedQueryExceptionEventArgs e)
        {
            e.Handled |= OnCustomizedColumnsException(ListCustomizationResources.ProviderCustomizedQueryErrorTextForSublist, sender as ICustomizableUnboundListDataProvider);
        }

        private void OnCustomizedSummaryException(object sender, CustomizedQueryExceptionEventArgs e)
        {
            e.Handled |= OnCustomizedSummaryException(ListCustomizationResources.ProviderCustomizedSummaryErrorTextForSublist, sender as ICustomizableUnboundListDataProvider);
        }

        /// <summary>
        /// Returns false, leaving the error unhandled, while the user is still editing the
        /// customization. Otherwise it unsubscribes, strips the customization after a data error,
        /// informs the user and forgets the sublist, so the next apply subscribes again.
        /// </summary>
        private bool OnCustomizedColumnsException(string message, ICustomizableUnboundListDataProvider provider)
        {
            if (IsCustomizing && !IsCustomizationApplying)
            {
                //jezeli uzytkownik wlasnie modyfikuje liste to poczekaj, az zatwierdzi zmiany
                return false;
            }
            var result = false;
            if (provider != null)
            {
                provider.CustomizedQueryException -= OnCustomizedQueryException;
                provider.CustomizedSummaryException -= OnCustomizedSummaryException;

                Control control;
                _controlsForProviders.TryGetValue(provider, out control);
                var controlName = control != null ? control.NameForCustomization() : String.Empty;

                log.Warn("Błąd pobierania danych na listę dla sublisty " + controlName + ". Wyłączanie dodatkowych kolumn i tabel.");

                CustomizableListControlHelper.RemoveCustomizationOnDataError(provider, control as ICustomizableListControl);

                var errorMessage = String.Format(message, controlName);
                Context.ViewManager.ShowMessage(MessageType.Information, errorMessage, ListCustomizationResources.DataErrorTitle, MessageButtons.OK);
                result = true;

                sublistsNotAvailable.Remove(controlName);
            }
            return result;
        }

        /// <summary>
        /// Turns off customized column summaries for the provider's control and reports the error;
        /// it always returns true.
        /// </summary>
        private bool OnCustomizedSummaryException(string message, ICustomizableUnboundListDataProvider provider)
        {
            Control control;
            _controlsForProviders.TryGetValue(provider, out control);
            var controlName = control != null ? control.NameForCustomization() : String.Empty;
            CustomizableListControlHelper.DisableCustomizedColumnSummaries(control as ICustomizableListControl);

            var errorMessage = String.Format(message, controlName);
            Context.ViewManager.ShowMessage(MessageType.Information, errorMessage, ListCustomizationResources.DataErrorTitle, MessageButtons.OK);

            return true;
        }

        /// <summary>
        /// Uses the presenter's data context when there is one, otherwise the global context. Every
        /// unbound customizable list control gets a new provider built from it.
        /// </summary>
        private void CreateCustomizableQueryProviders()
        {
            IDataContext dataContext = null;

            if (presenter != null && presenter.Context != null)
            {
                dataContext = presenter.Context.Data;
            }

            dataContext = dataContext ?? OptimaContext.Instance.Data;

            if (dataContext != null)
            {
                var controls = ControlHelper.FindControls<ICustomizableUnboundListControl>(this);

                foreach (var control in controls)
                {
                    control.CreateCustomizableUnboundListDataProvider(dataContext);
                }
            }
        }

        #endregion

        /// <summary>
        /// A successful automatic start function is followed by a full data reload.
        /// </summary>
        protected override bool RunAutomaticFunctionOnStart()
        {
            bool result = base.RunAutomaticFunctionOnStart();

            if (result)
            {
                ReloadData();
            }
            return result;
        }

        /// <summary>
        /// Po zapisie okna zapisuje wartość podanego bindingu do źródła danych.
        /// </summary>
        protected virtual void ForceBindingOnSave(Binding binding)
        {
            // Each call adds another Saved handler. The value is written back only while the
            // binding is still active.
            Saved += (a, args)=>
            {
                if (binding.IsBinding)
                {
                    binding.WriteValue();
                }
            };
        }

        #region Windows Form Designer generated code

        protected OpButton uxSaveButton;
        protected OpButton uxCancelButton;
        protected OpBindingOptionsProvider uxBindingOptionsProvider;
        protected OpChangeTrackingProvider uxChangeTrackingProvider;
        protected OpValidationProvider uxValidationProvider;
        private OpRibbonPageGroup uxNavigationRibbonPageGroup;
        private OpRibbonButton uxEditNextRibbonButton;
        private OpRibbonButton uxEditPrevRibbonButton;

        /// <summary>
        /// Wires the save button as AcceptButton and the cancel button, always enabled with
        /// DialogResult Cancel, as CancelButton. The Prev/Next ribbon buttons use Ctrl+comma and
        /// Ctrl+period, do not cause validation, and share OnEditSerialResult.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(OpEditForm));
            this.uxSaveButton = new OpButton();
            this.uxCancelButton = new OpButton();
            this.uxBindingOptionsProvider = new OpBindingOptionsProvider(this.components);
            this.uxChangeTrackingProvider = new OpChangeTrackingProvider();
            this.uxValidationProvider = new OpValidationProvider(this.components);
            this.uxNavigationRibbonPageGroup = new OpRibbonPageGroup();
            this.uxEditPrevRibbonButton = new OpRibbonButton();
            this.uxEditNextRibbonButton = new OpRibbonButton();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // uxRibbonToolsPage
            // 
            this.uxRibbonToolsPage.Groups.AddRange(new RibbonPageGroup[] {
            this.uxNavigationRibbonPageGroup});
            // 
            // uxStatusMessageProvider
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSaveButton, resources.GetString("uxSaveButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxCancelButton, resources.GetString("uxCancelButton.StatusMessage"));
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.GroupAnimationLength = 0;
            this.uxRibbon.Items.AddRange(new BarItem[] {
            this.uxEditNextRibbonButton,
            this.uxEditPrevRibbonButton});
            this.uxRibbon.MaxItemId = 1000009;
            this.uxRibbon.PageAnimationLength = 0;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // uxSaveButton
            // 
            resources.ApplyResources(this.uxSaveButton, "uxSaveButton");
            this.uxSaveButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxSaveButton.ImageOptions.Image")));
            this.uxSaveButton.Name = "uxSaveButton";
            this.uxSaveButton.Click += new System.EventHandler(this.OnSaveButtonClick);
            // 
            // uxCancelButton
            // 
            this.uxCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.uxCancelButton, "uxCancelButton");
            this.uxCancelButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxCancelButton.ImageOptions.Image")));
            this.uxCancelButton.IsAlwaysEnabled = true;
            this.uxCancelButton.Name = "uxCancelButton";
            this.uxCancelButton.Click += new System.EventHandler(this.OnCancelButtonClick);
            // 
            // uxNavigationRibbonPageGroup
            // 
            this.uxNavigationRibbonPageGroup.ItemLinks.Add(this.uxEditPrevRibbonButton);
            this.uxNavigationRibbonPageGroup.ItemLinks.Add(this.uxEditNextRibbonButton);
            this.uxNavigationRibbonPageGroup.Name = "uxNavigationRibbonPageGroup";
            resources.ApplyResources(this.uxNavigationRibbonPageGroup, "uxNavigationRibbonPageGroup");
            this.uxNavigationRibbonPageGroup.Visible = false;
            // 
            // uxEditPrevRibbonButton
            // 
            resources.ApplyResources(this.uxEditPrevRibbonButton, "uxEditPrevRibbonButton");
            this.uxEditPrevRibbonButton.CausesValidation = false;
            this.uxEditPrevRibbonButton.Id = 1000008;
            this.uxEditPrevRibbonButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxEditPrevRibbonButton.ImageOptions.Image")));
            this.uxEditPrevRibbonButton.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("uxEditPrevRibbonButton.ImageOptions.LargeImage")));
            this.uxEditPrevRibbonButton.ItemShortcut = new BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Oemcomma));
            this.uxEditPrevRibbonButton.Name = "uxEditPrevRibbonButton";
            this.uxEditPrevRibbonButton.ItemClick += new ItemClickEventHandler(this.OnEditSerialResult);
            // 
            // uxEditNextRibbonButton
            // 
            resources.ApplyResources(this.uxEditNextRibbonButton, "uxEditNextRibbonButton");
            this.uxEditNextRibbonButton.CausesValidation = false;
            this.uxEditNextRibbonButton.Id = 1000007;
            this.uxEditNextRibbonButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxEditNextRibbonButton.ImageOptions.Image")));
            this.uxEditNextRibbonButton.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("uxEditNextRibbonButton.ImageOptions.LargeImage")));
            this.uxEditNextRibbonButton.ItemShortcut = new BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.OemPeriod));
            this.uxEditNextRibbonButton.Name = "uxEditNextRibbonButton";
            this.uxEditNextRibbonButton.ItemClick += new ItemClickEventHandler(this.OnEditSerialResult);
            // 
            // OpEditForm
            // 
            this.AcceptButton = this.uxSaveButton;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.uxCancelButton;
            this.Controls.Add(this.uxSaveButton);
            this.Controls.Add(this.uxCancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "OpEditForm";
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            this.Controls.SetChildIndex(this.uxCancelButton, 0);
            this.Controls.SetChildIndex(this.uxSaveButton, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
