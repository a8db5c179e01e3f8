using System;
using System.Collections.Generic;
using System.Linq;

namespace Optima.Common.Logic.Sms
{
    /// <summary>
    /// Split messages to smaller chunks
    /// </summary>
    public class SmsSplit
    {
        /// <summary>
        /// Metoda sprawdza czy wiadomość jest dłuższa niż maksymalna długość dla wiadomości SMS
        /// </summary>
        /// <param name="message">Zawartość wiadomości</param>
        private bool IsMultipartMessage(string message)
        {
            int messageLength = message.Length;
            int maxMessageLength = 160;

            // Sprawdzamy rodzaj znaków.
            foreach (char s in message)
            {
                if (s > 127) // Znaki wielobajtowe.
                {
                    maxMessageLength = 140;
                    break;
                }
            }
            // Integer division makes exactly 160 ASCII characters one part and 161 two; with any
            // character above 127 the limit is 140, so 141 characters give two parts.
            int parts = (messageLength / maxMessageLength) + 1;
            return parts > 1;
        }

        /// <summary>
        /// Podział wiadomości SMS na mniejsze wiadomości
        /// </summary>
        /// <param name="smsDataArray">Array of SMS Messages</param>
        /// <returns>Tablica z podzielonymi wiadomościami</returns>
        internal SmsData[] SplitMessages(SmsData[] smsDataArray)
        {
            List<SmsData> resultList = new List<SmsData>(smsDataArray.Length);
            foreach (var smsData in smsDataArray)
            {
                // Sprawdzamy czy wiadomość mieści się na raz
                if (!IsMultipartMessage(smsData.MessageText))
                {
                    resultList.Add(smsData);
                }
                else
                {
                    // Only texts over the limit are replaced by their chunks; short ones keep the
                    // original SmsData instance, so the result can be longer than the input.
                    resultList.AddRange(SplitMessage(smsData));
                }
            }
            return resultList.ToArray();
        }

        /// <summary>
        /// Metoda dzieli wiadomość tekstową na mniejsze
        /// </summary>
        /// <param name="smsData">Wiadomość</param>
        /// <returns>Zbiór wiadomości, podzielonych do rozmiaru obsługiwanego na raz przez platformę SerwerSMS.pl</returns>
        internal IEnumerable<SmsData> SplitMessage(SmsData smsData)
        {
            char[] splitChars = { ' ', '.', '!' };
            string messageText = smsData.MessageText;
            // Every chunk copies the phone number and LocalId of the source, so one LocalId can
            // appear on several outgoing messages.
            return messageText
                .SplitText(splitChars, GetMaxMessageLength(messageText))
                .Select(t => new SmsData(smsData.PhoneNumber, t, smsData.LocalId, smsData.SensitiveData))
                .ToList();
        }

        private int GetMaxMessageLength(IEnumerable<char> s)
        {
            bool longMessage = false;
            foreach (char c in s)
            {
                // This uses the same limits as IsMultipartMessage (160, or 140 once any character
                // is 128 or above); the two must change together or split decisions and chunk
                // sizes disagree.
                if (c >= 128)
                    longMessage = true;
            }
            if (!longMessage)
                return 160;
            return 140;

        }
    }
}
