namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
	/// <summary>
	/// Interface used to recognize RepositoryItem as IBestFittableGridColumn in Grid BestFit functionality
	/// </summary>
	public interface IGridColumnRepositoryItem
	{
		/// <summary>
		/// Column used for this repository item during best fit. It may be null when the item is
		/// not tied to a column.
		/// </summary>
		IBestFittableGridColumn ColumnForBestFit { get; set; }
	}
}
