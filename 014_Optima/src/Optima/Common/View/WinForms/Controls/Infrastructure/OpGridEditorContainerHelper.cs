/*
 * Editor helper that makes OpGridBase grids take their default editors from
 * OpDefaultEditorsRepository, so automatically chosen cell editors are the application's items
 * with the mask display adjustment.
 */
using DevExpress.XtraGrid;
using DevExpress.XtraEditors.Repository;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    public class OpGridEditorContainerHelper : DevExpress.XtraGrid.GridEditorContainerHelper
    {
        private readonly OpGridBase grid;

        public OpGridEditorContainerHelper(OpGridBase owner) : base((DevExpress.XtraGrid.GridControl)owner)
        {
            grid = owner;
        }

        protected override DevExpress.XtraEditors.Repository.DefaultEditorsRepository CreateDefaultEditorsRepository()
        {
            return new OpDefaultEditorsRepository();
        }
    }
}
