/*
 * Edit-form options for the list grid, adding nothing to the common base.
 */
using System.Collections.Generic;

namespace Optima.Common.View.WinForms.Controls.GridViews.Options.List {
	public class OpListGridOptionsEditForm : OpGridOptionsEditFormBase {

		/// <summary>
		/// Constructor.
		/// </summary>
		public OpListGridOptionsEditForm() { }

	}

}
