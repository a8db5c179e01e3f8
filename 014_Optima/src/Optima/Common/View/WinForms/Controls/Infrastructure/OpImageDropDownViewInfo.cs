/*
 * View info for an image combo box that takes its focus-frame decision from PainterHelper and
 * widens its best fit by the grid column's image and prefix space. Inside a grid with an owner
 * editor, the focus settings follow the owner and the content rectangle is not adjusted for the
 * focus frame.
 */
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils.Drawing;
using System.Drawing;
using DevExpress.XtraEditors.Controls;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    public class OpImageDropDownViewInfo : ImageComboBoxEditViewInfo
    {
        public OpImageDropDownViewInfo(RepositoryItem item) : base(item) { }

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
            // Runs after the base refresh, so the AllowDrawFocusRect value it sets for grid cells
            // is the one that stays.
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
