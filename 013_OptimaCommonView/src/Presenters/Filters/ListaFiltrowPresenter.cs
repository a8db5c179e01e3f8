using Optima.Common.Logic.Filters;
using Optima.Common.Logic.Messages;
using Optima.Common.Messages;
using Optima.Common.View.Filters;
using Optima.Common.View.Presenters;

namespace Optima.Common.View.Presenters.Filters
{
    /// <summary>
    /// Handles the selection of one of the filters or the selection of the "no filter" (in lookup mode).
    /// </summary>
    public class ListaFiltrowPresenter : FilterPresenterBase<IListaFiltrowView>
    {
        /// <summary>
        /// Is the operation accepted.
        /// </summary>
        private bool isConfirmed;

        /// <summary>
        /// Initializes a new instance of the <see cref="ListaFiltrowPresenter"/> class.
        /// </summary>
        /// <param name="view">The view.</param>
        public ListaFiltrowPresenter(IListaFiltrowView view)
            : base(view)
        {
        }

        /// <summary>
        /// Accepts the item.
        /// </summary>
        public void AcceptItem()
        {
            // FilterManager is used without a null check, so it must be set before the user can
            // accept an item.
            if ((View.SelectedFilter != null && FilterManager.CanApplyFilter(View.SelectedFilter)))
            {
                // This records that the choice was accepted, so OnClosed does not also raise
                // ChoiceCancelled.
                isConfirmed = true;
                View.OnItemAccepted();
                // OnItemAccepted fires before Close, so the handler can read SelectedFilter while
                // the view is still open.
                View.Close();
            }
            else
            {
                Context.MessageShower.ShowMessage(OptimaMessageId.OIL_YOUDONTHAVEPERMISSIONUSETHISFILTER);
            }
        }

        /// <summary>
        /// Filters the delete.
        /// </summary>
        public void FilterDelete()
        {
            if (FilterManager != null && View.SelectedFilter != null)
            {
                if (!FilterManager.HasPermissionToDeleteFilter(View.SelectedFilter))
                {
                    Context.MessageShower.ShowMessage(OptimaMessageId.OIL_YOUDONTHAVEPERMISSIONDELETETHISFILTER);
                    return;
                }

                if (Context.MessageShower.ShowMessage(OptimaMessageId.OIL_DELETEFILTER) == ViewResult.OK)
                {
                    IFilter prevFilter;
                    // The index is taken before deletion so that the row at the same position can
                    // be selected afterwards.
                    int filterIndex = FilterManager.GetFilterIndex(View.SelectedFilter);
                    FilterManager.DeleteFilter(View.SelectedFilter);

                    // If the last filter was deleted, the selection moves to the new last one. For
                    // example, deleting index 4 out of 5 selects index 3. An empty list gives -1,
                    // and then nothing is selected.
                    if (filterIndex >= FilterManager.FilterCount)
                        filterIndex = FilterManager.FilterCount - 1;
                    if (filterIndex >= 0)
                    {
                        prevFilter = FilterManager.GetFilterByIndex(filterIndex);
                        if (prevFilter != null)
                            View.SelectedFilter = prevFilter;
                    }
                }
            }
        }

        /// <summary>
        /// Analysis preview mode supported.
        /// </summary>
        protected override bool AnalysisPreviewModeSupported
        {
            get { return false; }
        }

        /// <summary>
        /// Indicates whether all filters should be shown, regardless of whether the user 
        /// has access to them.
        /// </summary>
        protected override bool ShowAllFilters
        {
            get
            {
                // In lookup mode, the list shows filters the user cannot apply. AcceptItem then
                // checks the permission.
                return true;
            }
        }

        /// <summary>
        /// Loads the filter list.
        /// </summary>
        protected override void LoadFilterList()
        {
            if (FilterManager != null)
            {
                // This reloads from storage, so filters added or deleted elsewhere appear before
                // the list is read.
                FilterManager.ReloadFilters();
            }
            base.LoadFilterList();
        }

        /// <summary>
        /// Called when presenter is closed
        /// </summary>
        protected override void OnClosed()
        {
            base.OnClosed();
            if (!isConfirmed)
            {
                View.OnChoiceCancelled();
            }
        }
    }
}
