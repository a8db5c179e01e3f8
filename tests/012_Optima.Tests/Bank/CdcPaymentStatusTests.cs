using CDCService.CDC;
using Optima.Common.Enums;
using Optima.Common.Logic.CashAndBank.BnkServices;
using Xunit;

namespace Optima.Tests012.Bank
{
    /// <summary>
    /// The CDC bank service's payment status (CDCStatusPrzelewu): the status code the bank reports for a transfer
    /// decides the state of the ERP's payment event.
    /// </summary>
    public class CdcPaymentStatusTests
    {
        [Fact]
        public void BankStatusCodeDecidesThePaymentEventState()
        {
            var status = new CDCStatusPrzelewu();

            Assert.Equal(StanZdarzenia.Oczekujace, status.ObliczStanZdarzeniaKB(TransactionIndividualStatus3Code.i_112));
            Assert.Equal(StanZdarzenia.Oczekujace, status.ObliczStanZdarzeniaKB(TransactionIndividualStatus3Code.i_999));
            Assert.Equal(StanZdarzenia.Wykonane, status.ObliczStanZdarzeniaKB(TransactionIndividualStatus3Code.i_119));
            Assert.Equal(StanZdarzenia.CzekaNaZeskanowanie, status.ObliczStanZdarzeniaKB(TransactionIndividualStatus3Code.i_117));
        }

        /// <summary>Only the executed code marks the event done; an entered or pending transfer still waits.</summary>
        [Fact]
        public void OnlyAnExecutedTransferIsDone()
        {
            var status = new CDCStatusPrzelewu();

            Assert.Equal(StanZdarzenia.Wykonane, status.ObliczStanZdarzeniaKB(TransactionIndividualStatus3Code.i_119));
            Assert.NotEqual(StanZdarzenia.Wykonane, status.ObliczStanZdarzeniaKB(TransactionIndividualStatus3Code.i_111));
            Assert.NotEqual(StanZdarzenia.Wykonane, status.ObliczStanZdarzeniaKB(TransactionIndividualStatus3Code.i_114));
        }
    }
}
