/*
 * Extension helpers for DateTime values that share a set of fixed sentinel dates: NullDateTime
 * marks "no date" and is the zero point for minute and time-span conversions, while
 * DefaultMinValue and DefaultMaxValue bound what counts as a valid date. The methods turn dates
 * into day or minute counts from fixed origins. They render them as SQL literals for the two
 * DbServerType branches or as canonical strings, snap them to day, week, month, quarter or year
 * boundaries, and test them against the sentinels. Several build on each other: ToWeekStart and
 * ToWeekEnd use WeekDayNumber, ToClarionString uses ToClarionInt, SetCurrentTime uses
 * SetGivenTime, and IsWorkingDay reads the holiday list of DateTimeHelper. The only mutable state
 * is a static override date, set through SetTodayIfliteringDate, that Today returns in place of
 * the system date.
 */
using System;
using System.ComponentModel;

using Optima.Common.Enums;

namespace Optima.Common.Helpers
{
    /// <summary>
    /// Methods in this class encapsulates common actions performed on the DateTime instances.
    /// </summary>
    public static class DateTimeExtensions
    {
        /// <summary>
        /// Sentinel for "no date". IsNullDate, IsNullOrMinDate, IsEmpty and IsNullOrMaxDate compare
        /// against it by exact equality, time included. DateTimeOrNullDate returns it for
        /// non-DateTime input, and ToMinutesFrom1899, ToTimeSpan and CcTimeToLong use it as their
        /// zero point.
        /// </summary>
        public static readonly DateTime NullDateTime = new DateTime(1899, 12, 30, 0, 0, 0);
        public static readonly DateTime ToRangeNullDateTime = new DateTime(2999, 12, 31, 23, 59, 59);
        /// <summary>
        /// Inclusive lower bound for IsValidDate and IsValidAndNotNullDate, and one of the values
        /// that IsNullOrMinDate and IsEmpty treat as empty.
        /// </summary>
        public static readonly DateTime DefaultMinValue = new DateTime(1900, 1, 2);
        public static readonly DateTime DefaultAtrybutyMinValue = new DateTime(1900, 1, 1);
        public static readonly DateTime DefaultAtrybutyMaxValue = new DateTime(3000, 1, 1);
        /// <summary>
        /// Inclusive upper bound for IsValidDate and IsValidAndNotNullDate, and the "max" value
        /// that IsNullOrMaxDate matches.
        /// </summary>
        public static readonly DateTime DefaultMaxValue = new DateTime(2100, 12, 30, 23, 59, 59);
        public static readonly DateTime DefaultClarionDate = new DateTime(1800, 12, 28); // Tak clarion liczy daty

        /// <summary>
        /// Static, so one override is shared by every caller of Today in the process; null means
        /// the real system date is used.
        /// </summary>
        private static DateTime? _todayDateForIfltering;

        static DateTimeExtensions()
        {
            _todayDateForIfltering = null;
        }

        /// <summary>
        /// Passing null clears the override, so Today falls back to DateTime.Today again.
        /// </summary>
        internal static void SetTodayIfliteringDate(DateTime? date)
        {
            _todayDateForIfltering = date;
        }

        /// <summary>
        /// Returns the override date when one is set, otherwise the system date; code that needs a
        /// controllable "today" has to read this instead of DateTime.Today.
        /// </summary>
        public static DateTime Today
        {
            get
            {
                return _todayDateForIfltering ?? DateTime.Today;
            }
        }

        /// <summary>
        /// TimeSpan.Days keeps only whole days and truncates toward zero. A value one day and
        /// twelve hours after the origin gives 1, and one and a half days before it gives -1.
        /// </summary>
        public static int ToLegacyDate(this DateTime date)
        {
            return date.Subtract(new DateTime(1800, 12, 28)).Days;
        }

        /// <summary>
        /// Seconds and smaller units are dropped. A value one day, one hour and thirty minutes
        /// after NullDateTime gives 1440 + 60 + 30 = 1530.
        /// </summary>
        public static int ToMinutesFrom1899(this DateTime dateTime)
        {
            var minutesFrom1Jan = dateTime.Subtract(new DateTime(1899, 12, 30, 0, 0, 0));
            return (minutesFrom1Jan.Days * 24 * 60) + minutesFrom1Jan.Hours * 60 + minutesFrom1Jan.Minutes;
        }

