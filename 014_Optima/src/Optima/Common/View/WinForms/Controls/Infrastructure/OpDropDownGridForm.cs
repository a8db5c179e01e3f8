/*
 * Popup form for OpDropDownGrid that changes the result value and Enter and cancel-autocomplete
 * key handling, and lets the owner hold back display-filter updates. Between
 * LockUpdateDisplayFilter and UnLockUpdateDisplayFilter, filter updates are only stored, and each
 * one overwrites the last. On unlock the stored filter is applied only if it is not empty. So an
 * empty filter received while locked discards an earlier pending filter and applies nothing.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Popup;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    public class OpDropDownGridForm : DevExpress.XtraEditors.Popup.PopupGridLookUpEditForm
    {
        private string pendingDisplayFilter;
        private bool isUpdateDisplayFilterLocked;

        public OpDropDownGridForm(OpDropDownGrid dropDownGrid) : base(dropDownGrid)
        {
            this.pendingDisplayFilter = string.Empty;
            this.isUpdateDisplayFilterLocked = false;
        }

        public override object ResultValue
        {
            get
            {
                int focusedRowHandle = base.View.FocusedRowHandle;
                // -2147483648 is int.MinValue, the DevExpress grid's invalid row handle. With no
                // focused row, the result is null rather than the base value.
                if (focusedRowHandle == -2147483648)
                {
                    return null;
                }
                return base.ResultValue;
            }
        }

        public override void ProcessKeyDown(KeyEventArgs e)
        {
            // Enter while the popup itself lacks focus completes the owner's auto search before
            // the base processes the key.
            if (!this.Focused && (e.KeyData == Keys.Return))
            {
                OpDropDownGrid ownerEdit = base.OwnerEdit as OpDropDownGrid;
                if (ownerEdit != null)
                {
                    ownerEdit.FinishAutoSearch();
                }
            }
            base.ProcessKeyDown(e);
            // Only a key the base left unhandled triggers removal of the selected text.
            if (!e.Handled && (e.KeyData == OpDropDownGrid.CancelAutoCompleteKey))
            {
                OpDropDownGrid grid2 = base.OwnerEdit as OpDropDownGrid;
                if (grid2 != null)
                {
                    grid2.DeleteSelectedText();
                }
            }
        }

        public void LockUpdateDisplayFilter()
        {
            this.isUpdateDisplayFilterLocked = true;
        }

        public void UnLockUpdateDisplayFilter()
        {
            this.isUpdateDisplayFilterLocked = false;
            if (!string.IsNullOrEmpty(this.pendingDisplayFilter))
            {
                // Applied through the base directly, so the lock check is not repeated.
                base.UpdateDisplayFilter(this.pendingDisplayFilter);
                this.pendingDisplayFilter = string.Empty;
            }
        }

        protected override void UpdateDisplayFilter(string displayFilter)
        {
            if (!this.isUpdateDisplayFilterLocked)
            {
                base.UpdateDisplayFilter(displayFilter);
                // A filter applied directly replaces any pending one, which is therefore cleared.
                this.pendingDisplayFilter = string.Empty;
            }
            else
            {
                this.pendingDisplayFilter = displayFilter;
            }
        }
    }
}
