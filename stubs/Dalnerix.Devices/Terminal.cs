// Stands in for Dalnerix.B2.Devices.Interfaces.Terminal (the payment-terminal driver contracts). A driver DLL implements
// ITerminalService; none is installed here.
using System;

namespace Dalnerix.B2.Devices.Interfaces.Terminal
{
    public enum ProviderTypes
    {
        Polcard,
        eService
    }

    /// <summary>What a terminal reports while it connects, logs in and runs a transaction.</summary>
    public enum MessageTypes
    {
        ConnectionEstablished,
        ConnectionFailed,
        LoginOk,
        LoginFailed,
        TransactionInfo,
        TransactionMsg,
        TransactionSuccessful,
        TransactionFlowInterruption,
        ExtendedMessage
    }

    public class TerminalMessageEventArgs : EventArgs
    {
        public MessageTypes MessageType { get; set; }
        public string Message { get; set; }
        /// <summary>The provider's own message object (e.g. PolcardMessage) for MessageTypes.ExtendedMessage.</summary>
        public object ExtendedMessage { get; set; }
    }

    public delegate void TerminalMessageEventHandler(object sender, TerminalMessageEventArgs args);

    /// <summary>Connection settings a driver is configured with (PolcardConfiguration, EserviceConfiguration).</summary>
    public interface ITerminalConfiguration
    {
    }

    /// <summary>One request sent to the terminal (PolcardParameters, EserviceParameters).</summary>
    public interface ITerminalParameters
    {
    }

    public interface ITerminalService : IDisposable
    {
        ProviderTypes ProviderType { get; }
        event TerminalMessageEventHandler OnTerminalMessageEvent;
        event Printer.LoggingHandler OnLoggingEvent;
        void Configure(ITerminalConfiguration configuration);
        void Login();
        void Logout();
        void TestConnection();
        void Send(ITerminalParameters parameters);
    }

    public class B2TerminalConnectionTimeoutException : Exception
    {
    }

    public class B2TerminalPortUnavaibleException : Exception
    {
    }

    public class B2TerminalTransactionStateException : Exception
    {
    }

    public class B2TerminalNoTerminalIpProvidedException : Exception
    {
    }

    public class B2TerminalSerialPortTimeoutException : Exception
    {
    }
}

namespace Dalnerix.B2.Devices.Interfaces.Printer
{
    public class LoggingHandlerArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public delegate void LoggingHandler(object sender, LoggingHandlerArgs args);
}
