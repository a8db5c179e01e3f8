/*
 * The sublist variant of the edited-item arguments; it passes the sublist editing arguments and
 * the saved arguments to the base unchanged.
 */
namespace Optima.Common.View.Presenters.ListEventArgs
{
    public class ComSublistItemEditedEventArgs : ComListItemEditedEventArgs
    {
        #region Constructors
        public ComSublistItemEditedEventArgs(ComSublistItemEditingEventArgs e, SavedEventArgs ev)
            : base(e, ev)
        {
        }
        #endregion
    }
}
