/*
 * Extends the basic deleted-items arguments with the objects that were not deleted, passing the
 * requested items to the base.
 */
namespace Optima.Common.View.Presenters.ListEventArgs
{
    public class ComListItemsDeletedEventArgs : BasicListItemsDeletedEventArgs
    {
        #region Fields
        private readonly object[] _notDeletedItems;
        #endregion
        #region Constructors
        public ComListItemsDeletedEventArgs(object[] items, object[] notDeletedItems)
            : base(items)
        {
            // The array reference is stored as given, so null or an empty array passes through
            // unchanged.
            _notDeletedItems = notDeletedItems;
        }
        #endregion
        #region Properties
        public object[] NotDeletedItems { get { return _notDeletedItems; } }
        #endregion
    }
}
