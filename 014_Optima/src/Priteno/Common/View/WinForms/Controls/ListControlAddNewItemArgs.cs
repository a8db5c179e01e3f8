/*
 * Event arguments that carry a ListControlAddCause fixed at construction and read back through
 * AddCause when a list control adds an item.
 */
using System;

using ListControlAddCause = Optima.Common.View.WinForms.Controls.ListControlAddCause;
namespace Priteno.Common.View.WinForms.Controls
{
    public class ListControlAddNewItemArgs : EventArgs
    {
	    private readonly ListControlAddCause addCause;

		public ListControlAddNewItemArgs(ListControlAddCause addCause)
		{
			this.addCause = addCause;
		}

		public ListControlAddCause AddCause
		{
			get { return addCause; }
		}
	}
}
