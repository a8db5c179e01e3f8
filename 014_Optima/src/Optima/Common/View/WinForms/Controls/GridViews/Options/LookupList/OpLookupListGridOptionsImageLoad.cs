/*
 * Image-load options for the lookup list, with every setting left to the base.
 */
namespace Optima.Common.View.WinForms.Controls.GridViews.Options.LookupList {
	public class OpLookupListGridOptionsImageLoad : OpGridOptionsImageLoadBase {

		/// <summary>
		/// Constructor.
		/// </summary>
		public OpLookupListGridOptionsImageLoad() { }

	}

}
