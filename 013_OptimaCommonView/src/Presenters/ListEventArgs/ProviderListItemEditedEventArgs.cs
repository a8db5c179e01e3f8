/*
 * Records the result of editing a row in a data-provider list. It copies the row and visibility
 * flag from the editing arguments and optionally a cancelled flag. The key and the serial-edit
 * state are read live from the edit view.
 */
using System.Data;

namespace Optima.Common.View.Presenters.ListEventArgs
{
    public class ProviderListItemEditedEventArgs : BasicListItemEditedEventArgs
    {
        #region Fields
        private readonly DataRow _row;
        private readonly bool _checkItemVisibility;
        private readonly bool _cancelled;
        #endregion
        #region Constructors
        public ProviderListItemEditedEventArgs(ProviderListItemEditingEventArgs e, SavedEventArgs ev) : base(e, ev)
        {
            _checkItemVisibility = true;
            _row = e.Row;
            // The editing arguments' flag overrides the true default set above.
            _checkItemVisibility = e.CheckItemVisibility;
        }
        /// <summary>
        /// Chains to the two-argument constructor, then records whether the edit was cancelled; the
        /// other constructor leaves Cancelled false.
        /// </summary>
        public ProviderListItemEditedEventArgs(ProviderListItemEditingEventArgs e, SavedEventArgs ev, bool cancelled)
            : this(e, ev)
        {
            _cancelled = cancelled;
        }
        #endregion
        #region Properties
        public IEditByKeyView EditView { get { return (IEditByKeyView)base.EditView; } }
        public DataRow Row { get { return _row; } }
        public object ItemKey { get { return EditView.ItemKey; } }
        /// <summary>
        /// Casts the same view to IEditSerialView, so the view must also implement that interface
        /// before this or CheckItemVisibility is read.
        /// </summary>
        public IEditSerialView EditSerialView { get { return (IEditSerialView)EditView; } }
        /// <summary>
        /// Requires the flag, a closed view and a serial result of None. Example: flag true and
        /// view closed, but a serial result other than None, gives false.
        /// </summary>
        public bool CheckItemVisibility { get { return _checkItemVisibility && ViewClosed && EditSerialView.EditSerialResult == EditSerial.None; } }
        public bool Cancelled { get { return _cancelled; } }
        #endregion
    }
}
