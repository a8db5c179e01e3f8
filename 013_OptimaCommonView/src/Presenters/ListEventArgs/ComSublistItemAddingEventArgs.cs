/*
 * The sublist variant of the adding arguments. It adds a Handled flag, makes the EditView setter
 * public and widens the rule for when the edit view should be disposed.
 */
using CDNBase;

namespace Optima.Common.View.Presenters.ListEventArgs
{
    public class ComSublistItemAddingEventArgs : ComListItemAddingEventArgs
    {
        #region Fields
        private bool _handled;
        #endregion
        #region Constructors
        public ComSublistItemAddingEventArgs(IEditCollectionItemView editView, object listItem,
            AddCause addCause, ListAddMode addMode, ISavableView savableView, object parameter, bool addingSerial)
			: base(editView, addCause, addMode, listItem, savableView, parameter, addingSerial)
		{
		}
		#endregion
        #region Properties
        /// <summary>
        /// Informuje o tym, że zdarzenie zostało obsłużone przez komisję w podliście
        /// </summary>
        public bool Handled { get { return _handled; } set { _handled = value; } }
        /// <summary>
        /// Hides the base property only to make the setter public; assignments still go through the
        /// base setter, so cached values are replayed into the new view.
        /// </summary>
        public new IEditCollectionItemView EditView
        {
            get { return base.EditView; }
            set { base.EditView = value; }
        }
        /// <summary>
        /// Reports true when the base already does, or when a handler has set Handled; setting
        /// Handled can only add cases, never remove the base's own.
        /// </summary>
        protected override bool ShouldDisposeEditView { get { return base.ShouldDisposeEditView || Handled; } }
        #endregion
    }
}
