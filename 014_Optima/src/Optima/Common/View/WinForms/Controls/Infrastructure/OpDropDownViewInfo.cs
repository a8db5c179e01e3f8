/*
 * Combo box view info that routes focus-rectangle drawing and updates through PainterHelper. It
 * widens the text padding under Flat and UltraFlat, and passes best-fit sizes through
 * RepositoryItemBestFitCorrector.
 */
using DevExpress.XtraEditors.ViewInfo;
using System.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.Utils.Drawing;
using System.Windows.Forms;
using Optima.Common.Helpers;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    public class OpDropDownViewInfo : DevExpress.XtraEditors.ViewInfo.ComboBoxViewInfo
    {
        public override bool DrawFocusRect
        {
            get
            {
                return PainterHelper.DrawFocusRect(this);
            }
        }

        public OpDropDownViewInfo(DevExpress.XtraEditors.Repository.RepositoryItem item) : base(item)
        {
        }

        protected override void UpdateFromEditor()
        {
            base.UpdateFromEditor();
            PainterHelper.UpdateFocusFromEditor(this);
        }

        protected override void UpdateContentRectByFocusRect()
        {
            // For an editor hosted in place in a grid, the base adjustment of the content
            // rectangle by the focus rectangle is skipped, so the cell's content area is left as
            // the base computed it.
            if (this.OwnerEdit != null && this.InplaceType == DevExpress.XtraEditors.Controls.InplaceType.Grid)
                return;

            base.UpdateContentRectByFocusRect();
        }

        protected override System.Windows.Forms.Padding GetTextBoxContentPadding()
        {
            Padding contentPaddings = base.GetTextBoxContentPadding();
            if (this.LookAndFeel.ActiveStyle.In(DevExpress.LookAndFeel.ActiveLookAndFeelStyle.Flat, DevExpress.LookAndFeel.ActiveLookAndFeelStyle.UltraFlat))
            {
                // Adds one unit on each side. For example, a left padding of 2 becomes 3.
                contentPaddings.Left += 1;
                contentPaddings.Right += 1;
            }
            return contentPaddings;
        }

        public override System.Drawing.Size CalcBestFit(System.Drawing.Graphics g)
        {
            Size size = base.CalcBestFit(g);
            // The base best-fit size is adjusted for the owning repository item before it is
            // returned.
            size = RepositoryItemBestFitCorrector.CorrectBestFit(size, Owner);
            return size;
        }
    }
}
