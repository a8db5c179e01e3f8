/*
 * Selection options for the sublist view that turn on check-box multi-selection.
 */
namespace Optima.Common.View.WinForms.Controls.GridViews.Options.Sublist {
	public class OpSublistGridOptionsSelection : OpGridOptionsSelectionBase {

		[System.ComponentModel.DefaultValue(true)]
		public override bool CheckBoxMultiSelect {
			get => base.CheckBoxMultiSelect;
			set => base.CheckBoxMultiSelect = value;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public OpSublistGridOptionsSelection(OpGridSublistView view) : base(view) {
			// Mirrors the DefaultValue(true) on the override above.
			CheckBoxMultiSelect = true;
		}

	}

}
