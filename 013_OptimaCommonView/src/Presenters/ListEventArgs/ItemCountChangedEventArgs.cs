/*
 * Reports a list item count. The parameterless form carries no count, which IsCount detects.
 */
using System;

namespace Optima.Common.View.Presenters.ListEventArgs
{
	public class ItemCountChangedEventArgs : EventArgs
	{
		#region Fields
		private readonly int _count;
		#endregion
		#region Constructors
		public ItemCountChangedEventArgs()
		{
			// int.MinValue is negative, so IsCount is false for this constructor.
			_count = int.MinValue;
		}
		public ItemCountChangedEventArgs(int count)
		{
			_count = int.MinValue;
			_count = count;
		}
		#endregion
		#region Properties
		public int Count { get { return _count; } }
		/// <summary>
		/// True for zero and any positive count. Example: a count of 0 gives true, while -5 or the
		/// default int.MinValue gives false.
		/// </summary>
		public bool IsCount { get { return _count >= 0; } }
		#endregion
	}
}
