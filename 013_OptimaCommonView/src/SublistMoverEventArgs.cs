using System;
using CDNBase;

namespace Optima.Common.View
{
	/// <summary>
	/// Parametry przeniesienia elementu między podlistami (Add, Remove, Clear).
	/// </summary>
	public class SublistMoverEventArgs : EventArgs
	{
		public SublistMoverEventArgs(ICollection collection, object item, SublistMoverAction action)
		{
			Collection = collection;
			Item = item;
			Action = action;
		}

		/// <summary>Kolekcja, na której działa przeniesienie.</summary>
		public ICollection Collection { get; private set; }

		/// <summary>Przenoszony element (przy Clear ustawiany kolejno dla każdego).</summary>
		public object Item { get; set; }

		public SublistMoverAction Action { get; private set; }

		/// <summary>Widok przerwał operację.</summary>
		public bool Cancel { get; set; }

		/// <summary>Widok sam wykonał zmianę w kolekcji.</summary>
		public bool Hanlded { get; set; }
	}
}
