/*
 * Hint options for the lookup list; all settings are inherited.
 */
namespace Optima.Common.View.WinForms.Controls.GridViews.Options.LookupList {
	public class OpLookupListGridOptionsHint : OpGridOptionsHintBase {

		/// <summary>
		/// Constructor.
		/// </summary>
		public OpLookupListGridOptionsHint() { }

	}

}
