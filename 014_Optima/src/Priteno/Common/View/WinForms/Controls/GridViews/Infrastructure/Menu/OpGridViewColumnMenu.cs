using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Grid;
using Priteno.Common.View.WinForms.Controls.GridViews.Views;

namespace Priteno.Common.View.WinForms.Controls.GridViews.Infrastructure.Menu {
    public class OpGridViewColumnMenu : GridViewColumnMenu {
        /// <summary>
        /// Column header menu for grid views derived from OpGridViewBase.
        /// </summary>
        public OpGridViewColumnMenu(OpGridViewBase view)
            : base(view) {
        }
    }
}
