// Stand-in for the SerwerSMS web-service proxy (ShopService, svc.asmx) generated from the service's WSDL, which is not
// in the first commit. No SMS gateway is reachable here: logins are refused, so the sending code stops at its login
// message and nothing is sent or charged. Only the members the program calls are present.
using System;
using System.ComponentModel;
using System.Data;
using System.Net;

namespace Optima.Common.Logic.sms.dalnerixesklep.pl
{
    /// <summary>
    /// Every member except the two logins throws the exception built by NoGateway. A caller that
    /// goes on after a false login therefore gets an InvalidOperationException, not data.
    /// </summary>
    public class ShopService
    {
        /// <summary>
        /// Url is read only when the error message is built; a null Url leaves the parentheses in
        /// that message empty.
        /// </summary>
        public string Url { get; set; }

        public CookieContainer CookieContainer { get; set; }

        /// <summary>
        /// Returns false for every customer ID, PIN and sender ID; the arguments are not read.
        /// </summary>
        public bool Login(string customerId, string customerPin, int senderId)
        {
            return false;
        }

        /// <summary>
        /// Returns false for every hash and sender ID; the arguments are not read.
        /// </summary>
        public bool LoginHash(string loginHash, int senderId)
        {
            return false;
        }

        /// <summary>
        /// Throws, so a CustomerInfo never comes from this class.
        /// </summary>
        public CustomerInfo GetInfo()
        {
            throw NoGateway();
        }

        public DataTable GetReports()
        {
            throw NoGateway();
        }

        public Sender[] GetSenders()
        {
            throw NoGateway();
        }

        public int SetName(string name)
        {
            throw NoGateway();
        }

        /// <summary>
        /// Throws before anything is recorded, so no order number is produced.
        /// </summary>
        public int AddOrder(int qty, decimal totalCost, string email)
        {
            throw NoGateway();
        }

        public decimal GetPacketCost()
        {
            throw NoGateway();
        }

        public string[] GetPaymentServiceId()
        {
            throw NoGateway();
        }

        public void SetUtf8(bool utf8)
        {
            throw NoGateway();
        }

        public void SetLongSms(bool longSms)
        {
            throw NoGateway();
        }

        /// <summary>
        /// The out parameter limit is left unassigned, which C# allows because the method never
        /// returns normally.
        /// </summary>
        public void AddMessages(string customerId, string customerPin, int senderId, SmsMessage[] messages, out int limit)
        {
            throw NoGateway();
        }

        /// <summary>
        /// Throws like AddMessages, so limit is never assigned.
        /// </summary>
        public void AddMessagesHash(string loginHash, int senderId, SmsMessage[] messages, out int limit)
        {
            throw NoGateway();
        }

        /// <summary>
        /// Returns the exception instead of throwing it, so each member writes throw NoGateway().
        /// The compiler sees that throw, so the non-void members need no return statement.
        /// </summary>
        private InvalidOperationException NoGateway()
        {
            return new InvalidOperationException("Brak połączenia z serwisem SMS (" + Url + ").");
        }
    }

    /// <summary>Konto klienta w serwisie SMS; Auth false - saldo niesprawdzone.</summary>
    public class CustomerInfo
    {
        public bool Auth { get; set; }
        public int Limit { get; set; }
        public bool Utf8 { get; set; }
        public bool LongSms { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Stays at the DateTime default until assigned.
        /// </summary>
        public DateTime SenderNameChangeDate { get; set; }
    }

    public class Sender
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    /// <summary>Wiadomosc przekazana do serwisu; Status (SmsStatuses.SmsStatus) ustawia serwis.</summary>
    public class SmsMessage
    {
        public int LocalId { get; set; }
        public string Phone { get; set; }
        public string Text { get; set; }
        public bool SensitiveData { get; set; }
        /// <summary>
        /// Status is a plain int and is 0 until assigned.
        /// </summary>
        public int Status { get; set; }
    }

    /// <summary>
    /// These classes carry only the error, cancellation flag and user state of
    /// AsyncCompletedEventArgs, with no result. Their internal constructors mean only code in this
    /// assembly can create them.
    /// </summary>
    public class LoginCompletedEventArgs : AsyncCompletedEventArgs
    {
        internal LoginCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState)
        {
        }
    }

    public class AddMessagesCompletedEventArgs : AsyncCompletedEventArgs
    {
        internal AddMessagesCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState)
        {
        }
    }

    public class AddMessagesHashCompletedEventArgs : AsyncCompletedEventArgs
    {
        internal AddMessagesHashCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState)
        {
        }
    }

    public class SetUtf8CompletedEventArgs : AsyncCompletedEventArgs
    {
        internal SetUtf8CompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState)
        {
        }
    }

    public class SetNameCompletedEventArgs : AsyncCompletedEventArgs
    {
        internal SetNameCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState)
        {
        }
    }

    public class SetLongSmsCompletedEventArgs : AsyncCompletedEventArgs
    {
        internal SetLongSmsCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState)
        {
        }
    }

    public class GetPacketCostCompletedEventArgs : AsyncCompletedEventArgs
    {
        internal GetPacketCostCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState)
        {
        }
    }

    public class AddOrderCompletedEventArgs : AsyncCompletedEventArgs
    {
        internal AddOrderCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState)
        {
        }
    }

    public class GetSendersCompletedEventArgs : AsyncCompletedEventArgs
    {
        internal GetSendersCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState)
        {
        }
    }

    public class GetReportsCompletedEventArgs : AsyncCompletedEventArgs
    {
        internal GetReportsCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState)
        {
        }
    }

    public class LoginHashCompletedEventArgs : AsyncCompletedEventArgs
    {
        internal LoginHashCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState)
        {
        }
    }

    public class GetPaymentServiceIdCompletedEventArgs : AsyncCompletedEventArgs
    {
        internal GetPaymentServiceIdCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState)
        {
        }
    }

    public class GetInfoCompletedEventArgs : AsyncCompletedEventArgs
    {
        internal GetInfoCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState)
        {
        }
    }
}
