using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Card;

namespace Optima.Common.View.WinForms.Controls.GridViews.Infrastructure
{
    #region OpCardViewPaintStyles

    /// <summary>
    /// OpCard3DPaintStyle
    /// </summary>
    public class OpCard3DPaintStyle : Card3DPaintStyle
    {
        /// <summary>
        /// CreatePainter
        /// </summary>
        /// <param name="view"></param>
        /// <returns></returns>
        public override BaseViewPainter CreatePainter(BaseView view)
        {
            // Each card style keeps its DevExpress base look but creates OpCardPainter, so custom
            // card drawing applies whichever paint style is active. The as cast yields null for a
            // view that is not a CardView, and that null is passed to the painter.
            return new OpCardPainter(view as CardView);
        }
    }

    /// <summary>
    /// OpCardMixedXPPaintStyle
    /// </summary>
    public class OpCardMixedXPPaintStyle : CardMixedXPPaintStyle
    {
        /// <summary>
        /// CreatePainter
        /// </summary>
        /// <param name="view">Widok</param>
        /// <returns>Malarz</returns>
        public override BaseViewPainter CreatePainter(BaseView view)
        {
            // This is the same painter as the other card styles; only the inherited mixed XP style
            // differs.
            return new OpCardPainter(view as CardView);
        }
    }

    /// <summary>
    /// OpCardOffice2003PaintStyle
    /// </summary>
    public class OpCardOffice2003PaintStyle : CardOffice2003PaintStyle
    {
        /// <summary>
        /// CreatePainter
        /// </summary>
        /// <param name="view">Widok</param>
        /// <returns>Malarz</returns>
        public override BaseViewPainter CreatePainter(BaseView view)
        {
            // The Office 2003 look is inherited from the base; only the painter is replaced.
            return new OpCardPainter(view as CardView);
        }
    }

    /// <summary>
    /// OpCardPaintStyle
    /// </summary>
    public class OpCardPaintStyle : CardPaintStyle
    {
        /// <summary>
        /// CreatePainter
        /// </summary>
        /// <param name="view">Widok</param>
        /// <returns>Malarz</returns>
        public override BaseViewPainter CreatePainter(BaseView view)
        {
            // This is the default card style, registered first by OpCardViewInfoRegistrator.
            return new OpCardPainter(view as CardView);
        }
    }

    /// <summary>
    /// OpCardSkinPaintStyle
    /// </summary>
    public class OpCardSkinPaintStyle : CardSkinPaintStyle
    {
        /// <summary>
        /// CreatePainter
        /// </summary>
        /// <param name="view"></param>
        /// <returns></returns>
        public override BaseViewPainter CreatePainter(BaseView view)
        {
            // In the skin style the painter is replaced as well, so skinned card views still use
            // OpCardPainter.
            return new OpCardPainter(view as CardView);
        }
    }

    /// <summary>
    /// OpCardUltraFlatPaintStyle
    /// </summary>
    public class OpCardUltraFlatPaintStyle : CardUltraFlatPaintStyle
    {
        /// <summary>
        /// CreatePainter
        /// </summary>
        /// <param name="view"></param>
        /// <returns></returns>
        public override BaseViewPainter CreatePainter(BaseView view)
        {
            // The same painter is used with the ultra-flat base style.
            return new OpCardPainter(view as CardView);
        }
    }

    /// <summary>
    /// OpCardWindowsXPPaintStyle
    /// </summary>
    public class OpCardWindowsXPPaintStyle : CardWindowsXPPaintStyle
    {
        public override BaseViewPainter CreatePainter(BaseView view)
        {
            // This method has no XML comment, unlike its siblings, but behaves the same: the
            // Windows XP base style with OpCardPainter.
            return new OpCardPainter(view as CardView);
        }
    }
    #endregion

