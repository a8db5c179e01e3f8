using System;
using System.Globalization;

namespace Optima.Common.View.WinForms.Controls.Infrastructure.Masks
{
    /// <summary>
    /// The date edit's mask manager (OpDateEditMaskProperties; declared nowhere in the sources, written from its caller
    /// as OpTimeMaskManager stands over OpTimeMaskManagerCore): the day spin of OpDateMaskManagerCore, whose spun value
    /// goes through processSpin (the repository item's CorrectValue, which keeps it in the min/max range).
    /// </summary>
    public class OpDateMaskManager : OpDateMaskManagerCore
    {
        public OpDateMaskManager(string mask, bool isOperatorMask, CultureInfo culture, bool allowNull, bool alwaysTodayOnClearSelectAll, Func<DateTime, DateTime> processSpin)
            : base(mask, isOperatorMask, culture, allowNull, processSpin)
        {
            AlwaysTodayOnClearSelectAll = alwaysTodayOnClearSelectAll;
        }
    }
}
