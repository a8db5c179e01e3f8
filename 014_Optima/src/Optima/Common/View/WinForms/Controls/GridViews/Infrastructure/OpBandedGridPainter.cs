/*
 * A banded grid painter that adds nothing to BandedGridPainter and passes the view straight to its
 * base constructor.
 */
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.BandedGrid.Drawing;

namespace Optima.Common.View.WinForms.Controls.GridViews.Infrastructure
{
	public class OpBandedGridPainter : BandedGridPainter
	{
		public OpBandedGridPainter(BandedGridView gridView)
			: base(gridView)
		{
		}
	}
}
