/*
 * Horizontal DevExpress scroll bar that serves as its own tooltip client. The tooltip controller
 * calls GetObjectInfo, which wraps the ToolTip text. Bounds requests flagged None or All are
 * dropped, so only partial placements reach the base control.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace Priteno.Common.View.WinForms.Controls.TreeLists.Infrastructure
{
	public class OpTreeHScrollBar : DevExpress.XtraEditors.HScrollBar, IToolTipControlClient
	{
		private string toolTip;

		ToolTipControlInfo IToolTipControlClient.GetObjectInfo(Point point)
		{
			ToolTipControlInfo toolTipControlInfo = null;
			// Null or empty text gives null, so no tooltip appears.
			if (!string.IsNullOrEmpty(ToolTip))
			{
				toolTipControlInfo = new ToolTipControlInfo("HScrollHint", ToolTip);
			}
			return toolTipControlInfo;
		}

		bool IToolTipControlClient.ShowToolTips
		{
			get
			{
				return true;
			}
		}

		public string ToolTip
		{
			get
			{
				return toolTip;
			}
			set
			{
				toolTip = value;
			}
		}

		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			if (specified != 0 && specified != BoundsSpecified.All)
			{
				base.SetBoundsCore(x, y, width, height, specified);
			}
		}

		public OpTreeHScrollBar()
		{
			toolTip = string.Empty;
		}
	}
}
