using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Grid;
using Priteno.Common.View.WinForms.Controls.GridViews.Views;

namespace Priteno.Common.View.WinForms.Controls.GridViews.Infrastructure.Menu {
    public class OpGridViewGroupPanelMenu : GridViewGroupPanelMenu {
        /// <summary>
        /// Group panel menu for grid views derived from OpGridViewBase.
        /// </summary>
        public OpGridViewGroupPanelMenu(OpGridViewBase view)
            : base(view) {
        }
    }
}
