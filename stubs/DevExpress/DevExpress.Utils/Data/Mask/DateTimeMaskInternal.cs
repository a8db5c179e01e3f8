// Stands in for DevExpress.Data.Mask.Internal: the date/time mask engine (the mask split into elements, each edited and spun
// on its own), which the project's date and time editors subclass.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace DevExpress.Data.Mask.Internal
{
    public enum DateTimeMaskValueKind { DateTime, DateTimeOffset, TimeSpan, DateOnly, TimeOnly }
    [Flags] public enum DateTimePart { None = 0, Date = 1, Time = 2, Both = 3 }

    /// <summary>The value being edited (a DateTime with its parts).</summary>
    public struct DateTimeMaskValueEnvelope
    {
        private readonly DateTime value;
        private DateTimeMaskValueEnvelope(DateTime value) { this.value = value; }
        public static DateTimeMaskValueEnvelope CreateFromDateTime(DateTime value) => new DateTimeMaskValueEnvelope(value);
        public DateTime ToDateTime() => value;
        public DateTime Unpack() => value;
        public int Year => value.Year;
        public int Month => value.Month;
        public int Day => value.Day;
        public int Hour => value.Hour;
        public int Minute => value.Minute;
        public int Second => value.Second;
        public int Millisecond => value.Millisecond;
        public long Ticks => value.Ticks;
        public long TimeOfDayInTicks => value.TimeOfDay.Ticks;
        public DateTimeMaskValueEnvelope AddTicks(long ticks)
        {
            long t = Math.Max(DateTime.MinValue.Ticks, Math.Min(DateTime.MaxValue.Ticks, value.Ticks + ticks));
            return new DateTimeMaskValueEnvelope(new DateTime(t, value.Kind));
        }
        public override string ToString() => value.ToString(CultureInfo.CurrentCulture);
    }

    /// <summary>Edits one numeric part (day, hour, minute...) between MinValue and MaxValue.</summary>
    public abstract class DateTimeElementEditor
    {
        public abstract bool SpinUp();
        public abstract bool SpinDown();
        public abstract bool Insert(string inserted);
        public abstract bool Delete();
        public abstract int GetResult();
        public abstract string DisplayText { get; }
        public virtual bool FinalOperatorInsert => false;
    }

    public class DateTimeNonSpiningNumericRangeElementEditor : DateTimeElementEditor
    {
        private readonly int minDigits, maxDigits;
        private string typed = string.Empty;

        public DateTimeNonSpiningNumericRangeElementEditor(int initialValue, int minValue, int maxValue, int minDigits, int maxDigits)
        {
            CurrentValue = initialValue; MinValue = minValue; MaxValue = maxValue; this.minDigits = minDigits; this.maxDigits = maxDigits;
        }
        public DateTimeNonSpiningNumericRangeElementEditor(int minValue, int maxValue, int minDigits, int maxDigits) : this(minValue, minValue, maxValue, minDigits, maxDigits) { }

        public int CurrentValue { get; private set; }
        public int MinValue { get; }
        public int MaxValue { get; }
        public bool Touched => typed.Length > 0;
        protected void SetUntouchedValue(int value) { CurrentValue = value; typed = string.Empty; }
        public override int GetResult() => CurrentValue;
        public override string DisplayText => CurrentValue.ToString(new string('0', Math.Max(1, minDigits)), CultureInfo.InvariantCulture);
        public override bool FinalOperatorInsert => typed.Length >= maxDigits;

        public override bool SpinUp()
        {
            int v = CurrentValue + 1;
            if (v > MaxValue) v = MinValue;
            SetUntouchedValue(v);
            return true;
        }
        public override bool SpinDown()
        {
            int v = CurrentValue - 1;
            if (v < MinValue) v = MaxValue;
            SetUntouchedValue(v);
            return true;
        }
        /// <summary>Takes typed digits; the value is what was typed so far.</summary>
        public override bool Insert(string inserted)
        {
            foreach (var ch in inserted ?? string.Empty)
            {
                if (!char.IsDigit(ch)) return false;
                var next = typed.Length >= maxDigits ? ch.ToString() : typed + ch;
                var v = int.Parse(next, CultureInfo.InvariantCulture);
                if (v > MaxValue) { next = ch.ToString(); v = ch - '0'; }
                typed = next;
                CurrentValue = Math.Max(MinValue, Math.Min(MaxValue, v));
            }
            return true;
        }
        public override bool Delete() { typed = string.Empty; CurrentValue = MinValue; return true; }
    }

    public class DateTimeNumericRangeElementEditor : DateTimeNonSpiningNumericRangeElementEditor
    {
        public DateTimeNumericRangeElementEditor(int initialValue, int minValue, int maxValue, int minDigits, int maxDigits) : base(initialValue, minValue, maxValue, minDigits, maxDigits) { }
        public DateTimeNumericRangeElementEditor(int minValue, int maxValue, int minDigits, int maxDigits) : base(minValue, maxValue, minDigits, maxDigits) { }
    }

    /// <summary>One part of a date/time mask: a literal or an editable part.</summary>
    public abstract class DateTimeMaskFormatElement
    {
        protected DateTimeMaskFormatElement(string mask, DateTimeFormatInfo dateTimeFormatInfo) { Mask = mask; DateTimeFormatInfo = dateTimeFormatInfo; }
        public string Mask { get; }
        public DateTimeFormatInfo DateTimeFormatInfo { get; }
        public abstract bool Editable { get; }
        public abstract string Format(DateTimeMaskValueEnvelope formattedDateTime);
        public virtual DateTimePart DateTimePart => DateTimePart.None;
    }

    public class DateTimeMaskFormatElementLiteral : DateTimeMaskFormatElement
    {
        public DateTimeMaskFormatElementLiteral(string text, DateTimeFormatInfo info) : base(text, info) { }
        public override bool Editable => false;
        public override string Format(DateTimeMaskValueEnvelope formattedDateTime) => Mask;
    }

    public abstract class DateTimeMaskFormatElementEditable : DateTimeMaskFormatElement
    {
        protected DateTimeMaskFormatElementEditable(string mask, DateTimeFormatInfo dateTimeFormatInfo) : base(mask, dateTimeFormatInfo) { }
        public override bool Editable => true;
        public abstract DateTimeElementEditor CreateElementEditor(DateTimeMaskValueEnvelope editedDateTime);
        public abstract DateTimeMaskValueEnvelope ApplyElement(int result, DateTimeMaskValueEnvelope editedDateTime);
        public override string Format(DateTimeMaskValueEnvelope formattedDateTime) => formattedDateTime.ToDateTime().ToString(Mask.Length == 1 ? "%" + Mask : Mask, DateTimeFormatInfo);
    }

    /// <summary>A time part counted in TicksPerPart units, at most MaxParts of them.</summary>
    public abstract class DateTimeMaskFormatElementEditableTime : DateTimeMaskFormatElementEditable
    {
        protected DateTimeMaskFormatElementEditableTime(string mask, DateTimeFormatInfo info) : base(mask, info) { }
        protected abstract long TicksPerPart { get; }
        protected abstract int MaxParts { get; }
        /// <summary>The part's value: the whole parts the date/time holds, modulo MaxParts.</summary>
        protected virtual int GetPart(DateTimeMaskValueEnvelope value) => (int)(value.ToDateTime().Ticks / TicksPerPart % MaxParts);
        public override DateTimePart DateTimePart => DateTimePart.Time;
        public override DateTimeElementEditor CreateElementEditor(DateTimeMaskValueEnvelope editedDateTime) =>
            new DateTimeNumericRangeElementEditor(GetPart(editedDateTime), 0, MaxParts - 1, Mask.Length == 1 ? 1 : 2, 2);
        public override DateTimeMaskValueEnvelope ApplyElement(int result, DateTimeMaskValueEnvelope editedDateTime) =>
            editedDateTime.AddTicks((result - GetPart(editedDateTime)) * TicksPerPart);
    }

    public class DateTimeMaskFormatElement_H24 : DateTimeMaskFormatElementEditableTime
    {
        public DateTimeMaskFormatElement_H24(string mask, DateTimeFormatInfo info) : base(mask, info) { }
        protected override long TicksPerPart => TimeSpan.TicksPerHour;
        protected override int MaxParts => 24;
        protected override int GetPart(DateTimeMaskValueEnvelope value) => value.Hour;
    }
    /// <summary>
    /// The 12-hour element inherits the 24-hour one unchanged in this stub, so its editor spins and
    /// takes 0 to 23 rather than the 1 to 12 of the DevExpress 12-hour part. Because there is no
    /// AM/PM element either, a typed 15 stays hour 15 while the h format displays it as 3.
    /// </summary>
    public class DateTimeMaskFormatElement_h12 : DateTimeMaskFormatElement_H24
    {
        public DateTimeMaskFormatElement_h12(string mask, DateTimeFormatInfo info) : base(mask, info) { }
    }
    public class DateTimeMaskFormatElement_Min : DateTimeMaskFormatElementEditableTime
    {
        public DateTimeMaskFormatElement_Min(string mask, DateTimeFormatInfo info) : base(mask, info) { }
        protected override long TicksPerPart => TimeSpan.TicksPerMinute;
        protected override int MaxParts => 60;
        protected override int GetPart(DateTimeMaskValueEnvelope value) => value.Minute;
    }
    public class DateTimeMaskFormatElement_s : DateTimeMaskFormatElementEditableTime
    {
        public DateTimeMaskFormatElement_s(string mask, DateTimeFormatInfo info) : base(mask, info) { }
        protected override long TicksPerPart => TimeSpan.TicksPerSecond;
        protected override int MaxParts => 60;
        protected override int GetPart(DateTimeMaskValueEnvelope value) => value.Second;
    }

    /// <summary>Day, month or year.</summary>
    public class DateTimeMaskFormatElementDatePart : DateTimeMaskFormatElementEditable
    {
        private readonly char kind;
        public DateTimeMaskFormatElementDatePart(string mask, DateTimeFormatInfo info) : base(mask, info) { kind = mask[0]; }
        public override DateTimePart DateTimePart => DateTimePart.Date;
        public override DateTimeElementEditor CreateElementEditor(DateTimeMaskValueEnvelope v)
        {
            switch (kind)
            {
                case 'd': return new DateTimeNumericRangeElementEditor(v.Day, 1, DateTime.DaysInMonth(v.Year, v.Month), Mask.Length, 2);
                case 'M': return new DateTimeNumericRangeElementEditor(v.Month, 1, 12, Math.Min(2, Mask.Length), 2);
                default: return new DateTimeNumericRangeElementEditor(Mask.Length <= 2 ? v.Year % 100 : v.Year, Mask.Length <= 2 ? 0 : 1, Mask.Length <= 2 ? 99 : 9999, Mask.Length <= 2 ? 2 : 4, Mask.Length <= 2 ? 2 : 4);
            }
        }
        public override DateTimeMaskValueEnvelope ApplyElement(int result, DateTimeMaskValueEnvelope v)
        {
            var d = v.ToDateTime();
            switch (kind)
            {
                case 'd': return DateTimeMaskValueEnvelope.CreateFromDateTime(new DateTime(d.Year, d.Month, Math.Min(result, DateTime.DaysInMonth(d.Year, d.Month))) + d.TimeOfDay);
                case 'M': return DateTimeMaskValueEnvelope.CreateFromDateTime(new DateTime(d.Year, result, Math.Min(d.Day, DateTime.DaysInMonth(d.Year, result))) + d.TimeOfDay);
                default:
                    int year = Mask.Length <= 2 ? (d.Year / 100) * 100 + result : Math.Max(1, result);
                    return DateTimeMaskValueEnvelope.CreateFromDateTime(new DateTime(year, d.Month, Math.Min(d.Day, DateTime.DaysInMonth(year, d.Month))) + d.TimeOfDay);
            }
        }
    }
    public class DateTimeMaskFormatElement_d : DateTimeMaskFormatElementDatePart
    {
        public DateTimeMaskFormatElement_d(string mask, DateTimeFormatInfo info) : base(mask, info) { }
    }

    /// <summary>The elements of a date/time mask in order.</summary>
    public class DateTimeMaskFormatInfo
    {
        protected List<DateTimeMaskFormatElement> innerList = new List<DateTimeMaskFormatElement>();

        public DateTimeMaskFormatInfo(DateTimeMaskValueKind kind, string mask, DateTimeFormatInfo dateTimeFormatInfo)
        {
            var pattern = ExpandStandard(mask ?? string.Empty, dateTimeFormatInfo);
            int i = 0;
            var literal = new StringBuilder();
            void Flush() { if (literal.Length > 0) { innerList.Add(new DateTimeMaskFormatElementLiteral(literal.ToString(), dateTimeFormatInfo)); literal.Clear(); } }
            while (i < pattern.Length)
            {
                char c = pattern[i];
                int n = 1;
                while (i + n < pattern.Length && pattern[i + n] == c) n++;
                var token = pattern.Substring(i, n);
                switch (c)
                {
                    // In this stub, three or four d's (day names) become plain literal text, so a
                    // dddd mask displays the letters dddd. DevExpress shows the weekday name there
                    // instead.
                    case 'd': Flush(); innerList.Add(n <= 2 ? (DateTimeMaskFormatElement)new DateTimeMaskFormatElement_d(token, dateTimeFormatInfo) : new DateTimeMaskFormatElementLiteral(token, dateTimeFormatInfo)); break;
                    case 'M': case 'y': Flush(); innerList.Add(new DateTimeMaskFormatElementDatePart(token, dateTimeFormatInfo)); break;
                    case 'H': Flush(); innerList.Add(new DateTimeMaskFormatElement_H24(token, dateTimeFormatInfo)); break;
                    case 'h': Flush(); innerList.Add(new DateTimeMaskFormatElement_h12(token, dateTimeFormatInfo)); break;
                    case 'm': Flush(); innerList.Add(new DateTimeMaskFormatElement_Min(token, dateTimeFormatInfo)); break;
                    case 's': Flush(); innerList.Add(new DateTimeMaskFormatElement_s(token, dateTimeFormatInfo)); break;
                    case '\\': if (i + 1 < pattern.Length) { literal.Append(pattern[i + 1]); n = 2; } break;
                    case '\'':
                        int end = pattern.IndexOf('\'', i + 1);
                        if (end < 0) end = pattern.Length;
                        literal.Append(pattern.Substring(i + 1, Math.Max(0, end - i - 1)));
                        n = end - i + 1;
                        break;
                    // Every other letter falls into literal text and is shown exactly as written,
                    // including t (AM/PM designator), f (fractions of a second) and z (offset).
                    // The DevExpress mask formats those specifiers instead.
                    default: literal.Append(token); break;
                }
                i += n;
            }
            Flush();
        }

        private static string ExpandStandard(string mask, DateTimeFormatInfo info)
        {
            // Only six standard one-letter formats are expanded in this stub. Others, such as f,
            // F, M or y, go on to be parsed as custom patterns, unlike the DevExpress mask, which
            // follows .NET's standard date/time format strings.
            if (mask.Length != 1) return mask;
            switch (mask[0])
            {
                case 'd': return info.ShortDatePattern;
                case 'D': return info.LongDatePattern;
                case 't': return info.ShortTimePattern;
                case 'T': return info.LongTimePattern;
                case 'g': return info.ShortDatePattern + " " + info.ShortTimePattern;
                case 'G': return info.ShortDatePattern + " " + info.LongTimePattern;
                default: return mask;
            }
        }

        public int Count => innerList.Count;
        public DateTimeMaskFormatElement this[int index] => innerList[index];
        public int IndexOf(DateTimeMaskFormatElement element) => innerList.IndexOf(element);
        public DateTimePart DateTimeParts { get { var p = DateTimePart.None; foreach (var e in innerList) p |= e.DateTimePart; return p; } }
        public string Format(DateTimeMaskValueEnvelope value)
        {
            var sb = new StringBuilder();
            foreach (var e in innerList) sb.Append(e.Format(value));
            return sb.ToString();
        }
    }

    /// <summary>Edits a date/time value part by part: the selected part spins or takes typed digits.</summary>
    public class DateTimeMaskManagerCore : MaskManager
    {
        protected DateTimeMaskValueEnvelope? fCurrentValue;
        protected DateTimeMaskValueEnvelope? fUndoValue;
        protected DateTimeMaskValueEnvelope? fInitialEditValue;
        protected DateTimeMaskFormatInfo fFormatInfo;
        protected DateTimeFormatInfo fInitialDateTimeFormatInfo;
        private readonly bool allowNull;
        private int selectedIndex = -1;
        private DateTimeElementEditor currentEditor;

        public DateTimeMaskManagerCore(string mask, bool isOperatorMask, CultureInfo culture, bool allowNull)
        {
            var info = (culture ?? CultureInfo.CurrentCulture).DateTimeFormat;
            fInitialDateTimeFormatInfo = info;
            fFormatInfo = new DateTimeMaskFormatInfo(DateTimeMaskValueKind.DateTime, mask, info);
            this.allowNull = allowNull;
            SelectFirstEditable();
        }

        public bool AlwaysTodayOnClearSelectAll { get; set; }
        protected DateTimeMaskFormatInfo FormatInfo => fFormatInfo;
        protected void setMaskFormatInfo(DateTimeMaskFormatInfo info) { fFormatInfo = info; SelectFirstEditable(); }
        public DateTimeMaskValueEnvelope? CurrentValue => fCurrentValue;
        protected DateTimeMaskValueEnvelope NonEmptyCurrentValue => fCurrentValue ?? GetClearValue();
        protected int SelectedFormatInfoIndex => selectedIndex;
        protected DateTimeMaskFormatElement SelectedElement => selectedIndex >= 0 && selectedIndex < fFormatInfo.Count ? fFormatInfo[selectedIndex] : null;

        private void SelectFirstEditable()
        {
            selectedIndex = -1;
            for (int i = 0; i < fFormatInfo.Count; i++) if (fFormatInfo[i].Editable) { selectedIndex = i; break; }
            currentEditor = null;
        }

        /// <summary>The part editor of the selected element (made for the current value).</summary>
        protected DateTimeElementEditor GetCurrentElementEditor()
        {
            if (currentEditor == null && SelectedElement is DateTimeMaskFormatElementEditable e) currentEditor = e.CreateElementEditor(NonEmptyCurrentValue);
            return currentEditor;
        }

        protected virtual DateTimeMaskValueEnvelope GetClearValue() => DateTimeMaskValueEnvelope.CreateFromDateTime(DateTime.Today);

        public override string DisplayText => fCurrentValue.HasValue ? fFormatInfo.Format(fCurrentValue.Value) : string.Empty;
        public override object GetCurrentEditValue() => fCurrentValue.HasValue ? (object)fCurrentValue.Value.ToDateTime() : null;
        public override bool CanUndo => fUndoValue.HasValue;
        public override bool Undo() { if (!fUndoValue.HasValue) return false; fCurrentValue = fUndoValue; fUndoValue = null; RaiseEditTextChanged(); return true; }

        public override void SetInitialEditText(string initialEditText)
        {
            if (DateTime.TryParse(initialEditText, fInitialDateTimeFormatInfo, DateTimeStyles.AllowWhiteSpaces, out var d)) SetInitialEditValue(d);
            else SetInitialEditValue(null);
        }
        public override void SetInitialEditValue(object initialEditValue)
        {
            if (initialEditValue is DateTime d) fInitialEditValue = DateTimeMaskValueEnvelope.CreateFromDateTime(d);
            else fInitialEditValue = null;
            fCurrentValue = fInitialEditValue;
            fUndoValue = null;
            currentEditor = null;
        }

        public override bool SpinUp() => Spin(true);
        public override bool SpinDown() => Spin(false);

        private bool Spin(bool up)
        {
            var editor = GetCurrentElementEditor();
            if (editor == null || !(SelectedElement is DateTimeMaskFormatElementEditable e)) return false;
            if (!(up ? editor.SpinUp() : editor.SpinDown())) return false;
            var newValue = e.ApplyElement(editor.GetResult(), NonEmptyCurrentValue);
            if (!RaiseEditTextChanging(newValue.ToDateTime())) return false;
            fUndoValue = fCurrentValue;
            fCurrentValue = newValue;
            RaiseEditTextChanged();
            return true;
        }

        /// <summary>Moves the selection to the next/previous editable element.</summary>
        public bool CursorRight() => MoveSelection(1);
        public bool CursorLeft() => MoveSelection(-1);
        private bool MoveSelection(int step)
        {
            for (int i = selectedIndex + step; i >= 0 && i < fFormatInfo.Count; i += step)
                if (fFormatInfo[i].Editable) { selectedIndex = i; currentEditor = null; return true; }
            return false;
        }

        /// <summary>Typed digits go to the selected element.</summary>
        public bool Insert(string inserted)
        {
            var editor = GetCurrentElementEditor();
            if (editor == null || !(SelectedElement is DateTimeMaskFormatElementEditable e) || !editor.Insert(inserted)) return false;
            var newValue = e.ApplyElement(editor.GetResult(), NonEmptyCurrentValue);
            if (!RaiseEditTextChanging(newValue.ToDateTime())) return false;
            fCurrentValue = newValue;
            if (editor.FinalOperatorInsert) MoveSelection(1);
            RaiseEditTextChanged();
            return true;
        }

        public bool Delete()
        {
            if (!allowNull) { fCurrentValue = GetClearValue(); }
            else fCurrentValue = null;
            currentEditor = null;
            RaiseEditTextChanged();
            return true;
        }
    }
}
