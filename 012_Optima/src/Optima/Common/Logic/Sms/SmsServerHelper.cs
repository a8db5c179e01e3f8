using Optima.Common.Helpers;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using FenleTro;
using Optima.Common.DataAccess;
using SmsGateway;

namespace Optima.Common.Logic.Sms
{
    /// <summary>
    /// Klasa pomocnicza do wysyłania wiadomości SMS z wykorzystaniem webserwisu od firmy SerwerSMS.
    /// </summary>
    public class SmsServerHelper
    {
        /// <summary>
        /// Referencja serwisu firmy SerwerSMS.
        /// </summary>
        private readonly SmsServiceClient serwerSms;
        /// <summary>
        /// Static, so one cache is shared by all instances and threads; every access locks the
        /// plain Dictionary itself.
        /// </summary>
        private static readonly IDictionary<int, string> senderNamesById = new Dictionary<int, string>();

        /// <summary>
        /// Inicjalizuje nową instancję klasy <see cref="SmsServerHelper"/>.
        /// </summary>
        /// <param name="optimaContext">Kontekst Optimy.</param>
        public SmsServerHelper(IOptimaContext optimaContext)
        {
            // The URL is read from configuration each time a helper is created, so a changed
            // setting applies to new instances.
            string serverUrl = SerwerSmsUrl();

            this.serwerSms = new SmsServiceClient(serverUrl, optimaContext);
        }

        /// <summary>
        /// Metoda zwracająca adres serwisu firmy SerwerSMS.
        /// </summary>
        /// <returns>Adres serwisu firmy SerwerSMS.</returns>
        public static string SerwerSmsUrl()
        {
            // Read from the appSettings key "SerwerSMS"; a missing or empty value falls back to
            // the built-in address.
            var serverUrl = ConfigurationManager.AppSettings.Get("SerwerSMS");

            // Domyślna wartość.
            if (serverUrl.IsNullOrEmpty())
            {
                serverUrl = "https://sms.shop.example/svc.asmx";
            }

            return serverUrl;
        }

        /// <summary>
        /// Metoda wykorzystywana do dodania wiadomości SMS w serwisie firmy SerwerSMS. Metoda {@link #sendMessagesFromDB(Integer[])} musi być wykorzystana do faktycznego wysłania wiadomości.
        /// </summary>
        /// <param name="optimaSms">Wiadomość SMS.</param>
        /// <param name="isSensitiveData">Dane wrażliwe.</param>
        /// <param name="limit">Limit nowych wiadomości.</param>
        /// <returns>{@code true} jeżeli użytkownik jest zalogowany i wiadomości wpłyną na limit, {@code false} w przeciwnym wypadku.</returns>
        public bool AddMessage(IOptimaSms optimaSms, bool isSensitiveData, out int limit)
        {
            // -1 is returned when the message is rejected here; the gateway client sets its own
            // value otherwise.
            limit = -1;

            // Null or empty text or phone is rejected before length validation, which would
            // otherwise dereference the text.
            if (optimaSms == null || optimaSms.Tresc.IsNullOrEmpty() || optimaSms.Telefon.IsNullOrEmpty())
            {
                return false;
            }

            // Walidacja długości treści wiadomości w zależności od tego, czy wiadomość zostanie wysłana jako UTF-8 czy Not-UTF-8.
            // Uniknąć będzie można dzięki temu zjawiska, w którym wiadomość jest pomniejszona przez SerwerSMS w przypadku wysyłki "długiej"
            // wiadomości jako UTF-8. Ustawienie długiej wiadomości i UTF-8 wraz ze skrajnie dużą wiadomością spowoduje jej pomniejszenie
            // do długości char[6*153], w zależności od rodzaju wielu kluczowych informacji.
            this.ValidateMessageContentLength(optimaSms);

            // Dodawanie obiektu.
            this.serwerSms.AddMessages(new[] {
                new SmsData(optimaSms.Telefon, optimaSms.Tresc, optimaSms.ID, isSensitiveData)
            }, out limit);
            // True means the gateway call finished; a failed login or an exhausted limit arrives
            // as an exception from the client instead.
            return true;
        }

        /// <summary>
        /// Metoda sprawdzająca poprawność treści SMS przez porównanie jego długości.
        /// </summary>
        /// <param name="optimaSms">Wiadomość SMS.</param>
        private void ValidateMessageContentLength(IOptimaSms optimaSms)
        {
            // The encoding flag comes from the client's configuration, so trimming and the
            // WyslanoUTF8 flag agree with what is actually sent.
            bool outUtf8 = this.serwerSms.GetUseUtf8();

            // 918 characters for non-UTF-8 (6 parts of 153) and 402 for UTF-8 (6 parts of 67).
            int allowedLength = SMSUtils.TotalLengthNotUTF8;

            if(outUtf8)
                allowedLength = SMSUtils.TotalLengthUTF8;

            // Effective length counts the special characters twice in non-UTF-8 mode, so a text of
            // 918 chars holding one '|' counts as 919 and is trimmed.
            if (SMSUtils.CalculateEffectiveLength(optimaSms.Tresc, outUtf8) > allowedLength)
            {
                // This changes the stored message text itself, so the trimmed content is what gets
                // saved with the record.
                optimaSms.Tresc = SMSUtils.TrimMessage(optimaSms.Tresc, allowedLength, outUtf8);
            }

            // Ustawienie niezależnych właściwości SMSa po ewentualnym skróceniu treści wiadomości.
            optimaSms.WyslanoUTF8 = outUtf8 ? 1 : 0;
        }

