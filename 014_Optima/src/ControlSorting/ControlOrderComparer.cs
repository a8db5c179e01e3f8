/*
 * Orders controls so that IBooleanValueEditor controls sort after all others: with x a boolean
 * editor and y not, Compare returns 1 - 0 = 1.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BooleanEditing;

namespace ControlSorting
{
	internal class ControlOrderComparer : IComparer<Control>
	{
		public int Compare(Control x, Control y)
		{
			return Convert.ToInt32(x is IBooleanValueEditor) - Convert.ToInt32(y is IBooleanValueEditor);
		}
	}
}
