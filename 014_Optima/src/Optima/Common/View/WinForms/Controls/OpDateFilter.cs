/*
 * Provides a DevExpress date filter control where the user picks a single day, a month, a year or
 * a from–to range, and turns that choice into date bounds and an SQL BETWEEN condition on
 * FieldFilter. The radio buttons choose the mode, and SetupInterface locks every editor the chosen
 * mode does not read. Edits from the spins, radios and date editors pass through
 * uxControl_Validated, ValidateData and UxSpinKeyPress. These share the _validChanged and
 * _radioChecked flags to decide when OnValueChanged notifies listeners. Day clamping and From/To
 * ordering keep the editors consistent, and the settings methods store the mode and dates as tick
 * strings.
 */
using static Priteno.Common.View.WinForms.Controls.ControlReadOnlyExtensions;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Settings.View;
using DateTimeExtensions = Optima.Common.Helpers.DateTimeExtensions;

using Optima.Common.View.WinForms.Design.Designers;
using Optima.Common.View.WinForms.Design.Controls;
using Optima.Common.View.WinForms.Helpers;
using Optima.Common.Logic;
using Optima.Common.Logic.DynamicParametersLanguage;

using OpDateFilterDesigner = Priteno.Common.View.WinForms.Design.Designers.OpDateFilterDesigner;
using RefreshFilteringEventArgs = Priteno.Common.View.WinForms.Controls.RefreshFilteringEventArgs;
namespace Optima.Common.View.WinForms.Controls
{
   /// <summary>
   /// The control exposes its inner editors as public properties so that a side editor can bind to
   /// them, and it routes RefreshFiltering and AfterEditValueChanged through the component Events
   /// list.
   /// </summary>
   [ToolboxItem(true)]
   [Designer(typeof(OpDateFilterDesigner))]
   public class OpDateFilter :
     OpUserControl, IEditValueControl, IEditValueView, INamedValue, IFilterElementControl, IPersistDefaultSettings, IDateControl
   {

        /// <summary>
        /// Ustawionaja za pierwszym razem data w dolnej i górnej granicy.
        /// </summary>
        private System.DateTime _defaultDate=ComputeDefaultDate();

        /// <summary>
        /// RaiseEditValueChangedOnValidated is set to true before anything else runs. The handlers
        /// are attached before SetDefaultValues, so the default assignments also pass through
        /// uxControl_Validated. The Load handler then clears any flags those assignments left set.
        /// </summary>
        public OpDateFilter()
        {
            // With this set to true, spin and date edits are reported on Validated or on Enter,
            // not on every keystroke.
            RaiseEditValueChangedOnValidated = true;
            InitializeComponent();

            // CheckedChanged fires for the radio being unchecked as well as the one being checked.
            // uxControl_Validated only acts for the checked one.
            uxRadioDay.CheckedChanged += uxControl_Validated;
            uxRadioMonth.CheckedChanged += uxControl_Validated;
            uxRadioYear.CheckedChanged += uxControl_Validated;
            uxRadioRange.CheckedChanged += uxControl_Validated;

            // These EditValueChanged subscriptions record whether the user modified a value. For
            // the spins, they also repair an impossible day/month/year combination.
            uxSpinDay.EditValueChanged += uxControl_Validated;
            uxSpinMonth.EditValueChanged += uxControl_Validated;
            uxSpinYear.EditValueChanged += uxControl_Validated;
            uxDateEditFrom.EditValueChanged += uxControl_Validated;
            uxDateEditTo.EditValueChanged += uxControl_Validated;

            // Validated is the point where a pending user edit is reported, and only when
            // RaiseEditValueChangedOnValidated is true.
            uxSpinDay.Validated += (sender, e) => ValidateData();
            uxSpinMonth.Validated += (sender, e) => ValidateData();
            uxSpinYear.Validated += (sender, e) => ValidateData();
            uxDateEditFrom.Validated += (sender, e) => ValidateData();
            uxDateEditTo.Validated += (sender, e) => ValidateData();

            // The date editors share the spin key handler, so Enter in any of the five editors
            // forces a refresh.
            uxSpinDay.KeyPress += UxSpinKeyPress;
            uxSpinMonth.KeyPress += UxSpinKeyPress;
            uxSpinYear.KeyPress += UxSpinKeyPress;
            uxDateEditFrom.KeyPress += UxSpinKeyPress;
            uxDateEditTo.KeyPress += UxSpinKeyPress;

            // Clears the flags set while the constructor and designer code were assigning initial
            // values. Without this, the first real edit would be treated as already pending.
            this.Load += (sender, e) => Reset();

            // This recomputes the default at construction time, so DesignModeCheck is read when
            // the instance is built.
            _defaultDate = ComputeDefaultDate();
            SetDefaultValues();
            PersistenceMode = ControlSettingPersistenceMode.Never;
        }

        /// <summary>
        /// In design mode the default is today. At runtime it is the helper's Today moved back one
        /// month, so the 15th of a month gives the 15th of the month before.
        /// </summary>
        private static System.DateTime ComputeDefaultDate()
        {
            return DesignModeCheck.DesignMode
                     ? System.DateTime.Today
                     : Optima.Common.Helpers.DateTimeExtensions.Today.AddMonths(-1);
        }

        /// <summary>
        /// Określa jaką datę ustawić przy pierwszym wywołaniu widoku daty (przy niestandardowych filtrować jest to temat otwarcia daty - domyślnie ustawian poprzedni miesiąc
        /// a dla dokumentów prezentowany jest bierzący rok (zaeletą takiego działania jest to ze od razu po załadowaniu widoku listy są prezentowane dane))
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime DefaultDate
        {
            // The setter only stores the value. SetDefaultValues must be called afterwards for the
            // editors to show it.
            get { return _defaultDate; }
            set { _defaultDate = value; }
        }

        /// <summary>
        /// Reset filtrów datowych do daty domyślnej (DefaultDate), typ filtrowania - miesiąc.
        /// </summary>
        public void SetDefaultValues()
        {
            // Works from the first day of the default month. For example, a default of the 15th of
            // February in a leap year gives From = 1 February and To = 29 February, because adding
            // one month and subtracting one day lands on the last day.
            var _fromMonthDate = new System.DateTime(_defaultDate.Year, _defaultDate.Month, 1);

            DateEditFrom.EditValue = _fromMonthDate;
            DateEditTo.EditValue = _fromMonthDate.AddMonths(1).AddDays(-1d);

            // The day spin keeps the default's own day, while month and year come from the month
            // start. The Month mode set below ignores the day anyway.
            this.uxSpinDay.EditValue = _defaultDate.Day;
            this.uxSpinMonth.EditValue = _fromMonthDate.Month;
            this.uxSpinYear.EditValue = _fromMonthDate.Year;
			
            // Goes through SetupInterface, which checks the month radio and locks the day spin and
            // both date editors.
            CurrentFilteringType = DateFilterType.Month;
        }

        /// <summary>
        /// Reading returns a snapshot of every editor plus the mode, even the editors the current
        /// mode ignores. This lets a caller restore the whole state later.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object EditValue {
          get {
            return new DateFilterEditValue(uxSpinYear.IntegerValue,
                                           uxSpinMonth.IntegerValue,
                                           uxSpinDay.IntegerValue,
                                           DateEditFrom.DateTime, DateEditTo.DateTime,
                                           CurrentFilteringType);
          }
          set {
            // The mode is applied first, so that the editors are unlocked or locked before their
            // values are assigned.
            if (value is DateFilterEditValue) {
              var filterEditValue = (DateFilterEditValue) value;

              this.CurrentFilteringType = filterEditValue.Type;
              this.DateEditFrom.EditValue = filterEditValue.DateFrom;
              this.DateEditTo.EditValue = filterEditValue.DateTo;
              // Month and year are set before the day because uxSpinDay_EditValueChanging caps the
              // day using the current month. Setting the day first could cap it against the old
              // month.
              this.uxSpinMonth.EditValue = filterEditValue.Month;
              this.uxSpinYear.EditValue = filterEditValue.Year;
              this.uxSpinDay.EditValue = filterEditValue.Day;
            }
            // A bare DateTime only updates the day/month/year spins through the DateTime property.
            // The mode and the range editors stay as they are. Any value of another type is
            // ignored.
            if (value is DateTime) {
              this.DateTime = (DateTime)value;
			}
          }
        }

