/*
 * Extends the DevExpress ButtonEdit with the project's editor contracts: a read-only switch that
 * raises its own change event, a lock that stops focus and changes mouse handling, a background
 * image chosen either by a global resource name or by a local image, and a filter-refresh event
 * raised after validation. Enter-key handling and validation share state, because OnEditorKeyDown
 * sets _searchOnValidate around the base key handling so that OnValidated can tell filter
 * listeners whether the validation came from Enter. OnValidating raises a counter for the span of
 * base validation, and IsModified ignores writes while that counter is not zero.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Contracts2;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using Optima.Common;
using KeyEventArgs = System.Windows.Forms.KeyEventArgs;
using Optima.Common.View.WinForms.Controls.Infrastructure;

using OpImageFromGlobalResourceManager = Priteno.Common.View.WinForms.Controls.Infrastructure.OpImageFromGlobalResourceManager;
using PasteNativeWindow = Priteno.Common.View.WinForms.Controls.PasteNativeWindow;
using RefreshFilteringEventArgs = Priteno.Common.View.WinForms.Controls.RefreshFilteringEventArgs;
namespace Optima.Common.View.WinForms.Controls {
    /// <summary>
    /// Settings live in the OpButtonEditRepositoryItem reached through Properties, and ReadOnly,
    /// ValidateOnEnterKey and AfterEditValueChanged all pass straight through to it, so Properties
    /// must be of that type for these members to work.
    /// </summary>
    [ToolboxItem(true)]
    public class OpButtonEdit : DevExpress.XtraEditors.ButtonEdit, IGlobalResourceBackgroundImage, IReadOnlySupportExtended, IReadOnlySupport,
        IEnterValidateControl, IEnterSensitiveControl, IEditValueControl, IEditValueView, INamedValue, IFilterElementControl, IErrorControl, ILockable {
        private bool _enterProcess;
        private readonly OpImageFromGlobalResourceManager _imageManager;
        private bool _locked;
        /// <summary>
        /// True only while OnEditorKeyDown is handling an Enter press with ValidateOnEnterKey on;
        /// OnValidated forwards its current value to RefreshFiltering listeners.
        /// </summary>
        private bool _searchOnValidate;
        /// <summary>
        /// Name last given to BackgroundImage. BackgroundImageFromLocalResource resets it to null,
        /// while BackgroundImageBase and BackgroundImageSerialized leave it as it is.
        /// </summary>
        private string _imageRemoteResource;
        /// <summary>
        /// Static key objects are compared by identity only; they index the inherited Events list,
        /// so the keys are shared by all instances while the handlers are stored per control.
        /// </summary>
        private static readonly object READ_ONLY_CHANGED_EVENT_KEY = new object();
        private bool _tabStopWhenEditable;
        private static readonly object REFRESH_FILTERING_KEY = new object();
        /// <summary>
        /// Depth counter for OnValidating: each entry adds one and its finally block removes one,
        /// so nested validations balance out, and IsModified drops writes whenever the counter is
        /// not zero.
        /// </summary>
        private int _lockWhiteListCheckLockCount;

        /// <summary>
        /// Runs OpButtonEditRepositoryItem.Register once for the type, before the first instance's
        /// constructor runs.
        /// </summary>
        static OpButtonEdit() {
            OpButtonEditRepositoryItem.Register();
        }

        public OpButtonEdit() {
            _enterProcess = false;
            _imageManager = OpImageFromGlobalResourceManager.Instance;
            _locked = false;
            _searchOnValidate = false;
            _imageRemoteResource = null;
            _tabStopWhenEditable = true;
            _lockWhiteListCheckLockCount = 0;
            new PasteNativeWindow(this);
        }

        public override string EditorTypeName => "OpButtonEdit";

        /// <summary>
        /// Hides the base Properties with a typed view; the as-cast yields null instead of throwing
        /// when the base repository item is of another type.
        /// </summary>
        [Category("Properties")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new OpButtonEditRepositoryItem Properties => base.Properties as OpButtonEditRepositoryItem;

        /// <summary>
        /// The margin comes from the shared OptimaLayout value in place of the control default.
        /// </summary>
        protected override Padding DefaultMargin {
            get { return OptimaLayout.DefaultEditorMargin; }
        }

        #region BackgroundImage Properties

        [DefaultValue(null)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Localizable(true)]
        [Category("Appearance")]
        [Description("Gets or sets the background image from local resources")]
        public System.Drawing.Image BackgroundImageFromLocalResource {
            get { return _imageManager.GetBackgroundImageFromLocalResource(this); }
            // Setting a local image drops the resource name, so afterwards BackgroundImage returns
            // null and the two sources never both claim the image.
            set {
                base.BackgroundImage = value;
                _imageRemoteResource = null;
            }
        }

        [Description("Gets or sets the background image from remote resources")]
        [Editor(typeof(View.WinForms.Design.Editors.OpImageFromGlobalResourcesEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Appearance")]
        [Localizable(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DefaultValue(null)]
        public string BackgroundImage {
            get { return _imageRemoteResource; }
            // Stores the name first, then loads the image through ResourceManager.GetImage; after
            // assigning a name, the getter returns that same name while the base image shows
            // whatever GetImage returned for it.
            set {
                _imageRemoteResource = value;
                base.BackgroundImage = ResourceManager.GetImage(value);
            }
        }

        /// <summary>
        /// Raw access to the inherited image; reading or writing here never touches the stored
        /// resource name.
        /// </summary>
        [ReadOnly(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Appearance")]
        [Description("Background image shown on control")]
        public System.Drawing.Image BackgroundImageBase {
            get { return base.BackgroundImage; }
            set { base.BackgroundImage = value; }
        }

        /// <summary>
        /// The getter defers to the image manager, while the setter writes the base image directly
        /// and leaves the resource name unchanged.
        /// </summary>
        [Browsable(false)]
        [Localizable(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DefaultValue(null)]
        public System.Drawing.Image BackgroundImageSerialized {
            get { return _imageManager.GetBackgroundImageSerialized(this); }
            set { base.BackgroundImage = value; }
        }

        public void ClearBackgroundImageFromGlobalResource(bool clearImage) {
            // The name field is passed by ref so the image manager can change the stored name;
            // clearImage is passed through as given.
            _imageManager.ClearBackgroundImageRemoteResource(this, clearImage, ref _imageRemoteResource);
        }

        #endregion BackgroundImage Properties

        #region ReadOnlySupport Members

        [Description("Tryb tylko do odczytu został zmieniony.")]
        [Category("Behavior")]
        public event EventHandler ReadOnlyChanged { add { Events.AddHandler(READ_ONLY_CHANGED_EVENT_KEY, value); } remove { Events.RemoveHandler(READ_ONLY_CHANGED_EVENT_KEY, value); } }

        /// <summary>
        /// Looks the delegate up by key in the inherited Events list and invokes it with this
        /// control as sender; nothing happens when no handler is attached.
        /// </summary>
        protected void OnReadOnlyChanged(EventArgs e) {
            var handler = Events[READ_ONLY_CHANGED_EVENT_KEY] as EventHandler;
            if (handler != null) handler(this, e);
        }

        [Description("Tryb tylko do odczytu.")]
        [Category("Behavior")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(false)]
        public bool ReadOnly {
            get { return Properties.ReadOnly; }
            // Compares against the current value read through Properties first, so ReadOnlyChanged
            // fires only on a real change; for example, setting true twice in a row raises the
            // event once.
            set {
                if (ReadOnly != value) {
                    Properties.ReadOnly = value;
                    OnReadOnlyChanged(EventArgs.Empty);
                }
            }
        }

        [DefaultValue(true)]
        [Description("Czy zatrzymywanie Tab-a przez kontrolkę powinno być uzależnione od tego czy jest ReadOnly")]
        [Category("Behavior")]
        public bool TabStopWhenEditable {
            get { return _tabStopWhenEditable; }
            set {
                if (_tabStopWhenEditable != value) {
                    _tabStopWhenEditable = value;
                }
            }
        }

        #endregion ReadOnly Members

        #region Enter Process

        [Category("Behavior")]
        [DefaultValue(false)]
        [Description("Czy wciśnięcie klawisza ENTER ma być zawsze przekazywane do kontrolki")]
        public bool EnterProcess {
            get { return _enterProcess; }
            set { _enterProcess = value; }
        }

        #endregion Enter Process Members

        #region IEnterValidateControl Members

        /// <summary>
        /// An explicit implementation, so ValidateOnEnterKey is reachable only through the
        /// interface; the value is kept on Properties, where OnEditorKeyDown also reads it.
        /// </summary>
        bool IEnterValidateControl.ValidateOnEnterKey {
            get { return Properties.ValidateOnEnterKey; }
            set { Properties.ValidateOnEnterKey = value; }
        }

        // Tworzymy region IRefreshFiltering
        private event EventHandler<RefreshFilteringEventArgs> RefreshFiltering {
            // This private event is backed by the Events list; outside code reaches it only
            // through the IFilterElementControl implementation below.
            add { Events.AddHandler(REFRESH_FILTERING_KEY, value); }
            remove { Events.RemoveHandler(REFRESH_FILTERING_KEY, value); }
        }

        event EventHandler<RefreshFilteringEventArgs> IFilterElementControl.RefreshFiltering {
            add { this.RefreshFiltering += value; }
            remove { this.RefreshFiltering -= value; }
        }

        // Nadpisujemy standardową metodę    
        protected override void OnValidated(EventArgs e) {
            // Base validation runs first, and then filter listeners are told whether it came from
            // an Enter press, using the flag as it stands at this moment.
            base.OnValidated(e);
            OnRefreshFiltering(_searchOnValidate);
        }

        /// <summary>
        /// Trace: with ValidateOnEnterKey true, Enter sets the flag, base key handling runs, and
        /// any OnValidated reached during it passes true; after the base call returns, the flag is
        /// cleared, so a later validation from focus loss passes false.
        /// </summary>
        protected override void OnEditorKeyDown(KeyEventArgs e) {
            if (e.KeyData == Keys.Return
                && Properties.ValidateOnEnterKey) {
                _searchOnValidate = true;
            }
            base.OnEditorKeyDown(e);
            _searchOnValidate = false;
        }

        // Metoda do wyzwalania zdarzeń
        private void OnRefreshFiltering(bool isOnValidate) {
            // A null delegate means no listener, in which case no event-args object is created.
            var handler =
                (EventHandler<RefreshFilteringEventArgs>)Events[REFRESH_FILTERING_KEY];
            if (handler != null) {
                handler(this, new RefreshFilteringEventArgs(isOnValidate));
            }
        }

        #endregion IEnterValidateControl Members

        #region ILockable Members

        /// <summary>
        /// Clearing Selectable keeps the control from taking focus; setting Locked to false
        /// restores both Selectable and UserMouse.
        /// </summary>
        bool ILockable.Locked {
            get { return _locked; }
            set {
                _locked = value;
                SetStyle(ControlStyles.Selectable, !_locked);
                SetStyle(ControlStyles.UserMouse, !_locked);
            }
        }

        #endregion ILockable Members

        #region AfterEditValueChanged Members

        /// <summary>
        /// Subscriptions go straight to the repository item's event, so the handlers are held by
        /// Properties, not by this control.
        /// </summary>
        [Category("Data")]
        [Description("Po zmianie EditValue")]
        public event EventHandler AfterEditValueChanged {
            add { Properties.AfterEditValueChanged += value; }
            remove { Properties.AfterEditValueChanged -= value; }
        }

        /// <summary>
        /// Writes are ignored while OnValidating is running base validation; reads always return
        /// the base value.
        /// </summary>
        public override bool IsModified {
            get { return base.IsModified; }
            set { if (EnableIsModifiedCompute) { base.IsModified = value; } }
        }

        #endregion AfterEditValueChanged Members

        #region Override onlues

        /// <summary>
        /// The counter goes up before base validation and down in finally, so IsModified accepts
        /// writes again even if validation throws; for example, 0 becomes 1 during
        /// base.OnValidating and then returns to 0.
        /// </summary>
        protected override void OnValidating(System.ComponentModel.CancelEventArgs e) {
            SetInvalidValueExceptionModeOff();
            try {
                base.OnValidating(e);
            } finally {
                SetInvalidValueExceptionModeOn();
            }
        }

        private bool EnableIsModifiedCompute { get { return _lockWhiteListCheckLockCount == 0; } }

        private void SetInvalidValueExceptionModeOn() {
            _lockWhiteListCheckLockCount--;
        }

        private void SetInvalidValueExceptionModeOff() {
            _lockWhiteListCheckLockCount++;
        }

        #endregion Override onlues
    }
}
