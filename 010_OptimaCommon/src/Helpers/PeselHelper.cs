/*
 * Reads a birth date from the first six digits of a PESEL number: two digits each for year, month
 * and day, where a month raised by 20 marks a birth in the 2000s. It returns false with
 * DateTime.MinValue when a part is not a number or the resulting date is invalid.
 */
using Optima.Common.Exceptions;
using System;

namespace Optima.Common.Helpers
{
    /// <summary>
    /// Pomocnik do baw zwiazanych z numerem PESEL.
    /// </summary>
    public static class PeselHelper
    {
        private static bool TryParseInt(string text, ref int value)
        {
            return int.TryParse(text, out value);
        }

        /// <summary>
        /// Extracts birth date from SSN
        /// </summary>
        public static bool TryExtractBirthDate(string pesel, out DateTime birthDate)
        {
            int yearToBirthDate = 1900;
            int subtract = 0;
            string monthString = pesel.Sub(2, 1);

            int month = 0;
            bool parsedOk = TryParseInt(monthString, ref month);
            if (parsedOk)
            {
                // A third digit of 2 or more selects the 2000s and removes the 20 added to the
                // month. For 022515 this gives year 2000+2, month 25-20=5 and day 15, while 850315
                // keeps 1900 and gives year 1985, month 3 and day 15.
                if (month > 1)
                {
                    yearToBirthDate = 2000;
                    subtract = 20;
                }
            }
            else
            {
                // A non-digit third character returns false, as the other parse failures below do.
                birthDate = DateTime.MinValue;
                return false;
            }

            try
            {
                string ryear = pesel.Sub(0, 2);
                string rmonth = pesel.Sub(2, 2);
                string rday = pesel.Sub(4, 2);

                int year = 0;
                int moth2 = 0;
                int day = 0;
                if (parsedOk &= TryParseInt(ryear, ref year) &&
                            TryParseInt(rmonth, ref moth2) &&
                            TryParseInt(rday, ref day))
                {
                    // If the month after the subtraction falls outside 1 to 12, or the day does
                    // not exist in that month, this constructor throws, and the catch turns that
                    // into false.
                    birthDate = new DateTime(yearToBirthDate + year,
                        moth2 - subtract,
                        day);
                }
                else
                {
                    // Thrown only to reach the catch below, which discards it and returns false.
                    throw new OptimaMessageException(OptimaMessageId.HM_NiepoprawnyPESEL);
                }
            }
            catch
            {
                birthDate = DateTime.MinValue;
                return false;
            }
            return true;
        }
    }
}
