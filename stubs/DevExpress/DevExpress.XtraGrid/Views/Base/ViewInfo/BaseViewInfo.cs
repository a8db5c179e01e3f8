// Stands in for DevExpress.XtraGrid.Views.Base.ViewInfo.BaseViewInfo: the view's layout information (bounds) that code reads; no painting.
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Views.Base.ViewInfo
{
    public class BaseViewInfo
    {
        public BaseViewInfo(BaseView view) { View = view; }
        public BaseView View { get; }
        /// <summary>The view's client area (the grid's).</summary>
        public virtual Rectangle Bounds => View?.GridControl?.ClientRectangle ?? Rectangle.Empty;
        public virtual Rectangle ClientBounds => Bounds;
        public bool IsReady => true;
        public virtual void Calc(Graphics g, Rectangle bounds) { }
        public virtual void Clear() { }
        public BaseViewAppearanceCollection PaintAppearance => View?.PaintAppearance;
    }
}
