using System.Globalization;

namespace Optima.Common.View.WinForms.Controls.Infrastructure.Masks
{
    /// <summary>
    /// The time edit's mask manager (OpCustomTimeEditMaskProperties; OpTimeSpanMaskManager builds on it): the
    /// carrying spin of OpTimeMaskManagerCore over OpTimeMaskFormatInfo's parts, whose minutes and seconds spin by
    /// quarters when spinRoundQuaters is set. spinWithCarry is the core's flag that clears the lower parts on a spin.
    /// </summary>
    public class OpTimeMaskManager : OpTimeMaskManagerCore
    {
        public OpTimeMaskManager(string mask, bool isOperatorMask, CultureInfo culture, bool allowNull, bool spinWithCarry, bool spinRoundQuaters)
            : base(mask, isOperatorMask, culture, allowNull, spinWithCarry)
        {
            setMaskFormatInfo(new OpTimeMaskFormatInfo(mask, culture.DateTimeFormat, spinRoundQuaters));
        }
    }
}
