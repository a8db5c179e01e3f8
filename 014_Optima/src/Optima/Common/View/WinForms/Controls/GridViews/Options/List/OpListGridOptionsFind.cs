/*
 * Find options for the list grid; everything is inherited from the base.
 */
using System.Collections.Generic;

namespace Optima.Common.View.WinForms.Controls.GridViews.Options.List {
	public class OpListGridOptionsFind : OpGridOptionsFindBase {


		/// <summary>
		/// Constructor.
		/// </summary>
		public OpListGridOptionsFind() { }

	}

}