        [Localizable(false)]
        public static string ToSqlWithTime(this DateTime dateTime, DbServerType serverType)
        {
            // Both branches write the year unpadded and every other part with two digits;
            // fractions of a second are dropped.
            if (serverType == DbServerType.PostgreSql)
            {
                return string.Format("to_timestamp('{0}-{1}-{2} {3}:{4}:{5}', 'YYYY-MM-DD HH24:MI:SS.MS')::timestamp without time zone",
                                     dateTime.Year,
                                     dateTime.Month.ToString("00"),
                                     dateTime.Day.ToString("00"),
                                     dateTime.Hour.ToString("00"),
                                     dateTime.Minute.ToString("00"),
                                     dateTime.Second.ToString("00"));
            }
            else
            {
                // Any DbServerType other than PostgreSql takes this branch. Style 120 is SQL
                // Server's yyyy-mm-dd hh:mi:ss form, which matches the string built here.
                return string.Format("Convert(DATETIME,'{0}-{1}-{2} {3}:{4}:{5}',120)",
                                     dateTime.Year,
                                     dateTime.Month.ToString("00"),
                                     dateTime.Day.ToString("00"),
                                     dateTime.Hour.ToString("00"),
                                     dateTime.Minute.ToString("00"),
                                     dateTime.Second.ToString("00"));
            }
        }

        [Localizable(false)]
        public static string ToSqlTimeOnly(this DateTime dateTime, DbServerType serverType)
        {
            // The date part is a fixed literal, so only the time of day of dateTime reaches the
            // SQL.
            if (serverType == DbServerType.PostgreSql)
            {
                return string.Format("to_timestamp('1900-01-01 {0}:{1}:{2}.000', 'YYYY-MM-DD HH24:MI:SS.MS')::timestamp without time zone",
                                     dateTime.Hour.ToString("00"),
                                     dateTime.Minute.ToString("00"),
                                     dateTime.Second.ToString("00"));
            }
            else
            {
                return string.Format("CONVERT(DATETIME, '1900-01-01 {0}:{1}:{2}.000', 120)",
                                     dateTime.Hour.ToString("00"),
                                     dateTime.Minute.ToString("00"),
                                     dateTime.Second.ToString("00"));
            }
        }

        /// <summary>
        /// The time of day is discarded, so every value becomes midnight of its date. MsSql is used
        /// when no server type is passed.
        /// </summary>
        [Localizable(false)]
        public static string ToSql(this DateTime dateTime, DbServerType serverType = DbServerType.MsSql)
        {
            if (serverType == DbServerType.PostgreSql)
            {
                return string.Format("to_timestamp('{0}-{1}-{2} 00:00:00', 'YYYY-MM-DD HH24:MI:SS.MS')::timestamp without time zone",
                                     dateTime.Year,
                                     dateTime.Month.ToString("00"),
                                     dateTime.Day.ToString("00"));
            }
            else
            {
                return string.Format("Convert(DATETIME,'{0}-{1}-{2} 00:00:00',120)",
                                     dateTime.Year,
                                     dateTime.Month.ToString("00"),
                                     dateTime.Day.ToString("00"));
            }
        }

        [Localizable(false)]
        public static string ToSqlEndOfDay(this DateTime dateTime, DbServerType serverType)
        {
            // Same date formatting as ToSql but with a fixed late fractional time, so the two give
            // the start and end literals of one date.
            if (serverType == DbServerType.PostgreSql)
            {
                return string.Format("to_timestamp('{0}-{1}-{2} 23:59:59.996', 'YYYY-MM-DD HH24:MI:SS.MS')::timestamp without time zone", dateTime.Year, dateTime.Month.ToString("00"), dateTime.Day.ToString("00"));
            }
            else
            {
                return string.Format("Convert(DATETIME,'{0}-{1}-{2} 23:59:59.996',120)", dateTime.Year, dateTime.Month.ToString("00"), dateTime.Day.ToString("00"));
            }
        }

        [Localizable(false)]
        public static string ToYYYYMMDD(this DateTime dateTime, string sep)
        {
            // Padding is done by hand: month 3 and day 5 become "03" and "05". With sep "-" the
            // result has the yyyy-03-05 form, and an empty sep gives a compact yyyyMMdd string.
            var y = dateTime.Year.ToString();
            var m = dateTime.Month < 10 ? "0" + dateTime.Month : dateTime.Month.ToString();
            var d = dateTime.Day < 10 ? "0" + dateTime.Day : dateTime.Day.ToString();
            return y + sep + m + sep + d;
        }

