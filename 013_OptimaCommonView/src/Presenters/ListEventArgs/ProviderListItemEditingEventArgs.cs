/*
 * Arguments for editing a row in a data-provider list. They keep the row, expose the view as
 * IEditByKeyView, and carry a visibility flag that is seeded by the caller and can be changed by
 * handlers.
 */
using System.Data;

namespace Optima.Common.View.Presenters.ListEventArgs
{
    public class ProviderListItemEditingEventArgs : BasicListItemEditingEventArgs
    {
        #region Fields
        private readonly DataRow _row;
        private bool _checkItemVisibility;
        #endregion
        #region Constructors
        public ProviderListItemEditingEventArgs(IEditByKeyView editView, EditCause editCause, ListEditMode editMode,
             DataRow row, bool checkItemVisibility)
            : base(editView, editCause, editMode, row)
        {
            _checkItemVisibility = true;
            _row = row;
            // The caller's value replaces the true default, so the constructor argument is what
            // handlers first see.
            _checkItemVisibility = checkItemVisibility;
        }
        #endregion
        #region Properties
        public DataRow Row { get { return _row; } }
        /// <summary>
        /// Hides the base EditView with a read-only cast to IEditByKeyView, matching the
        /// constructor's parameter type.
        /// </summary>
        public new IEditByKeyView EditView { get { return (IEditByKeyView)base.EditView; } }
        /// <summary>
        /// Sprawdzanie ListAccessRule.ItemVisible, czy obiekt jest wyświetlany na liście.
        /// </summary>
        public bool CheckItemVisibility
        {
            // Read later by ProviderListItemEditedEventArgs when it is built from these arguments.
            get { return _checkItemVisibility; }
            set { _checkItemVisibility = value; }
        }
        #endregion
    }
}