        /// <summary>
        /// Typ filtrowania
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DateFilterType CurrentFilteringType {
          // Day, Month and Year are tested in order. Anything else, including no radio being
          // checked at all, counts as Range.
          get {
            if (uxRadioDay.Checked)
              return DateFilterType.Day;
            
            if (uxRadioMonth.Checked)
              return DateFilterType.Month;
            
            if (uxRadioYear.Checked)
              return DateFilterType.Year;
            
            return DateFilterType.Range;
          }
          set {
            // Switching the mode always goes through SetupInterface, so the lock state of the
            // editors follows the radio state.
            SetupInterface(value);
          }
        }

        /// <summary>
        /// Zwraca wybraną datę z pól dzień, miesiąc i rok
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DateTime CurrentFilteringDate {
          get {
            // The DateTime constructor throws when the spins form an impossible date, such as day
            // 31 with month 4. uxControl_Validated relies on this throw to detect and repair that
            // case.
            return new DateTime(Convert.ToInt32(uxSpinYear.EditValue), Convert.ToInt32(uxSpinMonth.EditValue), Convert.ToInt32(uxSpinDay.EditValue));
          }
          set {
            // Year and month are assigned before the day, so the day cap in
            // uxSpinDay_EditValueChanging sees the target month.
            uxSpinYear.EditValue = value.Year;
            uxSpinMonth.EditValue = value.Month;
            uxSpinDay.EditValue = value.Day;
          }
        }

        /// <summary>
        /// Zwraca wybraną datę z pola od
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DateTime CurrentFilteringDateFrom {
          get {
            // An empty or invalid 'from' editor is reported as DateTimeExtensions.DefaultMinValue,
            // so callers always get a usable lower bound.
            if (DateTimeExtensions.IsValidAndNotNullDate
              (DateEditFrom.DateTime))
              return DateEditFrom.DateTime;
            else
              return DateTimeExtensions.DefaultMinValue;
          }
          set {
            // Values below DefaultMinValue clear the editor by storing NullDateTime instead of
            // keeping an out-of-range date.
            if (value < DateTimeExtensions.DefaultMinValue)
              DateEditFrom.DateTime = DateTimeExtensions.NullDateTime;
            else
              DateEditFrom.DateTime = value;
          }
        }

        /// <summary>
        /// Zwraca datę z pola do
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DateTime CurrentFilteringDateTo {
          get {
            // An empty or invalid 'to' editor is reported as DefaultMaxValue, so an open upper end
            // still yields a bound.
            if (DateTimeExtensions.IsValidAndNotNullDate(DateEditTo.DateTime))
              return DateEditTo.DateTime;
            else
              return DateTimeExtensions.DefaultMaxValue;
          }
          set {
            // Values above DefaultMaxValue clear the editor instead of being stored.
            if (value > DateTimeExtensions.DefaultMaxValue)
              DateEditTo.DateTime = DateTimeExtensions.NullDateTime;
            else
              DateEditTo.DateTime = value;
          }
        }

        /// <summary>
        /// The column text is placed verbatim in front of the BETWEEN clause that
        /// CurrentFilterCondition builds.
        /// </summary>
        [Category("Data")]
        [Description("Pole w bazie które ma być filtrowane wg ustawień kontrolki")]
        public string FieldFilter {
          get;
          set;
        }

