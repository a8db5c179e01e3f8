/*
 * Records the result of adding a row to a data-provider list. It copies the row and the visibility
 * flag from the adding arguments and reads the new item's key from the edit view.
 */
using System.Data;

namespace Optima.Common.View.Presenters.ListEventArgs
{
    public class ProviderListItemAddedEventArgs : BasicListItemAddedEventArgs
    {
        #region Fields
        private readonly DataRow _row;
        private readonly bool _checkItemVisibility;
        #endregion
        #region Constructors
        public ProviderListItemAddedEventArgs(ProviderListItemAddingEventArgs e, SavedEventArgs ev)
            : base(e, ev)
        {
            _checkItemVisibility = true;
            _row = e.Row;
            // Replaces the true default with the adding arguments' flag, so the earlier assignment
            // never survives.
            _checkItemVisibility = e.CheckItemVisibility;
        }

		#endregion
		#region Properties
		public IEditByKeyView EditView { get { return (IEditByKeyView)base.EditView; } }
        public DataRow Row { get { return _row; } }
        /// <summary>
        /// Read from the view each time it is called rather than stored, so it reflects the view's
        /// key at the time of reading.
        /// </summary>
        public object ItemKey { get { return EditView.ItemKey; } }
        /// <summary>
        /// True only when the flag is set, the view was closed and the add was not serial. Example:
        /// flag true, ViewClosed true, AddingSerial true gives false.
        /// </summary>
        public bool CheckItemVisibility { get { return _checkItemVisibility && ViewClosed && !AddingSerial; } }
        #endregion
    }
}