    #region OpGridViewPaintStyles
    /// <summary>
    /// OpAdvBandedGrid3DPaintStyle
    /// </summary>
    public class OpAdvBandedGrid3DPaintStyle : AdvBandedGrid3DPaintStyle
    {
        /// <summary>
        /// CreatePainter
        /// </summary>
        /// <param name="view"></param>
        /// <returns></returns>
        public override BaseViewPainter CreatePainter(BaseView view)
        {
            // The cast targets OpAdvBandedGridView, not the DevExpress base type, so a plain
            // AdvBandedGridView reaching this style hands null to OpAdvBandedGridPainter.
            return new OpAdvBandedGridPainter(view as OpAdvBandedGridView);
        }
    }

    /// <summary>
    /// OpAdvBandedGridMixedXPPaintStyle
    /// </summary>
    public class OpAdvBandedGridMixedXPPaintStyle : AdvBandedGridMixedXPPaintStyle
    {
        /// <summary>
        /// CreatePainter
        /// </summary>
        /// <param name="view"></param>
        /// <returns></returns>
        public override BaseViewPainter CreatePainter(BaseView view)
        {
            // The same painter and the same cast rule apply as in the 3D banded style.
            return new OpAdvBandedGridPainter(view as OpAdvBandedGridView);
        }
    }

    /// <summary>
    /// OpAdvBandedGridOffice2003PaintStyle
    /// </summary>
    public class OpAdvBandedGridOffice2003PaintStyle : AdvBandedGridOffice2003PaintStyle
    {
        /// <summary>
        /// CreatePainter
        /// </summary>
        /// <param name="view"></param>
        /// <returns></returns>
        public override BaseViewPainter CreatePainter(BaseView view)
        {
            return new OpAdvBandedGridPainter(view as OpAdvBandedGridView);
        }
    }

    /// <summary>
    /// OpAdvBandedGridPaintStyle
    /// </summary>
    public class OpAdvBandedGridPaintStyle : AdvBandedGridPaintStyle
    {
        /// <summary>
        /// CreatePainter
        /// </summary>
        /// <param name="view"></param>
        /// <returns></returns>
        public override BaseViewPainter CreatePainter(BaseView view)
        {
            // This is the default banded style with the custom painter.
            return new OpAdvBandedGridPainter(view as OpAdvBandedGridView);
        }
    }

    /// <summary>
    /// OpAdvBandedGridSkinPaintStyle
    /// </summary>
    public class OpAdvBandedGridSkinPaintStyle : AdvBandedGridSkinPaintStyle
    {
        /// <summary>
        /// CreatePainter
        /// </summary>
        /// <param name="view"></param>
        /// <returns></returns>
        public override BaseViewPainter CreatePainter(BaseView view)
        {
            // Skinned banded views also get OpAdvBandedGridPainter.
            return new OpAdvBandedGridPainter(view as OpAdvBandedGridView);
        }
    }

    /// <summary>
    /// OpAdvBandedGridUltraFlatPaintStyle
    /// </summary>
    public class OpAdvBandedGridUltraFlatPaintStyle : AdvBandedGridUltraFlatPaintStyle
    {
        /// <summary>
        /// CreatePainter
        /// </summary>
        /// <param name="view"></param>
        /// <returns></returns>
        public override BaseViewPainter CreatePainter(BaseView view)
        {
            return new OpAdvBandedGridPainter(view as OpAdvBandedGridView);
        }
    }

    /// <summary>
    /// OpAdvBandedGridWindowsXPPaintStyle
    /// </summary>
    public class OpAdvBandedGridWindowsXPPaintStyle : AdvBandedGridWindowsXPPaintStyle
    {
        /// <summary>
        /// CreatePainter
        /// </summary>
        /// <param name="view"></param>
        /// <returns></returns>
        public override BaseViewPainter CreatePainter(BaseView view)
        {
            // Every banded style here returns the same painter; only the inherited base style
            // differs.
            return new OpAdvBandedGridPainter(view as OpAdvBandedGridView);
        }
    }
    #endregion
}
