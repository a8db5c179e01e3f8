/*
 * Event data with no members of its own; handlers receive only what EventArgs provides.
 */
using System;

namespace Optima.Common.View.WinForms.Controls
{
	public class ListControlCloneItemArgs : EventArgs
	{
		#region Constructors
		
		public ListControlCloneItemArgs() : base()
		{
		}

		#endregion
	}
}
