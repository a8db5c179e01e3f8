/*
 * A DevExpress date editor subclass that adds accelerating spin-button repeat, clearing the value
 * from the keyboard, background images from local or global resources, a read-only change event,
 * filter refresh after validation and a calendar item in the context menu. Most of the interface
 * members at the end forward to existing base members. Three pieces of state link separate
 * overrides. validateOnEnterKeyPress is set only around the base key-down call and read by
 * OnValidated. spinTimer is started by a spin button press and stopped on left mouse up.
 * preventMaskDisplayTextChangedCounter is raised for the length of OnValidating so that IsModified
 * writes are ignored meanwhile.
 */
using OpImageFromGlobalResourceManager = Priteno.Common.View.WinForms.Controls.Infrastructure.OpImageFromGlobalResourceManager;
namespace Optima.Common.View.WinForms.Controls
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    using DevExpress.Accessibility;
    using DevExpress.Utils.Menu;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Drawing;
    using DevExpress.XtraEditors.Mask;
    using DevExpress.XtraEditors.Popup;
    using static DevExpress.XtraEditors.TextEdit;
    using DevExpress.XtraEditors.ViewInfo;
    using Optima.Common.Logic;
    using Optima.Common.Logic.DynamicParametersLanguage;
    using Settings.View;
    using ViewResources;
    using Infrastructure;
    using Optima.Common.Helpers;
    using Optima.Common.View.WinForms.Common;
    using Optima.Common.View.WinForms.Design.Editors;
    using Contracts2;
    using EmptyValues;
    using DateEditAccessibility;

    [ToolboxItem(true)]
    [Designer("DevExpress.XtraEditors.Design.PopupBaseEditDesigner, DevExpress.XtraEditors.v24.2.Design")]
    public class OpDateEdit : DevExpress.XtraEditors.DateEdit,
        IDefaultActionPerformer,
        IGlobalResourceBackgroundImage,
        IReadOnlySupportExtended,
        IReadOnlySupport,
        IEnterValidateControl,
        IEnterSensitiveControl,
        IEditValueControl,
        IEditValueView,
        INamedValue,
        Controls.Infrastructure.IConfigItemPeriodDate,
        Controls.Infrastructure.IFilterElementControl,
        IDateControl,
        IErrorControl,
        ILockable,
        IPersistDefaultSettings,
        IEmptyValueProvider
    {
        #region constructors

        /// <summary>
        /// Runs once per type before the first instance is created or a static member is used. It
        /// registers the repository item and records per-type defaults for this control: the null
        /// date time as its default object value and Date as its dynamic variable value type.
        /// </summary>
        static OpDateEdit()
        {
            OpDateEditRepositoryItem.Register();
            DefaultRegistrationInfo<Control, object>.Register(typeof(OpDateEdit), Optima.Common.Helpers.DateTimeExtensions.NullDateTime);
            DefaultRegistrationInfo<Control, DynamicVariableValueType>.Register(typeof(OpDateEdit), DynamicVariableValueType.Date);
        }

        /// <summary>
        /// At design time the stored values start as null. At run time they start as
        /// Properties.NullDate, the same value IEmptyValueProvider.EmptyValue returns. Settings
        /// persistence is off until PersistenceMode is set.
        /// </summary>
        public OpDateEdit()
            : base()
        {
            PersistenceMode = ControlSettingPersistenceMode.Never;
            spinTimer.Tick += OnSpinTimerTick;
            if (DesignModeCheck.DesignMode)
                fOldEditValue = fEditValue = null;
            else
                fOldEditValue = fEditValue = this.Properties.NullDate;

            new Priteno.Common.View.WinForms.Controls.PasteNativeWindow(this);
        }
        #endregion
        #region base edit override

        /// <summary>
        /// Copies the incoming mask settings into an OpDateEditMaskProperties and lets it build the
        /// mask manager from this editor's Properties, so every mask this editor uses goes through
        /// that class.
        /// </summary>
        protected override DevExpress.Data.Mask.MaskManager CreateMaskManager(DevExpress.XtraEditors.Mask.MaskProperties mask)
        {
            var tmpMask = new OpDateEditMaskProperties();
            tmpMask.Assign(mask);
            return tmpMask.CreatePatchedMaskManager(this.Properties);
        }

        public override string EditorTypeName
        {
            // A fixed string rather than the type's name at run time, so subclasses report the
            // same editor type name unless they override it.
            get { return "OpDateEdit"; }
        }
        #endregion

        #region properties

        /// <summary>
        /// Returns editing properties
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Properties")]
        public OpDateEditRepositoryItem Properties
        {
            // The as cast yields null rather than throwing if the base properties object is of
            // another type.
            get { return base.Properties as OpDateEditRepositoryItem; }
        }
        #endregion

        [Browsable(false)]
        public bool IsDateEmpty
        {
            // Only a null reference counts as empty; any DateTime held in EditValue reports false.
            get { return EditValue == null; }
        }

        protected override Padding DefaultMargin
        {
            get { return OptimaLayout.DefaultEditorMargin; }
        }

        /// <summary>
        /// The custom branch runs only when the key is not yet handled, the editor is not
        /// read-only, null input is allowed and the whole text is selected. In that branch base
        /// handling is skipped for every key, not just the ones in the switch.
        /// </summary>
        protected override void OnEditorKeyDownProcessNullInputKeys(KeyEventArgs e)
        {
            if (!e.Handled && !Properties.IsNowReadOnly && Properties.GetNullInputAllowed() &&
                this.SelectedText == Text
            )
            {
                switch (e.KeyCode)
                {
                    case Keys.Delete:
                    case Keys.D0:
                        // Delete or the 0 key with everything selected clears the value to null.
                        // The mask box is then refreshed so the shown text follows at once.
                        EditValue = null;
                        UpdateMaskBoxDisplayText();
                        e.Handled = true;
                        break;
                    case Keys.Help:
                        // do nothing
                        break;
                }
            }
            else
                base.OnEditorKeyDownProcessNullInputKeys(e);
        }
        
        #region accessibility

        private OpDateEditAccessible accessibleInstance;

        protected override BaseAccessible CreateAccessibleInstance()
        {
            // Created on the first request and reused afterwards, so every caller gets the same
            // accessible object.
            accessibleInstance = accessibleInstance ?? new OpDateEditAccessible(this);
            return accessibleInstance;
        }
    
        readonly OpImageFromGlobalResourceManager imageManager = OpImageFromGlobalResourceManager.Instance;

        /// <summary>
        /// Name of the image taken from global resources, or null once an image is set through
        /// BackgroundImageFromLocalResource.
        /// </summary>
        private string backgroundImageFromGlobalResourceName;

        public void DoSpinPublic(bool up)
        {
            // Exposes the protected DoSpin so outside code can step the date up or down as one
            // spin button press would.
            DoSpin(up);
        }

        public bool PerformDefaultAction()
        {
            // Opens the calendar popup and reports true. If the popup is already open, nothing
            // happens and it reports false.
            if (!IsPopupOpen)
            {
                DoShowPopup();
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Allows to set background image from local resources
        /// </summary>
        [Description("Gets or sets the background image from local resources")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Localizable(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DefaultValue(null)]
        [Category("Appearance")]
        public Image BackgroundImageFromLocalResource
        {
            get { return imageManager.GetBackgroundImageFromLocalResource(this); }
            // Setting a local image drops the global resource name, so the BackgroundImage string
            // reads null afterwards.
            set
            {
                base.BackgroundImage = value;
                backgroundImageFromGlobalResourceName = null;
            }
        }

        [Localizable(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DefaultValue(null)]
        [Category("Appearance")]
        [Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Gets or sets the background image from remote resources")]
        public string BackgroundImage
        {
            get
            {
                return backgroundImageFromGlobalResourceName;
            }
            // Stores the name first, then loads the image with ResourceManager.GetImage and puts
            // it on the base control.
            set
            {
                backgroundImageFromGlobalResourceName = value;
                base.BackgroundImage = ResourceManager.GetImage( value );
            }
        }

        [Description("Background image shown on control")]
        [Category("Appearance")]
        [ReadOnly(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image BackgroundImageBase
        {
            get
            {
                if (base.BackgroundImage != null)
                    return base.BackgroundImage;
                return null;
            }
            set { base.BackgroundImage = value; }
        }


        [Localizable(true)]
        [DefaultValue (null)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Browsable(false)]
        public Image BackgroundImageSerialized
        {
            get { return imageManager.GetBackgroundImageSerialized( this ); }
            set { base.BackgroundImage = value; }
        }


        /// <param name="clearImage">if true, clears <see cref="BackgroundImage" />; otherwise sets it to default</param>
        public void ClearBackgroundImageFromGlobalResource(bool clearImage)
        {
            // The name field is passed by reference so the image manager can reset it together
            // with the image.
            imageManager.ClearBackgroundImageRemoteResource(this, clearImage, ref backgroundImageFromGlobalResourceName);
        }
        #endregion
        #region readonly support - extended

        /// <summary>
        /// Key into the component's Events list; one static object serves all instances.
        /// </summary>
        private static readonly object EVENT_ReadOnlyChanged = new object();

        [Description("Tryb tylko do odczytu został zmieniony.")]
        [Category("Behavior")]
        public event EventHandler ReadOnlyChanged
        {
            add { Events.AddHandler(EVENT_ReadOnlyChanged, value); }
            remove { Events.RemoveHandler(EVENT_ReadOnlyChanged, value); }
        }

        protected void OnReadOnlyChanged(EventArgs e)
        {
            // Reads the handler from the Events list, which stays empty until something subscribes
            // through ReadOnlyChanged.
            var handler = Events[EVENT_ReadOnlyChanged] as EventHandler;
            if (handler != null) handler(this, e);
        }
           
        [DefaultValue(false)]
        [Description("Tryb tylko do odczytu.")]
        [Category("Behavior")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ReadOnly
        {
            // Stored on Properties. ReadOnlyChanged is raised only when this setter changes the
            // value; writing Properties.ReadOnly directly raises nothing here.
            get { return Properties.ReadOnly; }
            set
            {
                if (ReadOnly == value)
                    return;

                Properties.ReadOnly = value;
                OnReadOnlyChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Defaults to true; the setter only stores the value.
        /// </summary>
        private bool tabStopWhenEditable = true;
        [Description("Czy zatrzymywanie Tab-a przez kontrolkę powinno być uzależnione od tego czy jest ReadOnly")]
        [Category("Behavior")]
        [DefaultValue(true)]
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
        #region enter support

        /// <summary>
        /// Stored flag, false by default; no other code in this class reads it.
        /// </summary>
        private bool enterProcess = false;
        [Category("Behavior")]
        [Description("Czy wciśnięcie klawisza ENTER ma być zawsze przekazywane do kontrolki")]
        [DefaultValue(false)]
        public bool EnterProcess
        {
            get { return enterProcess; }
            set { enterProcess = value; }
        }

        bool IEnterValidateControl.ValidateOnEnterKey
        {
            // Backed by Properties.ValidateOnEnterKey, the same flag OnEditorKeyDown checks for
            // the Return key.
            get { return this.Properties.ValidateOnEnterKey; }
            set { this.Properties.ValidateOnEnterKey = value; }
        }
        #endregion

        #region Filter Refresh

        private static readonly object EVENT_RefreshFiltering = new object();

        /// <summary>
        /// True only while the base key-down call for Return runs with ValidateOnEnterKey on. If
        /// validation completes inside that call, the filter refresh receives true.
        /// </summary>
        private bool validateOnEnterKeyPress = false;

        event EventHandler<Priteno.Common.View.WinForms.Controls.RefreshFilteringEventArgs>
            Controls.Infrastructure.IFilterElementControl.RefreshFiltering
        {
            add { Events.AddHandler(EVENT_RefreshFiltering, value); }
            remove { Events.RemoveHandler(EVENT_RefreshFiltering, value); }
        }

        protected override void OnValidated(EventArgs e)
        {
            // Base validation finishes first, so handlers of RefreshFiltering see the validated
            // value.
            base.OnValidated(e);
            RefreshFilter(validateOnEnterKeyPress);
        }

        private void RefreshFilter(bool NoSynchronization)
        {
            // The argument is passed into RefreshFilteringEventArgs; nothing is raised when no
            // handler is subscribed.
            var handler = (EventHandler<Priteno.Common.View.WinForms.Controls.RefreshFilteringEventArgs>)Events[EVENT_RefreshFiltering];
            if (handler != null)
            {
                handler(this, new Priteno.Common.View.WinForms.Controls.RefreshFilteringEventArgs(NoSynchronization));
            }
        }
        #endregion
        #region new vista/classic form support

        protected override PopupBaseForm CreatePopupForm()
        {
            // The Vista style popup is chosen when Properties is in Vista display mode; otherwise
            // the classic date popup is used.
            if (Properties.IsVistaDisplayMode())
                return new VistaPopupDateEditForm(this);
            else
                return new PopupDateEditForm(this);
        }
        #endregion

        protected override void OnMinMaxChanged()
        {
            // When the current EditValue may not be null, the date is pulled into the new range.
            // Base handling is not called.
            if (!Properties.AllowNullValue(EditValue))
                DateTime = Properties.CorrectValue(DateTime);
        }

        private bool _locked = false;
        bool ILockable.Locked
        {
            get { return _locked; }
            set
            {
                // While locked, the Selectable and UserMouse styles are turned off; unlocking
                // turns both back on.
                _locked = value;
                SetStyle(ControlStyles.Selectable, !_locked);
                SetStyle(ControlStyles.UserMouse, !_locked);
            }
        }

        #region settings support

        [Description("Czy zapamiętywać ustawienia dla kontrolki")]
        [DefaultValue(ControlSettingPersistenceMode.Never)]
        [Category("Settings")]
        public ControlSettingPersistenceMode PersistenceMode { get; set; }

        public void SaveDefaultSettings(IControlSettings settings)
        {
            // Saves the date as its tick count written as a decimal string.
            settings.Default = DateTime.Ticks.ToString();
        }

        public void LoadDefaultSettings(IControlSettings settings)
        {
            // Reads a date from the settings under an empty key, passing the current DateTime as
            // the second argument.
            DateTime = settings.GetDateTime(string.Empty, DateTime);
        }
        #endregion
        [Category("Data")]
        [Description("Po zmianie EditValue")]
        public new event EventHandler AfterEditValueChanged
        {
            // Hides the base event and forwards subscriptions to Properties.AfterEditValueChanged.
            add { Properties.AfterEditValueChanged += value; }
            remove { Properties.AfterEditValueChanged -= value; }
        }

        #region Context menu items

        protected override DXPopupMenu CreateMenu()
        {
            // Keeps the base menu and appends a calendar item that starts a new group, opens the
            // popup and shows Alt+Down as its shortcut.
            var result = base.CreateMenu();
            var calendarItem = new DXMenuItemTextEdit(0, CalendarClick, Optima.Common.View.WinForms.Properties.Resources.Kalend16);
            calendarItem.Caption = OpDateEditResources.Calendar;
            calendarItem.UpdateElement = new MenuItemUpdateElement(calendarItem, CalendarItemUpdateElement);
            calendarItem.Shortcut = Shortcut.AltDownArrow;
            calendarItem.BeginGroup = true;
            result.Items.Add(calendarItem);

            return result;
        }

        private void CalendarItemUpdateElement(DXMenuItem sender, EventArgs e)
        {
            // Called to refresh the item, which is disabled while Properties.ReadOnly is set.
            sender.Enabled = !Properties.ReadOnly;
        }

        private void CalendarClick(object sender, EventArgs e)
        {
            DoShowPopup();
        }
        #endregion

        #region Mouse/Keyboard events

        protected override void OnEditorKeyDown(KeyEventArgs e)
        {
            // The flag must be set before the base call because validation started by Return can
            // run inside it, and it is cleared right after. Ctrl+Space then opens the popup if
            // nothing handled the key.
            if (e.KeyData == Keys.Return && Properties.ValidateOnEnterKey)
            {
                validateOnEnterKeyPress = true;
            }
            base.OnEditorKeyDown(e);
            validateOnEnterKeyPress = false;

            if (!e.Handled && e.KeyData == (Keys.Space | Keys.Control))
            {
                ShowPopup();
                e.Handled = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The flag is set before anything else. The timer is unhooked and disposed only on
            // explicit disposal, before base disposal runs.
            fDisposing = true;
            if (disposing && spinTimer != null)
            {
                spinTimer.Tick -= OnSpinTimerTick;
                spinTimer.Dispose();
                spinTimer = null;
            }

            base.Dispose(disposing);
        }

        protected enum SpinButtonEnum
        {
            None,
            Increment,
            Decrement
        }

        /// <summary>
        /// Only buttons inside a spin button group count. Plus or Right maps to Increment, Minus or
        /// Left to Decrement, and anything else, including null info, to None.
        /// </summary>
        protected SpinButtonEnum GetSpinButton(EditorButtonObjectInfoArgs info)
        {
            if (info != null && info.ParentButtonInfo is SpinButtonObjectInfoArgs)
            {
                // We process buttons, which only left and right of editor text area
                if (info.Button.Kind == ButtonPredefines.Plus || info.Button.Kind == ButtonPredefines.Right)
                {
                    return SpinButtonEnum.Increment;
                }
                else
                    if (info.Button.Kind == ButtonPredefines.Minus || info.Button.Kind == ButtonPredefines.Left)
                    {
                        return SpinButtonEnum.Decrement;
                    }
            }
            return SpinButtonEnum.None;
        }

        /// <summary>
        /// Spin buttons act on press, through OnPressButton, so their clicks skip base handling to
        /// avoid a second step.
        /// </summary>
        protected override void OnClickButton(EditorButtonObjectInfoArgs buttonInfo)
        {
            // spin is processed in OnPressButton
            if (!(buttonInfo.ParentButtonInfo is SpinButtonObjectInfoArgs))
            {
                base.OnClickButton(buttonInfo);
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // After base handling, an undo key reverts the text only when the mask is a DateTime
            // or DateTimeAdvancingCaret mask and an undo is available.
            base.OnKeyDown(e);
            if (e.KeyData.IsUndo())
                TryUndoForDateMask();
        }

        private void TryUndoForDateMask()
        {
            if (CanUndo && Properties.Mask.MaskType.In(MaskType.DateTimeAdvancingCaret, MaskType.DateTime))
                Undo();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Releasing the left button ends the repeat started by a spin button press.
            if (e.Button == MouseButtons.Left)
                StopSpinTimer();

            base.OnMouseUp(e);
        }

        protected override void OnPressButton(EditorButtonObjectInfoArgs buttonInfo)
        {
            if (buttonInfo.ParentButtonInfo is SpinButtonObjectInfoArgs)
            {
                // Increment steps up; any other result, None included, steps down.
                if (GetSpinButton(buttonInfo) == SpinButtonEnum.Increment)
                {
                    OnPressSpinUp();
                }
                else
                    OnPressSpinDown();
            }
            else
                base.OnPressButton(buttonInfo);
        }

        /// <summary>
        /// One step happens at once, then the timer repeats it while the button stays held. Nothing
        /// happens in read-only mode.
        /// </summary>
        protected virtual void OnPressSpinDown()
        {
            if (!ReadOnly)
            {
                DoSpin(false);
                StartSpinTimer(SpinButtonEnum.Decrement);
            }
        }

        protected virtual void OnPressSpinUp()
        {
            if (!ReadOnly)
            {
                DoSpin(true);
                StartSpinTimer(SpinButtonEnum.Increment);
            }
        }

        protected virtual void OnSpinTimerTick(object sender, EventArgs e)
        {
            // The pressed button is where the press began, and the hot button is the one under the
            // pointer now.
            var primaryBtn = GetSpinButton((ViewInfo.PressedInfo.HitObject as EditorButtonObjectInfoArgs));
            var secondaryBtn = GetSpinButton(ViewInfo.HotInfo.HitObject as EditorButtonObjectInfoArgs);

            if (SpinTimerAction == SpinButtonEnum.None || primaryBtn == SpinButtonEnum.None)
            {
                StopSpinTimer();
            }
            // increment spin frequency
            if (secondaryBtn == primaryBtn)
            {
                switch (SpinTimerAction)
                {
                    case SpinButtonEnum.Increment:
                        DoSpin(true);
                        break;
                    case SpinButtonEnum.Decrement:
                        DoSpin(false);
                        break;
                }
                int newInterval = SpinTimer.Interval - TimerDecrementValue;
                if (newInterval < 10)
                {
                    newInterval = 10;
                }

                SpinTimer.Interval = newInterval;
            }
        }
        #endregion

        protected override void OnSpin(SpinEventArgs e)
        {
            // In read-only mode the spin is marked handled and the value stays unchanged.
            // Otherwise the base spin runs and a value changed notice is raised through
            // Properties.
            if (!ReadOnly)
            {
                base.OnSpin(e);
                Properties.RaiseValueChanged();
            }
            else
            {
                e.Handled = true;
            }
        }

        #region spin timer

        /// <summary>
        /// A WinForms timer, so its ticks run on the UI thread along with the mouse handlers that
        /// stop it.
        /// </summary>
        private Timer spinTimer = new Timer();

        private SpinButtonEnum spinTimerAction = SpinButtonEnum.None;

        protected virtual void StartSpinTimer(SpinButtonEnum action)
        {
            if (ReadOnly || action == SpinButtonEnum.None)
            {
                StopSpinTimer();
            }
            else
            {
                // Each new press resets the interval to the start value, so acceleration starts
                // over rather than carrying over from an earlier press.
                SpinTimer.Interval = TimerStartValue;
                spinTimerAction = action;
                SpinTimer.Start();
            }
        }

        protected virtual void StopSpinTimer()
        {
            // Clearing the action to None before stopping makes a late tick find no action and
            // stop again.
            spinTimerAction = SpinButtonEnum.None;
            SpinTimer.Stop();
        }

        protected virtual Timer SpinTimer
        {
            get { return spinTimer; }
        }

        protected SpinButtonEnum SpinTimerAction
        {
            get { return spinTimerAction; }
        }

        /// <summary>
        /// Amount in milliseconds taken off the interval after each repeat; virtual so subclasses
        /// can change the speed-up.
        /// </summary>
        protected virtual int TimerDecrementValue
        {
            get { return 50; }
        }

        protected virtual int TimerStartValue
        {
            // Interval in milliseconds before the first repeat after a press.
            get { return 500; }
        }
        #endregion

        internal void RecalculatePopupSize()
        {
            // Recomputes the popup size only while the popup is shown; it does nothing otherwise.
            if (IsPopupOpen)
            {
                PopupForm.CalcFormSize();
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
                // Writes are ignored while the counter is nonzero, which holds during
                // OnValidating, so validation leaves the modified flag unchanged.
                if (allowMaskDisplayTextChanged)
                {
                    base.IsModified = value;
                }
            }
        }

        protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
        {
            // Raising the counter before base validation and lowering it in finally keeps it
            // balanced even if validation throws. Since it is a counter, nested calls are allowed.
            PreventMaskDisplayTextChanged();
            try
            {
                base.OnValidating(e);
            }
            finally
            {
                AllowMaskDisplayTextChangedOnce();
            }
        }

        private int preventMaskDisplayTextChangedCounter = 0;

        private bool allowMaskDisplayTextChanged => preventMaskDisplayTextChangedCounter == 0;

        private void AllowMaskDisplayTextChangedOnce()
        {
            preventMaskDisplayTextChangedCounter--;
        }

        private void PreventMaskDisplayTextChanged()
        {
            preventMaskDisplayTextChangedCounter++;
        }

        object IEmptyValueProvider.EmptyValue
        {
            get
            {
                // Same value the constructor stores as the initial edit value at run time.
                return Properties.NullDate;
            }
        }

        /// <summary>
        /// This and the following explicit interface members forward each event subscription or
        /// property access unchanged to the matching base or class member.
        /// </summary>
        event DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler IConfigItemPeriodDate.CustomDisplayText
        {
            add
            {
                base.CustomDisplayText += value;
            }

            remove
            {
                base.CustomDisplayText -= value;
            }
        }

        /// <summary>
        /// Reads and writes the editor's DateTime, so range correction and change events behave as
        /// for a direct assignment.
        /// </summary>
        DateTime IConfigItemPeriodDate.DateTime
        {
            get
            {
                return DateTime;
            }

            set
            {
                DateTime = value;
            }
        }

        /// <summary>
        /// Subscriptions go straight to the base EditValueChanged event.
        /// </summary>
        event EventHandler IEditValueView.EditValueChanged
        {
            add
            {
                base.EditValueChanged += value;
            }

            remove
            {
                base.EditValueChanged -= value;
            }
        }

        bool IEditValueView.Visible
        {
            get
            {
                return Visible;
            }
        }

        string INamedValue.Name
        {
            get
            {
                return base.Name;
            }
        }

        /// <summary>
        /// Same backing DateTime as IConfigItemPeriodDate.DateTime.
        /// </summary>
        DateTime IDateControl.DateTime
        {
            get
            {
                return DateTime;
            }

            set
            {
                DateTime = value;
            }
        }

        event EventHandler IDateControl.DateTimeChanged
        {
            add
            {
                base.DateTimeChanged += value;
            }

            remove
            {
                base.DateTimeChanged -= value;
            }
        }

        /// <summary>
        /// Error text and icon are the base editor's own, so setting them through the interface
        /// shows the editor's normal error indicator.
        /// </summary>
        string IErrorControl.ErrorText
        {
            get
            {
                return base.ErrorText;
            }

            set
            {
                base.ErrorText = value;
            }
        }

        Image IErrorControl.ErrorIcon
        {
            get
            {
                return base.ErrorIcon;
            }

            set
            {
                base.ErrorIcon = value;
            }
        }

        event DevExpress.XtraEditors.Controls.InvalidValueExceptionEventHandler IErrorControl.InvalidValue
        {
            add
            {
                base.InvalidValue += value;
            }

            remove
            {
                base.InvalidValue -= value;
            }
        }
    }
}
