// Stands in for the DevExpress.XtraGrid paint styles: each creates a view's painter; the grid's DataGridView does the drawing.
using System.Collections;
using System.Linq;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.BandedGrid.Drawing;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraGrid.Views.Card.Drawing;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.Drawing;

namespace DevExpress.XtraGrid.Registrator
{
    public abstract class ViewPaintStyle
    {
        /// <summary>
        /// Name here is the class name, such as "GridSkinPaintStyle", not the short style names
        /// DevExpress uses, such as "Skin", so a lookup in ViewPaintStyleCollection by a DevExpress
        /// style name gives null.
        /// </summary>
        public virtual string Name => GetType().Name;
        public abstract BaseViewPainter CreatePainter(BaseView view);
    }

    public class ViewPaintStyleCollection : CollectionBase
    {
        public ViewPaintStyle this[int index] => (ViewPaintStyle)List[index];
        public ViewPaintStyle this[string name] => InnerList.Cast<ViewPaintStyle>().FirstOrDefault(s => s.Name == name);
        public int Add(ViewPaintStyle style) => List.Add(style);
    }

    /// <summary>
    /// Every subclass below inherits this CreatePainter, so the XP, 3D, Office, Web and Skin styles
    /// all build the same GridPainter, which only holds the view, while DevExpress styles each
    /// paint in their own manner.
    /// </summary>
    public class GridPaintStyle : ViewPaintStyle { public override BaseViewPainter CreatePainter(BaseView view) => new GridPainter(view as GridView); }
    public class GridWindowsXPPaintStyle : GridPaintStyle { }
    public class Grid3DPaintStyle : GridPaintStyle { }
    public class GridUltraFlatPaintStyle : GridPaintStyle { }
    public class GridOffice2003PaintStyle : GridPaintStyle { }
    public class GridMixedXPPaintStyle : GridPaintStyle { }
    public class GridWebPaintStyle : GridPaintStyle { }
    public class GridSkinPaintStyle : GridPaintStyle { }

    public class BandedGridPaintStyle : GridPaintStyle { public override BaseViewPainter CreatePainter(BaseView view) => new BandedGridPainter(view as BandedGridView); }
    public class BandedGridWindowsXPPaintStyle : BandedGridPaintStyle { }
    public class BandedGrid3DPaintStyle : BandedGridPaintStyle { }
    public class BandedGridUltraFlatPaintStyle : BandedGridPaintStyle { }
    public class BandedGridOffice2003PaintStyle : BandedGridPaintStyle { }
    public class BandedGridMixedXPPaintStyle : BandedGridPaintStyle { }
    public class BandedGridSkinPaintStyle : BandedGridPaintStyle { }

    public class AdvBandedGridPaintStyle : BandedGridPaintStyle { public override BaseViewPainter CreatePainter(BaseView view) => new AdvBandedGridPainter(view as AdvBandedGridView); }
    public class AdvBandedGridWindowsXPPaintStyle : AdvBandedGridPaintStyle { }
    public class AdvBandedGrid3DPaintStyle : AdvBandedGridPaintStyle { }
    public class AdvBandedGridUltraFlatPaintStyle : AdvBandedGridPaintStyle { }
    public class AdvBandedGridOffice2003PaintStyle : AdvBandedGridPaintStyle { }
    public class AdvBandedGridMixedXPPaintStyle : AdvBandedGridPaintStyle { }
    public class AdvBandedGridSkinPaintStyle : AdvBandedGridPaintStyle { }

    public class CardPaintStyle : ViewPaintStyle { public override BaseViewPainter CreatePainter(BaseView view) => new CardPainter(view as CardView); }
    public class CardWindowsXPPaintStyle : CardPaintStyle { }
    public class Card3DPaintStyle : CardPaintStyle { }
    public class CardUltraFlatPaintStyle : CardPaintStyle { }
    public class CardOffice2003PaintStyle : CardPaintStyle { }
    public class CardMixedXPPaintStyle : CardPaintStyle { }
    public class CardSkinPaintStyle : CardPaintStyle { }
}

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>Base of the view painters (no drawing: the grid's DataGridView paints).</summary>
    public class BaseViewPainter
    {
        public BaseViewPainter(BaseView view) { View = view; }
        public BaseView View { get; }
    }
}
