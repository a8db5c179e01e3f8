/*
 * Holds a fixed record of a finished COM list edit: edit view, cause, mode, list item, session,
 * collection, collection item, item and parameter, plus whether the view was closed. The first
 * constructor builds it from the editing arguments and the SavedEventArgs. All fields are
 * readonly, so a later change to the editing arguments does not reach this object.
 */
using CDNBase;

namespace Optima.Common.View.Presenters.ListEventArgs
{
    public class ComListItemEditedEventArgs : BasicListItemEditedEventArgs
    {
        #region Fields
        private readonly object _item;
        private readonly object _collectionItem;
        private readonly ICollection _collection;
        private readonly IAdoSession _session;
        #endregion
        #region Constructors
        /// <summary>
        /// Reads every property of the editing arguments at construction time and takes only
        /// ViewClosed from the saved arguments; both arguments must be non-null.
        /// </summary>
        public ComListItemEditedEventArgs(ComListItemEditingEventArgs e, SavedEventArgs args)
            : this(e.EditView, e.EditCause, e.EditMode, e.ListItem, e.Session, e.Collection, e.CollectionItem, e.Item, e.Parameter, args.ViewClosed)
        {
        }

        public ComListItemEditedEventArgs(IEditCollectionItemView editView, EditCause editCause, ListEditMode editMode, object listItem, IAdoSession session, ICollection collection, object collectionItem , object item, object parameter, bool closed)
            : base(editView, editCause, editMode, listItem, parameter, closed)
        {
            _item = item;
            _collection = collection;
            _session = session;
            // All reference fields keep whatever the caller passed, including null.
            _collectionItem = collectionItem;

        }
        #endregion
        #region Properties
        /// <summary>
        /// Casts the base view back to IEditCollectionItemView, the type that both constructors
        /// accept.
        /// </summary>
        public IEditCollectionItemView EditView { get { return (IEditCollectionItemView)base.EditView; } }
        public object CollectionItem { get { return _collectionItem; } }
        public object Item { get { return _item; } }
        public ICollection Collection { get { return _collection; } }
        public IAdoSession Session { get { return _session; } }
        #endregion      
    }
}
