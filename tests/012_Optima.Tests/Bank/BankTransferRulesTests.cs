using Optima.Common.Logic.CashAndBank.BnkServices;
using Xunit;

namespace Optima.Tests012.Bank
{
    /// <summary>
    /// The bank job's transfer rules (BnkServicesCommonTools): the split-payment description that the bank services
    /// and bank files carry for a split payment.
    /// </summary>
    public class BankTransferRulesTests
    {
        [Fact]
        public void SplitPaymentDescriptionHasTheFieldsTheBankReads()
        {
            string opis = BnkServicesCommonTools.SplitPayOpis(1234.5m, "123-456-78 90", "FV 12/2024", "Zaplata za towar");

            Assert.Equal("/VAT/1234,50/IDC/1234567890/INV/FV 12/2024/TXT/Zaplata za towar", opis);
        }
    }
}
