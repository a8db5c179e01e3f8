/*
 * Collects, in one static list shared by all callers, phone numbers that have no digit left once
 * leading zeros are dropped, and reports them together. Each number is checked with IsValid;
 * ThrowIfInvalid then throws ApplicationException with a singular or plural message, emptying the
 * list first so later checks start clean.
 */
using System.Collections.Generic;
using System.Text;
using Optima.Common.Helpers;
using Optima.Common.Logic.Properties;

namespace Optima.Common.Logic.Sms
{
    public class SmsPhoneNumberValidator
    {
        private static readonly List<string> _wrongSmsPhoneNumbers = new List<string>();

        private static void Add(string phoneNumber)
        {
            if (phoneNumber.IsNullOrEmpty())
                phoneNumber = Properties.Resources.sms_brak_numeru;

            _wrongSmsPhoneNumbers.AddIfNotContains(phoneNumber);
        }

        internal static void Clear()
        {
            _wrongSmsPhoneNumbers.Clear();
        }
        
        /// <summary>
        /// Keeps only digits and trims leading zeros: "+48 600-100" gives "48600100", while "00-0"
        /// gives an empty string. text must not be null, since the loop enumerates it.
        /// </summary>
        private static string RemoveNotNumberChar(string text)
        {
            var sb = new StringBuilder();
            foreach (char c in text)
                if (char.IsDigit(c))
                    sb.Append(c);
            return sb.ToString().TrimStart('0');
        }

        internal static bool IsValid(string phone)
        {
            // A number is invalid when nothing is left after that filtering, and it is then
            // recorded, with a null or empty number stored as the sms_brak_numeru text.
            bool isValid = !RemoveNotNumberChar(phone).IsNullOrEmpty();
            if (isValid == false)
                Add(phone);

            return isValid;
        }

        internal static int Count()
        {
            if (_wrongSmsPhoneNumbers == null) return 0;
            return _wrongSmsPhoneNumbers.Count;
        }

        internal static void ThrowIfInvalid()
        {
            if (_wrongSmsPhoneNumbers == null) return;
            if (_wrongSmsPhoneNumbers.Count <= 0) return;
            string errorMessage = "";

            if (_wrongSmsPhoneNumbers.Count == 1)
                errorMessage = string.Format(Properties.Resources.Numer_telefonu_0_jest_niepoprawny, _wrongSmsPhoneNumbers[0]);
            else
                errorMessage = string.Format(Properties.Resources.Następujące_numery_telefonów_0_nie_są_poprawne, string.Join(", ", _wrongSmsPhoneNumbers.ToArray()));

            Clear();

            throw new System.ApplicationException(errorMessage);
        }
    }
}
