/*
 * Clipboard options for the sublist; all settings come from the base.
 */
namespace Optima.Common.View.WinForms.Controls.GridViews.Options.Sublist {

	public class OpSublistGridOptionsClipboard : OpGridOptionsClipboardBase {

		/// <summary>
		/// Constructor.
		/// </summary>
		public OpSublistGridOptionsClipboard() { }

	}

}
