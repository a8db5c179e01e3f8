using System;
using System.Diagnostics;

namespace Optima.Common.Helpers
{
	/// <summary>
	/// Times a block (using (new Tracer()) { ... }) and writes the calling method and its duration to the trace.
	/// </summary>
	public sealed class Tracer : IDisposable
	{
		private readonly string _name;
		private readonly Stopwatch _stopwatch = Stopwatch.StartNew();

		public Tracer()
		{
			var method = new StackFrame(1, false).GetMethod();
			_name = method == null ? string.Empty : method.DeclaringType + "." + method.Name;
		}

		public void Dispose()
		{
			_stopwatch.Stop();
			System.Diagnostics.Trace.WriteLine(string.Format("{0}: {1} ms", _name, _stopwatch.ElapsedMilliseconds));
		}
	}
}
