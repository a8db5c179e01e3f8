/*
 * Adapts a PaymentTerminalManager to the PaymentTerminal base. The constructor creates the manager
 * from a DLL name and connection settings, then wires its callbacks to methods that wrap each
 * message in TerminalMessageEventArgs and raise it through InvokeShowMessage. Transactions and
 * connection tests are forwarded to the manager, while Stop and Dispose release it. The manager
 * lives in a static field, so all instances share one. Building a new instance tears down the
 * existing manager, and disposing any instance releases it for every instance. Daily reports and
 * device updates throw NotSupportedException.
 */
using Dalnerix.Optima.Devices.Interfaces;
using Optima.Common.Logic.Properties;
using System;

namespace Optima.Common.Logic.PaymentTerminalNs
{
    /// <summary>
    /// Powyzsza klasa sluzy do obslugi terminali platniczych
    /// </summary>
    public class PaymentTerminalOld : PaymentTerminal, IDisposable
    {
        /// <summary>
        /// Static, so at most one manager exists per process, whichever instance created it last.
        /// </summary>
        private static PaymentTerminalManager terminalManager = null;

        public PaymentTerminalOld(string terminaldllName, string terminalConnectionType, string terminalSerialPort, string terminalIpAdress, string terminalPort, bool saveToLogFile, int timeout, string appName, string appVersion)
            : base(terminalConnectionType, terminalSerialPort, terminalIpAdress, terminalPort, saveToLogFile, timeout, appName, appVersion)
        {
            // Releases any manager left by an earlier instance before a new one replaces it in the
            // shared field.
            Dispose();
            terminalManager = new PaymentTerminalManager(terminaldllName, terminalConnectionType, terminalSerialPort, terminalIpAdress, terminalPort, saveToLogFile, timeout);
            // The reply and transaction-ok questions both go to AskTermilal, so both show the same
            // two-option question.
            terminalManager.AskReplyTransaction = AskTermilal;
            terminalManager.AskTransactionOk = AskTermilal;
            terminalManager.ShowTransactionError = ShowErrorTermilal;
            terminalManager.ShowTransactionInfo = TerminalInfo;
        }

        public void TerminalInfo(string msg, Exception e)
        {
            TerminalMessageEventArgs args = new TerminalMessageEventArgs()
            {
                MessageType = TerminalMessageType.Info,
                Message = msg,
                Datails = e != null ? e.ToString() : ""
            };
            InvokeShowMessage(args);
        }

        /// <summary>
        /// The options are Nie at index 0 and Tak at index 1. ResultOptionId starts at 0 and is
        /// read only after InvokeShowMessage returns, so the answer is true only when a handler
        /// sets it to 1 during that call. With no handler, the result is false.
        /// </summary>
        public bool AskTermilal(string errrorStr, Exception e)
        {
            TerminalMessageEventArgs args = new TerminalMessageEventArgs()
            {
                MessageType = TerminalMessageType.Question,
                Message = errrorStr,
                Datails = e != null ? e.ToString() : "",
                ResultOptionId = 0,
                Options = new string[]
                {
                    Resources.Nie,
                    Resources.Tak
                }
            };
            InvokeShowMessage(args);
            return args.ResultOptionId == 1;
        }

        public void ShowErrorTermilal(string errrorStr, Exception e)
        {
            TerminalMessageEventArgs args = new TerminalMessageEventArgs()
            {
                MessageType = TerminalMessageType.Error,
                Message = errrorStr,
                Datails = e != null ? e.ToString() : "",
                ResultOptionId = 0
            };
            InvokeShowMessage(args);
        }

        /// <summary>
        /// Needs a live manager: this forwards only between construction and Stop or Dispose, when
        /// the shared field is set.
        /// </summary>
        public override bool MakeTerminalTransaction(PaymentOperation operation)
        {
            return terminalManager.MakeTerminalTransaction(operation);
        }

        /// <summary>
        /// Does nothing, because the constructor has already created and wired the manager.
        /// </summary>
        public override void Start()
        {

        }

        public override void Stop()
        {
            Dispose();
        }

        public override void TestConnection()
        {
            terminalManager.TestConnection();
        }

        public void Dispose()
        {
            // The null check makes repeated Dispose or Stop calls no-ops.
            if (terminalManager != null)
            {
                // Callbacks are detached before disposal so the manager keeps no references to
                // this instance's methods.
                terminalManager.AskReplyTransaction = null;
                terminalManager.AskTransactionOk = null;
                terminalManager.ShowTransactionError = null;
                terminalManager.ShowTransactionInfo = null;
                terminalManager.Dispose();
                terminalManager = null;
            }
        }

        public override void DailyTransactionReport()
        {
            throw new NotSupportedException();
        }

        public override void DeviceUpdate()
        {
            throw new NotSupportedException();
        }
    }
}
