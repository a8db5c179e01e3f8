/*
 * Measures wall-clock time between Start and Stop in UTC, and keeps the last measured span in
 * Elapsed until the next Stop.
 */
using System;

namespace Optima.Common
{
	public class StopWatcher
	{
		private DateTime _start;
		private TimeSpan _elapsed;

		public TimeSpan Elapsed { get { return _elapsed; } }

		public StopWatcher()
		{
			_start = DateTime.MinValue;
			_elapsed = TimeSpan.Zero;
		}

		public void Start()
		{
			_start = DateTime.UtcNow;
		}

		public TimeSpan Stop()
		{
			_elapsed = DateTime.UtcNow - _start;
			_start = DateTime.MinValue;
			return Elapsed;
		}
	}
}
