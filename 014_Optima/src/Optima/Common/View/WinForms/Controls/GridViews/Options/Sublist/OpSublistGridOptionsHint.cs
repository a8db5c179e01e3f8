/*
 * Hint options for the sublist; all settings are inherited.
 */
namespace Optima.Common.View.WinForms.Controls.GridViews.Options.Sublist {
	public class OpSublistGridOptionsHint : OpGridOptionsHintBase {

		/// <summary>
		/// Constructor.
		/// </summary>
		public OpSublistGridOptionsHint() { }

	}

}
