namespace Optima.Common.View.WinForms.Controls.GridViews
{
	public enum SublistCellEditingContext
	{
		/// <summary>
		/// Tells a handler whether an editor is really being opened or the cell is only being
		/// checked for editability.
		/// </summary>
		ShowingEditor,
		CheckCanEditCell
	}
}
