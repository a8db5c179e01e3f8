/*
 * Designer for an OpGroup that has a splitter. The splitter is made separately selectable in the
 * designer, and an OpGroupActionList is added to the smart-tag lists. Outside the WindowsXP and
 * Office2003 looks, one extra snap line is added along the caption text so other controls can
 * align with it.
 */
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Design.Designers.ActionLists;
using OpGroupDesign;

namespace Optima.Common.View.WinForms.Design.Designers
{
	[Localizable(false)]
	public class OpGroupWithSplitterDesigner : CustomizedParentControlDesigner
	{
		OpGroup _gr = null;
		public override void Initialize(System.ComponentModel.IComponent component)
		{
			base.Initialize(component);
			_gr = component as OpGroup;
			// The splitter becomes selectable and editable in the designer as "Splitter".
			EnableDesignMode(_gr.Splitter, "Splitter");
		}

		public override DesignerActionListCollection ActionLists
		{
			get
			{
				DesignerActionListCollection col = new DesignerActionListCollection();
				col.AddRange(base.ActionLists);
				col.Add(new OpGroupActionList(_gr));

				return col;
			}
		}

		public override IList SnapLines
		{
			get
			{
				// In these two styles only the base snap lines are returned, with no caption line.
				if (_gr.LookAndFeel.ActiveStyle == DevExpress.LookAndFeel.ActiveLookAndFeelStyle.WindowsXP || _gr.LookAndFeel.ActiveStyle == DevExpress.LookAndFeel.ActiveLookAndFeelStyle.Office2003)
					return base.SnapLines;

				ArrayList snapLines = base.SnapLines as ArrayList;
				AddTextTop(snapLines);
				return snapLines;
			}
		}

		/// <summary>
		/// Adds at most one line, and none when the caption is hidden. Mapping: Top caption gives a
		/// Top line, Left and Right captions give a Right line, and a Bottom caption gives a Bottom
		/// line. Any other location adds nothing.
		/// </summary>
		protected virtual void AddTextTop(ArrayList snapLines)
		{
			if (_gr.ShowCaption)
			{
				if (_gr.CaptionLocation == Locations.Top)
					snapLines.Add(new SnapLine(SnapLineType.Top, _gr.GetTextTopLine()));

				else if (_gr.CaptionLocation == Locations.Left)
					snapLines.Add(new SnapLine(SnapLineType.Right, _gr.GetTextLeftLine()));

				else if (_gr.CaptionLocation == Locations.Right)
					snapLines.Add(new SnapLine(SnapLineType.Right, _gr.GetTextRightLine()));

				else if (_gr.CaptionLocation == Locations.Bottom)
					snapLines.Add(new SnapLine(SnapLineType.Bottom, _gr.GetTextBottomLine()));
			}
		}
	}
}
