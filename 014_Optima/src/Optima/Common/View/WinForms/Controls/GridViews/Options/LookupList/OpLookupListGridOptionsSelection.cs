/*
 * Selection options for the lookup list view that switch off the focused-cell appearance.
 */
namespace Optima.Common.View.WinForms.Controls.GridViews.Options.LookupList {
	public class OpLookupListGridOptionsSelection : OpGridOptionsSelectionBase {

		[System.ComponentModel.DefaultValue(false)]
		public override bool EnableAppearanceFocusedCell {
			get => base.EnableAppearanceFocusedCell;
			set => base.EnableAppearanceFocusedCell = value;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public OpLookupListGridOptionsSelection(OpGridLookupListView view) : base(view) {
			// Matches the DefaultValue(false) on the override, so the designer does not persist
			// this value.
			EnableAppearanceFocusedCell = false;
		}

	}

}
