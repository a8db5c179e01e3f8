/*
 * Designer for OpGroup that lets clicks on the group's own button reach the control and offers no
 * snap lines. Outside the NotSelected state it trims the selection glyphs to the first one unless
 * the base supplies exactly five.
 */
using System.Collections;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;
using Optima.Common.View.WinForms.Controls;
using DevExpress.XtraEditors;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;

namespace Optima.Common.View.WinForms.Design.Designers {
	public class OpGroupDesigner : System.Windows.Forms.Design.ParentControlDesigner {
		protected override bool GetHitTest(Point point) {
			Control c;

			// The incoming point is in screen coordinates, so it is converted to the group's
			// client area before the child under it is looked up.
			point = Group.PointToClient(point);
			c = Group.GetChildAtPoint(point);
			if(c == Group.Button)
				return true;
			return base.GetHitTest(point);
		}

		public OpGroup Group {
			get {
				return Control as OpGroup;
			}
		}

		/// <summary>
		/// Returns a new empty list on every call, so the group contributes no snap lines to
		/// alignment.
		/// </summary>
		public override IList SnapLines {
			get {
				return new System.Collections.Generic.List<SnapLine>();
			}
		}
		public override GlyphCollection GetGlyphs(GlyphSelectionType selectionType) {
			if(selectionType == GlyphSelectionType.NotSelected) {
				return base.GetGlyphs(selectionType);
			} else {
				GlyphCollection collection = base.GetGlyphs(GlyphSelectionType.Selected);
				if(collection.Count == 5) {
					return collection;
				} else {
					return new GlyphCollection(new Glyph[] { collection[0] });
				}
			}
		}
	}
}
