/*
 * Arguments raised before an item is added to a ListSubListView sublist. They carry a fixed
 * parameter and clone flag, plus a Cancel flag that handlers can set.
 */
using System;

namespace Optima.Common.View.Presenters.ListEventArgs
{
	/// <summary>
	/// Dane przed dodaniem kolejnego elementu w podliście typu ListSubListView
	/// </summary>
	public class ComSublistBeforeItemAddingEventArgs : EventArgs
	{
		#region Fields
		private bool _cancel;
		private readonly bool _clone;
		private readonly object _parameter;
		#endregion
		#region Constructors
		public ComSublistBeforeItemAddingEventArgs(object parameter, bool clone)
		{
			_parameter = parameter;
			_clone = clone;
		}
		#endregion
		#region Properties
		/// <summary>
		/// This is the only mutable member, and it starts false.
		/// </summary>
		public bool Cancel
		{
			get { return _cancel; }
			set { _cancel = value; }
		}
		/// <summary>
		/// Clone and Parameter are set once in the constructor and are read-only.
		/// </summary>
		public bool Clone { get { return _clone; } }
		public object Parameter { get { return _parameter; } }
		#endregion
	}
}
