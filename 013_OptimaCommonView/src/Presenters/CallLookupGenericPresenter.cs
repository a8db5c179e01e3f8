
/*
 * A lookup-list presenter that returns the current row's ID-column value as SelectedItemKey and
 * uses -1 as the key for no choice.
 */
using Optima.Common.View;
using Optima.Common.View.Presenters;
using Optima.Common.View.Presenters.Helpers;




namespace Optima.Common.View.Presenters
{
    public class CallLookupGenericPresenter : Presenter<ICallLookupGenericView>, ILookupListPresenter
    {
        public CallLookupGenericPresenter(ICallLookupGenericView view)
          : base(view)
        {

        }

        #region Standard methods

        protected override bool AnalysisPreviewModeSupported
        {
            get
            {
                return false;
            }
        }

        protected override ActionMode GetCurrentActionMode()
        {
            return this.View.GetActionMode();
        }

        public void AcceptItem()
        {
            // With no current row, the key becomes -1 and the view stays open with no event
            // raised.
            if (this.View.CurrentRow != null)
            {
                this.View.SelectedItemKey = this.View.CurrentRow[this.View.IDCol];
                this.View.OnItemAccepted();
                this.View.Close();
            }
            else this.View.SelectedItemKey = -1;
        }

        public void Cancel()
        {
            // Cancel always clears the key to -1, raises the cancel event and closes, whatever row
            // is current.
            this.View.SelectedItemKey = -1;
            this.View.OnChoiceCanceled();
            this.View.Close();
        }

        #endregion
    }
}
