/*
 * Shared drawing helpers for the Op editor view infos and their painters. One static
 * DrawAdditionalFocus flag, common to every control, adds a black outer frame around focused
 * editors and list items, and changing it repaints the control that has focus. DrawFocusRect and
 * UpdateFocusFromEditor feed the view infos' focus decisions. The DrawFocusRectangleCore overloads
 * and DrawListFocusRectangle use those decisions and the flag when painting.
 */
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Drawing.Helpers;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.ViewInfo;
using System;
using System.Drawing;
using System.Windows.Forms;
using Optima.Common.View.WinForms.Common;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    /// <summary>
    /// Хелпер, вспомогательный класс для рисования онимых контролов
    /// </summary>
    public static class PainterHelper
    {
        /// <summary>
        /// Static, so it is shared by all controls and read on every focus paint.
        /// </summary>
        private static bool drawAdditionalFocus = false;
        public static bool DrawAdditionalFocus
        {
            get => drawAdditionalFocus;
            set
            {
                // Setting the same value again does nothing, which avoids a needless repaint.
                if (drawAdditionalFocus == value)
                    return;
                drawAdditionalFocus = value;
                InvalidateFocusedControl();
            }
        }

        private static void InvalidateFocusedControl()
        {
            // FocusFinder can give null when no control has focus, and then nothing is repainted.
            var focused = FocusFinder.GetFocusedControl();
            if (focused != null)
            {
                focused.Invalidate();
            }
        }

        //Основано на имплементации в DevExpress.XtraEditors.Drawing.BaseEditPainter.DrawFocusRectangle
        public static void DrawFocusRectangleCore(this IBaseEditPainter painter, ControlGraphicsInfoArgs info, BaseEditViewInfo viewInfo)
        {
            // Uses the view info's own FocusRect and does not force drawing, so the frame appears
            // only when DrawFocusRect is true.
            DrawFocusRectangleCore(painter, info, viewInfo, viewInfo.FocusRect, false);
        }

        //Используется, когда мы хотим отрисовать бордер отличный от стандартного (для регулирования отступа от края области контрола, например)
        public static void DrawFocusRectangleCore(this IBaseEditPainter painter, ControlGraphicsInfoArgs info, BaseEditViewInfo viewInfo, Rectangle focusRect, bool forceDrawFocusRectangle)
        {
            Brush backBrush = viewInfo.PaintAppearance.GetBackBrush(info.Cache);
            Brush focusBackBrush = GetFocusBackBrush(info.Cache);
            if (viewInfo.DrawFocusRect || forceDrawFocusRectangle)
            {
                // Rectangle is a struct passed by value, so these inflates leave the caller's
                // rectangle unchanged. Example: (0,0,100,20) shrinks to (1,1,98,18) for the inner
                // 1-pixel background line and the dotted frame, then is restored for the outer
                // frame.
                focusRect.Inflate(-1, -1);
                painter.DrawRectangleCore(info, backBrush, focusRect, 1);
                // Grid cells get no dotted system focus frame, only the painted frames.
                if (!(viewInfo.InplaceType == InplaceType.Grid))
                {
                    ControlPaint.DrawFocusRectangle(info.Graphics, focusRect);
                }
                focusRect.Inflate(1, 1);
                // The outer frame is FocusRectThin minus one pixels thick. It is black when
                // DrawAdditionalFocus is on and the editor is not in a bar; otherwise it uses the
                // background color.
                painter.DrawRectangleCore(info, (DrawAdditionalFocus && viewInfo.InplaceType != InplaceType.Bars) ? focusBackBrush : backBrush, focusRect, viewInfo.FocusRectThin - 1);
            }
            else if (!viewInfo.UseParentBackground && (!viewInfo.AllowDrawContent || !viewInfo.FillBackground))
            {
                // Without focus, a background-colored frame FocusRectThin thick is painted when
                // the editor neither uses the parent background nor draws and fills its own
                // content.
                painter.DrawRectangleCore(info, backBrush, focusRect, viewInfo.FocusRectThin);
            }
        }

        /// <summary>
        /// Проверка - при определенных условиях в центрах перечисленных ViewInfo возвращает false, чтобы у таких контролов не рисовался бордер
        /// Собственная реализация DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo.DrawFocusRect
        /// Для базового BaseEditViewInfo не отличается
        /// Реализации через override не подходит, т.к. мы являемся наследниками контрола Button, для котороу надо рисовать бордер
        /// </summary>
        /// <param name="baseEditViewInfo"></param>
        /// <returns></returns>
        public static bool DrawFocusRect(this BaseEditViewInfo baseEditViewInfo)
        {
            // True only when the item allows focus and either there is no owner editor or the
            // owner editor contains focus.
            return baseEditViewInfo.Item.AllowFocused && (baseEditViewInfo.OwnerEdit == null || baseEditViewInfo.OwnerEdit.EditorContainsFocus);
        }

        //Для PopupContainerEditViewInfo не должен рисоваться бордер, т.к. его стандартное значение берется у нижнего контрола нашего PopupButton'a (UcButtonTextBox),
        //что является неверным
        public static bool DrawFocusRect(this PopupBaseEditViewInfo baseEditViewInfo)
        {
            // Gives the same result as the base overload; the cast only selects that overload.
            return DrawFocusRect((BaseEditViewInfo)baseEditViewInfo);
        }

        public static void UpdateFocusFromEditor(this BaseEditViewInfo baseEditViewInfo)
        {
            // Only grid in-place editors with an owner change AllowDrawFocusRect; all others keep
            // the value the base refresh set.
            if(baseEditViewInfo.OwnerEdit != null && baseEditViewInfo.InplaceType == InplaceType.Grid)
            {
                baseEditViewInfo.AllowDrawFocusRect = baseEditViewInfo.OwnerEdit.Properties.AllowFocused;
            }
        }

        //Почти полная реализация DevExpress.XtraEditors.Drawing.LookUpEditPainter.DrawListFocusRectangle
        public static void DrawListFocusRectangle(GraphicsCache graphicsCache, Graphics g, Rectangle focusBounds, Func<Rectangle, bool> needsRedrawFunction, AppearanceObject appearance)
        {
            Rectangle empty = focusBounds;
            empty.Inflate(-1, -1);
            // Nothing is drawn unless the callback reports that focusBounds need repainting.
            if (needsRedrawFunction(focusBounds))
            {
                var focusRec = appearance.GetFocusedColors();
                graphicsCache.Paint.DrawFocusRectangle(g, empty, focusRec.Item1, focusRec.Item2);
                if (DrawAdditionalFocus)
                {
                    // An extra black frame on the full bounds, one pixel outside the dotted inner
                    // one.
                    graphicsCache.Paint.DrawRectangle(g, GetFocusBackBrush(graphicsCache), focusBounds);
                }
            }
        }

		private static Brush GetFocusBackBrush(GraphicsCache cache)
		{
			return GetBrush(cache, GetColor());
		}

		private static Brush GetBrush(GraphicsCache cache, Color color)
		{
			// With no cache a new SolidBrush is created; otherwise the brush comes from the cache.
			return cache == null ? new SolidBrush(color) : cache.GetSolidBrush(color);
		}

        private static Tuple<Color, Color> GetFocusedColors(this AppearanceObject a)
        {
            var foreColor = a.GetForeColor();
            var backColor = a.GetBackColor();

            foreColor = NormalizeColor(foreColor, backColor);

            return new Tuple<Color, Color>(foreColor, backColor);
        }

        private static Color NormalizeColor(Color foreColor, Color backColor)
        {
            // Equal colors would hide the dotted frame, so the fore color becomes black. For
            // example, white on white is drawn as black on white.
            return foreColor == backColor
                ? Color.Black
                : foreColor;
        }

		private static Color GetColor()
		{
			return Color.Black;
		}
	}
}
