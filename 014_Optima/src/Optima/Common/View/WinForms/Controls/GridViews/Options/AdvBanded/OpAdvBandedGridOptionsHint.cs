using Optima.Common.View.WinForms.Controls.GridViews.Options.Banded;

namespace Optima.Common.View.WinForms.Controls.GridViews.Options.AdvBanded
{
    /// <summary>
    /// Advanced banded hint options; adds nothing to the banded base, so it only gives the custom
    /// view its own option type.
    /// </summary>
    public class OpAdvBandedGridOptionsHint : OpBandedGridOptionsHint
    {
        public OpAdvBandedGridOptionsHint()
        {
        }
    }
}
