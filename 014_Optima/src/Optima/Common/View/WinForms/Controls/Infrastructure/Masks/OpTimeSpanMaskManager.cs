/*
 * Mask manager for duration input that installs OpTimeSpanMaskFormatInfo for the mask and turns
 * the initial value into a DateTime whose ticks equal the span the converter returns.
 */
using System;
using DevExpress.Data.Mask.Internal;
using System.Globalization;

namespace Optima.Common.View.WinForms.Controls.Infrastructure.Masks
{
    public class OpTimeSpanMaskManager : OpTimeMaskManager
    {
        private readonly ITimeSpanEditModeValueConverter converter;

        public OpTimeSpanMaskManager(string mask, bool isOperatorMask, CultureInfo culture, bool allowNull, bool spinWithCarry, ITimeSpanEditModeValueConverter converter)
            : base(mask, isOperatorMask, culture, allowNull, spinWithCarry, false)
        {
            // Kept for SetInitialEditValue, which runs the converter on each new edit value.
            this.converter = converter;
            base.setMaskFormatInfo(new OpTimeSpanMaskFormatInfo(mask, culture.DateTimeFormat));
        }

        public override void SetInitialEditValue(object initialEditValue)
        {
            // If the converter throws, editing starts from DateTime.MinValue, a zero-length span.
            DateTime? retrunValue = DateTime.MinValue;
            try
            {
                retrunValue = new DateTime(converter.GetTimeSpanValue(initialEditValue).Ticks);
            }
            catch { }
            base.SetInitialEditValue(retrunValue);
        }
    }
}
