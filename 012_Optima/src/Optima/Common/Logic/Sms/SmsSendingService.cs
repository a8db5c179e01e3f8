using CDNBase;
using FenleTro;
using log4net;
using Optima.Common.Helpers;
using Optima.Common.Enums;
using Optima.Common.DataAccess;

namespace Optima.Common.Logic.Sms
{
    /// <summary>
    /// Usługa wysyłania wiadomości SMS.
    /// </summary>
    public class SmsSendingService : ISmsService
    {
        /// <summary>
        /// Owns the Optima session factory used to load each message by id; the same context also
        /// feeds sender configuration lookups.
        /// </summary>
        private readonly IOptimaContext optimaContext;
        private readonly SmsServerHelper smsServerHelper;

        #region Konstruktor

        /// <summary>
        /// Inicjalizuje nową instancję klasy <see cref="SmsSendingService"/>.
        /// </summary>
        /// <param name="context">Kontekst Optimy.</param>
        public SmsSendingService(IOptimaContext context)
        {
            this.optimaContext = context;
            this.smsServerHelper = new SmsServerHelper(context);
        }

        #endregion

        #region Metody

        /// <summary>
        /// Rejestruje wiadomość SMS w serwisie SerwerSMS. Metoda {@link #sendMessagesFromDB(Integer[])} musi być wykorzystana do faktycznego wysłania SMS.
        /// </summary>
        /// <param name="optimaSms">Wiadomość SMS.</param>
        /// <param name="sensitiveData">Dane wrażliwe.</param>
        /// <returns>{@code true} jeżeli użytkownik jest zalogowany i wiadomość wpłynie na limit, {@code false} w przeciwnym przypadku.</returns>
        public bool SendMessage(IOptimaSms optimaSms, bool sensitiveData)
        {
            int limit;
            return this.SendMessage(optimaSms, sensitiveData, out limit);
        }

        /// <summary>
        /// Rejestruje wiadomość SMS w serwisie SerwerSMS. Metoda {@link #sendMessagesFromDB(Integer[])} musi być wykorzystana do faktycznego wysłania SMS.
        /// </summary>
        /// <param name="optimaSms">Wiadomość SMS.</param>
        /// <param name="sensitiveData">Dane wrażliwe.</param>
        /// <param name="limit">Limit wiadomości.</param>
        private bool SendMessage(IOptimaSms optimaSms, bool sensitiveData, out int limit)
        {
            // Starts at -1 so a message rejected before reaching the gateway leaves the caller's
            // batch loop running instead of stopping it as an exhausted limit.
            limit = -1;
            // Rekord został wysłany
            if (optimaSms.Status == (int)OptimaMsgStatus.WYSLANY_DO_SERWERA)
                return false;
            // Walidacja telefony
            if (!SmsPhoneNumberValidator.IsValid(optimaSms.Telefon))
                return false;
            // Walidacja treści
            if (!SmsContentValidator.IsValid(optimaSms.Telefon, optimaSms.Tresc))
                return false;

            // Dodawanie SMS dla SerwerSMS
            if (this.smsServerHelper.AddMessage(optimaSms, sensitiveData, out limit))
            {
                // Runs only after the gateway accepted the message, so the status marked here is
                // what later keeps the same record from being added twice.
                this.UpdateSmsProperties(optimaSms);
                return true;
            }

            // The gateway helper returned false, which happens on a null message or an empty text
            // or phone number, and the record is left untouched.
            return false;
        }

        /// <summary>
        /// Metoda do asynchronicznego wysyłania wiadomości SMS z bazy danych.
        /// </summary>
        /// <param name="messagesIdsToSend">Lista identyfikatorów wiadomości do wysłania.</param>
        /// <returns>{@code true}, jeżeli przynajmniej jedna wiadomość została wysłana.</returns>
        public bool SendMessagesFromDB(object[] messagesIdsToSend)
        {
            bool anySend = false;
            // Each element is unboxed to int, so the array must hold boxed ints; any other element
            // type throws InvalidCastException.
            foreach (int id in messagesIdsToSend)
            {
                int limit = -1;
                // The id overload reports the remaining gateway limit through its out parameter.
                if (this.SendMessage(id, out limit))
                {
                    // One accepted message is enough to make the whole batch count as sent.
                    anySend = true;
                }
                // Pozostało 0 możliwości
                if (limit == 0)
                    break;
            }

            // False when nothing was accepted, including for an empty array.
            return anySend;
        }

