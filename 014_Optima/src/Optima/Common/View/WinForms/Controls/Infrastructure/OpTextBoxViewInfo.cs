/*
 * View info for a single-line text editor. After the base refresh from the editor, PainterHelper
 * copies the owner's AllowFocused into AllowDrawFocusRect for grid cells. The focus frame is drawn
 * only when the item allows focus and the owner, if present, contains focus. Best fit grows by the
 * grid column's image and prefix space.
 */
using System.Drawing;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    /// <summary>
    /// Класс, рисующий OpTextBoxEdit.
    /// </summary>
    public class OpTextBoxViewInfo : TextEditViewInfo
    {
        public OpTextBoxViewInfo(RepositoryItem item) : base(item) { }


        protected override void UpdateFromEditor()
        {
            base.UpdateFromEditor();
            PainterHelper.UpdateFocusFromEditor(this);
        }

        public override bool DrawFocusRect
        {
            get
            {
                return PainterHelper.DrawFocusRect(this);
            }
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
