/*
 * Specializes OpGridBaseViewInfo for the lookup list view. Its only member is a constructor that
 * forwards the OpGridLookupListView to the base class, so all of its information is inherited.
 */
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Utils;
using DevExpress.XtraGrid.Menu;
using DevExpress.Data;
using DevExpress.XtraGrid.Views.Base;

using Optima.Common.View.WinForms.Controls.GridViews.Infrastructure;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using OpGridLookupListView = Optima.Common.View.WinForms.Controls.GridViews.OpGridLookupListView;
using OpGridBaseViewInfo = Optima.Common.View.WinForms.Controls.GridViews.Infrastructure.OpGridBaseViewInfo;
namespace Priteno.Common.View.WinForms.Controls.GridViews.Infrastructure {
    /// <summary>
    /// Provides information about the data object list view and the view's context.
    /// </summary>
    public class OpGridLookupListViewInfo : OpGridBaseViewInfo {
        /// <summary>
        /// The parameter type restricts construction to OpGridLookupListView instances, and the
        /// view is passed on unchanged.
        /// </summary>
        public OpGridLookupListViewInfo(OpGridLookupListView view)
            : base(view) {
        }
    }
}
