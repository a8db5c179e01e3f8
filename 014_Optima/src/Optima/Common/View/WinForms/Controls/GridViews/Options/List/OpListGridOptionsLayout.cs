/*
 * Layout options for the list grid that keep every base setting unchanged.
 */
using System.Collections.Generic;

namespace Optima.Common.View.WinForms.Controls.GridViews.Options.List {
	public class OpListGridOptionsLayout : OpGridOptionsLayoutBase {

		/// <summary>
		/// Constructor.
		/// </summary>
		public OpListGridOptionsLayout() { }

	}

}
