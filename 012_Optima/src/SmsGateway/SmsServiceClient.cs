using CustomerInfo2;
using log4net;
using Optima.Common;
using Optima.Common.Exceptions;
using Optima.Common.Helpers;
using Optima.Common.Logic.Helpers;
using Optima.Common.Logic.Sms;
using Optima.Common.Logic.sms.dalnerixesklep.pl;
using SmsErrors;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace SmsGateway
{
    /// <summary>
    /// Klient serwisu firmy SerwerSMS.
    /// </summary>
    internal class SmsServiceClient
    {
        /// <summary>
        /// Referencja serwisu firmy SerwerSMS.
        /// </summary>
        private readonly ShopService serwerSms;
        /// <summary>
        /// Kept for the lifetime of the client; per-call data comes from the customer info
        /// provider.
        /// </summary>
        private readonly IOptimaContext optimaContext;
        private readonly CustomerInfoProvider customerInfoProvider;
        /// <summary>
        /// Read once at construction; it chooses between customer-id/PIN login and hash login for
        /// every call.
        /// </summary>
        private readonly bool isCiv;
        /// <summary>
        /// Starts from the "SMSObslugaUTF8" configuration value and is pushed to the gateway
        /// account when it differs.
        /// </summary>
        private bool useUtf8;
        private readonly ILog log;

        /// <summary>
        /// Określa, czy wiadomości są wysyłane z wykorzystaniem kodowania UTF-8.
        /// </summary>
        public bool GetUseUtf8()
        {
            return this.useUtf8;
        }

        private void SetUseUtf8(bool value)
        {
            this.useUtf8 = value;
        }

        /// <summary>
        /// Inicjalizuje nową instancję klasy <see cref="SmsServiceClient"/>.
        /// </summary>
        /// <param name="serverUrl">Adres serwisu.</param>
        /// <param name="optimaContext">Kontekst Optimy.</param>
        public SmsServiceClient(string serverUrl, IOptimaContext optimaContext)
        {
            this.log = LogManager.GetLogger(typeof(SmsServiceClient));
            this.optimaContext = optimaContext;
            this.customerInfoProvider = new CustomerInfoProvider(optimaContext);
            this.isCiv = optimaContext.LoginData.CIV;
            // The cookie container keeps the session cookie from Login, which the later calls on
            // the same service need.
            this.serwerSms = new ShopService()
            {
                Url = serverUrl,
                CookieContainer = new System.Net.CookieContainer()
            };
            this.SetUseUtf8(optimaContext.ConfigAccess.GetBoolValue("SMSObslugaUTF8"));
        }

        /// <summary>
        /// Metoda zwracająca raport wiadomości SMS wysłanych za pomocą serwisu firmy SerwerSMS.
        /// </summary>
        /// <returns>Raport wiadomości SMS wysłanych za pomocą serwisu SerwerSMS lub {@code null} w przypadku niepowodzenia.</returns>
        public DataTable GetReports()
        {
            if (!this.Login())
            {
                return null;
            }

            return this.serwerSms.GetReports();
        }

        /// <summary>
        /// Metoda zwracająca listę nadawców.
        /// </summary>
        /// <returns>Lista nadawców.</returns>
        public Sender[] GetSenders()
        {
            // Needs a prior successful Login on this instance, because the session lives in the
            // cookie container.
            return this.serwerSms.GetSenders();
        }

        /// <summary>
        /// Metoda zwracająca informację o zalogowanym użytkowniku.
        /// </summary>
        /// <returns>Informacja o zalogowanym użytkowniku.</returns>
        public CustomerInfo GetInfo()
        {
            return this.serwerSms.GetInfo();
        }

        /// <summary>
        /// Metoda ustawiająca nazwę nadawcy w serwisie SerwerSMS.
        /// </summary>
        /// <param name="name">Nazwa nadawcy.</param>
        /// <returns>Identyfikator nadawcy utworzony w serwisie SerwerSMS.</returns>
        public int SetName(string name)
        {
            if (!this.Login())
                return 0;
            
            return this.serwerSms.SetName(name);
        }

        /// <summary>
        /// Returns the new order id; GetOrderUrl treats values below 1 as failure.
        /// </summary>
        private int AddOrder(int qty, decimal totalCost, string email)
        {
            return this.serwerSms.AddOrder(qty, totalCost, email);
        }

        /// <summary>
        /// Metoda zwracająca cenę wiadomości SMS.
        /// </summary>
        /// <returns>Cena wiadomości SMS.</returns>
        public decimal GetPacketCost()
        {
            return this.serwerSms.GetPacketCost();
        }

        /// <summary>
        /// Metoda zwracająca lokalizator wpłaty dla doładowania wiadomości SMS.
        /// </summary>
        /// <returns>Lokalizator wpłaty dla doładowania ilości wiadomości SMS.</returns>
        public string[] GetPaymentServiceId()
        {
            return this.serwerSms.GetPaymentServiceId();
        }

        /// <summary>
        /// Metoda wykorzystywana do uwierzytelnienia przy pomocy metody POST.
        /// </summary>
        /// <returns>{@code true} w przypadku powodzenia uwierzytelnienia, {@code false} w przeciwnym razie.</returns>
        public bool Login()
        {
            // Uses the configured sender id, so an unconfigured sender throws before any network
            // call.
            return this.Login(this.customerInfoProvider.GetSenderId());
        }
        /// <summary>
        /// Metoda wykorzystywana do uwierzytelnienia przy pomocy metody POST.
        /// </summary>
        /// <param name="senderId">Identyfikator nadawcy.</param>
        /// <returns>{@code true} w przypadku powodzenia uwierzytelnienia, wyjątek w przeciwnym razie.</returns>
        public bool Login(int senderId)
        {
            // Only zero is rejected; -1 passes and is used when no specific sender is wanted.
            this.ValidateSenderId(senderId);

            if (this.isCiv)
            {
                // In this mode both customer id and PIN are required; an empty value throws a
                // message naming the company parameters view.
                if (this.customerInfoProvider.GetCustomerId().IsNullOrEmpty() || this.customerInfoProvider.GetCustomerPin().IsNullOrEmpty())
                {
                    throw new
                        OptimaMessageException(OptimaMessageId.DataAccessNotDefinedValue, new MessageParameter(MessageParameters.FieldName,
                                CfgViewPaths.FirmaOgolneParametry("->", true)));
                }
            }

            bool logged = false;
            // Network or service exceptions are logged and turned into a failed login, which then
            // throws a user-facing message.
            try
            {
                logged = this.isCiv
                    ? this.serwerSms.Login(this.customerInfoProvider.GetCustomerId(), this.customerInfoProvider.GetCustomerPin(), senderId)
                    : this.serwerSms.LoginHash(this.customerInfoProvider.LoginHash, senderId);
            }
            catch (Exception e)
            {
                this.log.Error(e);
            }

            if (!logged)
            {
                // The message text differs between demo and regular installations.
                throw new OptimaMessageException(this.customerInfoProvider.IsDemo() ? OptimaMessageId.DANE_POTRZEBNE_DO_LOGOWANIA_DO_SERWISU_NIE_ZOSTALY_PODANE_LUB_SA_BLEDNE : OptimaMessageId.WPROWADZONE_DANE_POTRZEBNE_DO_LOGOWANIA_DO_SERWISU_NIE_SA_PRAWIDLOWE);
            }

            // Never returns false; every failure throws, so the "!Login()" branches in callers are
            // not reached.
            return true;
        }
        
        /// <summary>
        /// Metoda wykorzystywana do dodania wiadomości SMS w serwisie firmy SerwerSMS.
        /// </summary>
        /// <param name="smsDataArray">Tablica obiektów danych SMS.</param>
        /// <param name="limit">Limit nowych wiadomości.</param>
        /// <returns>{@code true} jeżeli użytkownik jest zalogowany i wiadomości wpłynął na limit, {@code false} w przeciwnym wypadku.</returns>
        public bool AddMessages(SmsData[] smsDataArray, out int limit)
        {
            // Stays 0 only when the login returns false; otherwise it is set from the account.
            limit = 0;
            if (this.Login())
            {
                CustomerInfo customerInfo = this.GetInfo();

                // Auth false means the balance check failed even after a successful login.
                if (!customerInfo.Auth)
                {
                    throw new OptimaMessageException(OptimaMessageId.PROBLEM_ZE_SPRAWDZANIEM_SALDA);
                }
                limit = customerInfo.Limit;
                // A limit of zero or less stops the call before anything is sent.
                if (limit <= 0)
                {
                    throw new OptimaMessageException(OptimaMessageId.CZY_NA_PEWNO_CHCESZ_WYSLAC_WIADOMOSCI_POZA_LIMITEM);
                }
                // Messages beyond the remaining limit are dropped silently; e.g. limit 3 with 5
                // messages sends only the first 3.
                if (limit < smsDataArray.Length)
                {
                    Array.Resize(ref smsDataArray, limit);
                }
                // The account's UTF-8 setting is synced to the local configuration before sending,
                // so the server splits messages the same way this client trimmed them.
                if (this.GetUseUtf8() != customerInfo.Utf8)
                {
                    this.serwerSms.SetUtf8(this.GetUseUtf8());
                }
                // Long messages are switched on, since trimming allows up to six parts.
                if (!customerInfo.LongSms)
                {
                    this.serwerSms.SetLongSms(true);
                }
                var messages = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(smsDataArray, data => new SmsMessage
                {
                    LocalId = data.LocalId,
                    Phone = data.PhoneNumber,
                    Text = data.MessageText,
                    SensitiveData = data.SensitiveData,
                }));
                // Sent one at a time, so each call updates limit and the message status, and one
                // invalid entry does not block the rest.
                for (int i = 0; i < messages.Length; i++)
                {
                    // Invalid entries are skipped without being sent or collected as errors here;
                    // the validators keep their own lists.
                    if (SmsPhoneNumberValidator.IsValid(messages[i].Phone) &&
                        SmsContentValidator.IsValid(messages[i].Phone, messages[i].Text))
                    {
                        if (this.isCiv)
                        {
                            this.serwerSms.AddMessages(this.customerInfoProvider.GetCustomerId(), this.customerInfoProvider.GetCustomerPin(),
                                this.customerInfoProvider.GetSenderId(), new[] { messages[i] }, out limit);
                        }
                        else
                        {
                            this.serwerSms.AddMessagesHash(this.customerInfoProvider.LoginHash, this.customerInfoProvider.GetSenderId(), new[] { messages[i] }, out limit);
                        }
                        // Pauses 300 ms between messages, so a batch of 10 adds about 3 seconds.
                        System.Threading.Thread.Sleep(300);
                        // Called after the send so the status set by the gateway is read;
                        // successful statuses are ignored.
                        SmsErrorCollector.AddSendError(messages[i]);
                    }
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Metoda sprawdzająca, czy skonfigurowano identyfikator nadawcy.
        /// </summary>
        public void CheckSenderConfigured()
        {
            this.ValidateSenderId(this.customerInfoProvider.GetSenderId());
        }

        /// <summary>
        /// Metoda sprawdzająca, czy podano identyfikator nadawcy.
        /// </summary>
        /// <param name="senderId">Identyfikator nadawcy.</param>
        /// <exception cref="OptimaMessageException"><see cref="OptimaMessageException"/> - gdy identyfikator nadawcy jest równy 0.</exception>
        private void ValidateSenderId(int senderId)
        {
            if (senderId == 0)
            {
                throw new OptimaMessageException(OptimaMessageId.WYMAGANY_IDENTYFIKATOR_NADAWCY);
            }
        }

        /// <summary>
        /// Metoda zwracająca nazwę nadawcy dla zalogowanego klienta dla podanego identyfikatora nadawcy.
        /// </summary>
        /// <param name="senderId">Identyfikator nadawcy.</param>
        /// <returns>Nazwa nadawcy.</returns>
        public string GetSenderName(int senderId)
        {
            string senderName = string.Empty;

            if (this.Login(senderId))
            {
                senderName = this.GetInfo().Name;
            }

            return senderName;
        }

        /// <summary>
        /// Metoda tworząca nową nazwę nadawcy.
        /// </summary>
        /// <param name="senderName">Nazwa nadawcy.</param>
        /// <returns>Unikalny identyfikator nadawcy lub 0, jeżeli użytkownik nie jest zalogowany.</returns>
        public int CreateSenderName(string senderName)
        {
            // -1 passes ValidateSenderId and logs in without binding a specific sender.
            if (!this.Login(-1))
                return 0;

            return this.serwerSms.SetName(senderName);
        }

        /// <summary>
        /// Metoda zmieniająca nazwę nadawcy.
        /// </summary>
        /// <param name="senderName">Nazwa nadawcy.</param>
        /// <returns>Unikalny identyfikator nazwy nadawcy tekstowego.</returns>
        /// <exception cref="OptimaMessageException"><see cref="OptimaMessageException"/>.</exception>
        public int ChangeSenderName(string senderName)
        {
            // Logs in with the configured sender; SetName then logs in again.
            if (!this.Login())
                return 0;
            
            return this.SetName(senderName);
        }

        /// <summary>
        /// Metoda zwracająca listę nazw nadawców.
        /// </summary>
        public IDictionary<int, string> GetSenderNames()
        {
            IDictionary<int, string> senderNames = new Dictionary<int, string>();

            // Sender ids are expected unique; a duplicate id from the gateway makes Add throw.
            if (this.Login(-1))
            {
                foreach (Sender sender in this.GetSenders())
                {
                    senderNames.Add(sender.Id, sender.Name);
                }
            }

            return senderNames;
        }

        /// <summary>
        /// Metoda zwracająca datę ostatniej zmiany nazwy nadawcy.
        /// </summary>
        /// <returns>Data ostatniej zmiany nazwy nadawcy.</returns>
        public DateTime GetSenderNameChangeDate()
        {
            if (!this.Login())
            {
                // MaxValue is the "unknown" result; callers comparing dates must handle it.
                return DateTime.MaxValue;
            }

            return this.GetInfo().SenderNameChangeDate;
        }

        /// <summary>
        /// Metoda zwracająca informacje o ilości wiadomości SMS, które można wysłać.
        /// </summary>
        /// <param name="doLogin">Określa, czy metoda ma uwierzytelnić użytkownika.</param>
        /// <returns>Ilość wiadomości SMS, które można wysłać.</returns>
        public int GetLimitOrDefault(bool doLogin)
        {
            // With doLogin false, the existing cookie session must already be logged in.
            if (!doLogin || this.Login())
            {
                return this.GetInfo().Limit;
            }

            return 0;
        }

        /// <summary>
        /// Metoda zwracająca limit wiadomości SMS dostępny dla zalogowanego klienta.
        /// </summary>
        /// <returns>Limit wiadomości SMS dla zalogowanego klienta.</returns>
        public int GetLimit()
        {
            return this.GetLimitOrDefault(true);
        }

        /// <summary>
        /// Metoda zwracająca cenę wiadomości SMS.
        /// </summary>
        /// <returns>Cena wiadomości SMS.</returns>
        public decimal GetPrice()
        {
            if (!this.Login())
            {
                return decimal.Zero;
            }

            return this.GetPacketCost();
        }

        /// <summary>
        /// Metoda zwracająca adres URL zamówienia wiadomości SMS.
        /// </summary>
        /// <param name="count">Ilość wiadomości SMS do doładowania.</param>
        /// <param name="mailAccount">Adres e-mail konta referencyjnego.</param>
        /// <returns>Adres URL zamówienia.</returns>
        public string GetOrderUrl(int count, string mailAccount)
        {
            if (!this.Login())
            {
                return SMSUtils.LoginFailedStr;
            }

            // Total cost is count times the per-packet price, e.g. 100 x 0.09 = 9.00.
            decimal cost = Convert.ToDecimal(count) * this.serwerSms.GetPacketCost();
            var ar = this.AddOrder(count, cost, mailAccount);
            var newId = ar;
            // An order id below 1 means the order was not created, so an empty URL is returned.
            if (newId < 1)
            {
                return string.Empty;
            }

            // The order page sits next to the service, so "/svc.asmx" is removed from the
            // configured URL.
            string serverURL = SmsServerHelper.SerwerSmsUrl().TrimLast("/svc.asmx");

            // Invariant culture keeps a dot as the decimal separator in the query string
            // regardless of the system locale.
            return string.Format("{0}/order.aspx?orderId={1}&totalCost={2}&qty={3}&{4}={5}", serverURL, newId, cost.ToString(CultureInfo.InvariantCulture), count,
                this.isCiv ? "cstId" : "hash", this.isCiv ? this.customerInfoProvider.GetCustomerId() : this.customerInfoProvider.LoginHash);
        }
    }
}
