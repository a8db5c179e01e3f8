/*
 * Spin-button drawing arguments that carry an OpDateEditViewInfo alongside the button, appearance
 * and spin style.
 */
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Drawing;

namespace Optima.Common.View.WinForms.Controls.Infrastructure {
	public partial class OpDateSpinButtonObjectInfoArgs : SpinButtonObjectInfoArgs {
		private OpDateEditViewInfo viewInfo;

		public OpDateSpinButtonObjectInfoArgs(OpDateEditViewInfo viewInfo, DevExpress.XtraEditors.Controls.EditorButton button, DevExpress.Utils.AppearanceObject appearance, DevExpress.XtraEditors.Repository.SpinStyles spinStyle)
			: base(null, button, appearance) {
			this.viewInfo = viewInfo;
			this.SpinStyle = spinStyle;
		}
		public new OpDateEditViewInfo ViewInfo {
			get {
				return viewInfo;
			}
		}
		public override void Assign(ObjectInfoArgs info) {
			base.Assign(info);
			OpDateSpinButtonObjectInfoArgs source = info as OpDateSpinButtonObjectInfoArgs;
			if(source != null) {
				this.viewInfo = source.ViewInfo;
			}
		}
		protected override EditorButtonObjectInfoArgs CreateInstance() {
			// A clone keeps the same view info, button and spin style, but passes no appearance.
			return new OpDateSpinButtonObjectInfoArgs(this.ViewInfo, this.Button, null, this.SpinStyle);
		}
	}
}
