/*
 * Choices for what to do when a path is invalid.
 */
namespace Optima.Common.View.WinForms.Controls
{
	public enum InvalidPathAction
	{
		Default,
		ShowError,
		CreateDirectory,
		ShowDialog
	}
}
