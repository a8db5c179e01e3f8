/*
 * Carries the state for adding one item to a COM-backed list: session, collection, item and clone
 * flags. Each value is cached in a field and also written to the current edit view, so the view
 * ends up with the same values whichever is set first, the view or the values. When a new view is
 * assigned, OnEditViewChanged pushes every cached value into it. SavableView picks which view is
 * saved, depending on the add mode.
 */
namespace Optima.Common.View.Presenters.ListEventArgs
{
    public class ComListItemAddingEventArgs : BasicListItemAddingEventArgs
    {
        private readonly ISavableView _saveView;
        private object _collectionItem;
        /// <summary>
        /// Stays -1 until a caller assigns CollectionItemIndex.
        /// </summary>
        private int _referenceCount = -1;
        private object _item;
        private CDNBase.ICollection _collection;
        private CDNBase.IAdoSession _session;
        private bool _clone;
        private bool _cloneHandled;
        #region Constructors
        public ComListItemAddingEventArgs(IEditCollectionItemView editView, AddCause addCause, ListAddMode addMode, object listItem, ISavableView savableView, object parameter, bool addingSerial)
            : base(editView, addCause, addMode, listItem, addingSerial)
        {
            _saveView = savableView;
            Parameter = parameter;
        }
        #endregion
        #region Methods
        /// <summary>
        /// Replays all five cached values into a newly attached view, so values set before the view
        /// existed are not lost; a null view is skipped.
        /// </summary>
        private void OnEditViewChanged()
        {
            if (EditView != null)
            {
                EditView.Session = Session;
                EditView.Collection = Collection;
                EditView.Item = Item;
                EditView.Clone = Clone;
                EditView.CloneHandled = CloneHandled;
            }
        }
        #endregion
        #region Properties
        /// <summary>
        /// In Lookup mode the edit view itself is returned for saving; in every other mode the
        /// savable view given to the constructor is returned, which may be null.
        /// </summary>
        internal ISavableView SavableView { get { return (AddMode == ListAddMode.Lookup) ? EditView : _saveView; } }
        public IEditCollectionItemView EditView
        {
            get { return (IEditCollectionItemView)base.EditView; }
            protected internal set
            {
                // Assigning the same view again does not replay the cached values; only a
                // different reference, including null, triggers OnEditViewChanged.
                if (base.EditView != value)
                {
                    base.EditView = value;
                    OnEditViewChanged();
                }
            }
        }
        public bool Clone
        {
            get { return _clone; }
            set
            {
                // The field is written before the view is touched, so a view attached later still
                // gets this value from OnEditViewChanged.
                _clone = value;
                if (EditView != null)
                    EditView.Clone = _clone;
            }
        }
        public bool CloneHandled
        {
            get { return _cloneHandled; }
            set
            {
                _cloneHandled = value;
                if (EditView != null)
                    EditView.CloneHandled = _cloneHandled;
            }
        }
        public object CollectionItem
        {
            get { return _collectionItem; }
            set
            {
                _collectionItem = value;
                // Seeds Item only while Item is still null, so an explicitly set Item wins.
                // Example: setting CollectionItem to A and then to B leaves Item at A.
                if (Item == null) Item = _collectionItem;
            }
        }
        public object Item
        {
            get { return _item; }
            set
            {
                _item = value;
                if (EditView != null)
                    EditView.Item = _item;
            }
            
        }
        /// <summary>
        /// Exposes the _referenceCount field directly, with no range check.
        /// </summary>
        internal int CollectionItemIndex { get { return _referenceCount; } set { _referenceCount = value; } }
        /// <summary>
        /// Kolekcja przekazywana do widoku edycji
        /// </summary>
        public CDNBase.ICollection Collection 
        { 
            get { return _collection; }
            set 
            { 
                _collection = value; 
                // With no view yet, only the field changes; OnEditViewChanged forwards it once a
                // view is attached.
                if (EditView != null) EditView.Collection = _collection; 
            }
        }
        /// <summary>
        /// Sesja przekazywana do widoku edycji
        /// </summary>
        public CDNBase.IAdoSession Session 
        { 
            get { return _session; }  
            set 
            { 
                _session = value; 
                // Same cache-then-forward rule as Collection; the view receives null too if null
                // is assigned.
                if (EditView != null) EditView.Session = _session; 
            }
        }
        #endregion
    }
}
