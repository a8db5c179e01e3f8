using System;
using Optima.Common.View.Filters;
using Optima.Common.View.Presenters;
using Optima.Common.View.Presenters.Filters;
using Optima.Common.Logic.Filters;
using Optima.Common.Logic;

namespace Optima.Common.View.Presenters.Filters
{
    /// <summary>
    /// Shared filter list handling: it edits, adds and clones filters and reloads the list when the
    /// manager reports a change.
    /// </summary>
    public class FilterPresenterBase<T> : Presenter<T>, IFilterPresenter where T : IFilterViewBase
    {
        private FilterManager filterManager;

        public FilterPresenterBase(T view)
            : base(view)
        {
            // The ListChanged subscription made in OnFiltersInitialized is removed when the view
            // is disposed.
            if (view != null)
                view.Disposed += AfterDestroy;
        }

        /// <summary>
        /// Gets the selected filter expression.
        /// </summary>
        /// <value>The selected filter expression.</value>
        public virtual string SelectedFilterExpression
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Edits the filter.
        /// </summary>
        /// <param name="filterView">The filter view.</param>
        public void FilterEdit(IKonstruktorFiltraView filterView)
        {
            if (filterView != null && filterManager != null)
            {
                filterView.FilterManager = filterManager;
                filterView.Saved += SavedFilter.OnSavedAndClosed(FilterSaved);
                // A clone is edited, so the stored filter stays unchanged until the edit is saved.
                // A selected filter is required here, since it is used without a null check.
                filterView.Filter = View.SelectedFilter.Clone();
            }
        }

        /// <summary>
        /// Adds the filter.
        /// </summary>
        /// <param name="filterView">The filter view.</param>
        public void FilterAdd(IKonstruktorFiltraView filterView)
        {
            if (filterView != null && filterManager != null)
            {
                filterView.FilterManager = filterManager;
                filterView.Filter = filterManager.CreateFilter();
                filterView.Saved += SavedFilter.OnSavedAndClosed(FilterSaved);
            }
        }

        /// <summary>
        /// Clone the filter.
        /// </summary>
        /// <param name="filterView">The filter view.</param>	
        public void FilterClone(IKonstruktorFiltraView filterView)
        {
            if (filterView != null && filterManager != null)
            {
                filterView.FilterManager = filterManager;
                // Copy produces a new filter to save, while Clone in FilterEdit is used for
                // editing the existing one.
                filterView.Filter = View.SelectedFilter.Copy();
                filterView.Saved += SavedFilter.OnSavedAndClosed(FilterSaved);
            }
        }

        /// <summary>
        /// Called when filters are initialized.
        /// </summary>
        /// <param name="args">Filter event arguments.</param>
        public virtual void OnFiltersInitialized(FilterEventArgs args)
        {
            // The manager may be null. In that case there is no list to load and no ListChanged
            // subscription is made.
            filterManager = args.FilterManager;
            if (filterManager != null)
            {
                LoadFilterList();
                // This is subscribed on every call. If it is called twice with the same manager,
                // each list change triggers LoadFilterList twice.
                filterManager.ListChanged += FilterListChanged;
            }
        }

        /// <summary>
        /// Gets or sets the filter manager.
        /// </summary>
        /// <value>The filter manager.</value>
        protected Logic.Filters.FilterManager FilterManager
        {
            get { return filterManager; }
            set { filterManager = value; }
        }

        /// <summary>
        /// Indicates whether all filters should be shown, regardless of whether the user 
        /// has access to them.
        /// </summary>
        protected virtual bool ShowAllFilters
        {
            get { return false; }
        }

        /// <summary>
        /// Called after a filter has been saved.
        /// </summary>
        protected virtual void FilterSaved()
        {
        }

        /// <summary>
        /// Loads the filter list.
        /// </summary>
        protected virtual void LoadFilterList()
        {
            View.FilterList = filterManager.GetFilterList(ShowAllFilters);
        }

        /// <summary>
        /// Called when the user adds or deletes a filter.
        /// </summary>
        protected virtual void OnListChanged()
        {
            if (filterManager != null)
            {
                LoadFilterList();
            }
        }

        /// <summary>
        /// Filtrs the saved.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="args">Event arguments.</param>
        private void FilterSaved(object sender, EventArgs args)
        {
            IKonstruktorFiltraView konstruktorFiltra = (IKonstruktorFiltraView)sender;
            if (filterManager != null)
            {
                // The filter is read again from the manager by its generated id, so the selection
                // holds the stored instance and not the copy being edited.
                View.SelectedFilter = filterManager.GetFilter(konstruktorFiltra.Filter.GeneratedId);
                FilterSaved();
            }
        }

        /// <summary>
        /// Filtrs the list changed.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="args">Event arguments.</param>
        private void FilterListChanged(object sender, EventArgs args)
        {
            OnListChanged();
        }

        /// <summary>
        /// Afters the destroy.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguments.</param>
        private void AfterDestroy(object sender, EventArgs e)
        {
            if (filterManager != null)
            {
                filterManager.ListChanged -= FilterListChanged;
            }
        }
    }
}
