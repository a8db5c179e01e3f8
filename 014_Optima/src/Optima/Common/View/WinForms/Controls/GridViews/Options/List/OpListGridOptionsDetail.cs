/*
 * Detail options for the list grid; all behavior comes from the base.
 */
using System.Collections.Generic;

namespace Optima.Common.View.WinForms.Controls.GridViews.Options.List {
	public class OpListGridOptionsDetail : OpGridOptionsDetailBase {

		/// <summary>
		/// Constructor.
		/// </summary>
		public OpListGridOptionsDetail() { }

	}

}
