namespace Optima.Common.View.WinForms.Controls.GridViews
{
	public enum SublistCellEditingContext
	{
		/// <summary>
		/// Tells a handler whether an editor is really being opened or the cell is only being
		/// checked for editability.
		/// </summary>
		ShowingEditor,
		CheckCanEditCell,
		// The name 014's UserColumnsSettingsView uses: a cell's editor opens on the click that would toggle it.
		ClickEdit = ShowingEditor
	}
}
