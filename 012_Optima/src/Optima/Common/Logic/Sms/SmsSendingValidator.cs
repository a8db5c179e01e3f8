using SmsErrors;

namespace Optima.Common.Logic.Sms
{
    /// <summary>
    /// Walidator wiadomości SMS.
    /// </summary>
    public class SmsSendingValidator
    {
        /// <summary>
        /// Metoda inicjalizująca.
        /// </summary>
        public static void Initialize()
        {
            // Clears the errors left by the previous run so they are not reported again with the
            // next batch.
            Clear();
        }

        /// <summary>
        /// Metoda zgłaszająca błędy zebrane przez komponenty SMS.
        /// </summary>
        public static void ErrorsInfo()
        {
            // Phone errors are thrown first, so content and gateway errors stay queued until the
            // earlier ones are cleared or absent.
            SmsPhoneNumberValidator.ThrowIfInvalid();
            SmsContentValidator.ThrowIfInvalid();
            SmsErrorCollector.ThrowIfErrors();
        }
        /// <summary>
        /// Metoda zwracająca liczbę wszystkich błędów.
        /// </summary>
        public static int ErrorsCount()
        {
            // Sum of the three independent collectors; zero means no validator recorded a problem
            // since the last Clear.
            return (SmsPhoneNumberValidator.Count() + SmsContentValidator.Count() + SmsErrorCollector.GetErrorCount());
        }

        /// <summary>
        /// Metoda czyszczącą wszystkie listy i tabele.
        /// </summary>
        public static void Clear()
        {
            // All three must be cleared together, or stale entries from one source stay in
            // ErrorsCount.
            SmsPhoneNumberValidator.Clear();
            SmsContentValidator.Clear();
            SmsErrorCollector.ClearErrors();
        }

    }
}
