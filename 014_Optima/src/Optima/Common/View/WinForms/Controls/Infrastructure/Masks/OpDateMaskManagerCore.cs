/*
 * A date mask manager in which a spin moves the whole value by one day rather than the selected
 * part, with an optional callback that can adjust each spun date. It keeps the value from before a
 * run of consecutive spins for undo. canUndo is cleared whenever the initial text or value is set,
 * or typed input raises EditTextChanging, so the next spin records a fresh undo point. After
 * select-all, clearing gives today, or keeps the initial time of day or the initial time value,
 * depending on the format.
 */
namespace Optima.Common.View.WinForms.Controls.Infrastructure.Masks
{
    using System;
    using DevExpress.Data.Mask;
    using DevExpress.Data.Mask.Internal;
    using Optima.Common.Helpers;
    using Optima.Common.View.WinForms.Helpers;

    public class OpDateMaskManagerCore : DateTimeMaskManagerCore
    {
        private readonly Func<DateTime, DateTime> processSpin;

        private bool canUndo;

        public OpDateMaskManagerCore(string mask, bool isOperatorMask, System.Globalization.CultureInfo culture, bool allowNull, Func<DateTime, DateTime> processSpin)
            : base(mask, isOperatorMask, culture, allowNull)
        {
            this.processSpin = processSpin;
        }

        protected override DateTimeMaskValueEnvelope GetClearValue()
        {
            if (!AlwaysTodayOnClearSelectAll && fInitialEditValue.HasValue)
            {
                switch (FormatInfo.DateTimeParts)
                {
                    case DateTimePart.Date:
                        // For date-only formats, the cleared value is today plus the initial
                        // value's time of day, so a hidden time component survives the clear.
                        return DateTimeMaskValueEnvelope.CreateFromDateTime(DateTimeExtensions.Today.AddTicks(fInitialEditValue.Value.TimeOfDayInTicks));
                    case DateTimePart.Time:
                        // For time-only formats, clearing restores the initial value unchanged.
                        return fInitialEditValue.Value;
                }
            }
            return DateTimeMaskValueEnvelope.CreateFromDateTime(DateTimeExtensions.Today);
        }

        public override bool SpinUp() { return Spin(true); }

        public override bool SpinDown() { return Spin(false); }

        private bool Spin(bool up)
        {
            if (!canUndo)
            {
                // Only the first spin of a run saves the undo value, so undo goes back to the
                // value from before all of the spins.
                fUndoValue = fCurrentValue;
            }
            fCurrentValue = CalculateNewValue(up);
            RaiseEditTextChanged();
            canUndo = true;
            return true;
        }

        private DateTimeMaskValueEnvelope CalculateNewValue(bool up)
        {
            var ed = base.CurrentValue;
            // 24 * 3600 * TicksPerSecond is exactly one day of ticks. An empty value spins to
            // today instead of being offset.
            var newValue = ed.HasValue ? ed.Value.AddTicks(up ? +24 * 3600 * TimeSpan.TicksPerSecond : -24 * 3600 * TimeSpan.TicksPerSecond) : DateTimeMaskValueEnvelope.CreateFromDateTime(DateTimeExtensions.Today);

            if (processSpin != null)
            {
                // The callback receives the already-stepped date and may return a different one,
                // for example to skip certain days.
                newValue = DateTimeMaskValueEnvelope.CreateFromDateTime(processSpin(newValue.ToDateTime()));
            }

            return newValue;
        }

        public override void SetInitialEditText(string initialEditText)
        {
            base.SetInitialEditText(initialEditText);
            canUndo = false;
        }

        public override void SetInitialEditValue(object initialEditValue)
        {
            base.SetInitialEditValue(initialEditValue);
            canUndo = false;
        }

        protected override bool RaiseEditTextChanging(object newEditValue)
        {
            bool res2 = base.RaiseEditTextChanging(newEditValue);
            canUndo = false;
            return res2;
        }
    }
}
