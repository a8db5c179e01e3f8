/*
 * Print options for the sublist, unchanged from the common base.
 */
namespace Optima.Common.View.WinForms.Controls.GridViews.Options.Sublist {
	public class OpSublistGridOptionsPrint : OpGridOptionsPrintBase {

		/// <summary>
		/// Constructor.
		/// </summary>
		public OpSublistGridOptionsPrint() { }

	}

}
