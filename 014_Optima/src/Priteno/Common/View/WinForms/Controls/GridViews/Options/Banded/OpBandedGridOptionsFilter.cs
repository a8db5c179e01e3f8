/*
 * Filter options that disable the filter editor when built and mark false as the default, keeping
 * designer serialization and reset in line with that.
 */
using DevExpress.XtraGrid.Views.Grid;
using System.ComponentModel;

namespace Priteno.Common.View.WinForms.Controls.GridViews.Options.Banded
{
    public class OpBandedGridOptionsFilter : GridOptionsFilter
    {
        public OpBandedGridOptionsFilter(GridView gridView) : base(gridView)
        {
            AllowFilterEditor = false;
        }
        
        [DefaultValue(false)]
        public override bool AllowFilterEditor
        {
            get => base.AllowFilterEditor;
            set => base.AllowFilterEditor = value;
        }
    }
}
