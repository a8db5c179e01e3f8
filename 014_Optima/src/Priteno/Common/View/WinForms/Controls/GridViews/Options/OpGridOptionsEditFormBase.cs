using DevExpress.XtraGrid.Views.Grid;

namespace Priteno.Common.View.WinForms.Controls.GridViews.Options
{
    /// <summary>
    /// Common base for edit form options, keeping the library's defaults unchanged.
    /// </summary>
    public class OpGridOptionsEditFormBase : GridOptionsEditForm
    {
        #region OpGridOptionsEditFormBase

        public OpGridOptionsEditFormBase()
        {

        }

        #endregion
    }
}
