using System;
using Dalnerix.Optima.Devices.Interfaces;
using Optima.Common.Logic.PaymentTerminalNs;
using Xunit;

namespace Optima.Tests012.Devices
{
    /// <summary>
    /// A card payment through the payment-terminal manager when the terminal's driver is not installed (no
    /// TerminalDrivers/ DLL on this machine): the transaction is not made, and the error goes to the cashier's screen.
    /// </summary>
    public class PaymentTerminalTests
    {
        [Fact]
        public void PaymentWithoutTerminalDriverFailsAndIsReported()
        {
            string shown = null;
            Exception cause = null;
            using (var manager = new PaymentTerminalManager("NoSuchTerminal.dll", "TCP/IP", "", "127.0.0.1", "1", false, 5))
            {
                manager.ShowTransactionError = (message, ex) => { shown = message; cause = ex; };

                bool done = manager.MakeTerminalTransaction(new PaymentOperation { PaymentKind = PaymentKindEnum.Payment, Value = 12.30m });

                Assert.False(done);
            }
            Assert.False(string.IsNullOrEmpty(shown));
            Assert.NotNull(cause);
        }
    }
}
