/*
 * A DevExpress time editor extended with the project's control interfaces, which delegates most
 * state to its OpTimeEditRepositoryItem Properties. Spinning re-checks the new time against
 * Properties.IsCorrectValue and spins back when it is rejected. The background image can come from
 * a local image or from a global-resource path kept in _imagePath, with a shared resource manager
 * doing the lookups. Enter-key handling sets a short-lived flag that OnValidated forwards to
 * RefreshFiltering subscribers, while a validation counter blocks writes to IsModified during
 * OnValidating. Default settings round-trip the Time value as a tick count.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Design.Editors;
using Optima.Common.View.WinForms.Settings.View;
using DevExpress.XtraEditors.Mask;
using DevExpress.Data.Mask;
using System.Globalization;
using Optima.Common.Logic.DynamicParametersLanguage;
using Contracts2;

using OpImageFromGlobalResourceManager = Priteno.Common.View.WinForms.Controls.Infrastructure.OpImageFromGlobalResourceManager;
using PasteNativeWindow = Priteno.Common.View.WinForms.Controls.PasteNativeWindow;
using RefreshFilteringEventArgs = Priteno.Common.View.WinForms.Controls.RefreshFilteringEventArgs;
namespace Optima.Common.View.WinForms.Controls
{
    /// <summary>
    /// Editor time.
    /// </summary>
    [ToolboxItem(true)]
    public class OpTimeEdit : TimeEdit, IGlobalResourceBackgroundImage, IReadOnlySupportExtended, IReadOnlySupport, IEnterValidateControl,
        IEnterSensitiveControl, IEditValueControl, IEditValueView, INamedValue, IFilterElementControl, IErrorControl, ILockable,
        IPersistDefaultSettings
    {
        #region Statics

        /// <summary>
        /// Runs once per type, before the first instance is built, so the repository item is
        /// registered before any OpTimeEdit constructor runs.
        /// </summary>
        static OpTimeEdit()
        {
            OpTimeEditRepositoryItem.Register();

            // Zarejestrowanie domyślnej wartości dla nowych kontrolek.
            DefaultRegistrationInfo<Control, object>.Register(typeof(OpTimeEdit), default(DateTime));
            // Registers Time as the dynamic-variable value type for this control type, alongside
            // default(DateTime) as its default value.
            DefaultRegistrationInfo<Control, DynamicVariableValueType>.Register(
                typeof(OpTimeEdit), DynamicVariableValueType.Time);
        }

        #endregion Statics

        public OpTimeEdit()
        {
            _resourceManager = OpImageFromGlobalResourceManager.Instance;
            _alwaysEnterProcess = false;
            _locked = false;
            _validatedByOnEnterKey = false;
            _imagePath = null;

            tabStopWhenEditable = true;
            validationActivesCount = 0;

            // Never matches the DefaultValue attribute on PersistenceMode, so a freshly created
            // control does not differ from its designer default.
            PersistenceMode = ControlSettingPersistenceMode.Never;

            new PasteNativeWindow(this);
        }

        /// <summary>
        /// DevExpress pairs an editor with its repository item by this name, so it must stay equal
        /// to the name used in the repository item's registration.
        /// </summary>
        public override string EditorTypeName
        {
            get
            {
                return "OpTimeEdit";
            }
        }

        [Category("Properties")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new OpTimeEditRepositoryItem Properties
        {
            // The as cast yields null if base.Properties is not an OpTimeEditRepositoryItem; the
            // members below dereference Properties without a check.
            get { return base.Properties as OpTimeEditRepositoryItem; }
        }

        /// <summary>
        /// Copies every mask setting from the incoming mask, swaps its EditMask for the one
        /// produced by GetFormatMaskAccessFunction from the original mask and culture, then builds
        /// a mask manager patched with this editor's Properties.
        /// </summary>
        protected override MaskManager CreateMaskManager(MaskProperties mask)
        {
            OpCustomTimeEditMaskProperties properties = new OpCustomTimeEditMaskProperties();
            properties.Assign(mask);
            properties.EditMask = Properties.GetFormatMaskAccessFunction(mask.EditMask, mask.Culture);

            return properties.CreatePatchedMaskManager(Properties);
        }

        protected override Padding DefaultMargin
        {
            get { return OptimaLayout.DefaultEditorMargin; }
        }

        protected override void OnSpin(SpinEventArgs e)
        {
            base.OnSpin(e);

            CheckValueOnSpin(e);
        }

        /// <summary>
        /// Parses the text the base spin has just produced. NoCurrentDateDefault leaves a time-only
        /// string on the default date instead of today, and only TimeOfDay is checked. A rejected
        /// time is undone by spinning once the opposite way, and text that fails to parse is left
        /// alone.
        /// </summary>
        protected virtual void CheckValueOnSpin(SpinEventArgs e)
        {
            DateTime dateTime;

            if (DateTime.TryParse(MaskBox.MaskBoxText, CultureInfo.CurrentCulture.DateTimeFormat,
                DateTimeStyles.NoCurrentDateDefault, out dateTime))
            {
                if (!Properties.IsCorrectValue(dateTime.TimeOfDay))
                    DoSpin(!e.IsSpinUp);
            }
        }

        #region IGlobalResourceBackgroundImage Members

        /// <summary>
        /// Shared singleton instance used for every background-image lookup and reset.
        /// </summary>
        private readonly OpImageFromGlobalResourceManager _resourceManager;
        /// <summary>
        /// Path of the image taken from global resources; it is null whenever the image was set
        /// from a local resource.
        /// </summary>
        private string _imagePath;

        [Category("Appearance")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Localizable(true)]
        [DefaultValue(null)]
        [Description("Gets or sets the background image from local resources")]
        public System.Drawing.Image BackgroundImageFromLocalResource
        {
            get { return _resourceManager.GetBackgroundImageFromLocalResource(this); }
            set
            {
                // Setting a local image clears the global path so the two sources never both
                // describe the shown image.
                base.BackgroundImage = value;

                _imagePath = null;
            }
        }

        [RefreshProperties(RefreshProperties.Repaint)]
        [Description("Gets or sets the background image from remote resources")]
        [Category("Appearance")]
        [Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DefaultValue(null)]
        [Localizable(true)]
        public string BackgroundImage
        {
            get { return _imagePath; }
            set
            {
                _imagePath = value;

                // The path is stored first, then the displayed image is replaced with what
                // ResourceManager.GetImage returns for it.
                base.BackgroundImage = ResourceManager.GetImage(value);
            }
        }

        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [ReadOnly(true)]
        [Description("Background image shown on control")]
        public System.Drawing.Image BackgroundImageBase
        {
            // Reads and writes the base image directly; unlike the local-resource setter, it
            // leaves _imagePath unchanged.
            get { return base.BackgroundImage; }
            set { base.BackgroundImage = value; }
        }

        [RefreshProperties(RefreshProperties.Repaint)]
        [Browsable(false)]
        [DefaultValue(null)]
        [Localizable(true)]
        public System.Drawing.Image BackgroundImageSerialized
        {
            get { return _resourceManager.GetBackgroundImageSerialized(this); }
            set { base.BackgroundImage = value; }
        }

        public void ClearBackgroundImageFromGlobalResource(bool clearImage)
        {
            // _imagePath is passed by ref so the manager can reset the stored path along with the
            // image.
            _resourceManager.ClearBackgroundImageRemoteResource(this, clearImage, ref _imagePath);
        }

        #endregion IGlobalResourceBackgroundImage Members

        #region IReadOnlySupportExtended Members

        private bool _locked;
        /// <summary>
        /// Static key object; handlers are kept per instance in the component's Events list under
        /// this key.
        /// </summary>
        private static readonly object _readOnlyChangedEvent = new object();

        [Description("Tryb tylko do odczytu został zmieniony.")]
        [Category("Behavior")]
        public event EventHandler ReadOnlyChanged
        {
            add { base.Events.AddHandler(_readOnlyChangedEvent, value); }
            remove { base.Events.RemoveHandler(_readOnlyChangedEvent, value); }
        }

        protected void OnReadOnlyChanged(EventArgs e)
        {
            // Null when nobody has subscribed, so the event is raised only when handlers exist.
            EventHandler handler = base.Events[_readOnlyChangedEvent] as EventHandler;
            if (handler != null)
                handler(this, e);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Behavior")]
        [Description("Tryb tylko do odczytu.")]
        [DefaultValue(false)]
        public new bool ReadOnly
        {
            get { return Properties.ReadOnly; }
            set
            {
                // ReadOnlyChanged fires only on a real change, so assigning the current value
                // raises nothing. Setting Properties.ReadOnly directly bypasses the event.
                if (ReadOnly != value)
                {
                    Properties.ReadOnly = value;
                    OnReadOnlyChanged(EventArgs.Empty);
                }
            }
        }

        private bool tabStopWhenEditable;

        [DefaultValue(true)]
        [Category("Behavior")]
        [Description("Czy zatrzymywanie Tab-a przez kontrolkę powinno być uzależnione od tego czy jest ReadOnly")]
        public bool TabStopWhenEditable
        {
            get { return tabStopWhenEditable; }
            set
            {
                if (tabStopWhenEditable != value)
                {
                    tabStopWhenEditable = value;
                }
            }
        }

        #endregion

        #region IEnterSensitiveControl Members

        /// <summary>
        /// Backing field for EnterProcess; this class only stores it.
        /// </summary>
        private bool _alwaysEnterProcess;

        [DefaultValue(false)]
        [Category("Behavior")]
        [Description("Czy wciśnięcie klawisza ENTER ma być zawsze przekazywane do kontrolki")]
        public bool EnterProcess
        {
            get { return _alwaysEnterProcess; }
            set { _alwaysEnterProcess = value; }
        }

        #endregion IEnterSensitiveControl Members

        #region IEnterValidateControl Members

        /// <summary>
        /// Explicit implementation that forwards to the repository item, so the interface and
        /// Properties always share one value.
        /// </summary>
        bool IEnterValidateControl.ValidateOnEnterKey
        {
            get
            {
                return Properties.ValidateOnEnterKey;
            }
            set
            {
                Properties.ValidateOnEnterKey = value;
            }
        }

        #endregion IEnterValidateControl Members

        #region IFilterElementControl Members

        private static readonly object _refreshFilteringEvent = new object();

        /// <summary>
        /// Stored in Events under its own key and raised only by OnRefreshFiltering.
        /// </summary>
        event EventHandler<RefreshFilteringEventArgs> IFilterElementControl.RefreshFiltering
        {
            add { base.Events.AddHandler(_refreshFilteringEvent, value); }
            remove { base.Events.RemoveHandler(_refreshFilteringEvent, value); }
        }

        #endregion IFilterElementControl Members

        #region Overrides

        /// <summary>
        /// True only while OnEditorKeyDown is running the base key handling for an Enter press.
        /// </summary>
        bool _validatedByOnEnterKey;

        protected override void OnValidated(EventArgs e)
        {
            base.OnValidated(e);

            // After base validation, subscribers learn whether it was triggered inside an Enter
            // key press.
            OnRefreshFiltering(_validatedByOnEnterKey);
        }

        protected override void OnEditorKeyDown(KeyEventArgs e)
        {
            // KeyData includes modifiers, so Shift+Enter or Ctrl+Enter does not set the flag.
            if (e.KeyData == Keys.Enter && Properties.ValidateOnEnterKey)
            {
                _validatedByOnEnterKey = true;
            }

            base.OnEditorKeyDown(e);

            // Reset right after the base call, so validation caused later, for example by focus
            // loss, reports false.
            _validatedByOnEnterKey = false;
        }

        private void OnRefreshFiltering(bool validatedByOnEnterKey)
        {
            EventHandler<RefreshFilteringEventArgs> handler =
                (EventHandler<RefreshFilteringEventArgs>)base.Events[_refreshFilteringEvent];

            if (handler != null)
            {
                handler(this, new RefreshFilteringEventArgs(validatedByOnEnterKey));
            }
        }

        #endregion

        #region ILockable Members

        bool ILockable.Locked
        {
            get
            {
                return _locked;
            }
            set
            {
                // Locking turns off the Selectable and UserMouse styles, and unlocking turns them
                // back on; ReadOnly is not touched.
                _locked = value;
                SetStyle(ControlStyles.Selectable, !_locked);
                SetStyle(ControlStyles.UserMouse, !_locked);
            }
        }
        #endregion ILockable Members

        #region IPersistDefaultSettings Members

        ControlSettingPersistenceMode _persistenceMode;

        [Category("Settings")]
        [Description("Czy zapamiętywać ustawienia dla kontrolki")]
        [DefaultValue(ControlSettingPersistenceMode.Never)]
        public virtual ControlSettingPersistenceMode PersistenceMode
        {
            get { return _persistenceMode; }
            set { _persistenceMode = value; }
        }

        public virtual void SaveDefaultSettings(IControlSettings settings)
        {
            // Stores Time as its tick count, date part included. For example, 01:30 on the default
            // date is 5,400 s × 10,000,000 = "54000000000".
            settings.Default = Time.Ticks.ToString();
        }

        public virtual void LoadDefaultSettings(IControlSettings settings)
        {
            // Reads the stored default through settings.GetDateTime, passing the current Time with
            // it, and assigns the result back to Time.
            Time = settings.GetDateTime(string.Empty, Time);
        }

        #endregion IPersistDefaultSettings Members

        #region IEditValueControl members

        [Category("Data")]
        [Description("Po zmianie EditValue")]
        public event EventHandler AfterEditValueChanged
        {
            add
            {
                // Handlers are attached to the repository item, not to the control, so they live
                // and fire with Properties.
                Properties.AfterEditValueChanged += value;
            }
            remove
            {
                Properties.AfterEditValueChanged -= value;
            }
        }

        public override bool IsModified
        {
            get
            {
                return base.IsModified;
            }
            set
            {
                // Writes are dropped while any OnValidating call is running, so base validation
                // cannot change the modified flag.
                if (canSetIsModified)
                {
                    base.IsModified = value;
                }
            }
        }

        /// <summary>
        /// Depth of nested OnValidating calls. A counter rather than a bool keeps writes blocked
        /// until the outermost call ends. For example, with a nested call the count goes 1, 2, 1
        /// and stays blocked until 0.
        /// </summary>
        int validationActivesCount;

        protected override void OnValidating(CancelEventArgs e)
        {
            validationActivesCount++;
            try
            {
                base.OnValidating(e);
            }
            finally
            {
                // In finally so an exception thrown during validation cannot leave IsModified
                // blocked for good.
                validationActivesCount--;
            }
        }

        bool canSetIsModified => validationActivesCount == 0;

        event EventHandler IEditValueView.EditValueChanged
        {
            // The interface event forwards to the inherited EditValueChanged, so both subscription
            // paths share one handler list.
            add { base.EditValueChanged += value; }
            remove { base.EditValueChanged -= value; }
        }

        /// <summary>
        /// Explicit members that expose the inherited Visible and Name through the view interfaces.
        /// </summary>
        bool IEditValueView.Visible => Visible;
        string INamedValue.Name => Name;

        #endregion

        #region IErrorControl member

        /// <summary>
        /// The IErrorControl members forward to the inherited ErrorText, ErrorIcon and
        /// InvalidValue, so both paths share one state.
        /// </summary>
        string IErrorControl.ErrorText
        {
            get { return ErrorText; }
            set { ErrorText = value; }
        }

        System.Drawing.Image IErrorControl.ErrorIcon
        {
            get { return ErrorIcon; }
            set { ErrorIcon = value; }
        }

        event InvalidValueExceptionEventHandler IErrorControl.InvalidValue
        {
            add { InvalidValue += value; }
            remove { InvalidValue -= value; }
        }

        #endregion

    }
}
