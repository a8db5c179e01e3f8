/*
 * Callback that returns the OpEditForm for the given edit-view event arguments.
 */
using Optima.Common.View.Presenters;

namespace Optima.Common.View.WinForms.Strategies
{
    public delegate OpEditForm GetEditViewDelegate(GetEditViewIdEventArgs e);
}
