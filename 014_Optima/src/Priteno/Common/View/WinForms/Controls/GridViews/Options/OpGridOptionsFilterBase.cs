/*
 * Makes the grid's filter editor off by default. The constructor writes false through the base
 * property, and the override sets the designer default to the same value. Only a subclass that
 * supplies the GridView can create it.
 */
using DevExpress.XtraGrid.Views.Grid;
using System.ComponentModel;

// Stood under the Priteno namespace; joined to Optima.Common.View.WinForms.Controls.GridViews.Options, where OpGridViewBase reads it.
using Priteno.Common.View.WinForms.Controls.GridViews.Options;
using Priteno.Common.View.WinForms.Controls.GridViews;
using Priteno.Common.View.WinForms.Controls;
namespace Optima.Common.View.WinForms.Controls.GridViews.Options
{
    public abstract class OpGridOptionsFilterBase : GridOptionsFilter
    {
        #region OpGridOptionsFilterBase

        protected OpGridOptionsFilterBase(GridView gridView)
            : base(gridView)
        {
            base.AllowFilterEditor = false;
        }

        #endregion

        #region AllowFilterEditor

        /// <summary>
        /// This attribute has to match the false set in the constructor. The designer then leaves
        /// false out and writes AllowFilterEditor only when it is true.
        /// </summary>
        [DefaultValue(false)]
        public override bool AllowFilterEditor
        {
            get => base.AllowFilterEditor;
            set => base.AllowFilterEditor = value;
        }

        #endregion
    }
}
