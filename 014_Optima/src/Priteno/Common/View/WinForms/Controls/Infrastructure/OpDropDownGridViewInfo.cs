/*
 * Extends the grid lookup editor's view info so that focus-rectangle handling goes through
 * PainterHelper, both when deciding whether to draw it and when syncing focus from the editor.
 * When the editor sits in a grid cell with an owner editor, the content is not shrunk for the
 * focus rectangle. RepositoryItemBestFitCorrector adjusts the best-fit size.
 */
using System.Drawing;
using DevExpress.Utils.PropertyGridTools;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
namespace Priteno.Common.View.WinForms.Controls.Infrastructure
{
    public class OpDropDownGridViewInfo : GridLookUpEditBaseViewInfo
    {
        public OpDropDownGridViewInfo(RepositoryItem item) : base(item)
        {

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
            // When editing inside a grid cell, the content rectangle keeps its full size instead
            // of being reduced around a focus frame.
            if ((OwnerEdit != null) && (InplaceType == DevExpress.XtraEditors.Controls.InplaceType.Grid))
            {
                return;
            }
            base.UpdateContentRectByFocusRect();
        }

        public override Size CalcBestFit(Graphics g)
        {
            var result = base.CalcBestFit(g);
            var correctedResult = RepositoryItemBestFitCorrector.CorrectBestFit(result, Owner);
            return correctedResult;
        }
    }
}
