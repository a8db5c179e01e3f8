/*
 * Dock panel options whose constructor turns off docking to the bottom, fill and top, floating,
 * floating on double-click, and the close and maximize buttons. Each of those seven properties is
 * overridden only to carry DefaultValue(false), which matches the constructor. As a result,
 * designer serialization and property-grid reset treat false as the default. The getters and
 * setters pass straight through to the base. Docking to the left or right, and every option not
 * set here, keep their base behavior.
 */
using DevExpress.XtraBars.Docking;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace Optima.Common.View.WinForms.Controls.Infrastructure {
	public class OpDockPanelOptions : DockPanelOptions {
		/// <summary>
		/// These assignments go through the overrides below, so their values match the declared
		/// defaults.
		/// </summary>
		public OpDockPanelOptions(OpDockPanel dock) : base(dock) {
			this.AllowDockBottom = false;
			this.AllowDockFill = false;
			this.AllowDockTop = false;
			this.AllowFloating = false;
			this.FloatOnDblClick = false;
			this.ShowCloseButton = false;
			this.ShowMaximizeButton = false;
		}
#pragma warning disable BG0006 // Suppressing CodeRush or DXCore warnings is prohibited
        /// <summary>
        /// Without this attribute the inherited default would apply, and a false set by the
        /// constructor could be treated as a change from the default.
        /// </summary>
        [DefaultValue(false)]
#pragma warning restore BG0006
        public override bool AllowDockBottom {
			get {
				return base.AllowDockBottom;
			}
			set {
				base.AllowDockBottom = value;
			}
		}
#pragma warning disable BG0006 // Suppressing CodeRush or DXCore warnings is prohibited
        [DefaultValue(false)]
#pragma warning restore BG0006
        public override bool AllowDockFill {
			get {
				return base.AllowDockFill;
			}
			set {
				base.AllowDockFill = value;
			}
		}
#pragma warning disable BG0006 // Suppressing CodeRush or DXCore warnings is prohibited
        [DefaultValue(false)]
#pragma warning restore BG0006
        public override bool AllowDockTop {
			get {
				return base.AllowDockTop;
			}
			set {
				base.AllowDockTop = value;
			}
		}
#pragma warning disable BG0006 // Suppressing CodeRush or DXCore warnings is prohibited
        [DefaultValue(false)]
#pragma warning restore BG0006
        public override bool AllowFloating {
			get {
				return base.AllowFloating;
			}
			set {
				base.AllowFloating = value;
			}
		}
#pragma warning disable BG0006 // Suppressing CodeRush or DXCore warnings is prohibited
        [DefaultValue(false)]
#pragma warning restore BG0006
        public override bool FloatOnDblClick {
			get {
				return base.FloatOnDblClick;
			}
			set {
				base.FloatOnDblClick = value;
			}
		}
#pragma warning disable BG0006 // Suppressing CodeRush or DXCore warnings is prohibited
        [DefaultValue(false)]
#pragma warning restore BG0006
        public override bool ShowCloseButton {
			get {
				return base.ShowCloseButton;
			}
			set {
				base.ShowCloseButton = value;
			}
		}
#pragma warning disable BG0006 // Suppressing CodeRush or DXCore warnings is prohibited
        [DefaultValue(false)]
#pragma warning restore BG0006
        public override bool ShowMaximizeButton {
			get {
				return base.ShowMaximizeButton;
			}
			set {
				base.ShowMaximizeButton = value;
			}
		}
	}
}
