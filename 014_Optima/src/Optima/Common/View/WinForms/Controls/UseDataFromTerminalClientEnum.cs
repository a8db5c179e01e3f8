/*
 * When data from a terminal client is used, stored as the values 0 to 2.
 */
namespace Optima.Common.View.WinForms.Controls
{
	public enum UseDataFromTerminalClientEnum
	{
		None = 0, OnlyCiv = 1, AlwaysOnTerminalClinet = 2
	}
}
