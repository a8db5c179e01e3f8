/*
 * Navigation options for the lookup list; nothing is added to the base.
 */
namespace Optima.Common.View.WinForms.Controls.GridViews.Options.LookupList {
	public class OpLookupListGridOptionsNavigation : OpGridOptionsNavigationBase {

		/// <summary>
		/// Constructor.
		/// </summary>
		public OpLookupListGridOptionsNavigation() { }

	}

}
