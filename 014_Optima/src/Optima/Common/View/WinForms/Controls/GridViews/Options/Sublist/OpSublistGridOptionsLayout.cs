/*
 * Layout options for the sublist view that set StoreShowAutoFilterRow to true in the constructor.
 */
using DevExpress.Utils.Serializing;

namespace Optima.Common.View.WinForms.Controls.GridViews.Options.Sublist {
	public class OpSublistGridOptionsLayout : OpGridOptionsLayoutBase {

		/// <summary>
		/// Hidden from DevExpress layout serialization, and defaulted to true for the designer.
		/// </summary>
		[XtraSerializableProperty(DevExpress.Utils.Serializing.XtraSerializationVisibility.Hidden)]
		[System.ComponentModel.DefaultValue(true)]
		public override bool StoreShowAutoFilterRow {
			get {
				return base.StoreShowAutoFilterRow;
			}
			set {
				base.StoreShowAutoFilterRow = value;
			}
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public OpSublistGridOptionsLayout() {
			StoreShowAutoFilterRow = true;
		}

	}

}
