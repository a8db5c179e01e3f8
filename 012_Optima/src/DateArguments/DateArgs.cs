/*
 * Result carrying a single DateTime, which SuccessArguments returns boxed as its only argument.
 */
using System;

namespace DateArguments;
#nullable enable

internal class DateArgs : AiAssistantParameters.FormattedCommandResult
{
	private DateTime _date;

	public DateTime Date
	{
		get
		{
			return _date;
		}
		set
		{
			_date = value;
		}
	}

	protected override object[] SuccessArguments()
	{
		return new object[1] { Date };
	}
}
