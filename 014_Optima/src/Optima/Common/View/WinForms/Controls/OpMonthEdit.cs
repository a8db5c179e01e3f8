/*
 * Lets the user pick a month and year with a month drop-down, a year spinner and previous/next
 * buttons, all backed by one stored DateTime. Every edit path funnels into the Date setter: the
 * buttons, both editors, the Month, Year, EditValue and IDateControl setters, and settings
 * loading. That setter lets DateChanging listeners cancel, checks the range, stores the value
 * through ToMonthStart, then refreshes the editors and raises DateChanged, RefreshFiltering and
 * AfterEditValueChanged. Two flags stop feedback loops between the editors and the setter. The
 * control also adds read-only locking, background images from resources, error display and
 * settings persistence.
 */
using static Priteno.Common.View.WinForms.Controls.ControlReadOnlyExtensions;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using MonthEditDesigners;
using Optima.Common.Helpers;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Design.Editors;
using Optima.Common.View.WinForms.Settings.View;
using ButtonPredefines = DevExpress.XtraEditors.Controls.ButtonPredefines;

using OpImageFromGlobalResourceManager = Priteno.Common.View.WinForms.Controls.Infrastructure.OpImageFromGlobalResourceManager;
using RefreshFilteringEventArgs = Priteno.Common.View.WinForms.Controls.RefreshFilteringEventArgs;
namespace Optima.Common.View.WinForms.Controls
{
    /// <summary>
    /// The toolbox icon comes from the DevExpress DateEdit bitmap, and MonthEditDesigner supplies
    /// design-time behaviour.
    /// </summary>
    [ToolboxBitmap(typeof(DevExpress.XtraEditors.DateEdit), "Bitmaps256.DateEdit.bmp")]
    [Designer(typeof(MonthEditDesigner))]
    [ToolboxItem(true)]
    public class OpMonthEdit : OpUserControl, IGlobalResourceBackgroundImage, IReadOnlySupport, IFilterElementControl, IEditValueControl, IEditValueView, INamedValue, IConfigItemDate, IDateControl, IErrorControl, IPersistDefaultSettings
    {
        /// <summary>
        /// Shared singleton that resolves and clears background images for this control.
        /// </summary>
        private readonly OpImageFromGlobalResourceManager _opImageFromGlobalResourceManager = OpImageFromGlobalResourceManager.Instance;

        /// <summary>
        /// Starts at the start of today's month, so a new control shows the current month before
        /// any value is assigned.
        /// </summary>
        private DateTime _date = DateTimeExtensions.Today.ToMonthStart();
        /// <summary>
        /// True only while OnDateChanged pushes an accepted date into the editors. The editor and
        /// button handlers check it so their change events do not write the date back.
        /// </summary>
        private bool _updatingDate;
        private bool _disableDateChange;
        private bool _disableMonthChoice;
        private bool _useCurrentDate = true;
        /// <summary>
        /// True only while the Date setter restores the editors after a rejected value. Writes to
        /// Date that re-enter during that restore return immediately.
        /// </summary>
        private bool _internalChange;

        private IContainer _components = null;

        private static readonly int LastMonth = 12;
        private static readonly int FirstMonth = 1;
        /// <summary>
        /// The year bounds come from the same minimum and maximum the Date setter enforces, so the
        /// buttons stop before they reach a value the setter would reject.
        /// </summary>
        private static readonly int LastYear = DateTimeExtensions.DefaultMaxValue.Year;
        private static readonly int FirstYear = DateTimeExtensions.DefaultMinValue.Year;

        public OpMonthEdit()
        {
            InitializeComponent();
            InitMonths();
            OnUseCurrentDateChanged(EventArgs.Empty);
            // Sends the initial value through the full setter so the drop-down and spinner show it
            // and change listeners run once.
            Date = _date;
            // A new control does not remember its settings unless PersistenceMode is changed
            // later.
            PersistenceMode = ControlSettingPersistenceMode.Never;
        }

