/*
 * The sublist variant of the added-item arguments; it passes the sublist adding arguments and the
 * saved arguments to the base unchanged.
 */
namespace Optima.Common.View.Presenters.ListEventArgs
{
    public class ComSublistItemAddedEventArgs : ComListItemAddedEventArgs
    {
        #region Constructors
        public ComSublistItemAddedEventArgs(ComSublistItemAddingEventArgs e, SavedEventArgs args)
            : base(e, args)
        {
        }
        #endregion
    }
}
