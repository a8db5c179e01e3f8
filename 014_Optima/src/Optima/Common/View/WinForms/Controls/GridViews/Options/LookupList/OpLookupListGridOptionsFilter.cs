namespace Optima.Common.View.WinForms.Controls.GridViews.Options.LookupList {
	/// <summary>
	/// Lookup preset for filter options; the grid view is passed through to the base class.
	/// </summary>
	public class OpLookupListGridOptionsFilter : OpGridOptionsFilterBase {

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="gridView">Link to gridView.</param>
		public OpLookupListGridOptionsFilter(DevExpress.XtraGrid.Views.Grid.GridView gridView) : base(gridView) { }

	}

}
