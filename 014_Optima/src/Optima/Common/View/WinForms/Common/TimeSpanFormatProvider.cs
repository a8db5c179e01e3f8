/*
 * Formats TimeSpan, int and decimal values as durations when the format is a piece of dd:hh:mm:ss,
 * otherwise falls back to ToString. GetFormat returns itself for any requested type, so the
 * provider also acts as its own ICustomFormatter.
 */
using Optima.Common.Helpers;
using System;

namespace Optima.Common.View.WinForms.Common
{
    public class TimeSpanFormatProvider : IFormatProvider, ICustomFormatter
    {
        public object GetFormat(Type formatType)
        {

            return this;
        }

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            if (IsCorrectFormat(format) && formatProvider is TimeSpanFormatProvider)
            {
                TimeSpan ts;
                if (arg is TimeSpan)
                    ts = (TimeSpan)arg;
                else if (arg is int)
                    ts = TimeSpanExtensions.ConvertToTimeSpan((int)arg);
                else if (arg is decimal)
                    ts = TimeSpan.FromTicks(Convert.ToInt64(arg));
                else
                    ts = TimeSpan.Zero;

                // Days and seconds appear only when the format names them, so hh:mm:ss shows
                // seconds but no days.
                var isWithDays = format.Contains("dd");
                var isWithSeconds = format.Contains("ss");
                return ts.TimeSpanToString(isWithDays, isWithSeconds);
            }
            return arg.ToString();
        }

        private bool IsCorrectFormat(string format)
        {
            if (!String.IsNullOrEmpty(format))
            {
                // A case-insensitive substring test: mm, hh:mm and DD:HH pass, while mm:hh does
                // not.
                return "dd:hh:mm:ss".Contains(format.ToLower());
            }
            return false;
        }
    }
}
