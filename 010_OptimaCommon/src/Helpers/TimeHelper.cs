/*
 * Converts between three time forms: fractions of a day (0.5 is noon), integers packing hours and
 * minutes as HHMM (1230 is 12:30), and plain minute counts. It also supplies month and weekday
 * names from CommonResources. TimeToInt and IntToIntTime produce HHMM, IntToTime reads it, and
 * SumIntForTime adds two HHMM values with a minute carry. A zero input short-circuits to zero, or
 * to "0:00" in TimeToString.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Optima.Common.Helpers
{
    public static class TimeHelper
    {
		/// <summary>
		/// Scales the day fraction to minutes, rounds, then splits it into hours and minutes.
		/// Example: 0.5 gives 720 minutes, which is 12 hours and 0 minutes, returned as 1200.
		/// </summary>
		public static int TimeToInt(double _rTime)
		{
			if (_rTime == 0) return 0;

			int min = Convert.ToInt32(Math.Round(_rTime * (60 * 24), 1));
			
			int hour = Convert.ToInt32(min / 60);
			int minute = Convert.ToInt32(min % 60);
			int returnValue = (100 * hour) + minute;

			return returnValue;
        }


		/// <summary>
		/// Inverse of TimeToInt: 1230 splits into 12 and 30, giving 750 / 1440, about 0.5208 of a
		/// day. Minute digits above 59 are not rejected and just add minutes.
		/// </summary>
		public static double IntToTime(int _iMin)
		{
			if (_iMin == 0) return 0;

			int ihh = _iMin / 100;		
			int imm = _iMin % 100;
			double dResult = ((ihh * 60) + imm) / (double)(60 * 24);
			
			return dResult;
        }


		/// <summary>
		/// Turns a minute count into HHMM: 135 minutes become 2 hours and 15 minutes, returned as
		/// 215.
		/// </summary>
		public static int IntToIntTime(int _czas)
		{
			if (_czas == 0) return 0;

			int hour = _czas / 60;
			int minute = _czas % 60;
			int returnValue = (100 * hour) + minute;

			return returnValue;
        }


		/// <summary>
		/// Adds two HHMM values with a carry: when the minute parts sum past 59, adding 40 pushes
		/// the excess into the next hundred. Example: 130 + 45 gives minutes 75, plus 40 is 115,
		/// and 100 + 0 + 115 returns 215, i.e. 2:15. Each input's minutes must be under 60 for one
		/// carry to be enough.
		/// </summary>
		public static int SumIntForTime(int _czasA, int _czasB)
		{
			int iMinA = _czasA % 100;
			int iMinB = _czasB % 100;
			int iMin = iMinA + iMinB;
			if (iMin > 59) iMin += 40;

			iMinA = _czasA - iMinA;
			iMinB = _czasB - iMinB;

			return iMinA + iMinB + iMin;
        }


		/// <summary>
		/// iMonth is 1-based; values outside 1 to 12 throw IndexOutOfRangeException. The list is
		/// rebuilt from resources on each call.
		/// </summary>
		public static string IntToMonth(int iMonth, bool lowercase = false)
		{
			var Months = Optima.Common.Helpers.TimeHelper.Months(lowercase).ToArray();

			return Months[iMonth-1];
        }


		/// <summary>
		/// iDay is 1-based into the order of Days, so 1 returns its first entry; values outside 1
		/// to 7 throw IndexOutOfRangeException.
		/// </summary>
		public static string IntToWeekDay(int iDay, bool lowercase = false)
		{
			var Days = Optima.Common.Helpers.TimeHelper.Days(lowercase).ToArray();

			return Days[iDay - 1];
        }


        [Localizable(false)]
        public static string TimeToString(double _rTime)
        {
            if (_rTime == 0) return "0:00";
			int min = Convert.ToInt32(Math.Round(_rTime * (60 * 24), 1));
			
			int hour = Convert.ToInt32(min / 60);
			int minute = Convert.ToInt32(min % 60);
			string zero = minute.ToString();
			if (minute < 10)
				zero = "0" + zero;
			string returnValue = hour.ToString();
			returnValue = returnValue + ":" + zero;
			return returnValue;
        }


		public static List<string> Months(bool lowercase = false)
		{
			var Months = new List<string>() 
            { 
                ViewResources.CommonResources.MonthJanuaryCapitalLetter,
                ViewResources.CommonResources.MonthFebruaryCapitalLetter,
                ViewResources.CommonResources.MonthMarchCapitalLetter,
                ViewResources.CommonResources.MonthAprilCapitalLetter,
                ViewResources.CommonResources.MonthMayCapitalLetter,
                ViewResources.CommonResources.MonthJuneCapitalLetter,
                ViewResources.CommonResources.MonthJulyCapitalLetter,
                ViewResources.CommonResources.MonthAugustCapitalLetter,
                ViewResources.CommonResources.MonthSeptemberCapitalLetter,
                ViewResources.CommonResources.MonthOctoberCapitalLetter,
                ViewResources.CommonResources.MonthNovemberCapitalLetter,
                ViewResources.CommonResources.MonthDecemberCapitalLetter
            };
			// ToLower uses the current culture.
			if (lowercase)
				Months = Months.ConvertAll(item => item.ToLower());

			return Months;
		}


		public static List<string> Days(bool lowercase = false)
		{
			var Days = new List<string>() 
            { 
                ViewResources.CommonResources.DayMondayCapitalLetter,
                ViewResources.CommonResources.DayTuesdayCapitalLetter,
                ViewResources.CommonResources.DayWednesdayCapitalLetter,
                ViewResources.CommonResources.DayThursdayCapitalLetter,
                ViewResources.CommonResources.DayFridayCapitalLetter,
                ViewResources.CommonResources.DaySaturdayCapitalLetter,
                ViewResources.CommonResources.DaySundayCapitalLetter
            };

			if (lowercase)
				Days = Days.ConvertAll(item => item.ToLower());

			return Days;
        }
    }
}
