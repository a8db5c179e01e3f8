/*
 * Behavior options for the lookup list view that make it read-only. The constructor turns off row
 * selecting, adding, cloning, deleting and editing, as well as summaries and layout reset, and
 * keeps first-column sorting on. Each override forwards straight to the base, so its only job is
 * to carry a DefaultValue attribute that matches the constructor.
 */
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Grid;

namespace Optima.Common.View.WinForms.Controls.GridViews.Options.LookupList {
	public class OpLookupListGridOptionsBehavior : OpGridOptionsBehaviorBase {

		/// <summary>
		/// AllowAddRows and AllowDeleteRows are DefaultBoolean rather than bool, so False here is
		/// an explicit choice, distinct from DefaultBoolean.Default.
		/// </summary>
		[System.ComponentModel.DefaultValue(DefaultBoolean.False)]
		public override DefaultBoolean AllowAddRows {
			get => base.AllowAddRows;
			set => base.AllowAddRows = value;
		}

		[System.ComponentModel.DefaultValue(false)]
		public override bool AllowCloneRows {
			get => base.AllowCloneRows;
			set => base.AllowCloneRows = value;
		}

		[System.ComponentModel.DefaultValue(false)]
		public override bool AllowEditRows {
			get => base.AllowEditRows;
			set => base.AllowEditRows = value;
		}

		[System.ComponentModel.DefaultValue(DefaultBoolean.False)]
		public override DefaultBoolean AllowDeleteRows {
			get => base.AllowDeleteRows;
			set => base.AllowDeleteRows = value;
		}

		[System.ComponentModel.DefaultValue(false)]
		public override bool AllowResetLayout {
			get => base.AllowResetLayout;
			set => base.AllowResetLayout = value;
		}

		[System.ComponentModel.DefaultValue(false)]
		public override bool AllowSummaries {
			get => base.AllowSummaries;
			set => base.AllowSummaries = value;
		}

		[System.ComponentModel.DefaultValue(false)]
		public override bool AllowSelectRows {
			get => base.AllowSelectRows;
			set => base.AllowSelectRows = value;
		}


		[System.ComponentModel.DefaultValue(true)]
		public override bool SortByFirstColumnWhenNoSorting {
			get => base.SortByFirstColumnWhenNoSorting;
			set => base.SortByFirstColumnWhenNoSorting = value;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public OpLookupListGridOptionsBehavior(OpGridLookupListView view) : base(view) {
			// Every assignment here mirrors a DefaultValue attribute above. Change both together,
			// or designer-serialized settings will be dropped or written needlessly.
			AllowSelectRows = false;
			AllowAddRows = DefaultBoolean.False;
			AllowCloneRows = false;
			AllowDeleteRows = DefaultBoolean.False;
			AllowEditRows = false;
			AllowSummaries = false;
			AllowResetLayout = false;
			SortByFirstColumnWhenNoSorting = true;
		}

	}

}
