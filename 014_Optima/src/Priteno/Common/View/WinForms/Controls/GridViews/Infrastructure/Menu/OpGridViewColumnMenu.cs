/*
 * Subclasses the DevExpress grid column-header context menu so that it can be built from an
 * OpGridViewBase. The constructor passes the view unchanged to the base class and adds no
 * behaviour.
 */
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Grid;

using Optima.Common.View.WinForms.Controls.GridViews.Infrastructure;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
namespace Priteno.Common.View.WinForms.Controls.GridViews.Infrastructure.Menu {
    public class OpGridViewColumnMenu : GridViewColumnMenu {
        public OpGridViewColumnMenu(OpGridViewBase view)
            : base(view) {
        }
    }
}
