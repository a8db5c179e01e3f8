/*
 * Scroll annotation options that can be created only for an OpGridViewBase. The constructor hands
 * that view to the base options and adds no settings of its own.
 */
using DevExpress.XtraGrid.Views.Grid;

using Optima.Common.View.WinForms.Controls.GridViews.Options;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
// Stood under the Priteno namespace; joined to Optima.Common.View.WinForms.Controls.GridViews.Options, where OpGridViewBase reads it.
using Priteno.Common.View.WinForms.Controls.GridViews.Options;
using Priteno.Common.View.WinForms.Controls.GridViews;
using Priteno.Common.View.WinForms.Controls;
namespace Optima.Common.View.WinForms.Controls.GridViews.Options
{
    public class OpGridOptionsScrollAnnotationsBase : GridOptionsScrollAnnotations
    {
        #region OpGridOptionsScrollAnnotationsBase

        /// <summary>
        /// The parameter is typed as OpGridViewBase, not a general view, so these options attach
        /// only to that view type or its subclasses.
        /// </summary>
        public OpGridOptionsScrollAnnotationsBase(OpGridViewBase view)
            : base(view)
        {

        }

        #endregion
    }
}
