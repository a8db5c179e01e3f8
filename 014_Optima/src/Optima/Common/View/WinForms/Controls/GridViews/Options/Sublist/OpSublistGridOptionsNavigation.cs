/*
 * Navigation options for the sublist; nothing is added to the base.
 */
namespace Optima.Common.View.WinForms.Controls.GridViews.Options.Sublist {
	public class OpSublistGridOptionsNavigation : OpGridOptionsNavigationBase {

		/// <summary>
		/// Constructor.
		/// </summary>
		public OpSublistGridOptionsNavigation() { }

	}

}
