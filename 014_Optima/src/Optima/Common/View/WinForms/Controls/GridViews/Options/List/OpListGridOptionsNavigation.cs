/*
 * Navigation options for the list grid; nothing is added to the common base.
 */
using System.Collections.Generic;

namespace Optima.Common.View.WinForms.Controls.GridViews.Options.List {
	public class OpListGridOptionsNavigation : OpGridOptionsNavigationBase {

		/// <summary>
		/// Constructor.
		/// </summary>
		public OpListGridOptionsNavigation() { }

	}

}
