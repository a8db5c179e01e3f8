/*
 * Button-edit painter that sends focus-rectangle drawing to PainterHelper, passing itself, and
 * makes the base class's protected DrawRectangle callable through IBaseEditPainter's
 * DrawRectangleCore.
 */
using DevExpress.Accessibility;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.ViewInfo;
using System.Drawing;
namespace Optima.Common.View.WinForms.Controls.Infrastructure {
	public class OpButtonEditPainter : ButtonEditPainter, IBaseEditPainter {
		protected override void DrawFocusRectCore(ControlGraphicsInfoArgs info) {
			PainterHelper.DrawFocusRectangleCore(this, info, info.ViewInfo);
		}
		public void DrawRectangleCore(ControlGraphicsInfoArgs info, Brush brush, Rectangle bounds, int thin) {
			this.DrawRectangle(info, brush, bounds, thin);
		}
	}
}
