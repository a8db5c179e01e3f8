/*
 * Saved-event arguments for an in-place list edit, carrying the edited item.
 */
namespace Optima.Common.View.Presenters.ListEventArgs
{
    public class EditInPlaceListEventArgs : SavedEventArgs
    {
        #region Fields
        private readonly object _item;
        #endregion
        #region Constructors
        /// <summary>
        /// The value passed to the SavedEventArgs base is always true.
        /// </summary>
        public EditInPlaceListEventArgs(object item)
            : base(true)
        {
            _item = item;
        }
        #endregion
        #region Properties
        public object Item { get { return _item; } }
        #endregion
    }
}
