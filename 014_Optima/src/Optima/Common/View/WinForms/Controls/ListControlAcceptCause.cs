/*
 * Input that accepted a list item; values start at 1, which leaves 0 unnamed.
 */
namespace Optima.Common.View.WinForms.Controls
{
	public enum ListControlAcceptCause
	{
		DoubleClick = 1,
		EnterKey = 2,
		ControlEnterKey = 3,
		ShiftEnterKey = 4,
		MenuItem = 5
	}
}