        /// <summary>
        /// When false, spin and date edits are reported at once from EditValueChanged. When true,
        /// they wait for Validated or the Enter key.
        /// </summary>
        [Category("Behavior")]
        [Description("Czy zdarzenie EditValueChanged będzie uruchamiane przy wyjściu walidacji kontrolki składowej")]
        [DefaultValue(true)]
        public bool RaiseEditValueChangedOnValidated
        {
          get;
          set;
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public string CurrentFilterCondition {
          get {
            // Both bounds are formatted as yyyy-MM-dd, so any time part is dropped. CONVERT style
            // 120 then reads them back as whole days.
            string dateCondition = FieldFilter + " BETWEEN CONVERT(DATETIME, '{0:yyyy-MM-dd}', 120) AND CONVERT(DATETIME, '{1:yyyy-MM-dd}', 120) ";

            DateTime dateFromCondition = DefaultDate;
            DateTime dateToCondition = DefaultDate;
            // The spin date is read for every mode, including Range, so its validity matters here
            // too.
            DateTime uxDate = CurrentFilteringDate;

            switch (CurrentFilteringType) {
              case DateFilterType.Day:
                dateFromCondition = dateToCondition = uxDate;
                break;
              case DateFilterType.Month:
                // Month mode: a spin date of the 20th of April gives 1 April to 30 April, because
                // the first of the next month minus one day is the last day.
                dateFromCondition = new DateTime(uxDate.Year, uxDate.Month, 1);
                dateToCondition = dateFromCondition.AddMonths(1).AddDays(-1d);
                break;
              case DateFilterType.Year:
                // Year mode: any date in the year gives 1 January to 31 December of that year,
                // through the same add-then-subtract-a-day step.
                dateFromCondition = new DateTime(uxDate.Year, 1, 1);
                dateToCondition = dateFromCondition.AddYears(1).AddDays(-1d);
                break;
              case DateFilterType.Range:
                // Range mode uses the min/max fallbacks, so an empty side widens the condition
                // instead of producing an empty date.
                dateFromCondition = CurrentFilteringDateFrom;
                dateToCondition = CurrentFilteringDateTo;
                break;
            }
            return string.Format(dateCondition, dateFromCondition, dateToCondition);
          }
        }

        /// <summary>
        /// Zwraca bieżącą datę z pola od, jeżeli filtrowane jest wg wybranego miesiąca lub roku to zwraca
        /// odpowienio pierwszy dzień miesiąca lub roku
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DateTime CurrentDateFilterFrom
        {
          // Unlike CurrentFilteringDateFrom, this getter also honours the mode. Outside Range it
          // derives the lower bound from the spins.
          get {
            if (CurrentFilteringType == DateFilterType.Range) {
              // All three checks must pass: a value must be present, it must not be the null or
              // minimum date, and it must be no earlier than DefaultMinValue. Otherwise the lower
              // bound falls back to DefaultMinValue.
              if (DateEditFrom.EditValue != null && !DateEditFrom.DateTime.IsNullOrMinDate() && DateEditFrom.DateTime >= DateTimeExtensions.DefaultMinValue)
                return (DateTime)DateEditFrom.EditValue;
              else
                return DateTimeExtensions.DefaultMinValue;
            }
            else {
              var _currentFilteringDate = CurrentFilteringDate;

              switch (CurrentFilteringType) {
                case DateFilterType.Day:
                  return _currentFilteringDate;
                case DateFilterType.Month:
                  // In Month mode the bound is the start of the selected month. In Year mode it is
                  // 1 January of the selected year.
                  return _currentFilteringDate.ToMonthStart();
                case DateFilterType.Year:
                  return new DateTime(_currentFilteringDate.Year, 1, 1);
              }
            }
            return CurrentFilteringDate;
          }
        }

        /// <summary>
        /// Zwraca bieżącą datę z pola do, jeżeli filtrowane jest wg wybranego miesiąca lub roku to zwraca
        /// odpowienio ostatni dzień miesiąca lub roku
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DateTime CurrentDateFilterTo {
          // Mirrors CurrentDateFilterFrom for the upper bound. In Range mode it falls back to
          // DefaultMaxValue when the 'to' editor is empty, maximal or beyond the allowed range.
          get {
            if (CurrentFilteringType == DateFilterType.Range) {
              if (DateEditTo.EditValue != null && !DateEditTo.DateTime.IsNullOrMaxDate() && DateEditTo.DateTime <= DateTimeExtensions.DefaultMaxValue)
                return (DateTime)DateEditTo.EditValue;
              else
                return DateTimeExtensions.DefaultMaxValue;
            }
            else {
              var _currentFilteringDate = CurrentFilteringDate;

              switch (CurrentFilteringType) {
                case DateFilterType.Day:
                  return _currentFilteringDate;
                case DateFilterType.Month:
                  // In Month mode the bound is the month end. In Year mode it is 31 December of
                  // the selected year.
                  return _currentFilteringDate.ToMonthEnd();
                case DateFilterType.Year:
                  return new DateTime(_currentFilteringDate.Year, 12, 31);
              }
            }
            return CurrentFilteringDate;
          }
        }
        /// <summary>
        /// Czy zapamiętywać ustawienia dla kontrolki
        /// </summary>
        [DefaultValue(ControlSettingPersistenceMode.Never), Category("Settings"),
            Description("Czy zapamiętywać ustawienia dla kontrolki")]
        public ControlSettingPersistenceMode PersistenceMode { get; set; }



        /// <summary>
        /// Zapisywanie ustawien kontrolki w obiekcie ustawien
        /// </summary>
        /// <param name="settings">Obiekt do którego zapisujemy ustawienia</param>
        public void SaveDefaultSettings(IControlSettings settings) {
            // The mode is stored by enum name and each date as a tick count string.
            // LoadDefaultSettings reads them back under the same four keys.
            settings["Type"] = CurrentFilteringType.ToString();
            settings["From"] = DateEditFrom.DateTime.Ticks.ToString();
            settings["To"] = DateEditTo.DateTime.Ticks.ToString();
            settings["Date"] = CurrentFilteringDate.Ticks.ToString();
        }

        /// <summary>
        /// Ładownaie ustawien dla kontrolki
        /// </summary>
        /// <param name="settings">Obiekt z którego wczytujemy ustawienia</param>
        public void LoadDefaultSettings(IControlSettings settings) {
            // The current value of each item is passed as its fallback, so a missing key leaves
            // that part unchanged. The mode is restored first so that the editors are unlocked
            // before the dates are written.
            CurrentFilteringType = settings.GetEnumValue
              ("Type", CurrentFilteringType);

            DateEditFrom.DateTime =
              settings.GetDateTime("From", DateEditFrom.DateTime);
            DateEditTo.DateTime =
              settings.GetDateTime("To", DateEditTo.DateTime);
            // Restored through the property setter, so the year, month, day order and the day cap
            // apply here as well.
            CurrentFilteringDate =
                settings.GetDateTime("Date", CurrentFilteringDate);
        }

        /// <summary>
        /// Metoda wymuszajaca odświezenie filtrowania
        /// </summary>
        private void OnRefreshFiltering(bool forceRefresh) {
          // The handler is looked up in the Events list under RefreshFilteringKey. forceRefresh is
          // true only on the Enter-key path.
          var refreshFilteringHandler =
            Events[RefreshFilteringKey] as EventHandler<RefreshFilteringEventArgs>;
          if (refreshFilteringHandler != null) {
            refreshFilteringHandler(this, new RefreshFilteringEventArgs(forceRefresh));
          }
        }

        /// <summary>
        /// This event is implemented explicitly, so subscribers must go through
        /// IFilterElementControl. Handlers are stored in the shared Events list rather than in a
        /// field.
        /// </summary>
        event EventHandler<RefreshFilteringEventArgs> IFilterElementControl.RefreshFiltering {
          add { Events.AddHandler(RefreshFilteringKey, value); }
          remove { Events.RemoveHandler(RefreshFilteringKey, value); }
        }

        /// <summary>
        /// Raised first by OnValueChanged, before DateTimeChanged, RefreshFiltering and
        /// AfterEditValueChanged.
        /// </summary>
        public event EventHandler EditValueChanged;
        public event EventHandler AfterEditValueChanged
        {
            add { Events.AddHandler(AfterEditValueChangedKey, value); }
            remove { Events.RemoveHandler(AfterEditValueChangedKey, value); }
        }

        /// <summary>
        /// Public so that other code can raise the after-change notification without a full value
        /// change.
        /// </summary>
        public void OnAfterEditValueChanged(EventArgs e)
        {
            var afterEditValueChangedHandler = Events[AfterEditValueChangedKey] as EventHandler;
            if (afterEditValueChangedHandler != null)
            {
                afterEditValueChangedHandler(this, e);
            }
        }

        /// <summary>
        /// Raised together with EditValueChanged on every change, because this control has a single
        /// change path.
        /// </summary>
        public event EventHandler DateTimeChanged;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime DateTime { 
          // Aliases CurrentFilteringDate, so reading it throws when the spins hold an impossible
          // date.
          get { return CurrentFilteringDate; } 
          set { CurrentFilteringDate = value; }
        }

        /// <summary>
        /// Eksponowana właściwość OpLabel, używana w edytorze bocznym, do którego jest przypisana kontrolka filtrowania (DateFilter)
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public OpLabel LabelFor { get { return uxLabelFor; } }

        /// <summary>
        /// Eksponowana właściwość, używana w edytorze bocznym, do którego jest przypisana kontrolka filtrowania (DateFilter)
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public OpGroup DateGroup { get { return uxGroup; } }

        /// <summary>
        /// Eksponowana właściwość OpRadioButton, używana w edytorze bocznym, do którego jest przypisana kontrolka filtrowania (DateFilter)
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public OpRadioButton RadioItemDay { get { return uxRadioDay; } }

        /// <summary>
        /// Eksponowana właściwość OpRadioButton, używana w edytorze bocznym, do którego jest przypisana kontrolka filtrowania (DateFilter)
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(false)]
        public OpRadioButton RadioItemMonth { get { return uxRadioMonth; } }

