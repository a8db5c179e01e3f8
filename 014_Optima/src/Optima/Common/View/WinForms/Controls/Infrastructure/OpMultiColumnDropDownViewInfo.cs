/*
 * View info for a lookup editor that shows several columns. Focus drawing goes through
 * PainterHelper, which draws the frame only when the item allows focus and the owner editor, if
 * there is one, holds focus. In a grid cell the base content-rectangle adjustment for the focus
 * frame is skipped. Best fit is widened for the grid column.
 */
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using System.Drawing;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    public class OpMultiColumnDropDownViewInfo : LookUpEditViewInfo
    {
        public OpMultiColumnDropDownViewInfo(RepositoryItem item) : base(item) { }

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
            var bestFit = base.CalcBestFit(g);
            return RepositoryItemBestFitCorrector.CorrectBestFit(bestFit, Owner);
        }
    }
}
