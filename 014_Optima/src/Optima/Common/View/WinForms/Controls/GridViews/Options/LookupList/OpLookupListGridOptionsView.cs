/*
 * View options for the lookup list view: columns auto-size to the width, and the auto-filter row,
 * column headers and footer are hidden. The overrides only forward to the base so they can declare
 * matching DefaultValue attributes.
 */
using DevExpress.Utils.Serializing;
using DevExpress.XtraEditors;

namespace Optima.Common.View.WinForms.Controls.GridViews.Options.LookupList {
	public class OpLookupListGridOptionsView : OpGridOptionsViewBase {

		[System.ComponentModel.DefaultValue(true)]
		public override bool ColumnAutoWidth {
			get => base.ColumnAutoWidth;
			set => base.ColumnAutoWidth = value;
		}

		[System.ComponentModel.DefaultValue(false)]
		public override bool ShowAutoFilterRow {
			get => base.ShowAutoFilterRow;
			set => base.ShowAutoFilterRow = value;
		}

		[System.ComponentModel.DefaultValue(false)]
		public override bool ShowColumnHeaders {
			get => base.ShowColumnHeaders;
			set => base.ShowColumnHeaders = value;
		}

		[System.ComponentModel.DefaultValue(false)]
		public override bool ShowFooter {
			get => base.ShowFooter;
			set => base.ShowFooter = value;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public OpLookupListGridOptionsView() {
			// Keep each value here in step with its DefaultValue attribute above.
			ColumnAutoWidth = true;
			ShowAutoFilterRow = false;
			ShowColumnHeaders = false;
			ShowFooter = false;
		}

	}

}
