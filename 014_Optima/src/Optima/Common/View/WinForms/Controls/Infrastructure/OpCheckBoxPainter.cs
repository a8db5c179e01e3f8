/*
 * Check-box painter sharing the focus-rectangle drawing of PainterHelper, and making the base
 * class's protected DrawRectangle callable through IBaseEditPainter's DrawRectangleCore.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using System.Drawing;
namespace Optima.Common.View.WinForms.Controls.Infrastructure {
	public class OpCheckBoxPainter : CheckEditPainter, IBaseEditPainter {	
		protected override void DrawFocusRectCore(ControlGraphicsInfoArgs info) {
			PainterHelper.DrawFocusRectangleCore(this, info, info.ViewInfo);
		}
		public void DrawRectangleCore(ControlGraphicsInfoArgs info, Brush brush, Rectangle bounds, int thin) {
			this.DrawRectangle(info, brush, bounds, thin);
		}
	}
}
