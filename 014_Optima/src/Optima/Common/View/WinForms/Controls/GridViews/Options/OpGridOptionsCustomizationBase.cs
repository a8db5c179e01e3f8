/*
 * Adds two customization switches to the DevExpress grid options. AllowColumnCustomization also
 * restricts AllowQuickHideColumns at run time, while design mode sees the stored base value
 * unchanged. Assign copies the base options and then both switches through their setters.
 */
using System.ComponentModel;
using DevExpress.Data.Helpers;
using DevExpress.Utils;
using DevExpress.Utils.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Grid;

namespace Optima.Common.View.WinForms.Controls.GridViews.Options {
	public abstract class OpGridOptionsCustomizationBase : GridOptionsCustomization {
		private bool innerAllowClearGrouping;
		private bool innerAllowColumnCustomization;

		/// <summary>
		/// Sets both switches to true, which matches their DefaultValue attributes.
		/// </summary>
		protected OpGridOptionsCustomizationBase() {
			AllowClearGrouping = true;
			AllowColumnCustomization = true;
		}

		[Description("Określa, czy dla użytkownika dostępna jest opcja \"Usuń grupowanie\"")]
		[DefaultValue(true)]
		public bool AllowClearGrouping {
			get { return innerAllowClearGrouping; }
			set {
					innerAllowClearGrouping = value;
			}
		}

		/// <summary>
		/// This has a field of its own and is independent of AllowClearGrouping.
		/// </summary>
		[DefaultValue(true)]
		[Description("Określa, czy dla użytkownika dostępna jest opcja \"Wybór kolumn \"")]
		public bool AllowColumnCustomization {
			get { return innerAllowColumnCustomization; }
			set {
				innerAllowColumnCustomization = value;
			}
		}

		/// <summary>
		/// The getter is true only if the stored base value and AllowColumnCustomization are both
		/// true. For example, base true with AllowColumnCustomization false returns false at run
		/// time but true in design mode.
		/// </summary>
		public override bool AllowQuickHideColumns {
			get {
				bool result = base.AllowQuickHideColumns;
				if (!DesignModeCheck.DesignMode) {
					result &= AllowColumnCustomization;
				}
				return result;
			}
			// Stores only the raw base value; the getter combines it with AllowColumnCustomization
			// each time it is read.
			set { base.AllowQuickHideColumns = value;}
		}

		public override void Assign(BaseOptions options) {
			BeginUpdate();
			try {
				base.Assign(options);
				OpGridOptionsCustomizationBase opt = options as OpGridOptionsCustomizationBase;
				if (opt != null) {
					// Goes through the property setters, which here only store the value.
					AllowClearGrouping = opt.AllowClearGrouping;
					AllowColumnCustomization = opt.AllowColumnCustomization;
				}
			} finally {
				EndUpdate();
			}
		}
	}
}
