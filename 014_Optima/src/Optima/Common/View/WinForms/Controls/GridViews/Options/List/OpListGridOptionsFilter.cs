/*
 * Filter options for the list grid; the constructor only passes the given GridView on to the
 * common filter base.
 */
using System.Collections.Generic;

namespace Optima.Common.View.WinForms.Controls.GridViews.Options.List {
	public class OpListGridOptionsFilter : OpGridOptionsFilterBase {

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="gridView">Link to gridView.</param>
		public OpListGridOptionsFilter(DevExpress.XtraGrid.Views.Grid.GridView gridView) : base(gridView) { }

	}

}
