/*
 * Image-load options for the list grid; the base supplies all settings unchanged.
 */
using System.Collections.Generic;

namespace Optima.Common.View.WinForms.Controls.GridViews.Options.List {
	public class OpListGridOptionsImageLoad : OpGridOptionsImageLoadBase {

		/// <summary>
		/// Constructor.
		/// </summary>
		public OpListGridOptionsImageLoad() { }

	}

}
