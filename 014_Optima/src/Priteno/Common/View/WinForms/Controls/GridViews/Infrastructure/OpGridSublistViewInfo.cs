using DevExpress.XtraGrid.Views.Grid;
using Priteno.Common.View.WinForms.Controls.GridViews.Columns;
using Priteno.Common.Logic.DataBinding;
using Priteno.Common.View.WinForms.Controls.GridViews.Binding;
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;
using DevExpress.Utils;
using Priteno.Common.Core.Logic;
using Priteno.Common.Logic.DataValid;
using DevExpress.XtraGrid.Views.Base;

using OpGridSublistView = Optima.Common.View.WinForms.Controls.GridViews.OpGridSublistView;
namespace Priteno.Common.View.WinForms.Controls.GridViews.Infrastructure {
    /// <summary>
    /// View info for a sublist view. It adds no members of its own to the base view info.
    /// </summary>
    public class OpGridSublistViewInfo : OpGridBaseViewInfo {
        public OpGridSublistViewInfo(OpGridSublistView view)
            : base(view) {
        }
    }
}
