using System;

namespace Optima.Common.View.Presenters.ListEventArgs
{
	/// <summary>
	/// Raised before sub-list rows are deleted; handlers may cancel or take over the deletion.
	/// </summary>
	public class ComSublistItemsDeletingEventArgs : EventArgs
	{
		#region Fields
		private readonly object[] _items;
		private bool _cancel;
		private bool _handled;
		#endregion
		#region Constructors
		public ComSublistItemsDeletingEventArgs(object[] items)
		{
			// The array is stored as passed, so changes to it by the caller are visible here.
			_items = items;
		}
		#endregion
		#region Properties
		/// <summary>
		/// Pierwszy z usuwanych obiektów
		/// </summary>
		public object Item { get { return (_items == null || _items.Length == 0) ? null : Items[0]; } }
		/// <summary>
		/// Lista obiektów usuwanych
		/// </summary>
		public object[] Items { get { return _items; } }
		/// <summary>
		/// Komisja edytora zdarzeń listy ustawia właściwość jeżeli chce anulować operację
		/// </summary>
		public bool Cancel
		{
			get { return _cancel; }
			set { _cancel = value; }
		}
		/// <summary>
		/// Komisja edytora zdarzeń listy ustawia tę właściwość aby powiadomić o tym,
		/// że obsłużyła zdarzenie
		/// </summary>
		public bool Handled
		{
			get { return _handled; }
			set { _handled = value; }
		}
		#endregion
	}
}
