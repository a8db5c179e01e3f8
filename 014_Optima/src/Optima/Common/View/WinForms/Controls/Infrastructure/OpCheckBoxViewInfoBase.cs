/*
 * Check-box view info that widens the focus rectangle over the caption and adjusts best-fit size
 * through RepositoryItemBestFitCorrector.
 */
using System.Drawing;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace Optima.Common.View.WinForms.Controls.Infrastructure {
	public class OpCheckBoxViewInfoBase : CheckEditViewInfo {

		public OpCheckBoxViewInfoBase(RepositoryItem item) : base(item) {
		}

		protected override void CalcContentRect(Rectangle bounds) {
			base.CalcContentRect(bounds);
			if (DrawFocusRect && Item.FullFocusRect && CheckInfo.GlyphDrawMode != TextGlyphDrawModeEnum.HideCheck) {
				// Makes the focus rectangle end 2 pixels past the caption's right edge, e.g. focus
				// X 3, caption X 20, width 50 gives width 69, right edge 72.
				fFocusRect.Width = CheckInfo.CaptionRect.Width + CheckInfo.CaptionRect.X - fFocusRect.X + +2;
			}
		}
		public override Size CalcBestFit(Graphics g) {
			Size size = base.CalcBestFit(g);
			size = RepositoryItemBestFitCorrector.CorrectBestFit(size, Owner);
			return size;
		}
	}
}
