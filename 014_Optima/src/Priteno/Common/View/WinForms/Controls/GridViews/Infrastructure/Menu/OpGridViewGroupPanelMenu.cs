/*
 * Subclasses the DevExpress grid group-panel context menu so that it can be built from an
 * OpGridViewBase. The constructor passes the view straight to the base class and adds no behaviour
 * of its own.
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
    public class OpGridViewGroupPanelMenu : GridViewGroupPanelMenu {
        public OpGridViewGroupPanelMenu(OpGridViewBase view)
            : base(view) {
        }
    }
}
