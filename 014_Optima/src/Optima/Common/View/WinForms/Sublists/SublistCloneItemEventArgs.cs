// SublistCloneItemEventArgs: declared nowhere in the first commit; OpSublistManager raises AfterCloneItem with
// it and the list settings views read ClonedItem. Declared in the parent namespace, which both see.
using System;

namespace Optima.Common.View.WinForms
{
	/// <summary>
	/// Carries the item a sublist cloned, so a handler can copy its values onto the new current item.
	/// </summary>
	public class SublistCloneItemEventArgs : EventArgs
	{
		public SublistCloneItemEventArgs(object clonedItem)
		{
			ClonedItem = clonedItem;
		}

		public object ClonedItem { get; }
	}
}
