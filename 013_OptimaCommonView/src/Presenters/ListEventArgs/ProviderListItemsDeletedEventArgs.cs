/*
 * Deletion result for a data-provider list, identified by keys. It passes the requested keys to
 * the base as the items and keeps the keys that were not deleted.
 */
namespace Optima.Common.View.Presenters.ListEventArgs
{
    public class ProviderListItemsDeletedEventArgs : BasicListItemsDeletedEventArgs
    {
        #region Fields
        private readonly object[] _keys;
        private readonly object[] _notDeletedKeys;
        #endregion
        #region Constructors
        public ProviderListItemsDeletedEventArgs(object[] keys, object[] notDeletedKeys)
            : base(keys)
        {
            // The same array is stored here and given to the base, so Keys and the base items
            // refer to one array.
            _keys = keys;
            _notDeletedKeys = notDeletedKeys;
        }
        #endregion
        #region Properties
        public object[] Keys { get { return _keys; } }
        public object[] NotDeletedKeys { get { return _notDeletedKeys; } }
        #endregion
    }
}
