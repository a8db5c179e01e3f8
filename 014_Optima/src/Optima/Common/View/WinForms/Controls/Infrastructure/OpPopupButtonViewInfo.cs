/*
 * View info for a popup container editor. Because it is a PopupBaseEditViewInfo, DrawFocusRect
 * resolves to PainterHelper's popup overload, which applies the same AllowFocused and owner-focus
 * check as the base overload. Grid in-place use skips the content adjustment, and best fit adds
 * the column's image and prefix widths.
 */
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using System.Drawing;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    public class OpPopupButtonViewInfo : PopupContainerEditViewInfo
    {
        public OpPopupButtonViewInfo(RepositoryItem item) : base(item) { }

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
