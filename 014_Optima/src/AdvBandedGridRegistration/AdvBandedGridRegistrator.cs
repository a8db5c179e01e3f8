/*
 * Registers a custom advanced banded grid view with the DevExpress grid registration system. The
 * grid control asks it for the view name, for the view itself, for its view info and input handler
 * built around that view, and for the paint styles. CreateViewInfo and CreateHandler cast their
 * argument with `as`, so a view that is not an OpAdvBandedGridView reaches their constructors as
 * null.
 */
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.Handler;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.BandedGrid.Drawing;
using DevExpress.XtraGrid.Views.BandedGrid.Handler;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.View.WinForms.Controls.GridViews.Infrastructure;

namespace AdvBandedGridRegistration
{
    internal class AdvBandedGridRegistrator : AdvBandedGridInfoRegistrator
    {
        public override string ViewName => "OpAdvBandedGridView";
        
        public override BaseView CreateView(DevExpress.XtraGrid.GridControl gridControl)
        {
            return new OpAdvBandedGridView(gridControl);
        }
        
        public override BaseViewInfo CreateViewInfo(BaseView view)
        {
            // For any other view type the `as` cast gives null, and that null is passed on rather
            // than failing here.
            return new OpAdvBandedGridViewInfo(view as OpAdvBandedGridView);
        }
        
        public override BaseViewHandler CreateHandler(BaseView view)
        {
            return new OpAdvBandedGridViewHandler(view as OpAdvBandedGridView);
        }
        
        /// <summary>
        /// Seven paint styles are added, one per look, each bound to the custom view type instead
        /// of the stock advanced banded ones.
        /// </summary>
        protected override void RegisterViewPaintStyles()
        {
            PaintStyles.Add(new OpAdvBandedGridPaintStyle());
            PaintStyles.Add(new OpAdvBandedGridWindowsXPPaintStyle());
            PaintStyles.Add(new OpAdvBandedGrid3DPaintStyle());
            PaintStyles.Add(new OpAdvBandedGridUltraFlatPaintStyle());
            PaintStyles.Add(new OpAdvBandedGridOffice2003PaintStyle());
            PaintStyles.Add(new OpAdvBandedGridMixedXPPaintStyle());
            PaintStyles.Add(new OpAdvBandedGridSkinPaintStyle());
        }
    }
}
