/*
 * Lets callers draw a rectangle through an editor painter, given a brush, bounds and thickness.
 */
using DevExpress.XtraEditors.Drawing;
using System.Drawing;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
	public interface IBaseEditPainter
	{
		void DrawRectangleCore(ControlGraphicsInfoArgs info, Brush brush, Rectangle bounds, int thin);
	}
}
