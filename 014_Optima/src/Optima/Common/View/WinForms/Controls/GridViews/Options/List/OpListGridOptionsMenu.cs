/*
 * Menu options for the list grid, inheriting all menu settings from the base.
 */
using System.Collections.Generic;

namespace Optima.Common.View.WinForms.Controls.GridViews.Options.List {
	public class OpListGridOptionsMenu : OpGridOptionsMenuBase {

		/// <summary>
		/// Constructor.
		/// </summary>
		public OpListGridOptionsMenu() { }

	}

}
