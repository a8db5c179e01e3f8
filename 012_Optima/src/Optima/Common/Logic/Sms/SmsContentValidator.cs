/*
 * Gathers, in one static list shared by every caller, the phone numbers of messages whose content
 * is null or empty, then reports them together. Callers check each message with IsValid and
 * afterwards call ThrowIfInvalid, which throws ApplicationException naming all collected
 * recipients and empties the list first, so the next batch starts clean.
 */
using System;
using System.Collections.Generic;
using Optima.Common.Helpers;
using Optima.Common.Logic.Properties;

namespace Optima.Common.Logic.Sms
{
    public class SmsContentValidator
    {
        private static readonly List<string> _badSmsContentRecipients = new List<string>();

        /// <summary>
        /// A null or empty number is recorded as the sms_brak_numeru resource text.
        /// </summary>
        private static void Add(string phoneNumber)
        {
            if (phoneNumber.IsNullOrEmpty())
                phoneNumber = Properties.Resources.sms_brak_numeru;

            _badSmsContentRecipients.AddIfNotContains(phoneNumber);
        }

        internal static void Clear()
        {
            _badSmsContentRecipients.Clear();
        }

        internal static bool IsValid(string phoneNr, string content)
        {
            bool result = !content.IsNullOrEmpty();
            if (result == false)
                Add(phoneNr);

            return result;
        }

        internal static void ThrowIfInvalid()
        {
            if (_badSmsContentRecipients == null) return;
            if (_badSmsContentRecipients.Count <= 0) return;

            // One recipient is inserted as is; several are joined with ", ", for example "111,
            // 222".
            string errorMessage = string.Format(Properties.Resources.Wiadomość_SMS_dla_0_nie_zawiera_treści, _badSmsContentRecipients.Count == 1 ? _badSmsContentRecipients[0] : string.Join(", ", _badSmsContentRecipients.ToArray()));

            Clear();

            throw new ApplicationException(errorMessage);
        }

        internal static int Count()
        {
            if (_badSmsContentRecipients == null) return 0;
            return _badSmsContentRecipients.Count;
        }

    }
}
