// Stands in for the Polcard and eService configuration/parameter objects of Dalnerix.B2.Devices.Interfaces.Terminal: what
// the ERP hands to a terminal driver (connection settings, sale/refund amount, an answer to the terminal's option question).
namespace Dalnerix.B2.Devices.Interfaces.Terminal.Polcard
{
    public class PolcardConfiguration : ITerminalConfiguration
    {
        public string Host { get; private set; }
        public int Port { get; private set; }
        public int ResponseTimeout { get; private set; }
        public string License { get; private set; }
        public string Version { get; private set; }
        public string RegistrationToken { get; private set; }

        public static PolcardConfiguration Create(string host, int port, int responseTimeout, string license, string version, string registrationToken)
        {
            return new PolcardConfiguration
            {
                Host = host, Port = port, ResponseTimeout = responseTimeout, License = license, Version = version,
                RegistrationToken = registrationToken
            };
        }
    }

    public class PolcardParameters : ITerminalParameters
    {
        public string Operation { get; private set; }
        public decimal Amount { get; private set; }
        public string OptionId { get; private set; }
        public string OptionValue { get; private set; }

        public static PolcardParameters ForSales(decimal amount)
        {
            return new PolcardParameters { Operation = "Sale", Amount = amount };
        }

        public static PolcardParameters ForRefund(decimal amount)
        {
            return new PolcardParameters { Operation = "Refund", Amount = amount };
        }

        public static PolcardParameters ForOptionReply(string optionId, string value)
        {
            return new PolcardParameters { Operation = "OptionReply", OptionId = optionId, OptionValue = value };
        }
    }

    /// <summary>A Polcard terminal's own message; OptionType "2" asks the cashier to choose an option.</summary>
    public class PolcardMessage
    {
        public string OptionType { get; set; }
    }
}

namespace Dalnerix.B2.Devices.Interfaces.Terminal.eService
{
    public class EserviceConfiguration : ITerminalConfiguration
    {
        public string SerialPort { get; private set; }

        public static EserviceConfiguration Create(string serialPort)
        {
            return new EserviceConfiguration { SerialPort = serialPort };
        }
    }

    public class EserviceParameters : ITerminalParameters
    {
        public string Operation { get; private set; }
        public decimal Amount { get; private set; }

        public static EserviceParameters ForSales(decimal amount)
        {
            return new EserviceParameters { Operation = "Sale", Amount = amount };
        }

        public static EserviceParameters ForRefund(decimal amount)
        {
            return new EserviceParameters { Operation = "Refund", Amount = amount };
        }
    }
}
