/*
 * Customization options for the list grid, inheriting every setting from the common base
 * unchanged.
 */
using System.Collections.Generic;

namespace Optima.Common.View.WinForms.Controls.GridViews.Options.List {
	public class OpListGridOptionsCustomization : OpGridOptionsCustomizationBase {

		/// <summary>
		/// Constructor.
		/// </summary>
		public OpListGridOptionsCustomization() { }

	}

}
