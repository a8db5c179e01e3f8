/*
 * Registers the view name "OpBandedGridView" with DevExpress and creates its three parts: the view
 * itself, its OpBandedGridViewInfo, and the OpBandedGridViewHandler that turns mouse and key input
 * into list actions. The grid asks this registrator for each part, passing in the view.
 */
namespace Optima.Common.View.WinForms.Controls.GridViews.Infrastructure
{
    public class OpBandedGridViewInfoRegistrator : DevExpress.XtraGrid.Registrator.BandedGridInfoRegistrator
    {
        public override string ViewName
        {
            get
            {
                return "OpBandedGridView";
            }
        }

        public override DevExpress.XtraGrid.Views.Base.BaseView CreateView(DevExpress.XtraGrid.GridControl grid)
        {
            return new OpBandedGridView(grid);
        }

        public override DevExpress.XtraGrid.Views.Base.ViewInfo.BaseViewInfo CreateViewInfo(DevExpress.XtraGrid.Views.Base.BaseView view)
        {
            // The as cast gives null for a view that is not an OpBandedGridView, and the null is
            // passed on to the constructor. The same applies in CreateHandler.
            return new OpBandedGridViewInfo(view as OpBandedGridView);
        }

        public override DevExpress.XtraGrid.Views.Base.Handler.BaseViewHandler CreateHandler(DevExpress.XtraGrid.Views.Base.BaseView view)
        {
            return new OpBandedGridViewHandler(view as OpBandedGridView);
        }

        protected override void RegisterViewPaintStyles()
        {
            // The base RegisterViewPaintStyles is not called, so these seven Op paint styles are
            // the only ones this method adds.
            PaintStyles.Add(new OpBandedGridPaintStyle());
            PaintStyles.Add(new OpBandedGridWindowsXPPaintStyle());
            PaintStyles.Add(new OpBandedGrid3DPaintStyle());
            PaintStyles.Add(new OpBandedGridUltraFlatPaintStyle());
            PaintStyles.Add(new OpBandedGridOffice2003PaintStyle());
            PaintStyles.Add(new OpBandedGridMixedXPPaintStyle());
            PaintStyles.Add(new OpBandedGridSkinPaintStyle());
        }
    }
}
