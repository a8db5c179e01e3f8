/*
 * Find options that hide the find panel by default: the constructor sets AllowFindPanel to false
 * and the override's DefaultValue attribute records the same value.
 */
using DevExpress.XtraGrid.Views.Grid;
using System.ComponentModel;

namespace Priteno.Common.View.WinForms.Controls.GridViews.Options.Banded
{
    public class OpBandedGridOptionsFind : GridViewOptionsFind
    {
        public OpBandedGridOptionsFind()
        {
            AllowFindPanel = false;
        }

        [DefaultValue(false)]
        public override bool AllowFindPanel
        {
            get { return base.AllowFindPanel; }
            set { base.AllowFindPanel = value; }
        }
    }
}
