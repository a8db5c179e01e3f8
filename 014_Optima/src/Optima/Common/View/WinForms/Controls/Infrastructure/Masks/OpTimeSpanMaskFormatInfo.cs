/*
 * Builds date-time mask elements from a time-span mask, then replaces the first day or hour
 * element found with a custom element that is given the "H" pattern.
 */
using DevExpress.Data.Mask.Internal;
using System.Globalization;

namespace Optima.Common.View.WinForms.Controls.Infrastructure.Masks
{
    public class OpTimeSpanMaskFormatInfo : DateTimeMaskFormatInfo
    {
        public OpTimeSpanMaskFormatInfo(string mask, DateTimeFormatInfo dateTimeFormatInfo) : base(default(DateTimeMaskValueKind), mask, dateTimeFormatInfo)
        {
            // Only one element is replaced, because the loop stops at whichever of day or hour
            // comes first. In a mask with the day element ahead of the hour element, only the day
            // element is swapped.
            for (int i = 0; i < Count; i++)
            {
                if (innerList[i] is DateTimeMaskFormatElement_d)
                {
                    innerList[i] = new OpDateTimeMaskFormatElementDxxx("H", dateTimeFormatInfo);
                    break;
                }
                else if (innerList[i] is DateTimeMaskFormatElement_H24 || innerList[i] is DateTimeMaskFormatElement_h12)
                {
                    innerList[i] = new OpDateTimeMaskFormatElementHxxx("H", dateTimeFormatInfo);
                    break;
                }
            }
        }
    }
}
