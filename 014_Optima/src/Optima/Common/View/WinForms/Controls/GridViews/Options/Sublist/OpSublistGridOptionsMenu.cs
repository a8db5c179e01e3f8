/*
 * Menu options for the sublist, identical to the common menu base.
 */
namespace Optima.Common.View.WinForms.Controls.GridViews.Options.Sublist {
	public class OpSublistGridOptionsMenu : OpGridOptionsMenuBase {

		/// <summary>
		/// Constructor.
		/// </summary>
		public OpSublistGridOptionsMenu() { }

	}

}
