/*
 * Chooses which column gets focus when editing starts.
 */
namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
	public enum ColumnChooseModeOnStartEditing
	{
		Default = 0,
		FirstEditableColumn = 1,
		LastEditableColumn = 2,
		ChoosenColumn = 3
	}
}