        [Localizable(false)]
        public static string ToCanonicalString(this DateTime dateTime, bool addMiliseconds)
        {
            // Fixed-width layout (the year has four digits from year 1000 on) that
            // FromCanonicalString reads back by position.
            string result = string.Format("{0}-{1}-{2} {3}:{4}:{5}",
                                         dateTime.Year,
                                         dateTime.Month.ToString("00"),
                                         dateTime.Day.ToString("00"),
                                         dateTime.Hour.ToString("00"),
                                         dateTime.Minute.ToString("00"),
                                         dateTime.Second.ToString("00"));
            if (addMiliseconds)
            {
                // Milliseconds always take three digits; 7 ms becomes ".007".
                result += string.Format(".{0}", dateTime.Millisecond.ToString("000"));
            }
            return result;
        }

        [Localizable(false)]
        public static DateTime FromCanonicalString(this DateTime dateTime, string dateTimeStr)
        {
            // Fields are read at fixed offsets through Sub, matching the layout ToCanonicalString
            // writes: year at 0, month at 5, day at 8, hour at 11, minute at 14, second at 17, and
            // milliseconds at 20 when a dot is present. Out-of-range components make the DateTime
            // constructor throw.
            int year = Convert.ToInt32(dateTimeStr.Sub(0, 4));
            int month = Convert.ToInt32(dateTimeStr.Sub(5, 2));
            int day = Convert.ToInt32(dateTimeStr.Sub(8, 2));
            int hour = Convert.ToInt32(dateTimeStr.Sub(11, 2));
            int minutes = Convert.ToInt32(dateTimeStr.Sub(14, 2));
            int seconds = Convert.ToInt32(dateTimeStr.Sub(17, 2));
            int miliseconds = 0;
            if (dateTimeStr.Contains("."))
            {
                miliseconds = Convert.ToInt32(dateTimeStr.Sub(20, 3));
            }
            DateTime result;
            if (miliseconds != 0)
            {
                result = new DateTime(year, month, day, hour, minutes, seconds, miliseconds);
            }
            else
            {
                result = new DateTime(year, month, day, hour, minutes, seconds);
            }
            return result;
        }

        /// <summary>
        /// Zwraca wartość czasu jako różnicę między daną datą a NullDateTime (30 grudnia 1899r.)
        /// </summary>
        /// <param name="dateTime"> The date time. </param>
        /// <returns> Wartość obiektu DateTime.(30 grudnia 1899r.) </returns>
        public static TimeSpan ToTimeSpan(this DateTime dateTime)
        {
            TimeSpan result;
            // Values before NullDateTime use their raw ticks, the time elapsed since
            // DateTime.MinValue, instead of a difference. A value six hours after
            // DateTime.MinValue therefore gives six hours.
            if (dateTime < NullDateTime)
            {
                result = new TimeSpan(dateTime.Ticks);
            }
            else
            {
                result = dateTime - NullDateTime;
            }
            // Results of 1000 hours or more are capped at 999:59:00. For example, 42 days after
            // NullDateTime is 1008 hours and gets capped.
            if (result.TotalHours < 0)
            {
                result = new TimeSpan(0);
            }
            else if (result.TotalHours >= 1000)
            {
                result = new TimeSpan(999, 59, 0);
            }
            return result;
        }

        /// <summary>
        /// Shifts DateTime so that it can be used in variables stored in Clarion dictionary. 
        /// </summary>
        public static DateTime ToClarion(this DateTime dateTime)
        {
            // Works on the OLE Automation day number: adds 36161 days and converts back, keeping
            // the time of day.
            return DateTime.FromOADate(dateTime.ToOADate() + 36161);
        }

        /// <summary>
        /// Converts DateTime to integer representing date in Clarion calendar.
        /// </summary>
        public static int ToClarionInt(this DateTime dateTime)
        {
            // Uses the same origin and the same whole-day truncation as ToLegacyDate, so both
            // return the same count.
            DateTime clarionDateStarts = new DateTime(1800, 12, 28, 0, 0, 0);
            return (dateTime - clarionDateStarts).Days;
        }

