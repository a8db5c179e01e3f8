using DevExpress.XtraGrid.Views.Grid;

namespace Priteno.Common.View.WinForms.Controls.GridViews.Options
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
