/*
 * Tree list scroll info that builds the custom scroll bars, registers both with the default
 * tooltip controller and sets one tooltip text on both. SaveHScrollPos and TryRestoreHScrollPos
 * keep a one-shot horizontal position, and Dispose unregisters the bars.
 */
using System;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Scrolling;

namespace Priteno.Common.View.WinForms.Controls.TreeLists.Infrastructure
{
	public class OpTreeListScrollInfo : ScrollInfo, IDisposable
	{
		private readonly OpTreeHScrollBar horizontalScroll;

		private readonly OpTreeVScrollBar verticalScroll;

		private int? horizontalScrollPos;

		public OpTreeListScrollInfo(TreeList treeList)
			: base(treeList)
		{
			horizontalScroll = null;
			verticalScroll = null;
			horizontalScrollPos = null;
			// The casts hold only if HScroll and VScroll are the bars returned by CreateHScroll
			// and CreateVScroll below.
			horizontalScroll = (OpTreeHScrollBar)HScroll;
			verticalScroll = (OpTreeVScrollBar)VScroll;
			ToolTipController.DefaultController.AddClientControl(VScroll);
			ToolTipController.DefaultController.AddClientControl(HScroll);
		}

		public void SetScrollToolTip(string toolTip)
		{
			verticalScroll.ToolTip = toolTip;
			horizontalScroll.ToolTip = toolTip;
		}

		protected override HScrollBar CreateHScroll()
		{
			return new OpTreeHScrollBar();
		}

		protected override VScrollBar CreateVScroll()
		{
			return new OpTreeVScrollBar();
		}

		public void Dispose()
		{
			ToolTipController.DefaultController.RemoveClientControl(VScroll);
			ToolTipController.DefaultController.RemoveClientControl(HScroll);
		}

		public void SaveHScrollPos()
		{
			horizontalScrollPos = HScrollPos;
		}

		public void TryRestoreHScrollPos()
		{
			// With no saved value this does nothing. After a restore the value is cleared, so a
			// second call is a no-op.
			if (horizontalScrollPos.HasValue)
			{
				HScrollPos = horizontalScrollPos.Value;
				horizontalScrollPos = null;
			}
		}
	}
}