        /// <summary>
        /// Eksponowana właściwość OpRadioButton, używana w edytorze bocznym, do którego jest przypisana kontrolka filtrowania (DateFilter)
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public OpRadioButton RadioItemYear { get { return uxRadioYear; } }

        /// <summary>
        /// Eksponowana właściwość OpSpin, używana w edytorze bocznym, do którego jest przypisana kontrolka filtrowania (DateFilter)
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public OpSpin SpinDay { get { return uxSpinDay; } }

        /// <summary>
        /// Eksponowana właściwość OpSpin, używana w edytorze bocznym, do którego jest przypisana kontrolka filtrowania (DateFilter)
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public OpSpin SpinMonth { get { return uxSpinMonth; } }

        /// <summary>
        /// Eksponowana właściwość OpSpin, używana w edytorze bocznym, do którego jest przypisana kontrolka filtrowania (DateFilter)
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public OpSpin SpinYear { get { return uxSpinYear; } }

        /// <summary>
        /// Eksponowana właściwość OpLabel, używana w edytorze bocznym, do którego jest przypisana kontrolka filtrowania (DateFilter)
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public OpLabel LabelTo { get { return uxLabelTo; } }

        /// <summary>
        ///  Eksponowana właściwość OpRadioButton, używana w edytorze bocznym, do którego jest przypisana kontrolka filtrowania (DateFilter)
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public OpRadioButton RadioRange { get { return uxRadioRange; } }

        /// <summary>
        ///  Eksponowana właściwość OpDateEdit, używana w edytorze bocznym, do którego jest przypisana kontrolka filtrowania (DateFilter)
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public OpDateEdit DateEditFrom { get { return uxDateEditFrom; } }

        /// <summary>
        ///  Eksponowana właściwość OpDateEdit, używana w edytorze bocznym, do którego jest przypisana kontrolka filtrowania (DateFilter)
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public OpDateEdit DateEditTo { get { return uxDateEditTo; } }



        /// <summary>
        /// Clears both pending-change flags without raising any event.
        /// </summary>
        private void Reset() {
          this._validChanged = this._radioChecked = false;
        }