        /// <summary>
        /// Converts DateTime to date string that can be used in snippets which require dates counted from 1800-12-28.
        /// </summary>
        /// <param name="safe">When set, an empty string is returned instead of throwing on failure.</param>
        public static string ToClarionString(this DateTime dateTime, bool safe = false)
        {
            try
            {
                int result = dateTime.ToClarionInt();
                return result.ToString();
            }
            catch (Exception)
            {
                // When safe is set, any exception becomes an empty string; otherwise "throw;"
                // rethrows it with its original stack trace.
                if (safe)
                {
                    return string.Empty;
                }
                throw;
            }
        }

        /// <summary>
        /// The result is 23:59:59 with zero milliseconds, unlike EndOfDay, which returns the last
        /// tick of the day.
        /// </summary>
        public static DateTime ToDayEnd(this DateTime dateTime)
        {
            return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, 23, 59, 59);
        }

        public static DateTime ToDayStart(this DateTime dateTime)
        {
            return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, 0, 0, 0);
        }

        public static DateTime ToWeekStart(this DateTime dateTime)
        {
            // WeekDayNumber counts Monday as 0, so subtracting it lands on Monday; a Sunday (6)
            // moves back six days.
            return dateTime.AddDays(-dateTime.DayOfWeek.WeekDayNumber()).ToDayStart();
        }

        public static DateTime ToWeekEnd(this DateTime dateTime)
        {
            // Moves forward to Sunday; a Wednesday (2) moves 4 days, and the time is then set to
            // 23:59:59.
            return dateTime.AddDays(6 - dateTime.DayOfWeek.WeekDayNumber()).ToDayEnd();
        }

        public static DateTime ToMonthStart(this DateTime dateTime)
        {
            // The time of day is dropped, so the result is midnight of day 1.
            return new DateTime(dateTime.Year, dateTime.Month, 1);
        }

        public static DateTime ToMonthEnd(this DateTime dateTime)
        {
            DateTime result = dateTime;
            // AddMonths clamps to the shorter month's last day, and subtracting the new day number
            // lands on the last day of the original month. Day 31 followed by a 30-day month
            // becomes day 30, and minus 30 days gives day 31 again.
            result = result.AddMonths(1);
            result = result.AddDays(-result.Day);
            result = result.ToDayEnd();
            return result;
        }

        /// <summary>
        /// Quarters start in months 1, 4, 7 and 10, and the result is midnight.
        /// </summary>
        public static DateTime ToQuarterStart(this DateTime dateTime)
        {
            switch (dateTime.Month)
            {
                case 1:
                case 2:
                case 3:
                    return new DateTime(dateTime.Year, 1, 1);
                case 4:
                case 5:
                case 6:
                    return new DateTime(dateTime.Year, 4, 1);
                case 7:
                case 8:
                case 9:
                    return new DateTime(dateTime.Year, 7, 1);
                case 10:
                case 11:
                case 12:
                    return new DateTime(dateTime.Year, 10, 1);
                default:
                    return dateTime;
            }
        }

        /// <summary>
        /// Returns midnight of the quarter's last day, not the 23:59:59 that ToMonthEnd gives.
        /// </summary>
        public static DateTime ToQuarterEnd(this DateTime dateTime)
        {
            switch (dateTime.Month)
            {
                case 1:
                case 2:
                case 3:
                    return new DateTime(dateTime.Year, 3, 31);
                case 4:
                case 5:
                case 6:
                    return new DateTime(dateTime.Year, 6, 30);
                case 7:
                case 8:
                case 9:
                    return new DateTime(dateTime.Year, 9, 30);
                case 10:
                case 11:
                case 12:
                    return new DateTime(dateTime.Year, 12, 31);
                default:
                    return dateTime;
            }
        }

        public static DateTime ToYearStart(this DateTime dateTime)
        {
            return new DateTime(dateTime.Year, 1, 1);
        }

        public static DateTime ToYearEnd(this DateTime dateTime)
        {
            // Midnight of the year's last day, like ToQuarterEnd.
            return new DateTime(dateTime.Year, 12, 31);
        }

        /// <summary>
        /// Exact equality, so NullDateTime with any time of day added does not count.
        /// </summary>
        public static bool IsNullDate(this DateTime dateTime)
        {
            return NullDateTime == dateTime;
        }

        public static bool IsNullOrMinDate(this DateTime dateTime)
        {
            return NullDateTime == dateTime || dateTime == DefaultMinValue;
        }

        public static bool IsEmpty(this DateTime dateTime)
        {
            // Also treats DateTime.MinValue, the default of an unset DateTime, as empty.
            return NullDateTime == dateTime || dateTime == DefaultMinValue || dateTime == DateTime.MinValue;
        }

        public static bool IsNullOrMaxDate(this DateTime dateTime)
        {
            return NullDateTime == dateTime || dateTime == DefaultMaxValue;
        }

        public static bool IsValidAndNotNullDate(this DateTime dateTime)
        {
            return !dateTime.IsNullDate() && dateTime >= DefaultMinValue && dateTime <= DefaultMaxValue;
        }

        public static bool IsValidDate(this DateTime dateTime)
        {
            // Inclusive at both ends, and the time of day counts: DefaultMaxValue carries
            // 23:59:59, so any whole-second time on its last day passes.
            return dateTime >= DefaultMinValue && dateTime <= DefaultMaxValue;
        }

        /// <summary>
        /// Gets the number of day in week starting from Monday to Sunday. E.g. Monday has 0 and Sunday has 6.
        /// </summary>
        public static int WeekDayNumber(this DayOfWeek dayOfWeek)
        {
            // In .NET the enum with days of week starts with Sunday. Sunday is 0, monday is 1, and so on.
            // In the rest of Optima System the week starts from Monday, there is no sense to have Sunday as day 0.
            // Therefore the custom formula below is used to create week of day with monday as day 0.
            return (((int)dayOfWeek) + 6) % 7;
        }

        [Localizable(false)]
        public static string ToDateString(this DateTime dateTime)
        {
            // Uses the current culture's short date pattern, so the text differs by culture.
            return dateTime.ToString("d");
        }

        public static DateTime RoundToMinutes(this DateTime dateTime)
        {
            var result = dateTime;
            // Adds the seconds missing up to the next whole minute; 10:15:20 plus 40 seconds gives
            // 10:16:00.
            var secondsToAdd = 60 - result.Second;
            result = result.Add(new TimeSpan(0, 0, secondsToAdd));
            return result;
        }

        public static DateTime IgnoreSeconds(this DateTime dateTime)
        {
            // Milliseconds are dropped as well.
            return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, 0);
        }

        public static DateTime IgnoreTime(this DateTime dateTime)
        {
            // Building a new DateTime gives DateTimeKind.Unspecified, whereas EndOfDay's date.Date
            // keeps the input's Kind.
            return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, 0, 0, 0);
        }

        /// <summary>
        /// Przeniesione z projektu SchedulerOther. Sprawdza czy data znajduje się w przedziale (dokładnie włącznie).
        /// 
        /// Wynik: bool
        /// </summary>
        public static bool IsBetween(this DateTime date, DateTime from, DateTime to)
        {
            return date >= from && date <= to;
        }

        /// <summary>
        /// Przeniesione z projektu SchedulerOther. Sprawdza czy data znajduje się w przedziale (dokładnie wyłącznie, bez końców).
        /// 
        /// Wynik: bool
        /// </summary>
        public static bool IsBetweenExclusive(this DateTime date, DateTime from, DateTime to)
        {
            return date > from && date < to;
        }

        public static DateTime SetGivenTime(this DateTime date, DateTime time)
        {
            // Takes hour, minute and second from time and drops its date and milliseconds.
            return new DateTime(date.Year, date.Month, date.Day, time.Hour, time.Minute, time.Second);
        }

        public static DateTime SetTime(this DateTime date, TimeSpan time)
        {
            // Only the Hours, Minutes and Seconds components are used, so Days are ignored: a span
            // of 1 day 2 hours sets 02:00:00. A negative span gives negative components, and the
            // constructor throws.
            return new DateTime(date.Year, date.Month, date.Day, time.Hours, time.Minutes, time.Seconds);
        }

        public static TimeSpan TimeOnly(this DateTime date)
        {
            // Fractions of a second are dropped.
            return new TimeSpan(date.Hour, date.Minute, date.Second);
        }

        public static DateTime SetCurrentTime(this DateTime date)
        {
            // Keeps the date of date and takes the clock time of DateTime.Now, to whole-second
            // precision.
            return date.SetGivenTime(DateTime.Now);
        }

        public static DateTime DateTimeOrNullDate(object date)
        {
            // Null and any boxed non-DateTime value, including a nullable with no value, give
            // NullDateTime.
            if (!(date is DateTime))
            {
                return NullDateTime;
            }
            return (DateTime)date;
        }

        public static long CcTimeToLong(this DateTime date)
        {
            // Whatever ToDateTimeFromClarion returns for 0 counts as empty and maps to 0 before
            // any arithmetic.
            DateTime pustaData = IntExtensions.ToDateTimeFromClarion(0);
            if (date == pustaData)
            {
                return 0;
            }
            DateTime refDate = NullDateTime;
            // The result packs time as hours*100 + minutes; for example 90 minutes gives 100 + 30
            // = 130.
            double d = (date - refDate).TotalDays;
            // Minutes are rounded to one decimal before splitting, and hours do not wrap at 24.
            // One day and 30 minutes is 1470 minutes, so t = 24 and m = 30, giving 2430. The cast
            // to long drops any fraction left in m.
            double d2 = Math.Round(d * 24 * 60, 1);
            double t = Math.Truncate(d2 / 60);
            double m = d2 % 60;
            return (long)(100 * t + m);
        }

        public static DateTime GetMiddleMonth(this DateTime start, DateTime end)
        {
            // Adding half the span can land mid-day, but only the month of the midpoint matters
            // because ToMonthStart snaps to day 1.
            return start.AddDays((end - start).TotalDays / 2).ToMonthStart();
        }

        /// <summary>
        /// Checks if the date is a working day: not a weekend day and, for the pl-PL culture, not a holiday in Poland.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool IsWorkingDay(this DateTime value)
        {
            // The weekend checks apply in every culture; holidays are consulted only under pl-PL.
            if (value.DayOfWeek == DayOfWeek.Sunday)
            {
                return false;
            }
            if (value.DayOfWeek == DayOfWeek.Saturday)
            {
                return false;
            }
            // PolandHolidays builds a new list on each call. Contains compares whole DateTime
            // values, so a value with a time of day matches only a key with the same time.
            if (System.Globalization.CultureInfo.CurrentCulture.Name == "pl-PL" && new DateTimeHelper().PolandHolidays.Contains(value))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Check if the dates are at the same day. 
        /// </summary>
        public static bool IsTheSameDay(this DateTime value, DateTime other)
        {
            // Ignores time of day and Kind.
            return (value.Year == other.Year) && (value.Month == other.Month) && (value.Day == other.Day);
        }

        /// <summary>
        /// Returns end time of the month for the given date.
        /// </summary>
        public static DateTime EndOfMonth(this DateTime dateTime)
        {
            // Gives the same result as ToMonthEnd, computed from DaysInMonth instead of month
            // arithmetic.
            return new DateTime(dateTime.Year, dateTime.Month, DateTime.DaysInMonth(dateTime.Year, dateTime.Month), 23, 59, 59);

        }

        /// <summary>
        /// Returns 1st day and 1st time of the month for the given date
        /// </summary>
        public static DateTime BeginOfMonth(this DateTime dateTime)
        {
            // Same result as ToMonthStart.
            return new DateTime(dateTime.Year, dateTime.Month, 1, 0, 0, 0);
        }

        /// <summary>
        /// Finds a minimal value between current date and others.
        /// </summary>
        public static DateTime Min(this DateTime first, params DateTime[] others)
        {
            var result = first;
            // A null or empty others returns first; on ties the earlier value is kept because the
            // comparison is strict.
            if (others != null)
            {
                for (int i = 0; i < others.Length; i++)
                {
                    if (others[i] < result)
                    {
                        result = others[i];
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Finds a maximal value between current date and others.
        /// </summary>
        public static DateTime Max(this DateTime first, params DateTime[] others)
        {
            // Mirrors Min: null or empty others returns first, and ties keep the earlier value.
            var result = first;
            if (others != null)
            {
                for (int i = 0; i < others.Length; i++)
                {
                    if (others[i] > result)
                    {
                        result = others[i];
                    }
                }
            }
            return result;
        }

        public static DateTime EndOfDay(this DateTime date)
        {
            // The last tick before the next midnight, so a <= comparison covers the whole day. On
            // the day of DateTime.MaxValue, AddDays(1) throws ArgumentOutOfRangeException.
            var end = date.Date;
            end = end.AddDays(1);
            return end.AddTicks(-1);
        }
    }
}
