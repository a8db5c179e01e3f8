/*
 * The sublist variant of the editing arguments. It adds a Handled flag and exposes a public
 * EditView setter, and it forwards every constructor argument to the base.
 */
namespace Optima.Common.View.Presenters.ListEventArgs
{
    public class ComSublistItemEditingEventArgs : ComListItemEditingEventArgs
    {
        #region Fields
        private bool _handled;
        #endregion
        #region Constructors
        public ComSublistItemEditingEventArgs(IEditCollectionItemView editView, object listItem, EditCause cause, ListEditMode editMode,
            ISavableView savableView)
            : base(editView, cause, editMode, listItem, savableView)
        {
        }
        #endregion
        #region Properties
        /// <summary>
        /// Starts false; no member in this class reads it.
        /// </summary>
        public bool Handled { get { return _handled; } set { _handled = value; } }
        /// <summary>
        /// A public setter that delegates to the base setter, so session, collection and item still
        /// reach a newly assigned view.
        /// </summary>
        public new IEditCollectionItemView EditView
        {
            get { return base.EditView; }
            set { base.EditView = value; }
        }
        #endregion
    }
}
