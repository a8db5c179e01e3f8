using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Dragging;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Priteno.Common.View.WinForms.Controls.Infrastructure;

using Optima.Common.View.WinForms.Controls.GridViews.Infrastructure;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using OpGridBase = Optima.Common.View.WinForms.Controls.Infrastructure.OpGridBase;
namespace Priteno.Common.View.WinForms.Controls.GridViews.Infrastructure
{
    /// <summary>
    /// Enables main view selection sync only while the base class finishes a column drag.
    /// </summary>
    public class OpGridDragManager : GridDragManager
    {
        /// <summary>
        /// Initializes a new instance of the OpGridDragManager class.
        /// </summary>
        /// <param name="view">GridView.</param>
        public OpGridDragManager(GridView view)
            : base(view)
        {
        }

        /// <summary>
        /// Override and wrap the original call, in case of exceptions disable the main view selection sync anyway.
        /// </summary>
        /// <param name="col">GridColumn.</param>
        protected override void EndDragColumnCore(GridColumn col)
        {
            // Null without a grid control or when it is not an OpGridBase; sync is then left
            // untouched.
            OpGridBase gridParent = View != null && View.GridControl != null
                ? View.GridControl as OpGridBase
                : null;
            if (gridParent != null)
            {
                gridParent.EnableMainViewSelectionSync();
            }

            try
            {
                base.EndDragColumnCore(col);
            }
            finally
            {
                // Runs even if the base call throws, so sync never stays enabled after the drag.
                if (gridParent != null)
                {
                    gridParent.DisableMainViewSelectionSync();
                }
            }
        }
    }
}
