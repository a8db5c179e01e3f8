/*
 * Builds a DevExpress date-time mask format whose seconds and minutes elements are replaced by
 * OpDateTimeMaskFormatElementS15 and OpDateTimeMaskFormatElementMin15, each given the same format
 * info and spinRoundQuaters flag.
 */
using DevExpress.Data.Mask.Internal;
using System.Globalization;

namespace Optima.Common.View.WinForms.Controls.Infrastructure.Masks
{
    public class OpTimeMaskFormatInfo : DateTimeMaskFormatInfo
    {
        public OpTimeMaskFormatInfo(string mask, DateTimeFormatInfo dateTimeFormatInfo, bool spinRoundQuaters)
           : base(default(DateTimeMaskValueKind), mask, dateTimeFormatInfo)
        {
            // Walks the element list the base constructor built and replaces entries by index, so
            // the list keeps its length and order and every other element stays unchanged.
            for (int i = innerList.Count - 1; i >= 0; i--)
            {
                DateTimeMaskFormatElement el = innerList[i];

                DateTimeMaskFormatElement_s els = el as DateTimeMaskFormatElement_s;
                DateTimeMaskFormatElement_Min elMi = el as DateTimeMaskFormatElement_Min;

                if (els != null)
                {
                    // The replacement reuses the original element's mask text.
                    innerList[i] = new OpDateTimeMaskFormatElementS15(els.Mask, dateTimeFormatInfo, spinRoundQuaters);
                }
                else if (elMi != null)
                {
                    innerList[i] = new OpDateTimeMaskFormatElementMin15(elMi.Mask, dateTimeFormatInfo, spinRoundQuaters);
                }
            }
        }

    }
}
