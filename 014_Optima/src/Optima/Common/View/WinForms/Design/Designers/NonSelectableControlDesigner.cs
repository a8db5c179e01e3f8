/*
 * Designer for a control that can never be clicked on the design surface. GetHitTest always
 * returns false, so mouse input at design time goes to the designer and not to the control.
 */
using Framework = System.Windows.Forms;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;
using Optima.Common.View.WinForms.Controls;
namespace Optima.Common.View.WinForms.Design.Designers {
	internal class NonSelectableControlDesigner : ControlDesigner {
		protected override bool GetHitTest(Point point) {
			return false;
		}


		public override GlyphCollection GetGlyphs(GlyphSelectionType selectionType) {
			if(selectionType == GlyphSelectionType.NotSelected) {
				return base.GetGlyphs(selectionType);
			} else {
				GlyphCollection collection = base.GetGlyphs(GlyphSelectionType.Selected);
				// Any selected state asks the base for the Selected glyphs. A set of exactly five
				// is kept whole, and any other count is cut down to its first glyph.
				if(collection.Count == 5) {
					return collection;
				} else return new GlyphCollection(new Glyph[] { collection[0] });
			}
		}
	}
}
