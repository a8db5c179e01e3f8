/*
 * View info for a multi-line memo editor that allows the focus frame by default, while
 * PainterHelper decides when to draw it. For grid in-place use, AllowDrawFocusRect is tied to the
 * owner's AllowFocused and the content adjustment is skipped. Best fit is widened by
 * RepositoryItemBestFitCorrector.
 */
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using System.Drawing;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    public class OpTextAreaViewInfo : MemoEditViewInfo
    {
        public OpTextAreaViewInfo(RepositoryItem item) : base(item) { }

        public override bool DefaultAllowDrawFocusRect
        {
            get
            {
                return true;
            }
        }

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
            // In a grid cell with an owner editor, the content keeps the rectangle from the base
            // layout instead of being fitted to the focus frame.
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
