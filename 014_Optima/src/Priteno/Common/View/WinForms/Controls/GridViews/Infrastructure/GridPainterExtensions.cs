/*
 * Extension methods that draw a focus rectangle around a grid view's whole rows area when the view
 * has focus but no row focus rectangle applies. DrawViewFocus asks CanDrawViewFocus first, then
 * passes the rows rectangle, a redraw test and the empty-area appearance to
 * PainterHelper.DrawListFocusRectangle.
 */
using Optima.Common.View.WinForms.Controls.Infrastructure;
using System;
using System.Drawing;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.Drawing;
using Priteno.Common.View.WinForms.Controls.Infrastructure;

using Optima.Common.View.WinForms.Controls.GridViews.Infrastructure;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
namespace Priteno.Common.View.WinForms.Controls.GridViews.Infrastructure
{
    public static class GridPainterExtensions
    {
        public static void DrawViewFocus(this GridViewDrawArgs e, Func<ViewDrawArgs, Rectangle, bool> isNeedRedrawFunc)
        {
            GridView view = e.ViewInfo.View;
            bool canDrawFocusRTow = CanDrawViewFocus(view);
            // The lambda binds these draw args to the caller's test, so each candidate rectangle
            // is judged against this paint pass.
            if (canDrawFocusRTow)
                PainterHelper.DrawListFocusRectangle(e.Cache, e.Graphics, e.ViewInfo.ViewRects.Rows, r => isNeedRedrawFunc(e, r), e.ViewInfo.PaintAppearance.Empty);
        }

        public static bool CanDrawViewFocus(this GridView view)
        {
            // Needs a focused view, then holds when the focus style is None or no valid row is
            // focused, or when the focused handle is the auto-filter row while that row is hidden;
            // for example, style None with row 3 focused gives true.
            bool canDrawFocus = view.IsFocusedView &&
                (!(view.FocusRectStyle != DrawFocusRectStyle.None && view.FocusedRowHandle != DevExpress.XtraGrid.GridControl.InvalidRowHandle) || (!view.OptionsView.ShowAutoFilterRow && view.FocusedRowHandle == DevExpress.XtraGrid.GridControl.AutoFilterRowHandle));
            return canDrawFocus;
        }
    }
}
