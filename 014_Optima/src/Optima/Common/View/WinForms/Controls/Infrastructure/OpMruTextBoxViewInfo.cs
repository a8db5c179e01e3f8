/*
 * View info for an MRU text editor that follows the same pattern as the other Op view infos.
 * PainterHelper decides when the focus frame is drawn. Grid in-place use skips the base
 * content-rectangle adjustment. Best fit grows by the column's custom image and prefix widths,
 * plus their margins.
 */
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using System.Drawing;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    public class OpMruTextBoxViewInfo : MRUEditViewInfo
    {
        public OpMruTextBoxViewInfo(RepositoryItem item) : base(item) { }

        public override bool DrawFocusRect
        {
            get
            {
                return PainterHelper.DrawFocusRect(this);
            }
        }

        protected override void UpdateFromEditor()
        {
            base.UpdateFromEditor();
            PainterHelper.UpdateFocusFromEditor(this);
        }

        protected override void UpdateContentRectByFocusRect()
        {
            if (OwnerEdit != null && InplaceType == InplaceType.Grid) return;

            base.UpdateContentRectByFocusRect();
        }

        public override Size CalcBestFit(Graphics g)
        {
            // Example: a base width of 80, an image of 16 with margin 2 and a prefix of 10 with
            // margin 4 give 112. The height is unchanged.
            var bestFit = base.CalcBestFit(g);
            return RepositoryItemBestFitCorrector.CorrectBestFit(bestFit, Owner);
        }
    }
}
