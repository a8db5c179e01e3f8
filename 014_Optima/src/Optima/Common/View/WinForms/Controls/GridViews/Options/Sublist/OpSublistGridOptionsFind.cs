/*
 * Find options for the sublist, unchanged from the common base.
 */
namespace Optima.Common.View.WinForms.Controls.GridViews.Options.Sublist {
	public class OpSublistGridOptionsFind : OpGridOptionsFindBase {

		/// <summary>
		/// Constructor.
		/// </summary>
		public OpSublistGridOptionsFind() { }

	}

}
