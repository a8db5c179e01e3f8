/*
 * Detail options that turn master view mode off at construction and declare false as its default
 * to match.
 */
using DevExpress.XtraGrid.Views.Grid;
using System.ComponentModel;

namespace Priteno.Common.View.WinForms.Controls.GridViews.Options.Banded
{
    public class OpBandedGridOptionsDetail : GridOptionsDetail
    {
        public OpBandedGridOptionsDetail()
        {
            EnableMasterViewMode = false;
        }

        /// <summary>
        /// Keeps designer serialization and reset consistent with the value the constructor
        /// assigns.
        /// </summary>
        [DefaultValue(false)]
        public override bool EnableMasterViewMode
        {
            get { return base.EnableMasterViewMode; }
            set { base.EnableMasterViewMode = value; }
        }
    }
}
