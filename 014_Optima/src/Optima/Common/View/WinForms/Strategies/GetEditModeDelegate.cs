/*
 * Callback that chooses a ListEditMode from the EditCause of an edit.
 */
using Optima.Common.View.Presenters.ListEventArgs;

namespace Optima.Common.View.WinForms.Strategies
{
    public delegate ListEditMode GetEditModeDelegate(EditCause cause);
}
