using DevExpress.XtraGrid.Views.Grid;

namespace Priteno.Common.View.WinForms.Controls.GridViews.Options
{
    /// <summary>
    /// Abstract, so hint options come only from a concrete grid-specific subclass.
    /// </summary>
    public abstract class OpGridOptionsHintBase : GridOptionsHint
    {
        #region OpGridOptionsHintBase

        protected OpGridOptionsHintBase()
        {
        }

        #endregion
    }
}
