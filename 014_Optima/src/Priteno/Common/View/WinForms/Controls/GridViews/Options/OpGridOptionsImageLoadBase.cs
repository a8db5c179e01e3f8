using DevExpress.XtraGrid.Views.Grid;

// Stood under the Priteno namespace; joined to Optima.Common.View.WinForms.Controls.GridViews.Options, where OpGridViewBase reads it.
using Priteno.Common.View.WinForms.Controls.GridViews.Options;
using Priteno.Common.View.WinForms.Controls.GridViews;
using Priteno.Common.View.WinForms.Controls;
namespace Optima.Common.View.WinForms.Controls.GridViews.Options
{
    /// <summary>
    /// Common base for image load options, keeping the library's defaults unchanged.
    /// </summary>
    public class OpGridOptionsImageLoadBase : GridViewOptionsImageLoad
    {
        #region OpGridOptionsImageLoadBase

        public OpGridOptionsImageLoadBase()
        {
            
        }

        #endregion
    }
}
