/*
 * Supplies custom DevExpress mask elements for time and duration input. The minute and second
 * elements replace the stock editor with an Op editor limited to 0-59 and hand it the quarter-spin
 * flag they were built with. The day and hour elements treat the edited DateTime as a span counted
 * in ticks from DateTime.MinValue, read their part from that span, and rebuild the DateTime from a
 * new span when a value is applied.
 */
using System;
using System.Globalization;
using System.ComponentModel;
using DevExpress.Data.Mask.Internal;
using Optima.Common.View.WinForms.Helpers;

namespace Optima.Common.View.WinForms.Controls.Infrastructure.Masks
{
    public class OpDateTimeMaskFormatElementMin15 : DateTimeMaskFormatElement_Min
    {
        /// <summary>
        /// Passed unchanged to every editor this element creates.
        /// </summary>
        private readonly bool spinRoundQuaters;

        public OpDateTimeMaskFormatElementMin15(string mask, DateTimeFormatInfo dateTimeFormatInfo, bool spinRoundQuaters)
            : base(mask, dateTimeFormatInfo)
        {
            this.spinRoundQuaters = spinRoundQuaters;
        }

        public override DateTimeElementEditor CreateElementEditor(DateTimeMaskValueEnvelope editedDateTime)
        {
            // A one-letter mask such as "m" accepts one or two digits, a longer one requires two;
            // both accept only 0-59.
            DateTimeNumericRangeElementEditor result = new OpDateTimeNumericRangeElementEditor(editedDateTime.Minute, 0, 59, (base.Mask.Length == 1) ? 1 : 2, 2, spinRoundQuaters);
            return result;
        }
    }
    
    public class OpDateTimeMaskFormatElementS15 : DateTimeMaskFormatElement_s
    {
        private readonly bool spinRoundQuaters;

        public OpDateTimeMaskFormatElementS15(string mask, DateTimeFormatInfo dateTimeFormatInfo, bool spinRoundQuaters)
            : base(mask, dateTimeFormatInfo)
        {
            this.spinRoundQuaters = spinRoundQuaters;
        }

        public override DateTimeElementEditor CreateElementEditor(DateTimeMaskValueEnvelope editedDateTime)
        {
            // Same digit rule as the minute element, applied to seconds.
            DateTimeNumericRangeElementEditor result = new OpDateTimeNumericRangeElementEditor(editedDateTime.Second, 0, 59, (base.Mask.Length == 1) ? 1 : 2, 2, spinRoundQuaters);
            return result;
        }
    }

    public class OpDateTimeMaskFormatElementDxxx : DateTimeMaskFormatElementEditableTime
    {
        public OpDateTimeMaskFormatElementDxxx([Localizable(false)]string mask, DateTimeFormatInfo dateTimeFormatInfo) : base(mask, dateTimeFormatInfo) { }

        public override DateTimeElementEditor CreateElementEditor(DateTimeMaskValueEnvelope editedDateTime)
        {
            // Whole days of the span: ticks for 2 days 5 hours give Days 2, edited within 0-416
            // using one to three digits without spinning.
            TimeSpan timeSpan = new TimeSpan(editedDateTime.ToDateTime().Ticks);
            DateTimeNonSpiningNumericRangeElementEditor result = new OpDateTimeNonSpiningNumericRangeElementEditor(timeSpan.Days, 0, 416, 1, 3);
            return result;
        }

        public override DateTimeMaskValueEnvelope ApplyElement(int result, DateTimeMaskValueEnvelope editedDateTime)
        {
            // Keeps the current hours, minutes and seconds and drops milliseconds; a result of 3
            // with 04:30:00 yields ticks for 3.04:30:00.
            TimeSpan gin = new TimeSpan(result, editedDateTime.Hour, editedDateTime.Minute, editedDateTime.Second);
            return DateTimeMaskValueEnvelope.CreateFromDateTime(new DateTime(gin.Ticks));
        }

        public override string Format(DateTimeMaskValueEnvelope formattedDateTime)
        {
            TimeSpan gin = new TimeSpan(formattedDateTime.ToDateTime().Ticks);
            // Unpadded, so 7 days formats as "7", not "007".
            return gin.Days.ToString();
        }

        protected override long TicksPerPart
        {
            // Ticks in one day: 24 × 3,600 × 10,000,000.
            get { return 864000000000; }
        }

        protected override int MaxParts
        {
            get { return 31; }
        }
    }

    /// <summary>
    /// Hour-count part of a duration mask (OpTimeSpanMaskFormatInfo puts it where no day part leads): the
    /// whole hours of the span counted from DateTime.MinValue, so 30 hours is 30, not 6.
    /// </summary>
    public class OpDateTimeMaskFormatElementHxxx : DateTimeMaskFormatElementEditableTime
    {
        public OpDateTimeMaskFormatElementHxxx([Localizable(false)]string mask, DateTimeFormatInfo dateTimeFormatInfo) : base(mask, dateTimeFormatInfo) { }

        public override DateTimeElementEditor CreateElementEditor(DateTimeMaskValueEnvelope editedDateTime)
        {
            // Hours are limited to 0-9999 (the day part's 416 days) with one to four digits, and this part does not spin.
            return new OpDateTimeNonSpiningNumericRangeElementEditor(TotalHours(editedDateTime), 0, 9999, 1, 4);
        }

        public override DateTimeMaskValueEnvelope ApplyElement(int result, DateTimeMaskValueEnvelope editedDateTime)
        {
            // Keeps the current minutes and seconds and drops milliseconds.
            TimeSpan span = new TimeSpan(result, editedDateTime.Minute, editedDateTime.Second);
            return DateTimeMaskValueEnvelope.CreateFromDateTime(new DateTime(span.Ticks));
        }

        public override string Format(DateTimeMaskValueEnvelope formattedDateTime)
        {
            return TotalHours(formattedDateTime).ToString();
        }

        /// <summary>
        /// Integer division truncates partial hours, so 30 hours 45 minutes gives 30.
        /// </summary>
        private static int TotalHours(DateTimeMaskValueEnvelope value)
        {
            return (int)(value.ToDateTime().Ticks / TimeSpan.TicksPerHour);
        }

        protected override long TicksPerPart
        {
            get { return TimeSpan.TicksPerHour; }
        }

        protected override int MaxParts
        {
            get { return 10000; }
        }
    }
}
