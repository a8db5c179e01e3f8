/*
 * Subclasses three DevExpress editor painters (memo, image combo box and text edit) in the same
 * way. Each routes focus-rectangle drawing to PainterHelper.DrawFocusRectangleCore, passing itself
 * along with the editor's view info. Each also exposes the inherited DrawRectangle as
 * IBaseEditPainter.DrawRectangleCore, so code that only holds the interface can draw rectangles
 * with that painter.
 */
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.ViewInfo;

using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using IBaseEditPainter = Optima.Common.View.WinForms.Controls.Infrastructure.IBaseEditPainter;
namespace Priteno.Common.View.WinForms.Controls.Infrastructure
{
    public class OpTextAreaPainter : MemoEditPainter, IBaseEditPainter
    {
        #region Overrides
        protected override void DrawFocusRectCore(ControlGraphicsInfoArgs info)
        {
            // The cast needs info.ViewInfo to be a BaseEditViewInfo, otherwise it throws
            // InvalidCastException.
            PainterHelper.DrawFocusRectangleCore(this, info, (BaseEditViewInfo)info.ViewInfo);
        }
        #endregion

        #region IBaseEditPainter Members

        /// <summary>
        /// Passes the arguments straight through to the inherited DrawRectangle.
        /// </summary>
        public void DrawRectangleCore(ControlGraphicsInfoArgs info, System.Drawing.Brush brush, System.Drawing.Rectangle bounds, int thin)
        {
            this.DrawRectangle(info, brush, bounds, thin);
        }

        #endregion
    }


    public class OpImageDropDownPainter : ImageComboBoxEditPainter, IBaseEditPainter
    {
        #region Overrides
        protected override void DrawFocusRectCore(ControlGraphicsInfoArgs info)
        {
            // Same focus handling as the memo painter, applied to image combo box editors.
            PainterHelper.DrawFocusRectangleCore(this, info, (BaseEditViewInfo)info.ViewInfo);
        }
        #endregion

        #region IBaseEditPainter Members

        public void DrawRectangleCore(ControlGraphicsInfoArgs info, System.Drawing.Brush brush, System.Drawing.Rectangle bounds, int thin)
        {
            this.DrawRectangle(info, brush, bounds, thin);
        }

        #endregion
    }

    public class OpTextBoxPainter : TextEditPainter, IBaseEditPainter
    {
        #region Overrides
        protected override void DrawFocusRectCore(ControlGraphicsInfoArgs info)
        {
            // Text box editors get the same helper-driven focus rectangle as the other two
            // painters.
            PainterHelper.DrawFocusRectangleCore(this, info, (BaseEditViewInfo)info.ViewInfo);
        }


        #endregion

        #region IBaseEditPainter Members

        public void DrawRectangleCore(ControlGraphicsInfoArgs info, System.Drawing.Brush brush, System.Drawing.Rectangle bounds, int thin)
        {
            this.DrawRectangle(info, brush, bounds, thin);
        }

        #endregion
    }
}
