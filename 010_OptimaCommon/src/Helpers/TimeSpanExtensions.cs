/*
 * Parses and formats TimeSpan values, and converts them to and from an HHMM integer (hours times
 * 100 plus minutes). When the standard parser overflows, Parse reads the part before the first
 * time separator as an hours count. Any other unreadable input yields a zero span. TimeSpanToInt
 * and ConvertToTimeSpan both cap hours at three digits with % 1000.
 */
using System;
using System.Globalization;

namespace Optima.Common.Helpers
{
    public static class TimeSpanExtensions
    {
        public static TimeSpan Parse(string str)
        {
            return Parse(str, CultureInfo.CurrentCulture);
        }

        public static TimeSpan Parse(string str, CultureInfo culture)
        {
            TimeSpan result;
            try
            {
                // TimeSpan.Parse reads str with the current culture, not the culture argument.
                // That argument only supplies the separator used in the fallback below.
                result = TimeSpan.Parse(str);
            }
            catch (OverflowException)
            {
                // With no separator present, IndexOf returns -1 and zero is returned.
                int days, index = str.IndexOf(culture.DateTimeFormat.TimeSeparator);
                if (index < 0)
                {
                    return new TimeSpan(0);
                }
                // Everything before the first separator is split off as a number, and the rest is
                // re-parsed with "00" in its place. Example: "30:15" overflows because 30 exceeds
                // 23 hours, so "30" is split off and "00:15" parses as 15 minutes.
                string daysString = str.Substring(0, index);
                str = str.Remove(0, index);
                str = str.Insert(0, "00");
                try
                {
                    days = Int32.Parse(daysString);
                }
                catch
                {
                    return new TimeSpan(0);
                }
                try
                {
                    result = TimeSpan.Parse(str);
                }
                catch
                {
                    return new TimeSpan(0);
                }
                // The TimeSpan(hours, minutes, seconds) constructor receives the split-off number
                // as hours, so "30:15" ends as 30 hours 15 minutes (1.06:15:00). The hours of the
                // re-parsed part are dropped.
                result = new TimeSpan(days, result.Minutes, result.Seconds);
            }
            catch
            {
                // Reached for failures of the first parse other than overflow, such as null or
                // malformed text.
                result = new TimeSpan(0, 0, 0);
            }

            return result;
        }

        public static String TimeSpanToString(this TimeSpan value, bool allowDayInput, bool allowSecondsInput)
        {
            return TimeSpanToString(value, allowDayInput, allowSecondsInput, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// With allowDayInput it writes whole days, the culture's date separator and two-digit
        /// hours; without it, total hours unpadded. Minutes and, optionally, seconds follow the
        /// time separator. Example for 1 day 6:15:20 with "/" and ":" as separators: both flags
        /// give "1/06:15:20", neither flag gives "30:15".
        /// </summary>
        public static String TimeSpanToString(this TimeSpan value, bool allowDayInput, bool allowSecondsInput, CultureInfo culture)
        {
            System.Text.StringBuilder result = new System.Text.StringBuilder(17);
            if (allowDayInput)
            {
                result.Append(Convert.ToInt32(Math.Floor(value.TotalDays)));
                result.Append(culture.DateTimeFormat.DateSeparator);
                result.Append(value.Hours.ToString("00"));
            }
            else
            {
                result.Append(Convert.ToInt32(Math.Floor(value.TotalHours)));
            }
            result.Append(culture.DateTimeFormat.TimeSeparator);
            result.Append(value.Minutes.ToString("00"));
            if (allowSecondsInput)
            {
                result.Append(culture.DateTimeFormat.TimeSeparator);
                result.Append(value.Seconds.ToString("00"));
            }
            return result.ToString();
        }

        /// <summary>
        /// Packs whole hours modulo 1000, times 100, plus minutes, plus one more when seconds are
        /// 30 or above. Example: 1:30:45 gives 100 + 30 + 1 = 131.
        /// </summary>
        public static int TimeSpanToInt(this TimeSpan value)
        {
            return (((int)value.TotalHours % 1000) * 100) + value.Minutes + value.Seconds / 30;
        }

        /// <summary>
        /// Adds the Hours and Minutes parts to DateTimeExtensions.NullDateTime before ToTimeSpan.
        /// For example, 1230 adds 12 hours and 30 minutes, and minutes above 59 roll into the next
        /// hour through AddMinutes.
        /// </summary>
        public static TimeSpan ConvertToTimeSpan(int value)
        {
            return ShiftToMinutes(value).ToTimeSpan();
        }

		private static DateTime ShiftToMinutes(int value) => DateTimeExtensions.NullDateTime.AddHours(Hours(value)).AddMinutes(Minutes(value));

		private static int Minutes(int value) => value % 100;

		/// <summary>
		/// Drops the last two digits and keeps at most three hour digits, matching the % 1000 in
		/// TimeSpanToInt.
		/// </summary>
		private static int Hours(int value) => (value / 100) % 1000;

		/// <summary>
		/// The ticks become a date in year 1, so hour specifiers such as HH show only the hours
		/// within a day. For example, 1 day 2 hours formatted with "HH:mm" gives "02:00". A
		/// negative span throws ArgumentOutOfRangeException.
		/// </summary>
		public static String Format(this TimeSpan value, string format) => new DateTime(value.Ticks).ToString(format);

		public static DateTime ToDateTime(this TimeSpan timeSpan) => new DateTime(timeSpan.Ticks);
    }
}
