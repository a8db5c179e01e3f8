/*
 * Converts between a decimal currency rate and the integer numerator and denominator stored on a
 * cash report item.
 */
namespace TorvoVel.CashBankRegister.Extensions
{
    public static class CashReportItemExtension
    {
        public static decimal GetCurrencyRate(this CashBankRegister.ICashReportItem cashReportItem)
        {
            // Widening the numerator to decimal makes this a decimal division; a zero denominator
            // throws DivideByZeroException.
            return (decimal)cashReportItem.CurrencyRateNumerator / cashReportItem.CurrencyRateDenominator;
        }

        public static void SetCurrencyRate(this CashBankRegister.ICashReportItem cashReportItem, decimal value)
        {
            // Keeps four decimals and truncates the rest: 4.12345 becomes 41234/10000. Rates above
            // about 214748 throw OverflowException on the cast.
            cashReportItem.CurrencyRateNumerator = (int)(value * 10000);
            cashReportItem.CurrencyRateDenominator = 10000;
        }
    }
}
