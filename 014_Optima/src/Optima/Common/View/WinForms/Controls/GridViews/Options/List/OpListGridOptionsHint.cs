/*
 * Hint options for the list grid, with no changes to the base.
 */
using System.Collections.Generic;

namespace Optima.Common.View.WinForms.Controls.GridViews.Options.List {
	public class OpListGridOptionsHint : OpGridOptionsHintBase {

		/// <summary>
		/// Constructor.
		/// </summary>
		public OpListGridOptionsHint() { }

	}

}
