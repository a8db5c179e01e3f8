/*
 * A numeric element editor for date-time masks whose spin stops at the range limits instead of
 * wrapping around.
 */
namespace Optima.Common.View.WinForms.Controls.Infrastructure.Masks
{
    using DevExpress.Data.Mask.Internal;

    public class OpDateTimeNonSpiningNumericRangeElementEditor : DateTimeNumericRangeElementEditor
    {
        public OpDateTimeNonSpiningNumericRangeElementEditor(int initialValue, int minValue, int maxValue, int minDigits, int maxDigits)
            : base(initialValue, minValue, maxValue, minDigits, maxDigits) { }

        public OpDateTimeNonSpiningNumericRangeElementEditor(int minValue, int maxValue, int minDigits, int maxDigits) : base(minValue, maxValue, minDigits, maxDigits) { }

        public override bool SpinUp()
        {
            int newValue = CurrentValue + 1;
            // Clamps at MaxValue: with MaxValue 12 and CurrentValue 12, newValue stays 12.
            if (newValue > MaxValue)
            {
                newValue = MaxValue;
            }

            // At a limit on an untouched element, the spin returns false to report that nothing
            // changed. A touched element still has its value set through SetUntouchedValue.
            if (newValue == CurrentValue && !Touched)
            {
                return false;
            }

            SetUntouchedValue(newValue);
            return true;
        }

        public override bool SpinDown()
        {
            int newValue = CurrentValue - 1;
            // The lower end is clamped the same way, so MinValue never wraps to MaxValue.
            if (newValue < MinValue)
            {
                newValue = MinValue;
            }

            if (newValue == CurrentValue && !Touched)
            {
                return false;
            }

            SetUntouchedValue(newValue);
            return true;
        }
    }
}
