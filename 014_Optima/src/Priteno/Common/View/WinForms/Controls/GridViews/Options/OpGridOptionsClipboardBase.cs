using DevExpress.XtraGrid.Views.Grid;

// Stood under the Priteno namespace; joined to Optima.Common.View.WinForms.Controls.GridViews.Options, where OpGridViewBase reads it.
using Priteno.Common.View.WinForms.Controls.GridViews.Options;
using Priteno.Common.View.WinForms.Controls.GridViews;
using Priteno.Common.View.WinForms.Controls;
namespace Optima.Common.View.WinForms.Controls.GridViews.Options
{
    public class OpGridOptionsClipboardBase : GridOptionsClipboard
    {
        #region OpGridOptionsClipboardBase

        /// <summary>
        /// Passing true keeps clipboard copying on by default for every derived grid.
        /// </summary>
        public OpGridOptionsClipboardBase()
            : base(true)
        {

        }

        #endregion
    }
}