        /// <summary>
        /// Receives radio CheckedChanged events and spin/date EditValueChanged events. It decides
        /// whether a change is reported now or left for ValidateData.
        /// </summary>
        private void uxControl_Validated(object sender, EventArgs e) {

          var rb = sender as OpRadioButton;
          var sp = sender as OpSpin;
          var dt = sender as OpDateEdit;

          // Only the radio that became checked re-applies the lock layout and marks a mode change,
          // which is always reported at once.
          if (rb != null && rb.Checked) {
            SetupInterface(CurrentFilteringType);
            _radioChecked = true;
          }
          else if (sp != null) {
            // IsModified distinguishes a user edit from a programmatic assignment, so code-driven
            // updates do not count as pending changes.
            _validChanged = sp.IsModified;
          }
          else if (dt != null) {
            _validChanged = dt.IsModified;
          }

          // If a month or year change leaves an impossible date, for example day 31 when the month
          // changes to 4, the probe throws. The date is then reset to the end of that month, here
          // day 30.
          if (sp != null) {
            try{
              var e1 = CurrentFilteringDate;
            } catch(Exception){
              CurrentFilteringDate = new DateTime(uxSpinYear.IntegerValue,uxSpinMonth.IntegerValue, 1 ).ToMonthEnd();
            }
          }
     
          // A mode change is always raised here. A value edit is raised here only when reporting
          // on Validated is turned off. Otherwise _validChanged stays set for ValidateData.
          if(_radioChecked || (_validChanged && !RaiseEditValueChangedOnValidated)) {
            OnValueChanged(false);
            _radioChecked = false;
          }
        }

      /// <summary>
      /// Reports a pending user edit after the editor validates. The flag is cleared only on
      /// success, so an inverted range keeps the change pending until it becomes valid.
      /// </summary>
      private void ValidateData()
      {
        if (RaiseEditValueChangedOnValidated && _validChanged && FilteringDateIsValid())
        {
          OnValueChanged(false);
          _validChanged = false;
        }
      }

      /// <summary>
      /// Only Range mode can be inverted. For example, From on the 10th and To on the 5th returns
      /// false and blocks the notification.
      /// </summary>
      private bool FilteringDateIsValid()
      {
        if (CurrentFilteringType == DateFilterType.Range)
          return CurrentDateFilterFrom <= CurrentDateFilterTo ;
        else
          return true;
      }

      /// <summary>
      /// Enter in an editor with ValidateOnEnterKey reports the current state with forceRefresh set
      /// to true, whether or not anything was modified. All five editors have that property set in
      /// InitializeComponent.
      /// </summary>
      void UxSpinKeyPress(object sender, KeyPressEventArgs e)
      {
        if (e.KeyChar == '\r')
        {
          bool validTime = false;
          var spin = sender as OpSpin;
          var date = sender as OpDateEdit;
          if (spin != null && spin.Properties.ValidateOnEnterKey)
            validTime = true;

          if (date != null && date.Properties.ValidateOnEnterKey)
            validTime = true;

          if (validTime)
          {
            OnValueChanged(validTime);
            _validChanged = false;
            // Marking the key as handled stops the Enter from being processed further once the
            // refresh has been raised.
            e.Handled = true;
          }
        }
      }

      /// <summary>
      /// Every change notification goes through here, in a fixed order. AfterEditValueChanged runs
      /// last, so its handlers see the state after the other listeners have run.
      /// </summary>
      private void OnValueChanged(bool forceRefresh) {
        if (EditValueChanged != null) EditValueChanged(this, EventArgs.Empty);
        if (DateTimeChanged != null) DateTimeChanged(this, EventArgs.Empty);

        OnRefreshFiltering(forceRefresh);
        OnAfterEditValueChanged(EventArgs.Empty);
      }


      /// <summary>
      /// Metoda odpowidzialna za uonosnienie bieżącego ustawienia filtrowania w  interfejsie
      /// </summary>
      /// <param name="type">Typ filtrowania</param>
      private void SetupInterface(DateFilterType type) {
        // Each mode checks its radio and unlocks only the editors it reads: all three spins for
        // Day, month and year for Month, the year for Year, and the two date editors for Range.
        // The other radios share RadioGroupIndex 0, so they are unchecked.
        switch (type) {
          case DateFilterType.Day:
            this.uxRadioDay.Checked = true;
            this.uxSpinDay.Lock(false);
            this.uxSpinMonth.Lock(false);
            this.uxSpinYear.Lock(false);
            this.DateEditFrom.Lock(true);
            this.DateEditTo.Lock(true);
            break;
          case DateFilterType.Month:
            this.uxRadioMonth.Checked = true;
            this.uxSpinDay.Lock(true);
            this.uxSpinMonth.Lock(false);
            this.uxSpinYear.Lock(false);
            this.DateEditFrom.Lock(true);
            this.DateEditTo.Lock(true);
            break;
          case DateFilterType.Year:
            this.uxRadioYear.Checked = true;
            this.uxSpinDay.Lock(true);
            this.uxSpinMonth.Lock(true);
            this.uxSpinYear.Lock(false);
            this.DateEditFrom.Lock(true);
            this.DateEditTo.Lock(true);
            break;
          case DateFilterType.Range:
            this.uxRadioRange.Checked = true;
            this.uxSpinDay.Lock(true);
            this.uxSpinMonth.Lock(true);
            this.uxSpinYear.Lock(true);
            this.DateEditFrom.Lock(false);
            this.DateEditTo.Lock(false);
            break;
        }

      }

      /// <summary>
      /// Computes the month length from the current year and month spins. For month 2 in a leap
      /// year the limit is 29, so typing 31 cancels the edit and sets 29 instead.
      /// </summary>
      private void uxSpinDay_EditValueChanging(object sender, ChangingEventArgs e) {
        int daysInMonth = new DateTime(uxSpinYear.IntegerValue,uxSpinMonth.IntegerValue, 1 ).ToMonthEnd().Day;

        if(e.NewValue != null && int.Parse(e.NewValue.ToString()) > daysInMonth) {
          e.Cancel = true;
          uxSpinDay.EditValue = daysInMonth;
        }
      }

