/*
 * Specializes OpGridBaseViewHandler for OpGridListView. The constructor only forwards the view to
 * the base handler, and the class declares no other members, so all of its behaviour is inherited.
 */
using DevExpress.XtraGrid.Views.Base;

using Optima.Common.View.WinForms.Controls.GridViews.Infrastructure;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using OpGridBaseViewHandler = Optima.Common.View.WinForms.Controls.GridViews.Infrastructure.OpGridBaseViewHandler;
using OpGridListView = Optima.Common.View.WinForms.Controls.GridViews.OpGridListView;
namespace Priteno.Common.View.WinForms.Controls.GridViews.Infrastructure {
    /// <summary>
    /// Provides the base implementation for controllers for displaying and 
    /// modifying data object lists.
    /// </summary>
    public class OpGridListViewHandler : OpGridBaseViewHandler {
        /// <summary>
        /// Because the parameter is OpGridListView rather than a wider view type, this handler can
        /// only be created for list views.
        /// </summary>
        public OpGridListViewHandler(OpGridListView view)
            : base(view) {
        }
    }
}
