using EditorButton = DevExpress.XtraEditors.Controls.EditorButton;
using ButtonPredefines = DevExpress.XtraEditors.Controls.ButtonPredefines;
using Priteno.Common.View.WinForms.Controls.GridViews.Views;
using Priteno.Common.View.Util;
using Priteno.Common.View.Reports;
using Priteno.Common.View.WinForms.Controls.GridViews.Binding;
using Priteno.Common.Logic.DataValid;
using log4net;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.Data;

using OpGridListView = Optima.Common.View.WinForms.Controls.GridViews.OpGridListView;
namespace Priteno.Common.View.WinForms.Controls.GridViews.Infrastructure {
    /// <summary>
    /// Provides information about the data object list view and the 
    /// view's context.
    /// </summary>
    public class OpGridListViewInfo : OpGridBaseViewInfo {
        /// <summary>
        /// Creates view info for a list view. Every member is inherited from the base view info, so
        /// this type only narrows the accepted view type.
        /// </summary>
        public OpGridListViewInfo(OpGridListView view)
            : base(view) {
        }
    }
}
