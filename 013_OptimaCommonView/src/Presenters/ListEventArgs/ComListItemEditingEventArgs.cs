/*
 * Carries the state for editing one item in a COM-backed list. Session, collection and item are
 * cached in fields and forwarded to the current edit view on each set. Attaching a different view
 * replays them through OnEditViewChanged. SavableView chooses between the edit view and a
 * separately supplied savable view, based on the edit mode.
 */
using CDNBase;

namespace Optima.Common.View.Presenters.ListEventArgs
{
    public class ComListItemEditingEventArgs : BasicListItemEditingEventArgs
    {
        #region Fields
        private readonly ISavableView _saveView;
        private object _collectionItem;
        private object _item;
        private ICollection _collection;
        private IAdoSession _session;
        #endregion
        #region Constructors
        /// <summary>
        /// The short form uses Form mode with no savable view, so SavableView then returns the edit
        /// view.
        /// </summary>
        public ComListItemEditingEventArgs(IEditCollectionItemView editView, EditCause cause, object listItem)
            : this(editView, cause, ListEditMode.Form, listItem, null)
        {
        }
        public ComListItemEditingEventArgs(IEditCollectionItemView editView, EditCause cause, ListEditMode editMode, 
            object listItem, ISavableView savableView) : base(editView, cause, editMode, listItem)
        {
            // Used by SavableView only when the mode is not Form.
            _saveView = savableView;
        }
        #endregion
        #region Properties
        public object Item
        {
            get { return _item; }
            set
            {
                // Cached first so a view attached later still receives it.
                _item = value;
                if (EditView != null)
                    EditView.Item = _item;
            }
        }
        public object CollectionItem
        {
            get { return _collectionItem; }
            set
            {
                _collectionItem = value;
                // Only seeds Item while Item is null. Example: setting Item to X and then
                // CollectionItem to Y keeps Item at X.
                if (Item == null)
                    Item = _collectionItem;
            }
        }
        public IEditCollectionItemView EditView
        {
            get { return (IEditCollectionItemView)base.EditView; }
            protected internal set
            {
                // A repeated assignment of the same view is ignored; null or a different view
                // triggers the replay.
                if (base.EditView != value)
                {
                    base.EditView = value;
                    OnEditViewChanged();
                }
            }
        }

        /// <summary>
        /// Pushes session, collection and item, in that order, into the new view; unlike the adding
        /// arguments, there are no clone flags to push.
        /// </summary>
        private void OnEditViewChanged()
        {
            if (EditView != null)
            {
                EditView.Session = Session;
                EditView.Collection = Collection;
                EditView.Item = Item;
            }
        }
        /// <summary>
        /// Dla EditForm ItemView, dla EditDialog SaveableView
        /// </summary>
        internal ISavableView SavableView { get { return (EditMode == ListEditMode.Form) ? EditView : _saveView; } }
        /// <summary>
        /// Kolekcja przekazywana do widoku edycji
        /// </summary>
        public ICollection Collection 
        { 
            get { return _collection; }
            set 
            {
                // The field is updated even when no view is attached, and the view picks it up
                // later through OnEditViewChanged.
                _collection = value;
                if (EditView != null)
                    EditView.Collection = _collection; 
            }
        }
        /// <summary>
        /// Sesja przekazywana do komponentów edytora
        /// </summary>
        public IAdoSession Session 
        { 
            get { return _session; } 
            set 
            {
                // Same cache-then-forward rule as Collection.
                _session = value;
                if (EditView != null)
                    EditView.Session = _session; 
            }
        }
        #endregion
    }
}
