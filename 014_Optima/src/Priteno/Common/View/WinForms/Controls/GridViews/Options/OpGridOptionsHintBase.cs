using DevExpress.XtraGrid.Views.Grid;

// Stood under the Priteno namespace; joined to Optima.Common.View.WinForms.Controls.GridViews.Options, where OpGridViewBase reads it.
using Priteno.Common.View.WinForms.Controls.GridViews.Options;
using Priteno.Common.View.WinForms.Controls.GridViews;
using Priteno.Common.View.WinForms.Controls;
namespace Optima.Common.View.WinForms.Controls.GridViews.Options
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
