/*
 * Grid band for banded grid views that tells its owning OpBandedGridView when its visibility
 * actually changes, and keeps its child bands in an OpGridBandCollection.
 */
using DevExpress.XtraGrid.Views.BandedGrid;
using Priteno.Common.View.WinForms.Controls.GridViews;
using Priteno.Common.View.WinForms.Controls.Infrastructure;

using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using OpBandedGridView = Optima.Common.View.WinForms.Controls.GridViews.OpBandedGridView;
using OpGridBandCollection = Optima.Common.View.WinForms.Controls.Infrastructure.OpGridBandCollection;
namespace Priteno.Common.View.WinForms.Controls
{
    public class OpGridBand : GridBand
    {
        public OpGridBand()
        {
        }

        public override bool Visible
        {
            get
            {
                return base.Visible;
            }
            set
            {
                // The old value is captured so the view is notified only on a real change, after
                // the base setter has applied it; if the band's view is not an OpBandedGridView,
                // no notification is sent.
                var oldValue = base.Visible;
                base.Visible = value;
                if (oldValue != value)
                {
                    var view = View as OpBandedGridView;
                    view?.OnBandVisibilityChanged(this);
                }
            }
        }

        protected override GridBandCollection CreateBandCollection()
        {
            // Child bands of this band are held in an OpGridBandCollection that is given this band
            // as owner and null as the view.
            return new OpGridBandCollection(null, this);
        }
    }
}
