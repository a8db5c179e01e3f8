/*
 * Menu options for the lookup list view. The constructor disables the default menu, and the
 * overrides forward to the base only so they can attach DefaultValue attributes.
 */
namespace Optima.Common.View.WinForms.Controls.GridViews.Options.LookupList {
	public class OpLookupListGridOptionsMenu : OpGridOptionsMenuBase {

		[System.ComponentModel.DefaultValue(true)]
		public override bool DisableDefaultMenu {
			get => base.DisableDefaultMenu;
			set => base.DisableDefaultMenu = value;
		}

		[System.ComponentModel.DefaultValue(false)]
		public override bool EnableColumnMenu {
			get => base.EnableColumnMenu;
			set => base.EnableColumnMenu = value;
		}

		[System.ComponentModel.DefaultValue(false)]
		public override bool EnableFooterMenu {
			get => base.EnableFooterMenu;
			set => base.EnableFooterMenu = value;
		}

		[System.ComponentModel.DefaultValue(false)]
		public override bool EnableGroupPanelMenu {
			get => base.EnableGroupPanelMenu;
			set => base.EnableGroupPanelMenu = value;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public OpLookupListGridOptionsMenu() {
			// Only DisableDefaultMenu is set here; the three Enable overrides declare false as
			// their default but keep whatever value the base assigns.
			DisableDefaultMenu = true;
		}

	}

}