        static OpMonthEdit()
        {
            // Registers, for this control type, a default-value factory that returns today and a
            // dynamic-parameter value type of DateTime.
            DefaultRegistrationInfo<Control, object>.Register<DateTime>(typeof(OpMonthEdit), () => DateTimeExtensions.Today);
            DefaultRegistrationInfo<Control, DynamicVariableValueType>.Register(typeof(OpMonthEdit), DynamicVariableValueType.DateTime);
        }

        #region OpMonthEdit Events
        // Handlers for the different events, all event assesors must be atomic operations !!!
        [Category("Date"), Description("Czy dezaktywować wybór dat")]
        [DefaultValue(false)]
        public bool DisableDateChange
        {
            get => _disableDateChange;
            set
            {
                _disableDateChange = value;
                // Disabling date change also turns on month-only-by-year stepping. Enabling it
                // again also clears that flag, overriding an earlier DisableMonthChoice.
                _disableMonthChoice = value;

                uxSelMonth.ReadOnly = value;
                uxSelYear.ReadOnly = value;

                uxNextBtn.ReadOnly = value;
                uxPrevBtn.ReadOnly = value;
            }
        }

        [Category("Date"), Description("Czy dezaktywować wybór miesięcy")]
        [DefaultValue(false)]
        public bool DisableMonthChoice
        {
            get => _disableMonthChoice;
            set
            {
                _disableMonthChoice = value;
                uxSelMonth.ReadOnly = value;
                // Any assignment, true or false, moves the date to January of the current year.
                // With month choice off, the date is always January and the arrows step whole
                // years.
                Month = 1;
            }
        }

