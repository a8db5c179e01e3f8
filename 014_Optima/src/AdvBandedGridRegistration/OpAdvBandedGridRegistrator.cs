/*
 * Registers a custom advanced banded grid view with the DevExpress grid, supplying its view, view
 * info, input handler and paint styles from one registrator found by view name.
 */
using DevExpress.Utils.Frames;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.Handler;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.View.WinForms.Controls.GridViews.Infrastructure;

namespace AdvBandedGridRegistration
{
    class OpAdvBandedGridRegistrator : AdvBandedGridInfoRegistrator
    {

        /// <summary>
        /// The grid looks up this registrator by this fixed string.
        /// </summary>
        public override string ViewName
        {
            get
            {
                return "OpAdvBandedGridView";
            }
        }

        public override BaseView CreateView(DevExpress.XtraGrid.GridControl grid)
        {
            return new OpAdvBandedGridView(grid);
        }

        /// <summary>
        /// The view is cast with as, so a view of any other type reaches the constructor as null;
        /// the same holds for CreateHandler.
        /// </summary>
        public override BaseViewInfo CreateViewInfo(BaseView view)
        {
            return new OpAdvBandedGridViewInfo(view as OpAdvBandedGridView);
        }

        public override BaseViewHandler CreateHandler(BaseView view)
        {
            return new OpAdvBandedGridViewHandler(view as OpAdvBandedGridView);
        }
        /// <summary>
        /// Adds seven paint styles, one custom variant for each drawing style this view supports.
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
