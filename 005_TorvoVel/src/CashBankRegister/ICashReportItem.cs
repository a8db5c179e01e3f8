/*
 * Declares two non-nullable integer properties, a currency rate numerator and denominator.
 */
namespace TorvoVel.CashBankRegister
{
    public interface ICashReportItem
    {
        int CurrencyRateDenominator { get; set; }
        int CurrencyRateNumerator { get; set; }
    }
}
