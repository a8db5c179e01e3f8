namespace Optima.Common.View.WinForms.Controls.GridViews.Options.Sublist {
	/// <summary>
	/// Sublist preset for filter options; it passes the grid view it works on straight to the base
	/// class.
	/// </summary>
	public class OpSublistGridOptionsFilter : OpGridOptionsFilterBase {

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="gridView">Link to gridView.</param>
		public OpSublistGridOptionsFilter(DevExpress.XtraGrid.Views.Grid.GridView gridView) : base(gridView) { }

	}

}
