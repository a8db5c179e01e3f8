/*
 * A time mask manager that carries spins from one element into the previous editable one, like an
 * odometer. When minutes wrap on a spin up, hours step up by one, and the carry keeps moving left
 * while elements keep wrapping. Whether an element wrapped comes from ISpinnable.PropagateSpin
 * when the editor supports it, otherwise from comparing it with its range limits. After a
 * successful spin, swtichNumericUpDirection can drop the units below the selected element.
 */
using ISpinnable = Spinning.ISpinnable;
namespace Optima.Common.View.WinForms.Controls.Infrastructure.Masks
{
    using System;
    using DevExpress.Data.Mask.Internal;
    using Optima.Common.Helpers;

    public class OpTimeMaskManagerCore : DateTimeMaskManagerCore
    {
        private readonly bool swtichNumericUpDirection;

        public OpTimeMaskManagerCore(string mask, bool isOperatorMask, System.Globalization.CultureInfo culture, bool allowNull, bool swtichNumericUpDirection)
            : base(mask, isOperatorMask, culture, allowNull)
        {
            this.swtichNumericUpDirection = swtichNumericUpDirection;
        }

        public override bool SpinDown()
        {
            // The carry and truncation run only when the base spin reported a change.
            bool res = base.SpinDown();
            if (res)
            {
                DateTimeNumericRangeElementEditor editor = GetCurrentElementEditor() as DateTimeNumericRangeElementEditor;
                if (editor != null)
                {
                    SpinPreviousEditor(false, editor, SelectedFormatInfoIndex);
                }
                CutSecondsOnSwtichNumericUpDirection();
            }
            return res;
        }

        private void CutSecondsOnSwtichNumericUpDirection()
        {
            if (swtichNumericUpDirection)
            {
                if (SelectedElement is DateTimeMaskFormatElement_Min)
                {
                    // Spinning minutes clears seconds and milliseconds, so 10:15:42.500 keeps its
                    // hour and new minute with :00.000.
                    fCurrentValue = fCurrentValue.Value.AddTicks(-(fCurrentValue.Value.Second * TimeSpan.TicksPerSecond) - (fCurrentValue.Value.Millisecond * TimeSpan.TicksPerMillisecond));
                }
                else if (SelectedElement is DateTimeMaskFormatElement_s)
                {
                    // Spinning seconds clears only the milliseconds.
                    fCurrentValue = fCurrentValue.Value.AddTicks(-fCurrentValue.Value.Millisecond * TimeSpan.TicksPerMillisecond);
                }
            }
        }

        private void SpinPreviousEditor(bool up, DateTimeNumericRangeElementEditor editor, int editorFormatElementIndex)
        {
            if (ShouldSpinPreviousEditor(up, editor))
            {
                DateTimeMaskFormatElementEditable formatElementEditablePrev = GetPreviousFormatElement(editorFormatElementIndex);
                if (formatElementEditablePrev != null)
                {
                    // A fresh editor is built on the current value for the previous element, so
                    // the carry starts from that element's stored value.
                    DateTimeNumericRangeElementEditor previousEditor = formatElementEditablePrev.CreateElementEditor(NonEmptyCurrentValue) as DateTimeNumericRangeElementEditor;
                    if (previousEditor != null)
                    {
                        ISpinnable spinnable = previousEditor as ISpinnable;
                        if (spinnable != null)
                        {
                            // Forcing normal spin makes the carried step 1 even if that element
                            // spins in quarters. It is reset after the recursion returns.
                            spinnable.ForceSpinNormal = true;
                        }
                        if (up)
                        {
                            previousEditor.SpinUp();
                        }
                        else
                        {
                            previousEditor.SpinDown();
                        }
                        int val = previousEditor.GetResult();
                        // The spun element is written back into fCurrentValue before recursing, so
                        // the next level builds its editor on the updated value.
                        fCurrentValue = formatElementEditablePrev.ApplyElement(val, NonEmptyCurrentValue);
                        // Recursing from this element's index carries further left. For example,
                        // spinning minutes up at 23:59 wraps minutes to 0, then hours wrap to 0,
                        // and with no earlier editable element the result is 00:00.
                        SpinPreviousEditor(up, previousEditor, FormatInfo.IndexOf(formatElementEditablePrev));
                        if (spinnable != null)
                        {
                            spinnable.ForceSpinNormal = false;
                        }
                    }
                }
            }
        }

        private bool ShouldSpinPreviousEditor(bool up, DateTimeNumericRangeElementEditor editor)
        {
            ISpinnable spinningEditor = editor as ISpinnable;
            if (spinningEditor != null)
            {
                return spinningEditor.PropagateSpin(up);
            }
            else
            {
                // The fallback for editors without ISpinnable treats sitting at MinValue after a
                // spin up, or at MaxValue after a spin down, as a wrap.
                return (up && editor.CurrentValue == editor.MinValue) || (!up && editor.CurrentValue == editor.MaxValue);
            }
        }

        public override bool SpinUp()
        {
            bool res = base.SpinUp();
            if (res)
            {
                DateTimeNumericRangeElementEditor editor = GetCurrentElementEditor() as DateTimeNumericRangeElementEditor;
                if (editor != null)
                {
                    SpinPreviousEditor(true, editor, SelectedFormatInfoIndex);
                }
                CutSecondsOnSwtichNumericUpDirection();
            }
            return res;
        }

        private DateTimeMaskFormatElementEditable GetPreviousFormatElement(int editorFormatElementIndex)
        {
            int index = -1;
            // Walks backward, skipping non-editable format elements. It returns null when the
            // element is the first editable one, which ends the carry.
            for (int i = editorFormatElementIndex - 1; i >= 0; i--)
            {
                if (FormatInfo[i].Editable)
                {
                    index = i;
                    break;
                }
            }
            return index != -1 ? FormatInfo[index] as DateTimeMaskFormatElementEditable : null;
        }

        /// <summary>
        /// These accessors let code in the same assembly read and replace the base class's format
        /// info and read the initial DateTimeFormatInfo.
        /// </summary>
        internal DateTimeMaskFormatInfo GetFormatInfo() { return fFormatInfo; }

        internal void SetFormatInfo(DateTimeMaskFormatInfo formatInfo) { fFormatInfo = formatInfo; }

        internal System.Globalization.DateTimeFormatInfo GetInitialDateTimeFormatInfo() { return fInitialDateTimeFormatInfo; }
    }
}
