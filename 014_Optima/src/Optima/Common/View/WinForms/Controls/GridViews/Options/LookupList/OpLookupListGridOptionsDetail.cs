/*
 * Detail options for the lookup list; everything is inherited from the base.
 */
namespace Optima.Common.View.WinForms.Controls.GridViews.Options.LookupList {
	public class OpLookupListGridOptionsDetail : OpGridOptionsDetailBase {

		/// <summary>
		/// Constructor.
		/// </summary>
		public OpLookupListGridOptionsDetail() { }

	}

}
