using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Threading;
using Dalnerix.B2.Devices.Interfaces.Terminal;
using Dalnerix.Optima.Devices.Interfaces;
using Microsoft.CSharp;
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

        /// <summary>A serial terminal driver whose login fails because the port is taken.</summary>
        private const string PortTakenDriver = @"
using System;
using Dalnerix.B2.Devices.Interfaces.Terminal;
public class PortTakenTerminal : ITerminalService
{
    public ProviderTypes ProviderType { get { return ProviderTypes.eService; } }
    public event TerminalMessageEventHandler OnTerminalMessageEvent;
    public event Dalnerix.B2.Devices.Interfaces.Printer.LoggingHandler OnLoggingEvent;
    public void Configure(ITerminalConfiguration configuration) { }
    public void Login() { throw new B2TerminalPortUnavaibleException(); }
    public void Logout() { }
    public void TestConnection() { }
    public void Send(ITerminalParameters parameters) { }
    public void Dispose() { }
}";

        /// <summary>
        /// A card payment on a serial terminal whose port is taken fails at login; its result stays the port error after
        /// the 6 s connection watchdog would have run out, while the next payment has already loaded the driver again.
        /// </summary>
        [Fact]
        public void FailedSerialLoginKeepsItsResultAfterWatchdogPeriod()
        {
            Directory.CreateDirectory(PaymentTerminalManager.GetDriversPath());
            var parameters = new CompilerParameters(new[] { "System.dll", typeof(ITerminalService).Assembly.Location },
                Path.Combine(PaymentTerminalManager.GetDriversPath(), "PortTakenTerminal.dll"));
            Assert.False(new CSharpCodeProvider().CompileAssemblyFromSource(parameters, PortTakenDriver).Errors.HasErrors);

            using (var manager = new PaymentTerminalManager("PortTakenTerminal.dll", "RS232", "COM1", "", "", false, 5))
            {
                bool done = manager.MakeTerminalTransaction(new PaymentOperation { PaymentKind = PaymentKindEnum.Payment, Value = 12.30m });

                Assert.False(done);
                Assert.IsType<B2TerminalPortUnavaibleException>(manager.ExceptionDuringTerminalTransaction);

                manager.ReloadTerminal();
                Thread.Sleep(7000);

                Assert.IsType<B2TerminalPortUnavaibleException>(manager.ExceptionDuringTerminalTransaction);
            }
        }

        /// <summary>
        /// A card payment on a serial terminal whose login takes longer than the 6 s watchdog: the attempt ends as a
        /// timeout, without sending the payment, instead of waiting for ever.
        /// </summary>
        [Fact]
        public void SerialLoginSlowerThanWatchdogEndsAsTimeoutWithoutSending()
        {
            Directory.CreateDirectory(PaymentTerminalManager.GetDriversPath());
            var parameters = new CompilerParameters(new[] { "System.dll", typeof(ITerminalService).Assembly.Location },
                Path.Combine(PaymentTerminalManager.GetDriversPath(), "SlowLoginTerminal.dll"));
            string driver = PortTakenDriver.Replace("PortTaken", "SlowLogin")
                .Replace("Login() { throw new B2TerminalPortUnavaibleException(); }", "Login() { System.Threading.Thread.Sleep(3500); }")
                .Replace("Send(ITerminalParameters parameters) { }", "Send(ITerminalParameters parameters) { AppDomain.CurrentDomain.SetData(\"SlowLoginTerminal.Send\", 1); }");
            Assert.False(new CSharpCodeProvider().CompileAssemblyFromSource(parameters, driver).Errors.HasErrors);

            using (var manager = new PaymentTerminalManager("SlowLoginTerminal.dll", "RS232", "COM1", "", "", false, 5))
            {
                var payment = System.Threading.Tasks.Task.Run(() =>
                    manager.MakeTerminalTransaction(new PaymentOperation { PaymentKind = PaymentKindEnum.Payment, Value = 12.30m }));

                Assert.True(payment.Wait(20000));
                Assert.False(payment.Result);
                Assert.IsType<B2TerminalConnectionTimeoutException>(manager.ExceptionDuringTerminalTransaction);
                Assert.Null(AppDomain.CurrentDomain.GetData("SlowLoginTerminal.Send"));
            }
        }
    }
}
