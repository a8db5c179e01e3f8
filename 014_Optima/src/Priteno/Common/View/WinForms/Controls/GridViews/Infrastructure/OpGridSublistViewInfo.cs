/*
 * Specializes OpGridBaseViewInfo for OpGridSublistView. The constructor forwards the view to the
 * base and is its only member, so all behaviour is inherited.
 */
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;

using Optima.Common.View.WinForms.Controls.GridViews.Infrastructure;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using OpGridSublistView = Optima.Common.View.WinForms.Controls.GridViews.OpGridSublistView;
using OpGridBaseViewInfo = Optima.Common.View.WinForms.Controls.GridViews.Infrastructure.OpGridBaseViewInfo;
namespace Priteno.Common.View.WinForms.Controls.GridViews.Infrastructure {
    public class OpGridSublistViewInfo : OpGridBaseViewInfo {
        /// <summary>
        /// Because the constructor takes OpGridSublistView, only sublist views can create this info
        /// object.
        /// </summary>
        public OpGridSublistViewInfo(OpGridSublistView view)
            : base(view) {
        }
    }
}
