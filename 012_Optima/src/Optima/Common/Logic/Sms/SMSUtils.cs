using System;
using System.Collections.Generic;

namespace Optima.Common.Logic.Sms
{
    /// <summary>
    /// Narzędzia do obsługi wiadomości SMS.
    /// </summary>
    public class SMSUtils
    {
        #region Właściwości statyczne

        /// <summary>
        /// Maksymalna ilość "części" wiadomości SMS wysyłanych przez firmę SerwerSMS.
        /// </summary>
        public static int MaxPartMessages = 6;
        /// <summary>
        /// Maksymalna zwracana przez firmę SerwerSMS ilość znaków w przypadku wysyłki wiadomości SMS z znakami <b>nie</b> z tabliczki znaków UTF-8.
        /// </summary>
        public static int TotalLengthNotUTF8 = 918;
        /// <summary>
        /// Maksymalna zwracana przez firmę SerwerSMS ilość znaków w przypadku wysyłki wiadomości SMS z znakami z tabliczki znaków UTF-8.
        /// </summary>
        public static int TotalLengthUTF8 = 402;
        /// <summary>
        /// Długość jednej części wiadomości SMS przy wysyłce <b>nie</b> z wykorzystaniem UTF-8.
        /// </summary>
        public static int PartMessageLengthNotUTF8 = 153;
        /// <summary>
        /// Długość jednej części wiadomości SMS przy wysyłce z wykorzystaniem UTF-8.
        /// </summary>
        public static int PartMessageLengthUTF8 = 67;
        /// <summary>
        /// Maksymalna zwracana przez firmę SerwerSMS ilość znaków w przypadku wysyłki wiadomości SMS w <b>pojedyńczym</b> SMS z znakami <b>nie</b> z tabliczki znaków UTF-8.
        /// </summary>
        public static int SingleLengthNotUTF8 = 160;
        /// <summary>
        /// Maksymalna zwracana przez firmę SerwerSMS ilość znaków w przypadku wysyłki wiadomości SMS w <b>pojedyńczym</b> SMS z znakami z tabliczki znaków UTF-8.
        /// </summary>
        public static int SingleLengthUTF8 = 70;

        /// <summary>
        /// Zwracana wartość podczas komunikacji z serwisem firmy SerwerSMS w przypadku niepowodzenia uwierzytelnienia z wykorzystaniem metody POST.
        /// </summary>
        public static string LoginFailedStr { get { return "LOGIN FAILED"; } }

        #endregion

        /// <summary>
        /// Lista znaków, których przy wysyłce wiadomości SMS przy pomocy nieczytelnej kodowania UTF-8 firma SerwerSMS liczy <b>dwa razy</b>!.
        /// </summary>
        private static List<char> listOfSign = new List<char>() { '|', '^', '{', '}', '[', ']', '~', '\\' };

        /// <summary>
        /// Metoda zwracająca maksymalną dopuszczalną liczbę znaków <b>pojedyńczej</b> wiadomości SMS.
        /// </summary>
        /// <param name="message">Wiadomość, której maksymalną dopuszczalną liczbę znaków następuje obliczenie.</param>
        /// <param name="UseUTF8">Określa, czy wiadomość SMS zostanie wysłana w tabliczce znaków UTF-8.</param>
        /// <returns>Maksymalna dopuszczalna liczba znaków wiadomości SMS.</returns>
        public static int MaxPartSMSLength(string message, bool UseUTF8)
        {
            // For example a 100-char UTF-8 text exceeds 70, so its part length is 67; 100 chars
            // without UTF-8 stays within 160.
            int allowed = SingleLengthNotUTF8;

            if (UseUTF8)
                allowed = SingleLengthUTF8;

            if (message.Length > allowed)
            {
                if (UseUTF8)
                {
                    // Długość jednej części do wysyłki
                    allowed = PartMessageLengthUTF8;
                }
                else
                {
                    // Długość jednej części do wysyłki
                    allowed = PartMessageLengthNotUTF8;
                }
            }

            return allowed;
        }

