/*
 * View options for the sublist view. The constructor shows the auto-filter row, hides the footer,
 * removes the new-item row and shows editor buttons only in the active editor. ShowAutoFilterRow
 * and ShowButtonMode are hidden from DevExpress layout serialization.
 */
using DevExpress.Utils.Serializing;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System.ComponentModel;

namespace Optima.Common.View.WinForms.Controls.GridViews.Options.Sublist {
	public class OpSublistGridOptionsView : OpGridOptionsViewBase {

		[DefaultValue(true)]
		[XtraSerializableProperty(DevExpress.Utils.Serializing.XtraSerializationVisibility.Hidden)]
		public override bool ShowAutoFilterRow {
			get => base.ShowAutoFilterRow;
			set => base.ShowAutoFilterRow = value;
		}

		[DefaultValue(false)]
		public override bool ShowFooter {
			get => base.ShowFooter;
			set => base.ShowFooter = value;
		}

		[DefaultValue(NewItemRowPosition.None)]
		public override NewItemRowPosition NewItemRowPosition {
			get => base.NewItemRowPosition;
			set => base.NewItemRowPosition = value;
		}

		/// <summary>
		/// Editor button display mode.
		/// </summary>
		[XtraSerializableProperty(DevExpress.Utils.Serializing.XtraSerializationVisibility.Hidden)]
		[DXCategory("Appearance")]
		[DefaultValue(ShowButtonModeEnum.ShowOnlyInEditor)]
		[Description("Gets or sets a value specifying editor button display mode.")]
		public new ShowButtonModeEnum ShowButtonMode {
			// Declared with new rather than override, so it only hides the base member. Access
			// through a base-type reference returns the same value, since both accessors forward
			// to base, but without these attributes.
			get => base.ShowButtonMode;
			set => base.ShowButtonMode = value;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public OpSublistGridOptionsView() {
			ShowAutoFilterRow = true;
			ShowFooter = false;
			NewItemRowPosition = NewItemRowPosition.None;
			ShowButtonMode = ShowButtonModeEnum.ShowOnlyInEditor;
		}

	}

}
