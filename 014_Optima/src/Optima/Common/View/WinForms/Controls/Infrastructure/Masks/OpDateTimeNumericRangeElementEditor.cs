/*
 * A numeric element editor that wraps around its range when spun and can step in quarters of 15
 * instead of 1. Through ISpinnable, a caller can force single steps and ask whether the last spin
 * wrapped; OpTimeMaskManagerCore uses this to carry a spin into the previous element.
 */
using ISpinnable = Spinning.ISpinnable;
namespace Optima.Common.View.WinForms.Controls.Infrastructure.Masks
{
    using DevExpress.Data.Mask.Internal;

    public class OpDateTimeNumericRangeElementEditor : DateTimeNumericRangeElementEditor, ISpinnable
    {
        private bool ForceSpinNormal;

        private readonly bool spinRoundQuaters;

        private int old_currentValue;

        public OpDateTimeNumericRangeElementEditor(int initialValue, int minValue, int maxValue, int minDigits, int maxDigits, bool spinRoundQuaters) : base(initialValue, minValue, maxValue, minDigits, maxDigits)
        {
            this.spinRoundQuaters = spinRoundQuaters;
            ForceSpinNormal = false;
        }

        public OpDateTimeNumericRangeElementEditor(int minValue, int maxValue, int minDigits, int maxDigits) : base(minValue, maxValue, minDigits, maxDigits)
        {
            ForceSpinNormal = false;
        }

        public override bool SpinDown()
        {
            old_currentValue = CurrentValue;
            // Quarter mode rounds down to the previous multiple of 15 and wraps through 60: 37
            // gives 30, 30 gives 15, and 0 gives 45. old_currentValue keeps the value from before
            // this spin for PropagateSpin.
            int newValue = SpinRoundQuatersCore ? (((CurrentValue / 15) + (System.Math.Sign(CurrentValue % 15)) - 1) * 15 + 60) % 60 : CurrentValue - 1;
            if (newValue < MinValue)
            {
                newValue = MaxValue;
            }

            if (newValue == CurrentValue && !Touched)
            {
                return false;
            }

            SetUntouchedValue(newValue);
            return true;
        }

        public override bool SpinUp()
        {
            // Quarter mode rounds up to the next multiple of 15: 37 gives 45, and 45 gives 60,
            // which wraps to MinValue when 60 is above MaxValue.
            int newValue = SpinRoundQuatersCore ? (CurrentValue + 15) / 15 * 15 : (CurrentValue + 1);
            if (newValue > MaxValue)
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

        protected bool SpinRoundQuatersCore { get { return spinRoundQuaters && !ForceSpinNormal; } }

        bool ISpinnable.ForceSpinNormal { get { return ForceSpinNormal; } set { ForceSpinNormal = value; } }

        /// <summary>
        /// Reports a wrap: up landed on MinValue, or down landed on MaxValue. In quarter mode a
        /// down wrap goes through the modulo rather than MaxValue, so it checks that the value
        /// before the spin was MinValue instead.
        /// </summary>
        bool ISpinnable.PropagateSpin(bool up) { return (up && CurrentValue == MinValue) || (!up && ((!SpinRoundQuatersCore && CurrentValue == MaxValue) || (SpinRoundQuatersCore && old_currentValue == MinValue))); }
    }
}