      /// <summary>
      /// Wired only to the 'to' editor in InitializeComponent. Each non-null date passes through
      /// ToDayEnd, while a null value goes through unchanged so the field can still be cleared.
      /// </summary>
      private void DateEdit_EditValueChanging(object sender, ChangingEventArgs e)
      {
        if (e.NewValue is DateTime)
        {
          var date = (DateTime)e.NewValue;
          if (!uxDateEditTo.Properties.IsNullValue(date))
          {
            e.NewValue = date.ToDayEnd();
          }
        }
      }

      /// <summary>
      /// Overrides the base LazyScale flag to always return true.
      /// </summary>
      protected override bool LazyScale
      {
        get { return true; }
      }

        #region IEditValueControl Members
        /// <summary>
        /// Explicit implementation that exposes the control's own Visible state through
        /// IEditValueView.
        /// </summary>
        bool IEditValueView.Visible
        {
          get { return Visible; }
        }

        #endregion

        #region INamedValue Members

        /// <summary>
        /// Explicit implementation that exposes the control's Name through INamedValue.
        /// </summary>
        string INamedValue.Name
        {
          get { return Name; }
        }

        #endregion
        #region View EventHanlers
        /// <summary>
        /// Handles only programmatic changes to the 'from' editor. User edits wait for
        /// DateEdit_Validated, so the 'to' date is not moved while the user is still typing.
        /// </summary>
        private void OpDateEdit_EditValueChanged(object sender, EventArgs e) {
          if (!uxDateEditFrom.IsModified) {
            SetupDateTo();
          }
        }
        /// <summary>
        /// Handles only programmatic changes to the 'to' editor. User edits are handled when the
        /// editor validates.
        /// </summary>
        private void OpDateEditTo_EditValueChanged(object sender, EventArgs e) {
          if (!uxDateEditTo.IsModified) {
            SetupDateFrom();
          }
        }

        /// <summary>
        /// After the user leaves the 'from' editor, the 'to' date is pulled forward if it now lies
        /// earlier.
        /// </summary>
        private void DateEdit_Validated(object sender, EventArgs e)
        {
          SetupDateTo();
        }

        /// <summary>
        /// After the user leaves the 'to' editor, the 'from' date is pulled back if it now lies
        /// later.
        /// </summary>
        private void DateEditTo_Validated(object sender, EventArgs e)
        {
          SetupDateFrom();
        }

        #endregion

        #region Helpers
        /// <summary>
        /// Acts only when both dates are set and To is earlier than From. For example, From on the
        /// 10th and To on the 5th moves To to the 10th and reports the change. The change is raised
        /// directly, so _validChanged is cleared to avoid a second report.
        /// </summary>
        private void SetupDateTo() {
          if(!IsNullDateFrom() && !IsNullDateTo() && uxDateEditTo.DateTime < uxDateEditFrom.DateTime) {
            uxDateEditTo.DateTime = uxDateEditFrom.DateTime;
            // jeśli wejściowa data 'od' była spoza zakresu wcześniej ustawionego w kontrolce ale
            // rzutowanie data 'do' spowodowałoprzesunięcie daty 'do' do wartości wcześniej ustawionej (data 'od' null nie zostanie ustawiona
            // do wartości spoza zakresu tylko otrzymamy zluzowany filtr bez uzyskania komunikatu błędu
            OnValueChanged(false);
            _validChanged = false;
          }
        }

        /// <summary>
        /// Mirror of SetupDateTo. When the 'to' side wins, From is moved onto To, and the change is
        /// reported once. After the move the condition no longer holds, so a following SetupDateTo
        /// does nothing.
        /// </summary>
        private void SetupDateFrom() {
          if(!IsNullDateFrom() && !IsNullDateTo() && uxDateEditTo.DateTime < uxDateEditFrom.DateTime) {
            uxDateEditFrom.DateTime = uxDateEditTo.DateTime;
            // jeśli wejściowa data 'do' była spoza zakresu wcześniej ustawionego w kontrolce ale
            // rzutowanie data 'od' spowodowałoprzesunięcie daty 'od' do wartości wcześniej ustawionej (data 'do' null nie zostanie ustawiona
            // do wartości spoza zakresu tylko otrzymamy zluzowany filtr bez uzyskania komunikatu błędu
            OnValueChanged(false);
            _validChanged = false;
          }
        }
        /// <summary>
        /// Each editor's own Properties.IsNullValue decides what counts as empty.
        /// </summary>
        private bool IsNullDateFrom() { return uxDateEditFrom.Properties.IsNullValue(uxDateEditFrom.DateTime); }
        private bool IsNullDateTo() { return uxDateEditTo.Properties.IsNullValue(uxDateEditTo.DateTime); }

        #endregion
      #region Component Designer generated code

      /// <summary> 
      /// Clean up any resources being used.
      /// </summary>
      /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
      protected override void Dispose(bool disposing) {
        // Disposes the component container only on an explicit dispose with a container present,
        // then lets the base class dispose the rest.
        if(disposing && (components != null)) {
          components.Dispose();
        }
        base.Dispose(disposing);
      }

      /// <summary>
      /// Initialization of the inner group is nested inside the base initialization. The null check
      /// covers calls made before InitializeComponent has created uxGroup.
      /// </summary>
      public override void BeginInit(){
        base.BeginInit();
        if (this.uxGroup!=null) {
          ((ISupportInitialize)(this.uxGroup)).BeginInit();
        }
      }

