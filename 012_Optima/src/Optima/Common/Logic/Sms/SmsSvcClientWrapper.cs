using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using Optima.Common.Exceptions;
using Optima.Common.Helpers;
using Optima.Common.Logic.Helpers;
using Optima.Common.Logic.sms.dalnerixesklep.pl;
using log4net;

namespace Optima.Common.Logic.Sms
{
    /// <summary>
    /// Udostępnia metody do wykonania operacji na serwisie SMS
    /// </summary>
    public class SmsSvcClientWrapper
    {
        /// <summary>
        /// Klient serwisu SMS
        /// </summary>
        private readonly Svc svc;
        private readonly IOptimaContext optimaContext;
        private readonly SmsSender smsSender;
        private readonly bool civ;
        private readonly ILog _log;

        /// <summary>
        /// Tworzy instancję serwisu SMS
        /// </summary>
        internal SmsSvcClientWrapper(string url, IOptimaContext optimaContext)
        {
            // The CookieContainer below keeps the session cookie from Login, so later calls on
            // this instance reuse that login.
            this._log = LogManager.GetLogger(typeof(SmsSvcClientWrapper));

            this.optimaContext = optimaContext;
            this.smsSender = new SmsSender(optimaContext);
            // CIV chooses the credentials for the whole instance: customer number and PIN when
            // true, the login hash when false.
            this.civ = optimaContext.LoginData.CIV;

            svc = new Svc
            {
                Url = url,
                CookieContainer = new CookieContainer()
            };
        }

        /// <summary>
        /// Pobiera informacje o raporcie wykonania operacji na serwetrze SMS
        /// </summary>
        public DataTable GetReports()
        {
            if (!Login())
            {
                return null;
            }
            return svc.GetReports();
        }

        /// <summary>
        /// Zwraca wszystkie firmy
        /// </summary>
        public Sender[] GetSenders()
        {
            // No login is done here; callers such as SenderNames log in first so the session
            // cookie is present.
            return svc.GetSenders();
        }

        /// <summary>
        /// Pobiera informacje o użytkowniku
        /// </summary>
        /// <returns>Informacje o użytkowniku</returns>
        public CustomerInfo GetInfo()
        {
            // Relies on an earlier Login on this instance, since GetInfo sends no credentials of
            // its own.
            return svc.GetInfo();
        }

        /// <summary>
        /// Ustawia nazwę wysyłającego
        /// </summary>
        /// <param name="name">Nowa nazwa</param>
        /// <returns>Status operacji</returns>
        public int SetName(string name)
        {
            if (Login())
            {
                return svc.SetName(name);
            }
            return 0;
        }

        /// <summary>
        /// Dodaje zamówienie do SerwerSMS.pl
        /// </summary>
        /// <param name="qty">Ilość zamawianych SMS</param>
        /// <param name="totalCost">Wartość zamówienia</param>
        /// <param name="email">Konto poczty klienta</param>
        /// <returns>Id zamówienia</returns>
        private int AddOrder(int qty, decimal totalCost, string email)
        {
            return svc.AddOrder(qty, totalCost, email);
        }

        /// <summary>
        /// Zwraca cenę pakietu
        /// </summary>
        public decimal GetPacketCost()
        {
            return svc.GetPacketCost();
        }

        /// <summary>
        /// Zwraca możliwości zakupu SMS
        /// </summary>
        public string[] GetPaymentServiceId()
        {
            return svc.GetPaymentServiceId();
        }

        /// <summary>
        /// Metoda logowania do serwisu SMS
        /// </summary>
        public bool Login()
        {
            return Login(smsSender.SenderId);
        }

        /// <summary>
        /// Metoda logowania do serwisu SMS
        /// </summary>
        /// <param name="senderId">Id of sender to use</param>
        public bool Login(int senderId)
        {
            CheckSenderId(senderId);
            // The credential check applies only in CIV mode; the hash path goes to the service
            // even with an empty hash.
            if(civ)
            if (smsSender.CustomerNumber.IsNullOrEmpty() || smsSender.CustomerPin.IsNullOrEmpty())
            {
                    throw new OptimaMessageException(OptimaMessageId.SmsDataNotProvided,
                    new MessageParameter(MessageParameters.Message, CfgViewPaths.FirmaOgolneParametry()));
            }

            var loginResult = false;
            try
            {
                // Service exceptions are logged and treated as a failed login, so the caller only
                // ever sees the login-error message and never the original exception.
                loginResult = civ
                ? svc.Login(smsSender.CustomerNumber, smsSender.CustomerPin, senderId)
                : svc.LoginHash(smsSender.LoginHash, senderId);
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }

            if (!loginResult)
            {
                // Login either returns true or throws, which makes the false branches after
                // Login() in the callers unreachable.
                throw new OptimaMessageException(smsSender.Demo ? OptimaMessageId.SmsDemoLoginError : OptimaMessageId.SmsLoginError);
            }
            return true;
        }

