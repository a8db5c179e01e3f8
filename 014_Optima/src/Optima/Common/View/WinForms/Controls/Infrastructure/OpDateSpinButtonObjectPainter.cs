/*
 * Draws spin buttons for date editors, trying the owner editor's animation frame before falling
 * back to a plain button.
 */
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Drawing.Animation;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.ViewInfo;

namespace Optima.Common.View.WinForms.Controls.Infrastructure {
	public class OpDateSpinButtonObjectPainter : SpinButtonObjectPainter {
		public OpDateSpinButtonObjectPainter(EditorButtonPainter buttonPainter)
			: base(buttonPainter) {
		}
		protected override void DrawButton(SpinButtonObjectInfoArgs ee, EditorButtonObjectInfoArgs info, int buttonId) {
			OpDateSpinButtonObjectInfoArgs extInfo = ee as OpDateSpinButtonObjectInfoArgs;
			if(extInfo != null) {
				// When the animator has no frame to draw for this editor and button id, the button
				// is painted directly; arguments of another type use the base drawing.
				if(!XtraAnimator.Current.DrawFrame(info.Cache, extInfo.ViewInfo.OwnerEdit as ISupportXtraAnimation, buttonId))
					this.ButtonPainter.DrawObject(info);
			}
			else
				base.DrawButton(ee,info, buttonId);
		}		
	}
}
