/*
 * Specializes OpGridBaseViewInfo for OpGridListView. Its only member is a constructor that hands
 * the view to the base class, so all of its layout and state information is inherited from the
 * base.
 */
using Optima.Common.View.WinForms.Controls.GridViews.Infrastructure;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using EditorButton = DevExpress.XtraEditors.Controls.EditorButton;
using ButtonPredefines = DevExpress.XtraEditors.Controls.ButtonPredefines;
using log4net;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.Data;

using OpGridListView = Optima.Common.View.WinForms.Controls.GridViews.OpGridListView;
using OpGridBaseViewInfo = Optima.Common.View.WinForms.Controls.GridViews.Infrastructure.OpGridBaseViewInfo;
namespace Priteno.Common.View.WinForms.Controls.GridViews.Infrastructure {
    /// <summary>
    /// Provides information about the data object list view and the 
    /// view's context.
    /// </summary>
    public class OpGridListViewInfo : OpGridBaseViewInfo {
        /// <summary>
        /// Because the constructor takes OpGridListView, this info object can only be created for
        /// list views, and other view types cannot be passed in.
        /// </summary>
        public OpGridListViewInfo(OpGridListView view)
            : base(view) {
        }
    }
}