        /// <summary>
        /// Metoda tworząca nową nazwę nadawcy w serwisie SerwerSMS.
        /// </summary>
        /// <param name="senderName">Nazwa nadawcy.</param>
        /// <returns>Unikalny identyfikator nazwy nadawcy tekstowego.</returns>
        public int CreateNewSenderName(string senderName)
        {
            return this.serwerSms.CreateSenderName(senderName);
        }
        /// <summary>
        /// Metoda zmieniająca nazwę nadawcy w serwisie SerwerSMS.
        /// </summary>
        /// <param name="senderName">Nazwa nadawcy.</param>
        /// <returns>Unikalny identyfikator nazwy nadawcy tekstowego.</returns>
        public int ChangeSenderName(string senderName)
        {
            return this.serwerSms.ChangeSenderName(senderName);
        }

        /// <summary>
        /// Metoda zwracająca listę nazw nadawców.
        /// </summary>
        public IDictionary<int, string> SenderNames()
        {
            return this.serwerSms.GetSenderNames();
        }

        /// <summary>
        /// Metoda zwracająca datę ostatniej zmiany nazwy nadawcy.
        /// </summary>
        /// <returns>Data ostatniej zmiany nazwy nadawcy.</returns>
        public DateTime SenderNameChangeDate()
        {
            return this.serwerSms.GetSenderNameChangeDate();
        }

        /// <summary>
        /// Metoda zwracająca limit wiadomości SMS"dostępny" dla zalogowanego klienta.
        /// </summary>
        /// <returns>Limit wiadomości SMS dla zalogowanego klienta.</returns>
        public int Limit()
        {
            return this.serwerSms.GetLimit();
        }

        /// <summary>
        /// Metoda zwracająca cenę wiadomości SMS.
        /// </summary>
        /// <returns>Cena wiadomości SMS.</returns>
        public decimal Price()
        {
            return this.serwerSms.GetPrice();
        }

        /// <summary>
        /// Metoda zwracająca nazwę nadawcy o podanym identyfikatorze.
        /// </summary>
        /// <param name="senderId">Identyfikator nadawcy.</param>
        /// <returns>Nazwa nadawcy lub pusty łańcuch.</returns>
        public string SenderName(int senderId)
        {
            // An empty string is returned when the gateway has no name for the id.
            string senderName = string.Empty;

            // A cached blank name is treated as missing and fetched again.
            lock (senderNamesById)
            {
                if (senderNamesById.ContainsKey(senderId))
                {
                    senderName = senderNamesById[senderId];
                }
            }

            if (senderName.IsNullOrBlank())
            {
                // Login uses this id, and an id of zero makes the login throw.
                senderName = this.serwerSms.GetSenderName(senderId);
                lock (senderNamesById)
                {
                    // The indexer is needed here, because Add would throw for a key that already
                    // exists, cached blank or added meanwhile by another thread.
                    senderNamesById[senderId] = senderName;
                }
            }
           
            return senderName;
        }

        /// <summary>
        /// Metoda zwracająca unikalny identyfikator nadawcy z podaną nazwą nadawcy.
        /// </summary>
        /// <param name="senderName">Nazwa nadawcy.</param>
        /// <returns>Unikalny identyfikator nadawcy lub 0, jeżeli użytkownik nie jest zalogowany.</returns>
        public int SenderId(string senderName)
        {
            // Returns 0 when login fails, but a failed login throws before that, so 0 only comes
            // from the gateway itself.
            return this.serwerSms.SetName(senderName);
        }
        /// <summary>
        /// Metoda zwracająca raport wiadomości SMS wysłanych za pomocą serwisu firmy SerwerSMS.
        /// </summary>
        /// <returns>Raport wiadomości SMS wysłanych za pomocą serwisu SerwerSMS lub {@code null} w przypadku niepowodzenia.</returns>
        public DataTable GetReport()
        {
            return this.serwerSms.GetReports();
        }
        /// <summary>
        /// Metoda zwracająca adres URL zamówienia wiadomości SMS.
        /// </summary>
        /// <param name="count">Ilość wiadomości SMS do doładowania.</param>
        /// <param name="mailAccount">Adres e-mail konta referencyjnego.</param>
        /// <returns>Adres URL zamówienia.</returns>
        public string GetOrderUrl(int count, string mailAccount)
        {
            return this.serwerSms.GetOrderUrl(count, mailAccount);
        }

        /// <summary>
        /// Metoda sprawdzająca, czy skonfigurowano identyfikator nadawcy.
        /// </summary>
        public void Initialize()
        {
            // Throws when the configured sender id is zero, before any message is attempted.
            this.serwerSms.CheckSenderConfigured();
        }
    }
}
