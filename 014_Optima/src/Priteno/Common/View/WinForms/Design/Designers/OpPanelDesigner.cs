/*
 * Shapes design-time feedback for a panel: it offers no snap lines and limits its selection glyphs
 * when selected.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Priteno.Common.View.WinForms.Controls;

namespace Priteno.Common.View.WinForms.Design.Designers
{
	public class OpPanelDesigner : ParentControlDesigner
	{
		public override IList SnapLines
		{
			get
			{
				// An empty list replaces the base lines, so other controls do not snap to this
				// panel.
				return new List<System.Windows.Forms.Design.Behavior.SnapLine>();
			}
		}

		public override System.Windows.Forms.Design.Behavior.GlyphCollection GetGlyphs(System.Windows.Forms.Design.Behavior.GlyphSelectionType selectionType)
		{
			if (selectionType == System.Windows.Forms.Design.Behavior.GlyphSelectionType.NotSelected)
			{
				return base.GetGlyphs(selectionType);
			}

			// Every selected type, SelectedPrimary included, is treated as Selected. If base
			// returns exactly five glyphs they are all kept; otherwise only the first is kept, so
			// base must return at least one.
			var baseGlyphs = base.GetGlyphs(System.Windows.Forms.Design.Behavior.GlyphSelectionType.Selected);

			if (baseGlyphs.Count == 5)
			{
				return baseGlyphs;
			}
			else
				return new System.Windows.Forms.Design.Behavior.GlyphCollection(new[] { baseGlyphs[0] });
		}
	}
}