        /// <summary>
        /// Dodaje wiadomości SMS
        /// </summary>
        /// <param name="smsDataArray">Array of SMS Messages</param>
        /// <param name="limit">Limit</param>
        public bool AddMessages(SmsData[] smsDataArray, out int limit)
        {
            // Splitting comes before the balance check, so the limit is compared against chunk
            // count, not against the number of original messages.
            SmsData[] resultSmsDataArray = new SmsSplit().SplitMessages(smsDataArray);

            limit = 0;
            if (!Login())
            {
                return false;
            }

            #region Sprawdzenie czy są wystarczające środki na koncie

            CustomerInfo customerInfo = GetInfo();
            if (!customerInfo.Auth)
            {
                throw new OptimaMessageException(OptimaMessageId.SmsAccountNotAuthorized);
            }
            limit = customerInfo.Limit;
            if (limit <= 0)
            {
                throw new OptimaMessageException(OptimaMessageId.SmsMissingMessages);
            }
            // When credit is short the tail is cut: the last chunks of a long text may be dropped
            // while its first chunks are sent.
            if (limit < resultSmsDataArray.Length)
            {
                Array.Resize(ref resultSmsDataArray, limit);
            }
            #endregion

            SmsMessage[] smsTable = resultSmsDataArray
                .Select(data => new SmsMessage { LocalId = data.LocalId, Phone = data.PhoneNumber, Text = data.MessageText })
                .ToArray();
            
            #region walidacja (limit znaków, wykluczenie z listy, poprawność numeru
            for (int i = 0; i < smsTable.Length; i++)
            {
                // Messages that fail phone or content validation are skipped without any error and
                // are not written to MessageSendLog.
                if (!SmsPhoneNumberValidator.ValidatePhoneNumber(smsTable[i].Phone))
                    continue;
                if (!SmsContentValidator.ValidateContent(smsTable[i].Phone, smsTable[i].Text))
                    continue;
                if (civ)
                {
                    // Each message is sent in its own call and `limit` is overwritten with the
                    // balance the service reports after that send.
                    svc.AddMessages(smsSender.CustomerNumber, smsSender.CustomerPin, smsSender.SenderId, new[] { smsTable[i] }, out limit);
                }
                else
                {
                    svc.AddMessagesHash(smsSender.LoginHash, smsSender.SenderId, new[] { smsTable[i] }, out limit);
                }
                // The 300 ms pause between sends makes a batch of n messages take about 0.3·n
                // seconds, for example 3 s for 10 chunks.
                System.Threading.Thread.Sleep(300);
                MessageSendLog.RegisterMessage(smsTable[i]);
            }
            #endregion
            return true;
        }

        /// <summary>
        /// Dodaje wiadomość SMS
        /// </summary>
        /// <param name="phoneNumber">Numer telefonu SMS</param>
        /// <param name="messageText">Zawartość wiadomości</param>
        /// <param name="localId">Lokalny identyfikator SMS (IdUnique)</param>
        /// <returns>Status operacji</returns>
        public int AddMessage(string phoneNumber, string messageText, int localId)
        {
            int result = 0;
            if (Login())
            {
                // AddMessages logs in again itself; `result` holds the last balance it reports,
                // not a message status.
                AddMessages(new[] { new SmsData(phoneNumber, messageText, localId) }, out result);
            }
            return result;
        }

        public void CheckSenderId()
        {
            CheckSenderId(smsSender.SenderId);
        }

        /// <summary>
        /// Sprawdza czy id nadawcy jest poprawny
        /// </summary>
        /// <param name="senderId">Id nadawcy</param>
        private void CheckSenderId(int senderId)
        {
            // Only zero is rejected, so the -1 passed by CreateNewSenderName and SenderNames gets
            // through to the service.
            if (senderId == 0)
            {
                throw new OptimaMessageException(OptimaMessageId.SmsMissingSenderId);
            }
        }

