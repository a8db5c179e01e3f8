/*
 * Detail options for the sublist, inheriting everything from the base.
 */
namespace Optima.Common.View.WinForms.Controls.GridViews.Options.Sublist {
	public class OpSublistGridOptionsDetail : OpGridOptionsDetailBase {

		/// <summary>
		/// Constructor.
		/// </summary>
		public OpSublistGridOptionsDetail() { }

	}

}
