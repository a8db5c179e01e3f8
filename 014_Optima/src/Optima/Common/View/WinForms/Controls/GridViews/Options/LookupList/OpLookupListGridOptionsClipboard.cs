/*
 * Clipboard options for the lookup list; all settings come from the base.
 */
namespace Optima.Common.View.WinForms.Controls.GridViews.Options.LookupList {
	public class OpLookupListGridOptionsClipboard : OpGridOptionsClipboardBase {

		/// <summary>
		/// Constructor.
		/// </summary>
		public OpLookupListGridOptionsClipboard() { }

	}

}
