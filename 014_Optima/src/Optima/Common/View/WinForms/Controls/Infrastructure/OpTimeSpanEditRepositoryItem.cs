/*
 * Repository item for the OpTimeSpanEdit editor. The editor edits a duration and returns it as a
 * DateTime, an int or a TimeSpan, chosen by Mode. The int form packs hours and minutes as decimal
 * digits HHHHMM: 1230 means 12 h 30 min, and the cap is 999959. The DateTime form is an offset
 * from NullDateTime. GetIntValue, GetDateTimeValue and GetTimeSpanValue convert between these
 * forms, and Convert picks one of them for a mode. Changing AllowDayInput or AllowSecondsInput
 * rebuilds the mask and both formats from EditMask. When CheckMinMax is set, the owner's
 * TimeSpanValue is clamped to MinValue and MaxValue.
 */
using System;
using System.ComponentModel;
using Optima.Common.Helpers;
using DevExpress.Accessibility;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using EditorRegistrationInfo = DevExpress.XtraEditors.Registrator.EditorRegistrationInfo;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    /// <summary>
    /// The attribute names the static Register method as the editor's registration entry point.
    /// </summary>
    [UserRepositoryItem("Register")]
    public class OpTimeSpanEditRepositoryItem : OpTimeEditRepositoryItem, ITimeSpanEditModeValueConverter
    {
        /// <summary>
        /// Zero point for DateTime mode: a duration is stored as this value plus the span.
        /// </summary>
        private static readonly DateTime NullDateTime = DateTimeExtensions.NullDateTime;

        /// <summary>
        /// Key under which ModeChanged handlers are stored in the inherited Events list.
        /// </summary>
        private static readonly object ModePropertyChanged = new object();

        private TimeSpanEditMode mode = TimeSpanEditMode.DateTime;
        private bool allowDayInput;
        private bool allowSecondsInput;
        private bool checkMinMax;

        /// <summary>
        /// Registers "OpTimeSpanEdit" once, before the type is first used.
        /// </summary>
        static OpTimeSpanEditRepositoryItem()
        {
            Register();
        }

        public OpTimeSpanEditRepositoryItem()
        {
            allowDayInput = false;
            allowSecondsInput = false;
            checkMinMax = false;

            // Both flags start false, so the initial mask and formats are "HH:mm".
            UpdateFormats();
        }

        protected override MaskProperties CreateMaskProperties()
        {
            return new OpTimeSpanEditMaskProperties(this);
        }

        public static void Register()
        {
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo("OpTimeSpanEdit",
                                                                           typeof(OpTimeSpanEdit),
                                                                           typeof(OpTimeSpanEditRepositoryItem),
                                                                           typeof(OpBaseSpinEditViewInfo),
                                                                           new OpButtonEditPainter(), true,
                                                                           EditImageIndexes.TimeEdit,
                                                                           typeof(BaseSpinEditAccessible)));
        }

        public override string EditorTypeName
        {
            get
            {
                return "OpTimeSpanEdit";
            }
        }

        #region Properties

        [Browsable(false)]
        public OpTimeSpanEdit OwnerEdit
        {
            get
            {
                return base.OwnerEdit as OpTimeSpanEdit;
            }
        }

        [Category("Behavior")]
        [DefaultValue(TimeSpanEditMode.DateTime)]
        [Description("Typ ustalania zakresu czasu")]
        [RefreshProperties(RefreshProperties.All)]
        public TimeSpanEditMode Mode
        {
            get
            {
                return mode;
            }
            set
            {
                // Setting the same mode again raises no events.
                if (mode == value)
                    return;
                bool flag = true;
                if (OwnerEdit != null)
                {
                    // The proposed new value is the current edit value converted to the target
                    // mode. For example, 2 h 15 min switched to Int proposes 215. If a handler
                    // cancels, the mode stays as it was.
                    var e = new ChangingEventArgs(OwnerEdit.EditValue, Convert(OwnerEdit.EditValue, value));
                    RaiseEditValueChanging(e);
                    flag = !e.Cancel;
                }
                if (!flag)
                    return;
                mode = value;
                // The field is updated first, so ModeChanged and EditValueChanged handlers both
                // read the new mode.
                OnModeChanged(EventArgs.Empty);
                RaiseEditValueChanged(EventArgs.Empty);
            }
        }

        [Category("Behavior")]
        [Description("Zmiana typu ustalania zakresu czasu")]
        public event EventHandler ModeChanged
        {
            add
            {
                Events.AddHandler(OpTimeSpanEditRepositoryItem.ModePropertyChanged, value);
            }
            remove
            {
                Events.RemoveHandler(OpTimeSpanEditRepositoryItem.ModePropertyChanged, value);
            }
        }

        /// <summary>
        /// The format and mask overrides are hidden from the designer because UpdateFormats derives
        /// them from the input flags.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override FormatInfo EditFormat
        {
            get
            {
                return base.EditFormat;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override FormatInfo DisplayFormat
        {
            get
            {
                return base.DisplayFormat;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override MaskProperties Mask
        {
            get
            {
                return base.Mask;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual string EditMask
        {
            get
            {
                // Examples: neither flag gives "HH:mm", days only gives "d.HH:mm", and both flags
                // give "d.HH:mm:ss".
                string empty = "HH:mm";
                if (AllowDayInput)
                    empty = "d." + empty;
                if (AllowSecondsInput)
                    empty += ":ss";
                return empty;
            }
        }

        [Browsable(false)]
        [Category("Behavior")]
        [DefaultValue(false)]
        [Description("Czy wpisywać dni.")]
        public virtual bool AllowDayInput
        {
            get
            {
                return this.allowDayInput;
            }
            set
            {
                if (allowDayInput == value)
                    return;
                this.allowDayInput = value;
                // Each real change of a flag rebuilds the mask and formats. Setting the same value
                // is ignored.
                UpdateFormats();
            }
        }

        [Category("Behavior")]
        [DefaultValue(false)]
        [Description("Czy wpisywać sekundy.")]
        public virtual bool AllowSecondsInput
        {
            get
            {
                return this.allowSecondsInput;
            }
            set
            {
                if (allowSecondsInput == value)
                    return;
                this.allowSecondsInput = value;
                UpdateFormats();
            }
        }

        [Category("Behavior")]
        [DefaultValue(false)]
        [Description("Czy sprawdzać min i max.")]
        public bool CheckMinMax
        {
            get
            {
                return this.checkMinMax;
            }
            set
            {
                if (this.checkMinMax == value)
                    return;
                this.checkMinMax = value;
                // Both checks return at once when the flag is off, so only switching it on clamps
                // the current value.
                CheckMinValue();
                CheckMaxValue();
            }
        }

        /// <summary>
        /// The edit format, display format and mask share one string, so typed text and shown text
        /// follow the same pattern.
        /// </summary>
        protected virtual void UpdateFormats()
        {
            var str = EditMask;
            this.EditFormat.FormatString = str;
            this.DisplayFormat.FormatString = str;
            Mask.EditMask = str;
        }

        #endregion Properties

        public override void Assign(RepositoryItem item)
        {
            // The copy runs inside BeginUpdate and EndUpdate. The finally block ensures EndUpdate
            // runs even if a setter throws.
            BeginUpdate();
            try
            {
                base.Assign(item);
                var tmlRpositoryItem = item as OpTimeSpanEditRepositoryItem;
                if (tmlRpositoryItem != null)
                {
                    AllowDayInput = tmlRpositoryItem.AllowDayInput;
                    AllowSecondsInput = tmlRpositoryItem.AllowSecondsInput;
                    Mode = tmlRpositoryItem.Mode;
                    CheckMinMax = tmlRpositoryItem.CheckMinMax;
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            // Strings are shown exactly as given, without parsing.
            if (editValue is string)
                return editValue.ToString();
            // TimeSpan, int and DateTime values are converted to a span and printed with day and
            // seconds parts according to the flags.
            if (editValue is TimeSpan || editValue is int || editValue is DateTime)
                return GetTimeSpanValue(editValue).TimeSpanToString(AllowDayInput, AllowSecondsInput);
            // Any other type falls back to the base with a null format.
            return base.GetDisplayText((FormatInfo)null, editValue);
        }

        /// <summary>
        /// DateTime and TimeSpan values are packed by ToIntValue, and ints pass through unchanged.
        /// For a string, the culture's time separator is removed and the rest is parsed: with ":",
        /// "12:30" becomes 1230. An unparsable string, or any other type, gives 0.
        /// </summary>
        protected internal int GetIntValue(object value)
        {
            var num = 0;
            if (value is DateTime)
            {
                num = ToIntValue(GetTimeSpanValue(value));
            }
            else if (value is TimeSpan)
            {
                num = ToIntValue((TimeSpan)value);
            }
            else if (value is int)
            {
                num = (int)value;
            }
            else if (value is string)
            {
                int valuenum;
                num = int.TryParse(((string)value).Replace(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.TimeSeparator,
                    string.Empty), out valuenum) ? valuenum : 0;
            }
            // Minute digits above 59 are carried first, and then the result is clamped to
            // 0..999959, that is, 9999 h 59 min.
            num = NormalizeMinutes(num);
            if (num > 999959)
            {
                num = 999959;
            }
            if (num < 0)
            {
                num = 0;
            }
            return num;
        }

        /// <summary>
        /// Carries minute digits 60–99 into the hour by adding 40. For example, 175 (1 h 75 min)
        /// becomes 215 (2 h 15 min).
        /// </summary>
        private int NormalizeMinutes(int num)
        {
            var minutes = num % 100;
            if (minutes >= 60)
            {
                num = num + 40;
            }
            return num;
        }

        private int ToIntValue(TimeSpan timeSpan)
        {
            // Total hours modulo 10000, times 100, plus minutes. Seconds of 30 or more add one
            // minute: 1:59:40 gives 100 + 59 + 1 = 160, which NormalizeMinutes turns into 200.
            return ((int)timeSpan.TotalHours % 10000 * 100) + timeSpan.Minutes + (timeSpan.Seconds / 30);
        }

        /// <summary>
        /// A DateTime is returned as is. An int is unpacked onto NullDateTime, so 1230 becomes
        /// NullDateTime plus 12 h 30 min. A string is packed by GetIntValue first. A TimeSpan is
        /// added to NullDateTime, and any other value yields NullDateTime.
        /// </summary>
        protected internal DateTime GetDateTimeValue(object value)
        {
            if (value is DateTime)
                return (DateTime)value;
            if (value is int)
            {
                int num = (int)value;
                return OpTimeSpanEditRepositoryItem.NullDateTime.AddHours(GetHours(num)).AddMinutes(GetMinutes(num));
            }
            if (value is string)
                return GetDateTimeValue(GetIntValue(value));
            if (value is TimeSpan)
                return OpTimeSpanEditRepositoryItem.NullDateTime + (TimeSpan)value;
            return OpTimeSpanEditRepositoryItem.NullDateTime;
        }

        protected int GetMinutes(int value)
        {
            return value % 100;
        }

        protected int GetHours(int value)
        {
            // Hour digits beyond four are dropped. For example, 1234567 gives 12345 % 10000 = 2345
            // hours.
            return (value / 100) % 10000;
        }

        /// <summary>
        /// Strings go through TimeSpan.Parse, which throws on text it cannot read. Every other
        /// value goes through GetDateTimeValue and is measured from NullDateTime. A DateTime
        /// earlier than NullDateTime uses its own ticks as the duration.
        /// </summary>
        public TimeSpan GetTimeSpanValue(object value)
        {
            TimeSpan timeSpan;
            if (value is TimeSpan)
                timeSpan = (TimeSpan)value;
            if (value is string)
                timeSpan = TimeSpan.Parse((string)value);
            else
            {
                DateTime dateTime = GetDateTimeValue(value);
                if (dateTime < OpTimeSpanEditRepositoryItem.NullDateTime)
                    timeSpan = new TimeSpan(dateTime.Ticks);
                else
                    timeSpan = dateTime - OpTimeSpanEditRepositoryItem.NullDateTime;
            }
            // The result is clamped to the range 0 to 9999:59:00, matching the int form's cap.
            if (timeSpan.TotalHours < 0.0)
                timeSpan = new TimeSpan(0L);
            else if (timeSpan.TotalHours >= 10000.0)
                timeSpan = new TimeSpan(9999, 59, 0);
            return timeSpan;
        }

        private void OnModeChanged(EventArgs e)
        {
            var eventHandler = (EventHandler)Events[OpTimeSpanEditRepositoryItem.ModePropertyChanged];
            if (eventHandler == null)
                return;
            eventHandler(this, e);
        }

        internal object ConvertEditValue(object value)
        {
            return Convert(value, mode);
        }

        /// <summary>
        /// Unknown modes return the value unchanged.
        /// </summary>
        private object Convert(object value, TimeSpanEditMode currentMode)
        {
            switch (currentMode)
            {
                case TimeSpanEditMode.DateTime:
                    return GetDateTimeValue(value);
                case TimeSpanEditMode.Int:
                    return GetIntValue(value);
                case TimeSpanEditMode.TimeSpan:
                    return GetTimeSpanValue(value);
                default:
                    return value;
            }
        }

        /// <summary>
        /// Gives code in the same assembly access to the protected GetFormatMask.
        /// </summary>
        protected internal virtual string GetFormatMaskAccessFunction(string editMask, System.Globalization.CultureInfo managerCultureInfo)
        {
            return GetFormatMask(editMask, managerCultureInfo);
        }

        protected override void CheckMinValue()
        {
            // Acts only when checking is on, an owner edit is attached and its value is below
            // MinValue.
            if (!checkMinMax || OwnerEdit == null || OwnerEdit.TimeSpanValue >= MinValue)
                return;
            // The lock is held only while the clamped value is written back to the owner.
            lockMinMaxValueCheck = true;
            OwnerEdit.TimeSpanValue = MinValue;
            lockMinMaxValueCheck = false;
        }

        protected override void CheckMaxValue()
        {
            // Mirrors CheckMinValue for values above MaxValue.
            if (!checkMinMax || OwnerEdit == null || (OwnerEdit.TimeSpanValue <= MaxValue))
                return;
            lockMinMaxValueCheck = true;
            OwnerEdit.TimeSpanValue = MaxValue;
            lockMinMaxValueCheck = false;
        }

        protected override object GetNullValue()
        {
            return GetModeNullValue();
        }

        /// <summary>
        /// GetNullValue returns this, so the null value has the same type that Convert produces for
        /// the current mode. Unknown modes get TimeSpan.Zero.
        /// </summary>
        internal object GetModeNullValue()
        {
            switch (mode)
            {
                case TimeSpanEditMode.DateTime:
                    return OpTimeSpanEditRepositoryItem.NullDateTime;
                case TimeSpanEditMode.Int:
                    return 0;
                case TimeSpanEditMode.TimeSpan:
                    return TimeSpan.Zero;
                default:
                    return TimeSpan.Zero;
            }
        }
    }
}
