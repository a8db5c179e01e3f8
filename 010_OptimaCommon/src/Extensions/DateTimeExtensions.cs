using System;
using System.ComponentModel;

namespace Optima.Common.Extensions
{
	/// <summary>
	/// Dates written into the list definitions' T-SQL. The bounds are those of Helpers.DateTimeExtensions.
	/// </summary>
	public static class DateTimeExtensions
	{
		public static DateTime DefaultMinValue
		{
			get { return Helpers.DateTimeExtensions.DefaultMinValue; }
		}

		public static DateTime DefaultMaxValue
		{
			get { return Helpers.DateTimeExtensions.DefaultMaxValue; }
		}

		/// <summary>
		/// The date (without its time) as a T-SQL literal; style 120 reads yyyy-mm-dd whatever the server's language.
		/// </summary>
		[Localizable(false)]
		public static string ToSql(this DateTime date)
		{
			return string.Format("Convert(DATETIME,'{0}-{1}-{2}',120)", date.Year, date.Month.ToString("00"), date.Day.ToString("00"));
		}
	}
}
