/*
 * Event arguments for editing a list item; they carry no data beyond EventArgs.
 */
using System;

namespace Priteno.Common.View.WinForms.Controls
{
	public class ListControlEditItemArgs : EventArgs
	{
	}
}
