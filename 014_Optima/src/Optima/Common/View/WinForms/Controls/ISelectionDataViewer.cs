namespace Optima.Common.View.WinForms.Controls
{
	public interface ISelectionDataViewer
	{
		/// <summary>
		/// Check this before reading CurrentItem or CurrentRow.
		/// </summary>
		bool HasCurrentItem { get; }

		object CurrentItem { get; }

		/// <summary>
		/// Pobiera wartość zaznaczenia bieżącego.
		/// </summary>
		int CurrentRow { get; }

		/// <summary>
		/// Ustawia wartość zaznaczenia bieżącego.
		/// </summary>
		bool SetCurrentRow(int rowHandle);
	}
}
