/*
 * Converts a raw editor value of any base type into a TimeSpan.
 */
using System;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
	public interface ITimeSpanEditModeValueConverter
	{
		TimeSpan GetTimeSpanValue(object value);
	}
}
