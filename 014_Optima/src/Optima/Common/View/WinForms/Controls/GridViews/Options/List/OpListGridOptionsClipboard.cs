/*
 * Clipboard options for the list grid; adds nothing to the common clipboard base.
 */
using System.Collections.Generic;

namespace Optima.Common.View.WinForms.Controls.GridViews.Options.List {
	public class OpListGridOptionsClipboard : OpGridOptionsClipboardBase {

		/// <summary>
		/// Constructor.
		/// </summary>
		public OpListGridOptionsClipboard() { }

	}

}
