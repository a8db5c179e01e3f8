namespace Optima.Common.View.WinForms.Controls.TreeLists
{
	/// <summary>
	/// The context for tree list grid CellValueChange event.
	/// </summary>
	public enum TreelistCellEditingContext
	{
		ShowingEditor,
		CheckCanEditCell
	}
}
