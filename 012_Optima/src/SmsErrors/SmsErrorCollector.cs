/*
 * Gathers readable error texts for sent SMS messages whose returned status is not a success,
 * keeping them in one static list so they outlive the sending loop. AddSendError is called after
 * each message is handed to the service. ThrowIfErrors later turns everything gathered into a
 * single ApplicationException and empties the list. ClearErrors resets the list before a new run,
 * and GetErrorCount reports how many errors are pending.
 */
using Optima.Common.Helpers;
using Optima.Common.Logic.Properties;
using Optima.Common.Logic.sms.dalnerixesklep.pl;
using SmsStatuses;
using System;
using System.Collections.Generic;

namespace SmsErrors
{
    /// <summary>
    /// Zbiór błędów zgłoszonych przez serwis SerwerSMS podczas wysyłki wiadomości.
    /// </summary>
    internal class SmsErrorCollector
    {
        /// <summary>
        /// Static and shared by every caller in the process; it keeps filling across calls until
        /// ThrowIfErrors or ClearErrors empties it.
        /// </summary>
        private static readonly List<string> errors = new List<string>();

        /// <summary>
        /// Metoda dodająca błąd wysyłki wiadomości, jeżeli jej status na to wskazuje.
        /// </summary>
        /// <param name="message">Wysłana wiadomość.</param>
        internal static void AddSendError(SmsMessage message)
        {
            // Only these three statuses count as success; every other value, including
            // NotDelivered, SendingError and values outside the enum, yields an error entry.
            if (message.Status == (int)SmsStatus.Waiting || message.Status == (int)SmsStatus.SentToServer || message.Status == (int)SmsStatus.Delivered)
            {
                return;
            }

            // The arguments passed to the resource format are, in order, the phone number, a line
            // break and the status description.
            string error = string.Format(Resources.Błąd_podczas_wysyłania_SMS_na_numer, message.Phone, Environment.NewLine, StatusDescription((SmsStatus)message.Status));
            errors.AddIfNotContains(error);
        }

        /// <summary>
        /// Metoda zwracająca opis statusu wiadomości.
        /// </summary>
        /// <param name="status">Status wiadomości.</param>
        /// <returns>Opis statusu lub pusty łańcuch.</returns>
        private static string StatusDescription(SmsStatus status)
        {
            string description;
            switch (status)
            {
                case SmsStatus.Waiting:
                    description = Resources.SMS_oczekuje_na_wysłanie_do_serwera_SMS;
                    break;
                case SmsStatus.SentToServer:
                    description = Resources.SMS_został_wysłany_do_serwera_SMS;
                    break;
                case SmsStatus.NotSentToServer:
                    description = Resources.SMS_nie_został_wysłany_do_serwera_SMS;
                    break;
                case SmsStatus.InvalidPhoneNumber:
                    description = Resources.SMS_nie_został_wysłany_do_serwera_SMS_ze_względu_na_nieprawidłowy_numer_telefonu;
                    break;
                case SmsStatus.LimitExhausted:
                    description = Resources.SMS_nie_został_wysłany_do_serwera_SMS_ponieważ_wyczerpano_pulę_wykupionych_SMS;
                    break;
                case SmsStatus.SenderNameNotAssigned:
                    description = Resources.SMS_nie_został_wysłany_do_serwera_SMS_ponieważ_użyta_nazwa_nadawcy_nie_jest_przypisana_do_wysyłającego;
                    break;
                case SmsStatus.SenderNotRecognized:
                    description = Resources.SMS_nie_został_wysłany_do_serwera_SMS_ponieważ_podmiot_wysyłający_nie_został_rozpoznany;
                    break;
                case SmsStatus.Delivered:
                    description = Resources.SMS_został_dostarczony_do_odbiorcy;
                    break;
                case SmsStatus.NotDelivered:
                    description = Resources.SMS_nie_został_dostarczony_do_odbiorcy;
                    break;
                case SmsStatus.SendingError:
                    description = Resources.Podczas_wysyłki_SMS_wystąpił_błąd;
                    break;
                // Status values not named above get an empty description, so the error text
                // carries no description for them.
                default:
                    description = string.Empty;
                    break;
            }

            return description;
        }

        /// <summary>
        /// Metoda zgłaszająca wyjątek z zebranymi błędami i czyszcząca ich listę.
        /// </summary>
        internal static void ThrowIfErrors()
        {
            if (errors == null)
                return;

            if (errors.Count <= 0)
                return;

            // A single error is used as is; several are joined with line breaks, so two entries
            // give the first text, then NewLine, then the second.
            string message = errors.Count == 1 ? errors[0] : string.Join(Environment.NewLine, errors.ToArray());
            // Clearing before the throw means the next batch starts with an empty list, while the
            // exception still carries the joined text.
            ClearErrors();
            throw new ApplicationException(message);
        }

        /// <summary>
        /// Metoda czyszcząca listę błędów.
        /// </summary>
        internal static void ClearErrors()
        {
            errors.Clear();
        }

        /// <summary>
        /// Metoda zwracająca liczbę zebranych błędów.
        /// </summary>
        internal static int GetErrorCount()
        {
            if (errors == null)
                return 0;

            // SmsSendingValidator.ErrorsCount adds this count to the error counts of the phone and
            // content validators.
            return errors.Count;
        }
    }
}
