/*
 * Selection options that hide MultiSelect from property browsers while leaving its behavior to the
 * library.
 */
using DevExpress.XtraGrid.Views.Grid;
using System.ComponentModel;

namespace Priteno.Common.View.WinForms.Controls.GridViews.Options.Banded
{
    public class OpBandedGridOptionsSelection : GridOptionsSelection
    {
        /// <summary>
        /// Browsable(false) only hides it in designers; code can still read and set it.
        /// </summary>
        [Browsable(false)]
        public override bool MultiSelect
        {
            get { return base.MultiSelect; }
            set { base.MultiSelect = value; }
        }

        public OpBandedGridOptionsSelection() : base()
        {
        }
    }
}
