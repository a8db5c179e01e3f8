/*
 * Clipboard options for banded grids whose only change is calling the library base constructor
 * with true.
 */
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Utils;

namespace Priteno.Common.View.WinForms.Controls.GridViews.Options.Banded
{
    public class OpBandedGridOptionsClipboard : GridOptionsClipboard
    {
        public OpBandedGridOptionsClipboard() : base(true)
        {
        }
    }
}; 
