/*
 * Check box contract in which Checked can only be set and CheckState only read, each with its own
 * change event.
 */
using System;
using System.Windows.Forms;

namespace CheckBoxes;

internal interface ICheckBoxView
{
	bool Checked { set; }

	event EventHandler CheckedChanged;

	CheckState CheckState { get; }

	event EventHandler CheckStateChanged;
}
