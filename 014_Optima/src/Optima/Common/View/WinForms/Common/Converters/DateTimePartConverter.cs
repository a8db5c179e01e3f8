using System;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Common.Converters
{
    public class DateTimePartConverter : FunctionBindingConverter<DateTime, DateTime>
    {
        readonly Func<DateTime> partProvider;
        readonly DateTimePartType part;

        /// <summary>
        /// Only the control-to-object direction is converted: the control's value is merged with
        /// the part of the object's current value that the control does not edit.
        /// </summary>
        public DateTimePartConverter(Binding binding, Func<DateTime> partProvider, DateTimePartType part)
            : base(binding, dt => Change(dt, partProvider, part), null)
        {
            this.partProvider = partProvider;
            this.part = part;
        }

        static DateTime Change(DateTime dt, Func<DateTime> partProvider, DateTimePartType part)
        {
            // The provider is called on every conversion, so it supplies the current value of the
            // other part.
            DateTime otherPart = partProvider();

            // Time takes the time from the provider and keeps dt's date, and the other part type
            // does the reverse. Sub-millisecond ticks are dropped, and Kind becomes Unspecified.
            return part == DateTimePartType.Time ?
                       new DateTime(dt.Year, dt.Month, dt.Day, otherPart.Hour, otherPart.Minute, otherPart.Second, otherPart.Millisecond) :
                       new DateTime(otherPart.Year, otherPart.Month, otherPart.Day, dt.Hour, dt.Minute, dt.Second, dt.Millisecond);
        }
    }
}
