using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Utils;
using DevExpress.XtraGrid.Menu;
using DevExpress.Data;
using Priteno.Common.View.WinForms.Controls.GridViews.Binding;
using Priteno.Common.Logic.DataBinding;
using Priteno.Common.Logic.DataValid;
using Priteno.Common.View.WinForms.Controls.GridViews.Views;
using DevExpress.XtraGrid.Views.Base;

using OpGridLookupListView = Optima.Common.View.WinForms.Controls.GridViews.OpGridLookupListView;
namespace Priteno.Common.View.WinForms.Controls.GridViews.Infrastructure {
    /// <summary>
    /// Provides information about the data object list view and the view's context.
    /// </summary>
    public class OpGridLookupListViewInfo : OpGridBaseViewInfo {
        /// <summary>
        /// Creates view info for a lookup list view. All behaviour comes from the base view info;
        /// only the accepted view type is narrowed.
        /// </summary>
        public OpGridLookupListViewInfo(OpGridLookupListView view)
            : base(view) {
        }
    }
}
