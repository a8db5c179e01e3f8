/*
 * Extends the DevExpress master-detail options with AllowEmptyDetails and
 * HideDetailExpandIfNoDetail. Setting AllowEmptyDetails to false overrides three related options
 * when they are read. HideDetailExpandIfNoDetail then reads false, SmartDetailExpandButtonMode
 * reads AlwaysEnabled, and AllowExpandEmptyDetails reads true, whatever was stored. Their setters
 * still store the raw values, so these return once AllowEmptyDetails is true again.
 */
using System.ComponentModel;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Optima.Common.View.WinForms.Controls.GridViews;

namespace Optima.Common.View.WinForms.Controls.GridViews.Options {
	public abstract class OpGridOptionsDetailBase : GridOptionsDetail {
		bool allowEmptyDetails = true;
		bool hideDetailExpandIfNoDetail = true;

		/// <summary>
		/// Repeats the field initializers. It sets EnableMasterViewMode to false to match the
		/// DefaultValue declared on that override.
		/// </summary>
		protected OpGridOptionsDetailBase() {
			allowEmptyDetails = true;
			hideDetailExpandIfNoDetail = true;
			EnableMasterViewMode = false;
		}

		[DefaultValue(false)]
		public override bool EnableMasterViewMode {
			get { return base.EnableMasterViewMode; }
			set { base.EnableMasterViewMode = value; }
		}

		[RefreshProperties(RefreshProperties.All)]
		[DefaultValue(true)]
		[Description("Czy w widoku mogą pojawić się wiersze z pustymi szczegółami? Jeśli nie, to należy ustawić false w celu lepszej optymalizacji.")]
		public bool AllowEmptyDetails {
			get { return allowEmptyDetails; }
			set { allowEmptyDetails = value; }
		}

		[DefaultValue(true)]
		[Description("Gets or sets a value which specifies if master-detail expand buttons are painted, when there is no detail data.")]
		public virtual bool HideDetailExpandIfNoDetail {
			// Example: stored true with allowEmptyDetails false reads as false. Only when both are
			// true does it read true.
			get { return hideDetailExpandIfNoDetail && allowEmptyDetails; }
			set { hideDetailExpandIfNoDetail = value; }
		}

		public override DetailExpandButtonMode SmartDetailExpandButtonMode {
			get {
				// With empty details disallowed, every row is assumed to have details, so the
				// expand button is always enabled rather than chosen per row.
				return allowEmptyDetails ? base.SmartDetailExpandButtonMode : DetailExpandButtonMode.AlwaysEnabled;
			}
			set {
				base.SmartDetailExpandButtonMode = value;
			}
		}

		public override bool AllowExpandEmptyDetails {
			get {
				// Reads as true when the base option is set or when empty details are disallowed.
				return base.AllowExpandEmptyDetails || !allowEmptyDetails;
			}
			set {
				base.AllowExpandEmptyDetails = value;
			}
		}

		public override void Assign(DevExpress.Utils.Controls.BaseOptions options) {
			this.BeginUpdate();
			try {
				base.Assign(options);
				OpGridOptionsDetailBase opt = options as OpGridOptionsDetailBase;
				if (opt != null) {
					allowEmptyDetails = opt.AllowEmptyDetails;
					// Reads the source's getter, which is already combined with the source's
					// allowEmptyDetails. A source with allowEmptyDetails false therefore copies
					// false into this raw field.
					hideDetailExpandIfNoDetail = opt.HideDetailExpandIfNoDetail;
				}
			} finally {
				this.EndUpdate();
			}
		}
	}
}
