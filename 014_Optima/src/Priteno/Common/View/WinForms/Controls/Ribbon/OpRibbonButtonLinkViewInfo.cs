/*
 * Button link view info that adds the Checked state when the linked item is an OpRibbonButton
 * whose GetForcedDown returns true.
 */
using DevExpress.XtraBars;
using DevExpress.XtraBars.ViewInfo;

using Optima.Common.View.WinForms.Controls.Ribbon;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using OpRibbonButton = Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonButton;
namespace Priteno.Common.View.WinForms.Controls.Ribbon
{
	public class OpRibbonButtonLinkViewInfo : BarButtonLinkViewInfo
	{
		public OpRibbonButtonLinkViewInfo(BarDrawParameters parameters, BarItemLink link) : base(parameters, link)
		{
		}

		protected override BarLinkState CalcLinkState()
		{
			BarLinkState state = base.CalcLinkState();
			OpRibbonButton ribbonButton = Link.Item as OpRibbonButton;

			// Other items, or a false result, keep the base state; a Normal state with forced down
			// becomes Normal | Checked.
			if (ribbonButton != null && ribbonButton.GetForcedDown())
				state |= BarLinkState.Checked;
			return state;
		}
	}
}
