/*
 * Print options for the lookup list, identical to the common base.
 */
namespace Optima.Common.View.WinForms.Controls.GridViews.Options.LookupList {
	public class OpLookupListGridOptionsPrint : OpGridOptionsPrintBase {

		/// <summary>
		/// Constructor.
		/// </summary>
		public OpLookupListGridOptionsPrint() { }

	}

}