      /// <summary>
      /// Ends in the reverse order: the group first, then the base.
      /// </summary>
      public override void EndInit(){
        if (this.uxGroup != null) {
          ((ISupportInitialize)(this.uxGroup)).EndInit();
        }
        base.EndInit();
      }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(OpDateFilter));
            this.uxSpinDay = new Priteno.Common.View.WinForms.Design.Controls.OpSpinUnreparentable();
            this.uxLabelFor = new Priteno.Common.View.WinForms.Design.Controls.OpLabelUnreparentable();
            this.uxSpinMonth = new Priteno.Common.View.WinForms.Design.Controls.OpSpinUnreparentable();
            this.uxSpinYear = new Priteno.Common.View.WinForms.Design.Controls.OpSpinUnreparentable();
            this.uxRadioMonth = new RadioButtonDesign.UnreparentableRadioButton();
            this.uxRadioYear = new RadioButtonDesign.UnreparentableRadioButton();
            this.uxRadioDay = new RadioButtonDesign.UnreparentableRadioButton();
            this.uxGroup = new GroupDesign.UnreparentableGroup();
            this.uxDateEditTo = new Priteno.Common.View.WinForms.Design.Controls.OpDateEditUnreparentable();
            this.uxLabelTo = new Priteno.Common.View.WinForms.Design.Controls.OpLabelUnreparentable();
            this.uxDateEditFrom = new Priteno.Common.View.WinForms.Design.Controls.OpDateEditUnreparentable();
            this.uxRadioRange = new RadioButtonDesign.UnreparentableRadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSpinDay.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSpinMonth.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSpinYear.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRadioMonth.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRadioYear.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRadioDay.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxGroup)).BeginInit();
            this.uxGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxDateEditTo.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDateEditTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDateEditFrom.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDateEditFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRadioRange.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // uxStatusMessageProvider
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSpinDay, resources.GetString("uxSpinDay.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSpinMonth, resources.GetString("uxSpinMonth.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSpinYear, resources.GetString("uxSpinYear.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxRadioMonth, resources.GetString("uxRadioMonth.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxRadioYear, resources.GetString("uxRadioYear.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxRadioDay, resources.GetString("uxRadioDay.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxRadioRange, resources.GetString("uxRadioRange.StatusMessage"));
            // 
            // uxSpinDay
            // 
            resources.ApplyResources(this.uxSpinDay, "uxSpinDay");
            this.uxSpinDay.Name = "uxSpinDay";
            this.uxSpinDay.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.uxSpinDay.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Default;
            this.uxSpinDay.Properties.Mask.EditMask = resources.GetString("uxSpinDay.Properties.Mask.EditMask");
            this.uxSpinDay.Properties.MaxValue = new decimal(new int[] {
            31,
            0,
            0,
            0});
            this.uxSpinDay.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.uxSpinDay.Properties.ValidateOnEnterKey = true;
            this.uxSpinDay.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.uxSpinDay_EditValueChanging);
            // 
            // uxLabelFor
            // 
            resources.ApplyResources(this.uxLabelFor, "uxLabelFor");
            this.uxLabelFor.Name = "uxLabelFor";
            // 
            // uxSpinMonth
            // 
            resources.ApplyResources(this.uxSpinMonth, "uxSpinMonth");
            this.uxSpinMonth.Name = "uxSpinMonth";
            this.uxSpinMonth.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.uxSpinMonth.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Default;
            this.uxSpinMonth.Properties.Mask.EditMask = resources.GetString("uxSpinMonth.Properties.Mask.EditMask");
            this.uxSpinMonth.Properties.MaxValue = new decimal(new int[] {
            12,
            0,
            0,
            0});
            this.uxSpinMonth.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.uxSpinMonth.Properties.ValidateOnEnterKey = true;
            // 
            // uxSpinYear
            // 
            resources.ApplyResources(this.uxSpinYear, "uxSpinYear");
            this.uxSpinYear.Name = "uxSpinYear";
            this.uxSpinYear.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.uxSpinYear.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Default;
            this.uxSpinYear.Properties.Mask.EditMask = resources.GetString("uxSpinYear.Properties.Mask.EditMask");
            this.uxSpinYear.Properties.MaxValue = new decimal(new int[] {
            2999,
            0,
            0,
            0});
            this.uxSpinYear.Properties.MinValue = new decimal(new int[] {
            1900,
            0,
            0,
            0});
            this.uxSpinYear.Properties.ValidateOnEnterKey = true;
            // 
            // uxRadioMonth
            // 
            resources.ApplyResources(this.uxRadioMonth, "uxRadioMonth");
            this.uxRadioMonth.Name = "uxRadioMonth";
            this.uxRadioMonth.Properties.Caption = resources.GetString("uxRadioMonth.Properties.Caption");
            this.uxRadioMonth.Properties.RadioGroupIndex = 0;
            this.uxRadioMonth.Properties.ValueChecked = 2M;
            this.uxRadioMonth.Properties.ValueUnchecked = 0M;
            this.uxRadioMonth.TabStop = false;
            // 
            // uxRadioYear
            // 
            resources.ApplyResources(this.uxRadioYear, "uxRadioYear");
            this.uxRadioYear.Name = "uxRadioYear";
            this.uxRadioYear.Properties.Caption = resources.GetString("uxRadioYear.Properties.Caption");
            this.uxRadioYear.Properties.RadioGroupIndex = 0;
            this.uxRadioYear.Properties.ValueChecked = 3M;
            this.uxRadioYear.Properties.ValueUnchecked = 0M;
            this.uxRadioYear.TabStop = false;
            // 
            // uxRadioDay
            // 
            resources.ApplyResources(this.uxRadioDay, "uxRadioDay");
            this.uxRadioDay.Name = "uxRadioDay";
            this.uxRadioDay.Properties.Caption = resources.GetString("uxRadioDay.Properties.Caption");
            this.uxRadioDay.Properties.RadioGroupIndex = 0;
            this.uxRadioDay.Properties.ValueChecked = 1M;
            this.uxRadioDay.Properties.ValueUnchecked = 0M;
            // 
            // uxGroup
            // 
            this.uxGroup.CollapsingEnabled = false;
            this.uxGroup.Controls.Add(this.uxDateEditTo);
            this.uxGroup.Controls.Add(this.uxLabelTo);
            this.uxGroup.Controls.Add(this.uxDateEditFrom);
            this.uxGroup.Controls.Add(this.uxRadioRange);
            this.uxGroup.Controls.Add(this.uxRadioDay);
            this.uxGroup.Controls.Add(this.uxSpinMonth);
            this.uxGroup.Controls.Add(this.uxSpinDay);
            this.uxGroup.Controls.Add(this.uxRadioMonth);
            this.uxGroup.Controls.Add(this.uxRadioYear);
            this.uxGroup.Controls.Add(this.uxSpinYear);
            this.uxGroup.Controls.Add(this.uxLabelFor);
            resources.ApplyResources(this.uxGroup, "uxGroup");
            this.uxGroup.Name = "uxGroup";
            this.uxGroup.ShowAnimation = false;
            this.uxGroup.ShowCaption = false;
            this.uxGroup.TopDownCollapse = false;
            this.uxGroup.UncollapsibleAreaAlwaysAtTheBottom = false;
            // 
            // uxDateEditTo
            // 
            resources.ApplyResources(this.uxDateEditTo, "uxDateEditTo");
            this.uxDateEditTo.Name = "uxDateEditTo";
            this.uxDateEditTo.Properties.ValidateOnEnterKey = true;
            this.uxDateEditTo.EditValueChanged += new System.EventHandler(this.OpDateEditTo_EditValueChanged);
            this.uxDateEditTo.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.DateEdit_EditValueChanging);
            this.uxDateEditTo.Validated += new System.EventHandler(this.DateEditTo_Validated);
            // 
            // uxLabelTo
            // 
            resources.ApplyResources(this.uxLabelTo, "uxLabelTo");
            this.uxLabelTo.Name = "uxLabelTo";
            // 
            // uxDateEditFrom
            // 
            resources.ApplyResources(this.uxDateEditFrom, "uxDateEditFrom");
            this.uxDateEditFrom.Name = "uxDateEditFrom";
            this.uxDateEditFrom.Properties.ValidateOnEnterKey = true;
            this.uxDateEditFrom.EditValueChanged += new System.EventHandler(this.OpDateEdit_EditValueChanged);
            this.uxDateEditFrom.Validated += new System.EventHandler(this.DateEdit_Validated);
            // 
            // uxRadioRange
            // 
            resources.ApplyResources(this.uxRadioRange, "uxRadioRange");
            this.uxRadioRange.Name = "uxRadioRange";
            this.uxRadioRange.Properties.Caption = resources.GetString("uxRadioRange.Properties.Caption");
            this.uxRadioRange.Properties.RadioGroupIndex = 0;
            this.uxRadioRange.Properties.ValueChecked = 1M;
            this.uxRadioRange.Properties.ValueUnchecked = 0M;
            this.uxRadioRange.TabStop = false;
            // 
            // OpDateFilter
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.uxGroup);
            this.Name = "OpDateFilter";
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSpinDay.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSpinMonth.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSpinYear.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRadioMonth.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRadioYear.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRadioDay.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxGroup)).EndInit();
            this.uxGroup.ResumeLayout(false);
            this.uxGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxDateEditTo.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDateEditTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDateEditFrom.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDateEditFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRadioRange.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

      /// <summary>
      /// Set when the user has modified a spin or date editor and the change has not yet been
      /// reported. It is cleared by each path that reports the change.
      /// </summary>
      private bool _validChanged;

      /// <summary>
      /// Set when a radio becomes checked. It is cleared right after the change is reported in
      /// uxControl_Validated.
      /// </summary>
      private bool _radioChecked;

      /// <summary>
      /// These unique objects are keys into the component Events list for the two events stored
      /// there.
      /// </summary>
      private static readonly object RefreshFilteringKey = new object();
      private static readonly object AfterEditValueChangedKey = new object();

    /// <summary>
    /// Disposed in Dispose when it is not null.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// All four radios use RadioGroupIndex 0 in InitializeComponent, so checking one unchecks the
    /// others.
    /// </summary>
    private RadioButtonDesign.UnreparentableRadioButton uxRadioRange;
    private RadioButtonDesign.UnreparentableRadioButton uxRadioDay;
    private RadioButtonDesign.UnreparentableRadioButton uxRadioYear;
    private RadioButtonDesign.UnreparentableRadioButton uxRadioMonth;

    #region OpDateFilter Fields
    protected Priteno.Common.View.WinForms.Design.Controls.OpLabelUnreparentable uxLabelFor;
    /// <summary>
    /// The day spin allows 1 to 31. The real limit for the selected month comes from
    /// uxSpinDay_EditValueChanging and the repair step in uxControl_Validated.
    /// </summary>
    protected Priteno.Common.View.WinForms.Design.Controls.OpSpinUnreparentable uxSpinDay;
    private Priteno.Common.View.WinForms.Design.Controls.OpDateEditUnreparentable uxDateEditTo;
    protected Priteno.Common.View.WinForms.Design.Controls.OpLabelUnreparentable uxLabelTo;
    /// <summary>
    /// The month spin allows 1 to 12.
    /// </summary>
    protected Priteno.Common.View.WinForms.Design.Controls.OpSpinUnreparentable uxSpinMonth;
    /// <summary>
    /// The year spin allows 1900 to 2999.
    /// </summary>
    protected Priteno.Common.View.WinForms.Design.Controls.OpSpinUnreparentable uxSpinYear;
    private Priteno.Common.View.WinForms.Design.Controls.OpDateEditUnreparentable uxDateEditFrom;
    private GroupDesign.UnreparentableGroup uxGroup;
    #endregion

    /// <summary>
    /// Runs once per type before first use. It registers DateFilterEditValue.DefaultValue as the
    /// control's default value and DynamicVariableValueType.None as its dynamic value type.
    /// </summary>
    static OpDateFilter()
    {
      DefaultRegistrationInfo<Control, object>.Register
        (typeof(OpDateFilter), DateFilterEditValue.DefaultValue);

      DefaultRegistrationInfo<Control, DynamicVariableValueType>.Register
        (typeof(OpDateFilter), DynamicVariableValueType.None);
    }
   }

}
