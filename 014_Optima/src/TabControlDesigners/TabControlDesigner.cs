using System.Drawing;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;
using DevExpress.XtraTab.ViewInfo;
using Optima.Common.View.WinForms.Controls;

namespace TabControlDesigners
{
    /// <summary>
    /// Designer dla kontrolek wyświetlających zakładki, któe pozwala wybierać strony znajdujące się elementami projektowanej kontrolki.
    /// </summary>
    internal class TabControlDesigner : ParentControlDesigner
    {
        /// <summary>
        /// Clicks on a page header or its header buttons go to the control itself, so pages can be
        /// switched in the designer; all other points fall back to the base hit test.
        /// </summary>
        protected override bool GetHitTest(System.Drawing.Point point)
        {
            point = ((System.Windows.Forms.Control) TabControl).PointToClient(point);
            XtraTabHitInfo hi = TabControl.CalcHitInfo(point);
            if (hi.HitTest == XtraTabHitTest.PageHeader || hi.HitTest == XtraTabHitTest.PageHeaderButtons)
                return true;
            return base.GetHitTest(point);
        }

        public OpTabControl TabControl
        {
            get { return Control as OpTabControl; }
        }

        /// <summary>
        /// The selection type is always replaced with NotSelected, because the selected glyphs
        /// destroy the tab glyphs.
        /// </summary>
        public override GlyphCollection GetGlyphs(GlyphSelectionType selectionType)
        {
            return base.GetGlyphs(GlyphSelectionType.NotSelected);//za każdym razem NotSelected, bo selected niszczy glyphy tabów
        }
    }
}
