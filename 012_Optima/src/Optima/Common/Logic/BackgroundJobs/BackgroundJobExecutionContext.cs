/*
 * Tracks, per async flow through AsyncLocal values, whether code runs inside a background job,
 * along with the job's name and whether messages may be shown. EnterBackgroundJob raises a nesting
 * counter and sets the name and message flag. Disposing the returned scope lowers the counter and
 * resets the flag to true, but keeps the name. Outside any job, ShowMessages is always true.
 */
using System;
using System.Threading;

namespace Optima.Common.Logic.BackgroundJobs;

public static class BackgroundJobExecutionContext
{
	private class BackgroundJobScope : IDisposable
	{
		public void Dispose()
		{
			inBackgroundJobScopesStack.Value--;
			// This resets to true rather than restoring an outer scope's value, so an outer false
			// is not restored after an inner scope ends.
			showMessages.Value = true;
		}
	}

	private static readonly AsyncLocal<int> inBackgroundJobScopesStack = new AsyncLocal<int>();

	private static readonly AsyncLocal<bool?> showMessages = new AsyncLocal<bool?>();

	private static readonly AsyncLocal<string> backgroundJobName = new AsyncLocal<string>();

	public static bool InBackgroundJob => inBackgroundJobScopesStack.Value > 0;

	public static bool ShowMessages => InBackgroundJob ? (showMessages.Value ?? true) : true;

	public static string BackgroundJobName => backgroundJobName.Value ?? string.Empty;

	public static IDisposable EnterBackgroundJob(string backgroundJobName, bool showMessages)
	{
		inBackgroundJobScopesStack.Value++;
		BackgroundJobExecutionContext.backgroundJobName.Value = backgroundJobName;
		BackgroundJobExecutionContext.showMessages.Value = showMessages;
		return new BackgroundJobScope();
	}
}
