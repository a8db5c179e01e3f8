/*
 * Edit-form options for the sublist; nothing is added to the base.
 */
namespace Optima.Common.View.WinForms.Controls.GridViews.Options.Sublist {
	public class OpSublistGridOptionsEditForm : OpGridOptionsEditFormBase {

		/// <summary>
		/// Constructor.
		/// </summary>
		public OpSublistGridOptionsEditForm() { }

	}

}
