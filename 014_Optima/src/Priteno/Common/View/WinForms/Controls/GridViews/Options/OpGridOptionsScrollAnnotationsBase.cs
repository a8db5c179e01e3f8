using DevExpress.XtraGrid.Views.Grid;

namespace Priteno.Common.View.WinForms.Controls.GridViews.Options
{
    public class OpGridOptionsScrollAnnotationsBase : GridOptionsScrollAnnotations
    {
        #region OpGridOptionsScrollAnnotationsBase

        /// <summary>
        /// Binds scroll annotations to the application's own grid view base rather than any
        /// GridView.
        /// </summary>
        public OpGridOptionsScrollAnnotationsBase(OpGridViewBase view)
            : base(view)
        {

        }

        #endregion
    }
}