        [Category("Date"), Description("Miesiąc reperezentowany w kontrolce")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Month
        {
            get => Date.Month;
            // Goes through SetValue, so a month outside 1–12 makes the DateTime constructor throw
            // before the Date setter runs.
            set => SetValue(Year, value);
        }

        [DesignOnly(true)]
        [RefreshProperties(RefreshProperties.All)]
        [Category("Date"), Description("Czy ma być używana data aktualna, jeśli nie, wówczas zapisana będzie data z własciwości Date"),  DefaultValue(true)]
        public bool UseCurrentDate
        {
            get => _useCurrentDate;
            set
            {
                // UseCurrentDateChanged is raised only when the value actually changes.
                if (_useCurrentDate != value)
                {
                    _useCurrentDate = value;
                    OnUseCurrentDateChanged(EventArgs.Empty);
                }
            }
        }

        [Category("Date"), Description("Rok reperezentowany w kontrolce")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Year
        {
            get => Date.Year;
            set => SetValue(value, Month);
        }

        /// <summary>
        /// Three pixels of margin on the left and right, none on the top and bottom.
        /// </summary>
        protected override Padding DefaultMargin => new Padding(3, 0, 3, 0);

        protected override bool LazyScale => true;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime Date
        {
            get { return _date; }
            set
            {
                // Writes that re-enter while a rejected value is being undone are ignored.
                // Otherwise, setting the editors would loop back into this setter.
                if (_internalChange) return;
                var e = new CancelEventArgs();
                OnDateChanging(e);
                // The range check uses the raw value, before normalisation. A cancelled or
                // out-of-range value leaves _date as it was.
                if ((e.Cancel == false) && (value >= DateTimeExtensions.DefaultMinValue && value <= DateTimeExtensions.DefaultMaxValue))
                {
                    // Only the normalised value is stored. For example, SetValue(2024, 5) passes 1
                    // May 2024 to this setter.
                    _date = value.ToMonthStart();
                    OnDateChanged(EventArgs.Empty);
                }
                else
                {
                    _internalChange = true;
                    // Puts the editors back to the stored date, so the control does not keep
                    // showing a year or month that was refused.
                    UpdateViewFromValue();
                    _internalChange = false;
                }
            }
        }

        /// <summary>
        /// Zdarzenie uruchamia się po każdej zmianie wartości miesiąca lub roku
        /// </summary>
        [Category("Date"), Description("Zdarzenie zmiany daty w kontrolce")]
        public event EventHandler DateChanged;

        /// <summary>
        /// Zdarzenie uruchama się przed zmianą wartości miesiąca lub roku. Przed zmianą można zatrzymać ewentualną zmianę ustawiając wartość e.Cancel=true;
        /// </summary>
        [Category("Date"), Description("Zdarzenie przed zmianą daty w kontrolce")]
        public event CancelEventHandler DateChanging;

        /// <summary>
        /// Wywołuje zdarzenie DateChanged i jeżeli wymagane jest przez nadrzędne zdarzenia ustawia właściwości odpowiedzialne za odświeżenie wyświetlania daty w kontrolce
        /// </summary>
        /// <param name="e">Dodatkowe infromacje zdarzenia</param>
        protected virtual void OnDateChanged(EventArgs e)
        {
            // The flag makes the editor handlers ignore the changes they receive while the view is
            // refreshed.
            _updatingDate = true;
            UpdateViewFromValue();
            _updatingDate = false;
            // Listeners see the editors already updated. Filtering is notified as a non-internal
            // change, and AfterEditValueChanged is raised last.
            DateChanged?.Invoke(this, e);
            OnRefreshFiltering(false);

            OnAfterEditValueChanged(e);
        }

        protected virtual void OnDateChanging(CancelEventArgs e)
        {
            DateChanging?.Invoke(this, e);
        }
        #endregion

        #region Handlers
        private void InitMonths()
        {
            // Index i-1 holds month i. The selection handler and UpdateViewFromValue both depend
            // on this mapping.
            var monthItems = uxSelMonth.Properties.Items;
            monthItems.Clear();
            for (var i = 1; i <= 12; i++)
                monthItems.Add(i.ToMonthName(false));
        }

        private void uxNextBtn_Click(object sender, EventArgs e)
        {
            if (!_updatingDate)
                if (_disableMonthChoice)
                {
                    // With month choice disabled, Next moves a whole year and stops in LastYear.
                    if (Date.Year < LastYear)
                        Date = _date.AddYears(1);
                }
                else
                {
                    // Steps one month. For example, 1 December 2024 becomes 1 January 2025. In
                    // December of LastYear both tests fail and nothing happens.
                    if (Date.Year < LastYear || Date.Month < LastMonth)
                        Date = _date.AddMonths(1);
                }
        }

        private void uxPrevBtn_Click(object sender, EventArgs e)
        {
            if (!_updatingDate)
                if (_disableMonthChoice)
                {
                    // Mirror of Next: with month choice disabled, Prev moves back a year and stops
                    // in FirstYear.
                    if (Date.Year > FirstYear)
                        Date = _date.AddYears(-1);
                }
                else
                {
                    // In January of FirstYear both tests fail and the date does not move. Any
                    // other month steps back one, and 1 January 2025 becomes 1 December 2024.
                    if (Date.Year > FirstYear || Date.Month > FirstMonth)
                        Date = _date.AddMonths(-1);
                }
        }

        private void uxSelMonth_SelectedValueChanged(object sender, EventArgs e)
        {
            if (!_updatingDate)
                SetValue(_date.Year, uxSelMonth.SelectedIndex + 1);
        }

        private void uxSelYear_EditValueChanged(object sender, EventArgs e)
        {
            if (!_updatingDate)
                SetValue((int) uxSelYear.Value, _date.Month);
        }
        #endregion
        

        private void SetValue(int year, int month)
        {
            // Always day 1. A month outside 1–12 or a year outside 1–9999 makes the DateTime
            // constructor throw.
            Date = new DateTime(year, month, 1);
        }

        private void UpdateViewFromValue()
        {
            // Setting these editors raises their change events. The callers set _updatingDate or
            // _internalChange first, so those events do not feed back into Date.
            uxSelYear.Value = Convert.ToDecimal(_date.Year);
            uxSelMonth.SelectedIndex = _date.Month - 1;
        }

        [RefreshProperties(RefreshProperties.Repaint)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Localizable(true)]
        [DefaultValue(null)]
        [Category("Appearance")]
        [Description("Gets or sets the background image from local resources")]
        public Image BackgroundImageFromLocalResource
        {
            // Reading goes through the shared manager. Setting stores the image directly and drops
            // the resource reference, so BackgroundImage then returns null.
            get => _opImageFromGlobalResourceManager.GetBackgroundImageFromLocalResource(this);
            set
            {
                base.BackgroundImage = value;
                _backgroudImageRef = null;
            }
        }

        [Localizable(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(UITypeEditor))]
        [Description("Gets or sets the background image from remote resources")]
        [Category("Appearance")]
        [DefaultValue(null)]
        public string BackgroundImage
        {
            // Holds a resource key rather than an image. Setting it resolves the key through
            // ResourceManager.GetImage and shows the result as the base background.
            get => _backgroudImageRef;
            set
            {
                _backgroudImageRef = value;
                base.BackgroundImage = ResourceManager.GetImage(value);
            }
        }

        [ReadOnly(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Appearance")]
        [Description("Background image shown on control")]
        public Image BackgroundImageBase
        {
            // Gives direct access to the inherited image without the resource-reference handling.
            get => base.BackgroundImage;
            set => base.BackgroundImage = value;
        }

        [RefreshProperties(RefreshProperties.Repaint)]
        [Localizable(true)]
        [Browsable(false)]
        [DefaultValue(null)]
        public Image BackgroundImageSerialized
        {
            get => _opImageFromGlobalResourceManager.GetBackgroundImageSerialized(this);
            set => base.BackgroundImage = value;
        }

        public void ClearBackgroundImageFromGlobalResource(bool clearImage)
        {
            // The field is passed by reference so the manager can reset the stored key itself.
            _opImageFromGlobalResourceManager.ClearBackgroundImageRemoteResource(this, clearImage, ref _backgroudImageRef);
        }

        #region Implementation of IReadOnlySupport
        [Category("Behavior"), Description("Tryb tylko do odczytu został zmieniony.")]
        public event EventHandler ReadOnlyChanged
        {
            // Handlers live in the control's Events list under a static key, not in a delegate
            // field.
            add => Events.AddHandler(_readOnlyChanged, value);
            remove => Events.RemoveHandler(_readOnlyChanged, value);
        }

        protected void OnReadOnlyChanged(EventArgs e)
        {
            // When no handler is registered, the lookup gives null, the pattern does not match and
            // nothing is raised.
            if (Events[_readOnlyChanged] is EventHandler handler)
            {
                handler(this, e);
            }
        }

        [DefaultValue(false), Category("Behavior"), Description("Tryb tylko do odczytu.")]
        public bool ReadOnly
        {
            get => _readOnly;
            set
            {
                // Only a real change locks or unlocks the child editors, changes TabStop and
                // raises ReadOnlyChanged. This is separate from DisableDateChange, which only sets
                // ReadOnly on the four child editors.
                if (_readOnly != value)
                {
                    _readOnly = value;
                    Controls.LockRecursive(value);
                    TabStop = !value;
                    OnReadOnlyChanged(EventArgs.Empty);
                }
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object EditValue
        {
            get => Date;
            set
            {
                // Values that are not a DateTime, null included, are ignored without error.
                if (value is DateTime dt)
                {
                    Date = dt;
                }
            }
        }

        public event EventHandler EditValueChanged
        {
            // Alias of DateChanged, so subscribers get the same events in the same order.
            add => DateChanged += value;
            remove => DateChanged -= value;
        }
        #endregion

        #region IFilterElementControl Members

        /// <summary>
        /// Odświerzenie elementów filtrujących
        /// </summary>
        event EventHandler<RefreshFilteringEventArgs> IFilterElementControl.RefreshFiltering
        {
            add => Events.AddHandler(_refreshFiltering, value);
            remove => Events.RemoveHandler(_refreshFiltering, value);
        }

        private void OnRefreshFiltering(bool isInternalChange)
        {
            if (Events[_refreshFiltering] is EventHandler<RefreshFilteringEventArgs> handler)
            {
                // Always passes false as the internal-change flag, because OnDateChanged is the
                // only caller.
                handler(this, new RefreshFilteringEventArgs(isInternalChange));
            }
        }

        #endregion

        public event EventHandler<EventArgs> UseCurrentDateChanged
        {
            add => Events.AddHandler(KeyUseCurrentDateChanged, value);
            remove => Events.RemoveHandler(KeyUseCurrentDateChanged, value);
        }

        private void OnUseCurrentDateChanged(EventArgs e)
        {
            if (Events[KeyUseCurrentDateChanged] is EventHandler<EventArgs> handler)
            {
                handler(this, e);
            }
        }


        #region Implementation of IConfigItemDate

        DateTime IDateControl.DateTime
        {
            // Alias of Date for code that works through IDateControl.
            get => Date;
            set => Date = value;
        }

        event EventHandler IDateControl.DateTimeChanged
        {
            add => DateChanged += value;
            remove => DateChanged -= value;
        }
        #endregion

        #region IErrorControl Members

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ErrorText
        {
            // Errors are shown on the month drop-down only; the year spinner and buttons have
            // none.
            get => uxSelMonth.ErrorText;
            set => uxSelMonth.ErrorText = value;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image ErrorIcon
        {
            get => uxSelMonth.ErrorIcon;
            set => uxSelMonth.ErrorIcon = value;
        }

        event InvalidValueExceptionEventHandler IErrorControl.InvalidValue
        {
            add => uxSelMonth.InvalidValue += value;
            remove => uxSelMonth.InvalidValue -= value;
        }

        #endregion

        [Category("Settings"), Description("Czy zapamiętywać ustawienia dla kontrolki"), DefaultValue(ControlSettingPersistenceMode.Never)]
        public ControlSettingPersistenceMode PersistenceMode
        {
            get => _persistenceMode;
            set => _persistenceMode = value;
        }

        public void SaveDefaultSettings(IControlSettings settings)
        {
            // Saves the date as a tick count in text form.
            settings.Default = Date.Ticks.ToString();
        }

        public void LoadDefaultSettings(IControlSettings settings)
        {
            // The current date is passed as the fallback for GetDateTime. The result passes
            // through the Date setter, so listeners can still refuse it.
            Date = settings.GetDateTime(string.Empty, Date);
        }


        public event EventHandler AfterEditValueChanged
        {
            add => Events.AddHandler(_afterEditValueChange, value);
            remove => Events.RemoveHandler(_afterEditValueChange, value);
        }

        /// <summary>
        /// Raised at the end of OnDateChanged, after DateChanged and the filtering refresh.
        /// </summary>
        public void OnAfterEditValueChanged(EventArgs e)
        {
            if (Events[_afterEditValueChange] is EventHandler handler)
            {
                handler(this, e);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this._components != null))
                this._components.Dispose();
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Designer-generated layout. It wires the four child controls' events to the handlers
        /// above, limits the spinner to 1–9999 with four characters, and shows all twelve months
        /// without scrolling.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(OpMonthEdit));
            uxPrevBtn = new OpButton();
            uxSelMonth = new OpDropDown();
            uxSelYear = new OpSpin();
            uxNextBtn = new OpButton();
            ((System.ComponentModel.ISupportInitialize)(uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(uxSelMonth.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(uxSelYear.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            SuspendLayout();
            // 
            // uxStatusMessageProvider
            // 
            uxStatusMessageProvider.SetStatusMessage(uxPrevBtn, resources.GetString("uxPrevBtn.StatusMessage"));
            uxStatusMessageProvider.SetStatusMessage(uxSelMonth, resources.GetString("uxSelMonth.StatusMessage"));
            uxStatusMessageProvider.SetStatusMessage(uxSelYear, resources.GetString("uxSelYear.StatusMessage"));
            uxStatusMessageProvider.SetStatusMessage(uxNextBtn, resources.GetString("uxNextBtn.StatusMessage"));
            // 
            // uxPrevBtn
            // 
            uxPrevBtn.Image = "Vcrback18";
            uxPrevBtn.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxPrevBtn.ImageOptions.Image")));
            resources.ApplyResources(uxPrevBtn, "uxPrevBtn");
            uxPrevBtn.Name = "uxPrevBtn";
            uxPrevBtn.TabStop = false;
            uxPrevBtn.Click += uxPrevBtn_Click;
            // 
            // uxSelMonth
            // 
            resources.ApplyResources(uxSelMonth, "uxSelMonth");
            uxSelMonth.Name = "uxSelMonth";
            uxSelMonth.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(((ButtonPredefines)(resources.GetObject("uxSelMonth.Properties.Buttons")))) });
            uxSelMonth.Properties.DropDownRows = 12;
            uxSelMonth.SelectedValueChanged += uxSelMonth_SelectedValueChanged;
            // 
            // uxSelYear
            // 
            resources.ApplyResources(uxSelYear, "uxSelYear");
            uxSelYear.Name = "uxSelYear";
            uxSelYear.Properties.Appearance.Options.UseTextOptions = true;
            uxSelYear.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            uxSelYear.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(((ButtonPredefines)(resources.GetObject("uxSelYear.Properties.Buttons")))) });
            uxSelYear.Properties.Mask.EditMask = resources.GetString("uxSelYear.Properties.Mask.EditMask");
            uxSelYear.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("uxSelYear.Properties.Mask.PlaceHolder")));
            uxSelYear.Properties.MaxLength = 4;
            uxSelYear.Properties.MaxValue = new decimal(new int[] { 9999, 0, 0, 0 });
            uxSelYear.Properties.MinValue = new decimal(new int[] { 1, 0, 0, 0 });
            uxSelYear.EditValueChanged += uxSelYear_EditValueChanged;
            // 
            // uxNextBtn
            // 
            uxNextBtn.Image = "Vcrplay18";
            uxNextBtn.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxNextBtn.ImageOptions.Image")));
            resources.ApplyResources(uxNextBtn, "uxNextBtn");
            uxNextBtn.Name = "uxNextBtn";
            uxNextBtn.TabStop = false;
            uxNextBtn.Click += uxNextBtn_Click;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(uxPrevBtn);
            Controls.Add(uxSelMonth);
            Controls.Add(uxSelYear);
            Controls.Add(uxNextBtn);
            Name = "OpMonthEdit";
            ((System.ComponentModel.ISupportInitialize)(uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(uxSelMonth.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(uxSelYear.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Child editors created in InitializeComponent. The handlers and UpdateViewFromValue
        /// assume they exist, which the constructor guarantees by calling InitializeComponent
        /// first.
        /// </summary>
        private OpButton uxPrevBtn;
        private OpDropDown uxSelMonth;
        private OpSpin uxSelYear;
        private OpButton uxNextBtn;

        #region Implementation of IEditValueView

        /// <summary>
        /// Exposes the control's own visibility and name through these interfaces, read-only.
        /// </summary>
        bool IEditValueView.Visible
        {
            get => Visible;
        }

        string INamedValue.Name
        {
            get => Name;
        }

        #endregion


        #region IGlobalResourceBackgroundImage private fields
        /// <summary>
        /// Resource key behind BackgroundImage. It is cleared when an image is assigned directly.
        /// </summary>
        private string _backgroudImageRef;
        /// <summary>
        /// Static key objects that identify each event's handlers in the Events list. One instance
        /// is shared by all controls of this type.
        /// </summary>
        private static readonly object _readOnlyChanged = new object();
        private static readonly object _refreshFiltering = new object();
        private static readonly object KeyUseCurrentDateChanged = new object();
        #endregion

        #region IReadOnlySupport private fields 
        /// <summary>
        /// Backing value for ReadOnly. It starts false, which matches the property's designer
        /// default.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _readOnly;
        #endregion

        #region Events private fields 
        /// <summary>
        /// Backing value for PersistenceMode. The constructor sets it to Never.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ControlSettingPersistenceMode _persistenceMode;
        /// <summary>
        /// Key for AfterEditValueChanged handlers in the Events list.
        /// </summary>
        private static readonly object _afterEditValueChange = new object();
        #endregion
    }
}
