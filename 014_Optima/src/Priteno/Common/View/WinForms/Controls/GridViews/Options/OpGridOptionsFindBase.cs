/*
 * Makes the grid's find panel off by default. The constructor stores false, and the overridden
 * property declares false as its designer default.
 */
using DevExpress.XtraGrid.Views.Grid;
using System.ComponentModel;

// Stood under the Priteno namespace; joined to Optima.Common.View.WinForms.Controls.GridViews.Options, where OpGridViewBase reads it.
using Priteno.Common.View.WinForms.Controls.GridViews.Options;
using Priteno.Common.View.WinForms.Controls.GridViews;
using Priteno.Common.View.WinForms.Controls;
namespace Optima.Common.View.WinForms.Controls.GridViews.Options
{
    public class OpGridOptionsFindBase : GridViewOptionsFind
    {
        #region OpGridOptionsFindBase

        /// <summary>
        /// The constructor is protected, so only subclasses can create these options.
        /// </summary>
        protected OpGridOptionsFindBase()
            : base()
        {
            base.AllowFindPanel = false;
        }

        #endregion

        #region AllowFindPanel

        /// <summary>
        /// This matches the constructor's false, so the designer writes AllowFindPanel only when it
        /// is true.
        /// </summary>
        [DefaultValue(false)]
        public override bool AllowFindPanel
        {
            get => base.AllowFindPanel;
            set => base.AllowFindPanel = value;
        }

        #endregion
    }
}
