/*
 * Print options for the list grid, identical to the common print base.
 */
using System.Collections.Generic;

namespace Optima.Common.View.WinForms.Controls.GridViews.Options.List {
	public class OpListGridOptionsPrint : OpGridOptionsPrintBase {

		/// <summary>
		/// Constructor.
		/// </summary>
		public OpListGridOptionsPrint() { }

	}

}
