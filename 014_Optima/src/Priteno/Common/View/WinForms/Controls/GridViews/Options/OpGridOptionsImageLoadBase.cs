using DevExpress.XtraGrid.Views.Grid;

namespace Priteno.Common.View.WinForms.Controls.GridViews.Options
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
