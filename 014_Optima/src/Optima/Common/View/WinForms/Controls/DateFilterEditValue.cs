/*
 * Immutable value for a date filter: year, month and day parts, an explicit from–to range and the
 * filter type. Equals and GetHashCode use only the fields that matter for the type. Day compares
 * all three parts, Month compares year and month, Year compares the year alone, and any other type
 * compares the range. DefaultValue is one shared Month filter covering the previous month.
 */
using System;
using Optima.Common.Helpers;

namespace Optima.Common.View.WinForms.Controls
{
	public class DateFilterEditValue
	{
		/// <summary>
		/// Default value is the first day of last month
		/// </summary>
		private static DateTime defaultValue = DateTime.Today.AddMonths( -1 ).ToMonthStart();

		private static readonly DateFilterEditValue defaultInstance = new DateFilterEditValue( defaultValue.Year, defaultValue.Month, defaultValue.Day,
			defaultValue, defaultValue.ToMonthEnd(), DateFilterType.Month );

		private readonly int _year;
		private readonly int _month;
		private readonly int _day;
		private readonly DateTime _dateFrom;
		private readonly DateTime _dateTo;
		private readonly DateFilterType _type;

		public DateFilterEditValue( int year, int month, int day, DateTime dateFrom, DateTime dateTo,
			DateFilterType type )
		{
			_type = type;
			_year = year;
			_month = month;
			_day = day;
			_dateFrom = dateFrom;
			_dateTo = dateTo;
		}

		public int Year
		{
			get { return _year; }
		}

		public int Month
		{
			get { return _month; }
		}

		public int Day
		{
			get { return _day; }
		}

		public DateTime DateFrom
		{
			get { return _dateFrom; }
		}

		public DateTime DateTo
		{
			get { return _dateTo; }
		}

		public DateFilterType Type
		{
			get { return _type; }
		}

		/// <summary>
		/// Fields outside the type's key are ignored: two Month values with different Day or
		/// DateFrom are still equal.
		/// </summary>
		public override bool Equals( object obj )
		{
			var value = obj as DateFilterEditValue;

			if( value == null ) return false;

			if( value.Type != Type ) return false;

			switch( Type )
			{
				case DateFilterType.Day:
					return value.Year == Year && value.Month == Month && value.Day == Day;

				case DateFilterType.Month:
					return value.Year == Year && value.Month == Month;

				case DateFilterType.Year:
					return value.Year == Year;

				default:
					return DateTime.Equals( value.DateFrom, DateFrom ) && DateTime.Equals( value.DateTo, DateTo );
			}
		}

		public static DateFilterEditValue DefaultValue
		{
			get
			{
				return defaultInstance;
			}
		}

		/// <summary>
		/// Hashes only the fields Equals compares, so equal values get equal hashes; Year 10, Month
		/// 3 gives (10 * 433) ^ 3 = 4330 ^ 3 = 4329.
		/// </summary>
		public override int GetHashCode()
		{
			switch( Type )
			{
				case DateFilterType.Day:
					return ( ( ( Year * 433 ) ^ Month ) * 433 ) ^ Day;

				case DateFilterType.Month:
					return ( Year * 433 ) ^ Month;

				case DateFilterType.Year:
					return Year;

				default:
					return DateFrom.GetHashCode() ^ DateTo.GetHashCode();
			}
		}
	}
}