        /// <summary>
        /// Metoda obliczająca skuteczną długość wiadomości SMS w zależności od tego czy wiadomość jest wysyłana jako UTF-8 czy nieczytelną kodowaniu w UTF-8.
        /// Wszystkie znaki "nie-UTF-8" z listy znaków, których przy wysyłce wiadomości SMS przy pomocy nieczytelnej kodowania UTF-8 firma SerwerSMS liczy <b>dwa razy</b>,
        /// obecne w tworzonej założonej wiadomości będą liczone <b>dwa razy</b>.
        /// </summary>
        /// <param name="message">Treść wiadomości, dla której obliczana jest przewidywalna skuteczna długość.</param>
        /// <param name="useUTF8">Określa, czy wiadomość SMS zostanie wysłana z wykorzystaniem kodowania UTF-8.</param>
        public static int CalculateEffectiveLength(string message, bool useUTF8)
        {
            //Wszystkie znaki nowej linii wysyłane są przez serwer SerwerSMS jako "\n", dlatego wszystkie wystąpienia "\r\n" należy zamienić na "\n".
            message = message.Replace("\r\n", "\n");

            // In non-UTF-8 mode each listed character costs two positions, so "a|b" counts as 4.
            if(!useUTF8)
            {
                int signCounter = 0;

                foreach (char character in message)
                {
                    if (listOfSign.Contains(character))
                        signCounter += 1;
                }

                // The length is measured after CRLF is collapsed, so "a\r\nb" counts as 3.
                return message.Length + signCounter;
            }

            return message.Length;
        }

        /// <summary>
        /// Metoda przycina wiadomość do tekstu SMS wysyłanego z wykorzystaniem kodowania UTF-8 albo nieczytelnej dla UTF-8.
        /// </summary>
        /// <param name="message">Tekst wiadomości SMS.</param>
        /// <param name="allowedLength">Dopuszczalna długość wiadomości.</param>
        /// <param name="useUTF8">Określa, czy wiadomość SMS zostanie wysłana z wykorzystaniem kodowania UTF-8.</param>
        /// <returns>Wiadomość przycięta do odpowiedniej długości.</returns>
        public static string TrimMessage(string message, int allowedLength, bool useUTF8)
        {
            // Effective length includes the doubled characters, so the cut is measured in the same
            // units as the limit.
            int messageLength = CalculateEffectiveLength(message, useUTF8);

            if (messageLength > allowedLength)
            {
                // Określenie o ile chcemy ciąć wiadomość.
                var differenceBetween = messageLength - allowedLength;

                // Ilość wykrojonych znaków. Wiadomość przeglądana jest od końca.
                int scissorChar = 0;

                // Walks back from the end, counting removed units until the surplus is covered.
                int i = message.Length - 1;
                for (; i >= 0; i--)
                {
                    char letter = message[i];

                    // Para "\r\n" liczona jest jako jeden znak.
                    if (i > 0 && letter == '\n' && message[i - 1] == '\r')
                    {
                        // A CRLF pair is removed as one unit, matching the single "\n" in the
                        // effective length.
                        i--;
                    }
                  
                    // Liczenie, ile znaków wykroiliśmy.
                    scissorChar++;

                    // A doubled character removes two units, so the cut can go one unit past the
                    // surplus.
                    if (!useUTF8 && listOfSign.Contains(letter))
                        scissorChar++;
                    // The extra decrement after this moves past the last counted character, and
                    // Substring keeps only what comes before it.
                    if (scissorChar >= differenceBetween)
                    {
                        // Ucinanie "starszej" wiadomości
                        i--;
                        break;
                    }
                }
                // Returns the shortened text; an empty surplus never gets here because of the
                // length check.
                message = message.Substring(0, i + 1);
            }

            return message;
        }
    }
}