        /// <summary>
        /// Pobiera nazwę firmy na podstawie jej id
        /// </summary>
        /// <param name="senderId">Id firmy</param>
        /// <returns>Nazwa firmy</returns>
        public string SenderName(int senderId)
        {
            if (Login(senderId))
            {
                CustomerInfo customerInfo = GetInfo();
                return customerInfo.Name;
            }
            return String.Empty;
        }

        /// <summary>
        /// Tworzy nową nazwę nadawcy
        /// </summary>
        /// <param name="senderName">Nazwa nadawcy</param>
        /// <returns>Id nadawcy</returns>
        public int CreateNewSenderName(string senderName)
        {
            if (Login(-1))
            {
                return svc.SetName(senderName);
            }
            return 0;
        }

        /// <summary>
        /// Zmienia nazwę nadawcy
        /// </summary>
        /// <param name="senderName">Nowa nazwa nadawcy</param>
        /// <returns>Id nadawcy</returns>
        public int ChangeSenderName(string senderName)
        {
            if (!Login())
            {
                return 0;
            }
            return SetName(senderName);
        }

        /// <summary>
        /// Zwraca dostępne nazwy nadawców
        /// </summary>
        /// <returns>Lista nazw nadawców</returns>
        public IDictionary<int, string> SenderNames()
        {
            Dictionary<int, string> senders = new Dictionary<int, string>();
            if (Login(-1))
            {
                foreach (Sender sender in GetSenders())
                {
                    senders.Add(sender.Id, sender.Name);
                }
            }
            return senders;
        }

        /// <summary>
        /// Zwraca datę zmiany nazwy nadawcy w serwisie SerwerSMS.pl
        /// </summary>
        /// <returns>Data zmiany nazwy nadawcy</returns>
        public DateTime SenderNameChangeDate()
        {
            if (Login())
            {
                return GetInfo().SenderNameChangeDate;
            }
            // MaxValue stands for "no date" here and is never reached while Login throws on
            // failure.
            return DateTime.MaxValue;
        }

        /// <summary>
        /// Zwraca ilość wiadomości SMS dostępnych na koncie
        /// </summary>
        /// <param name="doLogin">Wykona operację logowania do serwisu SMS</param>
        /// <returns>Ilość dozwolonych wiadomości SMS do wysyłania</returns>
        public int Limit(bool doLogin)
        {
            // Passing false skips login and depends on a session already opened on this instance.
            if (!doLogin || Login())
            {
                return GetInfo().Limit;
            }
            return 0;
        }

        /// <summary>
        /// Zwraca ilość wiadomości SMS dostępnych na koncie
        /// </summary>
        /// <returns>Ilość dozwolonych wiadomości SMS do wysyłania</returns>
        public int Limit()
        {
            return Limit(true);
        }

        /// <summary>
        /// Zwraca cenę SMS
        /// </summary>
        /// <returns>Cena pakietu SMS</returns>
        public decimal Price()
        {
            if (Login())
            {
                return GetPacketCost();
            }
            return decimal.Zero;
        }

        /// <summary>
        /// Returns message used by systemt to detect action result as login failed
        /// </summary>
        public static string LoginFailedStr => "LOGIN FAILED";

        /// <summary>
        /// Zwraca adres strony WWW, otwierającej stronę zakupu SMS - Rejestruje situację w systemie SerwerSMS.pl
        /// </summary>
        /// <param name="quantity">Ilość SMS </param>
        /// <param name="mailaccount">Adres mailowy klienta do kontaktu</param>
        /// <returns>Adres strony WWW</returns>
        public string GetOrderUrl(int quantity, string mailaccount)
        {
            if (!Login())
            {
                // Callers compare the returned text to LoginFailedStr to detect this case.
                return LoginFailedStr;
            }
            // The total is the quantity times the per-package cost, for example 10 × 2.50 = 25.00;
            // it is sent to AddOrder and put in the URL with invariant formatting so the decimal
            // point does not depend on the local culture.
            decimal result = Convert.ToDecimal(quantity) * svc.GetPacketCost();
            int id = AddOrder(quantity, result, mailaccount);
            if (id < 1)
            {
                return String.Empty;
            }
            // The order page sits next to svc.asmx at the same base address.
            string url = SmsServerHelper.SerwerSmsUrl().TrimLast("/svc.asmx");
            return String.Format("{0}/order.aspx?orderId={1}&totalCost={2}&qty={3}&{4}={5}",
                url,
                id,
                result.ToString(System.Globalization.CultureInfo.InvariantCulture),
                quantity,
                civ? "cstId" : "hash",
                civ ? smsSender.CustomerNumber : smsSender.LoginHash
                );
        }
    }
}
