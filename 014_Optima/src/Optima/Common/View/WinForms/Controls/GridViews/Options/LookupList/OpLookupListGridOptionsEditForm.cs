/*
 * Edit-form options for the lookup list, adding nothing to the base.
 */
namespace Optima.Common.View.WinForms.Controls.GridViews.Options.LookupList {
	public class OpLookupListGridOptionsEditForm : OpGridOptionsEditFormBase {

		/// <summary>
		/// Constructor.
		/// </summary>
		public OpLookupListGridOptionsEditForm() { }

	}

}
