/*
 * Designer that sends all design-time mouse input to the designer and, when the control is
 * selected, keeps the base selection glyphs only if there are five, otherwise just the first.
 */
using System.ComponentModel.Design;

using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;


namespace DesignerGlyphs
{
    internal class SelectionGlyphDesigner : ControlDesigner
    {
        protected override bool GetHitTest(Point point)
        {
            return false;
        }

        public override GlyphCollection GetGlyphs(GlyphSelectionType selectionType)
        {
            if (selectionType == GlyphSelectionType.NotSelected)
            {
                return base.GetGlyphs(selectionType);
            }
            
            // Selected is requested even for a primary selection, so both kinds of selection get
            // the same glyph set.
            GlyphCollection glyphs = base.GetGlyphs(GlyphSelectionType.Selected);
			if (glyphs.Count == 5)
				return glyphs;
			else
				return new GlyphCollection(new Glyph[] { glyphs[0] });
        }
    }
}
