/*
 * Find options for the lookup list, unchanged from the common base.
 */
namespace Optima.Common.View.WinForms.Controls.GridViews.Options.LookupList {
	public class OpLookupListGridOptionsFind : OpGridOptionsFindBase {

		/// <summary>
		/// Constructor.
		/// </summary>
		public OpLookupListGridOptionsFind() { }

	}

}
