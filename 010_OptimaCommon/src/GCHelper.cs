/*
 * Forces a garbage collection and logs private, virtual and managed memory in megabytes before and
 * after it, along with how long the collection took. Collect runs one logged pass.
 * CollectWithWaitForFinalizers runs a pass, blocks until pending finalizers finish, then runs a
 * second pass. The memory figures come from MemoryHelper, and a failure to read them is logged as
 * a warning without stopping the collection.
 */
using Optima.Common.Helpers;
using log4net;
using System;
using System.ComponentModel;

namespace Optima.Common
{
	#region GCHelper
	/// <summary>
	/// Pomocnicza klasa służąca do zebrania śmieci pamięci o ile da się.
	/// </summary>
	[Localizable(false)]
	public static class GCHelper
	{
		private static readonly ILog _logger = LogManager.GetLogger(typeof(GCHelper));

		/// <summary>
		/// Zbiera śmieci i loguje wykonywane czynności.
		/// </summary>
		public static void Collect()
		{
			CollectInternal();
		}

		/// <summary>
		/// Zbiera śmieci, aż do momentu zakończenia wszystkich ich finalizacji i loguje wykonywane czynności.
		/// </summary>
		public static void CollectWithWaitForFinalizers()
		{
			CollectInternal();
			_logger.InfoFormat("Przed zawołaniem zaczekania na finalizację");
			GC.WaitForPendingFinalizers();
			_logger.InfoFormat("Po zawołaniu zaczekania na finalizację");
			// The second pass can reclaim objects whose finalizers only ran during the wait above.
			CollectInternal();
		}

		private static void CollectInternal()
		{
			// The timer wraps only GC.Collect, so the memory readings and logging are not counted
			// in the logged milliseconds.
			var gcWatcher = new StopWatcher();
			// A failed memory reading must not prevent the collection itself, so it is only logged
			// as a warning.
			try
			{
				_logger.InfoFormat("Private: {0} MB - Virtual: {1} MB - Managed: {2} MB - przed kolekcją", GetPrivateMemoryMegaBytes(), GetVirtualMemoryMegaBytes(), GetManagedMemoryMegaBytes());
			}
			catch (Exception ex)
			{
				_logger.Warn("Nie udało się pobrać wskaźników pamięci przed kolekcją", ex);
			}
			
			gcWatcher.Start();

			GC.Collect();

			gcWatcher.Stop();
			
			try
			{
				_logger.InfoFormat("Private: {0} MB - Virtual: {1} MB - Managed: {2} MB - po kolekcji trwającej {3} ms", GetPrivateMemoryMegaBytes(), GetVirtualMemoryMegaBytes(), GetManagedMemoryMegaBytes(), gcWatcher.Elapsed.TotalMilliseconds);
			}
			catch (Exception ex)
			{
				_logger.Warn("Nie udało się pobrać wskaźników pamięci po kolekcji", ex);
			}
		}

		private static long GetManagedMemoryMegaBytes()
		{
			return MemoryHelper.GetManagedMemoryMegaBytes();
		}

		private static long GetVirtualMemoryMegaBytes()
		{
			return MemoryHelper.GetVirtualMemoryMegaBytes();
		}

		private static long GetPrivateMemoryMegaBytes()
		{
			return MemoryHelper.GetPrivateMemoryMegaBytes();
		}
	}
	#endregion
}
