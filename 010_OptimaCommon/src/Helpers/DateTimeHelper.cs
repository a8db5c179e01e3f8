namespace Optima.Common.Helpers
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using Optima.Common.ViewResources;
    using System.Linq;

    public class DateTimeHelper
    {
        /// <summary>
        /// Gets the current month name depending on the current culture. E.g. Sierpień for pl-PL or August for en-US
        /// </summary>
        public static string CurrentMonthName
        {
            get
            {
                return DateTime.Now.ToString("MMMM");
            }
        }

        public static string MonthName(int number)
        {
            return number.ToMonthName(false);
        }

        /// <summary>
        /// Gets the current month number represented by two digits. E.g. 01 for January or 11 for November
        /// </summary>
        public static string CurrentMonthSymbol
        {
            get
            {
                return DateTime.Now.ToString("MM");
            }
        }

        /// <summary>
        /// Gets month names for the current culture settings from January to December
        /// </summary>
        public static string[] MonthNames
        {
            get
            {
                string[] monthNames = new string[12];
                for (int i = 1; i <= 12; i++)
                {
                    string monthName = i.ToMonthName(false);
                    monthNames[i - 1] = monthName;
                }
                return monthNames.ToArray();
            }
        }

        /// <summary>
        /// Gets month names for the current culture settings from January to December and Annual item at the end
        /// </summary>
        public static string[] MonthNamesAndAnnualItem
        {
            get
            {
                List<string> list = new List<string>(MonthNames);
                list.Add(DateTimeHelperResources.Annual);
                return list.ToArray();
            }
        }

        public static IDictionary<int, string> MonthDictionary
        {
            get
            {
                Dictionary<int, string> months = new Dictionary<int, string>();
                for (int i = 1; i <= 12; i++)
                {
                    months.Add(i, i.ToMonthName(false));
                }
                return months;
            }
        }

        /// <summary>
        /// Gets day names for the current culture settings
        /// </summary>
        public static string[] DayNames
        {
            get
            {
                return DateTimeFormatInfo.CurrentInfo.DayNames;
            }
        }

        /// <summary>
        /// Works with Sql Server, returns sql script to get time part of a date time
        /// </summary>
        public static string TimePartOfSqlDateTime(string columnName)
        {
            return string.Format("CONVERT(DATETIME, CONVERT(VARCHAR, {0}, 108))", columnName);
        }

        /// <summary>
        /// Checks if DateTime value is in range from min to max. Otherwise return null.
        /// </summary>
        public static object CheckValidDateTime(object value)
        {
            // A null value is not DateTime?, so it skips the check and is returned as null.
            if (value is DateTime? && !((DateTime?)value).Value.IsValidDate())
            {
                value = null;
            }
            return value;
        }

        public List<DateTime> PolandHolidays
        {
            get
            {
                // Returns a fresh copy on every access, so callers can modify it freely.
                return new List<DateTime>(HolidaysInPoland.HolidaysCollection.Keys);
            }
        }

        /// <summary>
        /// Returns the first date of the PREVIOUS calendar month where a DateTime value
        /// occurs.  The input argument can be any valid date in the calendar month.
        /// </summary>
        /// <param name="today">Any day in the calendar month.</param>
        /// <returns>DateTime value of the first day of the PREVIOUS calendar month.</returns>
        public static DateTime PreviousMonthStart(DateTime today)
        {
            // Get the first day of the CURRENT month
            DateTime thisMonthStart = new DateTime(today.Year, today.Month, 1);
            // Get the fist day of the PREVIOUS month
            DateTime prevMonthStart = thisMonthStart.AddMonths(-1);

            return prevMonthStart;
        }

        /// <summary>
        /// Returns the last date of the PREVIOUS calendar month where a DateTime value
        /// occurs.  The input argument can be any valid date in the calendar month.
        /// </summary>
        /// <param name="today">Any day in the calendar month.</param>
        /// <returns>DateTime value of the last day of the PREVIOUS calendar month.</returns>
        public static DateTime PreviousMonthEnd(DateTime today)
        {
            // Get the first day of the CURRENT month
            DateTime thisMonthStart = new DateTime(today.Year, today.Month, 1);
            // Gets the last day of the PREVIOUS month
            DateTime prevMonthEnd = thisMonthStart.AddDays(-1);
            return prevMonthEnd;
        }

        public static string CurrentTimeAsFolderName()
        {
            return DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss");
        }

        /// <summary>
        /// Parses a date written as yyyyMMdd; returns DateTime.MinValue when the string is empty or has zero parts
        /// </summary>
        /// <param name="_canonicalString"></param>
        /// <returns></returns>
        public static DateTime DateTimeFromCanonicalString(string _canonicalString)
        {
            if (!string.IsNullOrEmpty(_canonicalString))
            {
                // Expects at least 8 characters in yyyyMMdd order; shorter or non-numeric input
                // throws.
                int year = Convert.ToInt32(_canonicalString.Substring(0, 4));
                int month = Convert.ToInt32(_canonicalString.Substring(4, 2));
                int day = Convert.ToInt32(_canonicalString.Substring(6, 2));

                // Any part equal to zero means no date, for example the string 00000000.
                if (year != 0 && month != 0 && day != 0)
                {
                    return new DateTime(year, month, day);
                }
            }
            return DateTime.MinValue;
        }
    }
}