        /// <summary>
        /// Metoda wysyłająca wiadomość SMS.
        /// </summary>
        /// <param name="id">Identyfikator wiadomości w systemie Optima.</param>
        /// <param name="limit">Limit wysłanych wiadomości.</param>
        /// <returns>
        /// {@code true} jeżeli wiadomość wpłynie na limit, {@code false} w przeciwnym przypadku.
        /// </returns>
        private bool SendMessage(int id, out int limit)
        {
            limit = -1;

            // Zero marks a missing database id; no session is opened for it.
            if (id == 0) //brak identyfikatora wysłanego z bazy
                return false;

            //zaczytanie z bazy obiektu
            CDNBase.IAdoSession session = this.optimaContext.OptimaAccess.CreateSession();
            // Null when the type has no collection or the lookup failed inside ComHelper.Try; the
            // message is then skipped.
            FenleTro.IOptimaSms optimaSms = (FenleTro.IOptimaSms)this.GetOptimaObject(OptimaType.SMS, id, session);
            if (optimaSms == null)
                return false;

            // Sensitive-data handling is always off for messages sent by database id.
            bool result  = this.SendMessage(optimaSms, false, out limit);

            // Zaktualizuj status i treść wiadomości dopiero po udanej wysyłce.
            if (result)
                session.Save();

            // The limit is still passed out on failure, so the batch loop can stop when the
            // gateway reports it exhausted.
            return result;
        }

        /// <summary>
        /// Metoda pobierająca obiekt danego typu Optima.
        /// </summary>
        /// <param name="type">Typ obiektu.</param>
        /// <param name="identifier">Identyfikator obiektu.</param>
        /// <param name="session">Sesja.</param>
        /// <returns>Obiekt Optima.</returns>
        private object GetOptimaObject(OptimaType type, int identifier, IAdoSession session)
        {
            // Stays null on every early exit and on a failed lookup, so callers must expect null.
            object commission = null;
            if (type == OptimaType.None)
                return commission;

            string collectionId = ViewIdForOptimaType.CollectionId(type);
            if (string.IsNullOrEmpty(collectionId))
                return commission;

            //oznaczenie prefiksu obiektu
            string prefix = ViewIdForOptimaType.OptimaTablePrefix(type);

            //warunek pobierania
            string filter = string.Format("{0}_{0}Id={1}", prefix, identifier);

            // Exceptions thrown while the COM object is created are handled by ComHelper.Try,
            // leaving the result null.
            ComHelper.Try(() =>
            {
                commission = session.CreateObject(collectionId, filter);
            });
            return commission;
        }

        /// <summary>
        /// Uzupełnienie pól dla obiektu <see cref="IOptimaSms"/>.
        /// </summary>
        /// <param name="optimaSms">Obiekt <see cref="IOptimaSms"/>.</param>
        private void UpdateSmsProperties(IOptimaSms optimaSms)
        {
            // A sender id of zero or below means no sender is configured, so the name stays empty
            // and no gateway call is made.
            int senderId = new SmsConfigParameters(this.optimaContext).SenderId;
            // A second helper is built here with its own gateway client; sender names are cached
            // statically, so repeated ids do not go back to the gateway.
            string senderName = senderId <= 0 ? string.Empty : new SmsServerHelper(this.optimaContext).SenderName(senderId);

            optimaSms.IdNadawcy = senderId;
            optimaSms.NazwaNadawcy = senderName;
            optimaSms.Status = (int)OptimaMsgStatus.WYSLANY_DO_SERWERA;
        }

        #endregion
    }
}
