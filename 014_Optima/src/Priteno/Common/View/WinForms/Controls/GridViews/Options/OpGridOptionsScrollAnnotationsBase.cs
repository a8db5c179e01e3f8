using DevExpress.XtraGrid.Views.Grid;

using Optima.Common.View.WinForms.Controls.GridViews.Options;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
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
