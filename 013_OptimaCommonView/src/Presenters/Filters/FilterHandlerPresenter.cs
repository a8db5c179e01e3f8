using System;
using System.Linq;
using System.Collections.Generic;
using Optima.Common.Logic;
using Optima.Common.Logic.Filters;
using Optima.Common.View.Filters;
using Optima.Common.View.Presenters;
using Optima.Common.View.ViewResources;
using Optima.Common.Logic.Filters.Parser;
using Optima.Common.DataAccess;
using Optima.Common.Logic.Messages;
using Optima.Common.SqlValidator;
using Optima.Common.Messages;
using Optima.Common.DataAccess.Querying;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.View.Properties;

namespace Optima.Common.View.Presenters.Filters
{
    /// <summary>
    /// Handles the selection of one of the filters or the selection of the "no filter".
    /// </summary>
    public class FilterHandlerPresenter : FilterPresenterBase<IFilterView>
    {
        /// <summary>
        /// The saved, built-in SQL where clause.
        /// </summary>
        private string filterWhereClause;

        #region Parser, parameters and queried fields

        /// <summary>
        /// List of filter parameters
        /// </summary>
        private List<FilterOperand> filterParameters;

        /// <summary>
        /// Built from the selected advanced filter and read when parameter values are asked for and
        /// saved; set back to null once the parameter values have been applied.
        /// </summary>
        DynamicExpressionManager dynamicExpressionManager;

        /// <summary>
        /// The parser.
        /// </summary>
        private IFilterParser parser;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="FilterHandlerPresenter"/> class.
        /// </summary>
        /// <param name="filterView">The filter view.</param>
        public FilterHandlerPresenter(IFilterView filterView) : base(filterView)
        {
            // Starts empty so SelectedFilterExpression never returns null before a filter is
            // applied.
            this.filterWhereClause = string.Empty;
        }


        /// <summary>
        /// Set event handlers in a filter list
        /// </summary>
        /// <param name="listView"></param>
        public void LookupFilter(IListaFiltrowView listView)
        {
            // Each of these handlers is removed again in ListViewDisposed, so the list view does
            // not have to release them itself.
            listView.Disposed += ListViewDisposed;
            listView.InitializeFilters += ListViewInitializeFilters;
            listView.ItemAccepted += View_SelectedFilterChanged;
            listView.ChoiceCancelled += ListViewChoiceCancelled;
        }

        #region Methods of IFilterPresenter Members

        /// <summary>
        /// Ustal the field values in the filter.
        /// </summary>
        /// <param name="view">View.</param>
        public void GetParameterValues(IUstalParametryFiltraView view)
        {
            if (View.SelectedFilter != null)
            {
                // Advanced filters take their parameters from the dynamic expression manager,
                // while filters in the older format take them from the parser's operand list.
                if (View.SelectedFilter.IsAdvanced)
                {
                    view.DynamicExpressionManager = this.dynamicExpressionManager; // może być w tym momencie null!
                    view.DynamicParameterList = this.dynamicExpressionManager.DynamicParameters.Values.ToList();
                }
                else
                {
                    view.ParameterList = this.filterParameters; // może być w tym momencie null!
                }
                view.Filter = View.SelectedFilter;
                // FilterParameterSaved runs when the parameter view is saved and closed, and
                // builds the final expression from the values that were entered.
                view.Saved += SavedFilter.OnSavedAndClosed(FilterParameterSaved);
            }
        }

        /// <summary>
        /// Gets the selected filter expression.
        /// </summary>
        /// <value>The selected filter expression.</value>
        public override string SelectedFilterExpression
        {
            get
            {
                return this.filterWhereClause;
            }
        }

        /// <summary>
        /// Sets the filter expression.
        /// </summary>
        /// <value>The filter expression.</value>
        protected string FilterExpression
        {
            set
            {
                // Null is not accepted here, because Trim would throw on it. A blank value is
                // stored as empty, and anything else is wrapped in brackets. For example, " a=1 "
                // becomes "(a=1)", so it can be joined safely with other conditions.
                string v = value.Trim();
                if (!string.IsNullOrEmpty(v))
                {
                    v = "(" + v + ")";
                }
                this.filterWhereClause = v;
            }
        }
        #endregion


        /// <summary>
        /// Called when filters are initialized.
        /// </summary>
        /// <param name="args">Filter event arguments.</param>
        public override void OnFiltersInitialized(FilterEventArgs args)
        {
            FilterManager = args.FilterManager;
            if (FilterManager != null)
            {
                // The parser must be set before a filter in the older format is validated, because
                // ValidateAndPrepareFilterSelected uses it.
                this.parser = FilterManager.FilterContext.Parser;
            }
            base.OnFiltersInitialized(args);
            // This is subscribed only after the base has loaded the filter list.
            View.FilterApply += ViewFilterApply;
        }

        /// <summary>
        /// Called after a filter has been saved.
        /// </summary>
        protected override void FilterSaved()
        {
            base.FilterSaved();
            // The newly saved filter was already put in View.SelectedFilter by the base handler,
            // so it is applied straight away.
            UseSelectedSaveFilter();
        }

        /// <summary>
        /// Called after presenter is created.
        /// </summary>
        protected override void OnLoad()
        {
            base.OnLoad();
            if (FilterManager != null)
            {
                // CheckStandardFilter runs before SelectedFilter is read, so the filter that comes
                // back here is the one the manager has settled on.
                FilterManager.CheckStandardFilter();
                if (FilterManager.SelectedFilter != null)
                {
                    // This forces UseSelectedSaveFilter to go through the saved-filter path
                    // instead of just re-sending the current expression.
                    View.NeedRefreshSimpleFilter = true;
                    View.SelectedFilter = FilterManager.SelectedFilter;
                    UseSelectedSaveFilter();
                }
            }
        }

        /// <summary>
        /// Check previously set filter its timeliness and validity, the action this filter has to do and its change the expression.
        /// </summary>
        private void SqlFilterChanged(bool i_IsAdvanced)
        {

            // The view validates the expression by running it. If it is valid, nothing more needs
            // to be done.
            FilterChangedEventArgs args = new FilterChangedEventArgs(SelectedFilterExpression, i_IsAdvanced, View.ForceFilterApply);
            this.View.OnFilterChanged(args);
            if (args.IsValid == true)
            {
                this.View.FilteringApplied();
                return;
            }


            // The filter clause is not OK
            string errorMessage;
            // This only adds a syntax detail message. The fallback to no filter below runs whether
            // or not validation fails.
            if (!SqlValidator.SqlValidator.ValidateSqlQuery(SelectedFilterExpression, out errorMessage))
            {
                Context.MessageShower.ShowMessage(OptimaMessageId.OIL_FILTERNOTAPPLICABLE, new MessageParameter(MessageParameters.First, errorMessage));
            }

            if (FilterManager != null && View.SelectedFilter != null)
            {
                // The user may delete the filter that cannot be used. Either way, the list then
                // falls back to having no filter.
                if (Context.MessageShower.ShowMessage(MessageType.Question, Properties.Resources.FilterHandlerPresenter_Uzycie_filtra_nie_jest_mozliwe, CommonViewResources.questionU, MessageButtons.YesNo) == ViewResult.OK)
                    FilterManager.DeleteFilter(View.SelectedFilter);
            }

            // Second pass: an empty expression with IsAdvanced false, so the list is shown without
            // any filter.
            FilterExpression = string.Empty;
            args = new FilterChangedEventArgs(SelectedFilterExpression, false, View.ForceFilterApply);
            this.View.OnFilterChanged(args);

            this.View.FilteringApplied();
        }

        /// <summary>
        /// Checks previously set filter for timeliness and validity, the action this filter has to do and change the expression.
        /// </summary>
        private void UseSelectedSaveFilter()
        {
            // If no refresh was requested, the current expression is only sent to the view again.
            if (!View.NeedRefreshSimpleFilter)
            {
                SqlFilterChanged(false);
                return;
            }

            if (View.SelectedFilter != null)
            {
                View.CurrentFilterKind = FilterKind.SavedFilter;
                ValidateAndPrepareFilterSelected(View.SelectedFilter);
                return;
            }

            // With no saved filter, the text typed in the filter field becomes a search across
            // every filtered field.
            if (!String.IsNullOrEmpty(View.FilterExpression))
            {
                // From the field Filter  
                View.CurrentFilterKind = FilterKind.SimpleFilter;
                FilterExpression = PrepareSimpleFilter(View.FilterExpression.Trim());
                SqlFilterChanged(false);
                return;
            }

            // From the field Filter                                
            View.CurrentFilterKind = FilterKind.SimpleFilter;
            FilterExpression = string.Empty;
            SqlFilterChanged(false);
        }

        private void ValidateAndPrepareFilterSelected(IFilter filter)
        {
            if (filter.IsAdvanced)
            {
                try
                {
                    // The manager is created again for each selection. The parameter values stored
                    // for this filter and list are loaded by passing true.
                    this.dynamicExpressionManager = FilterManager.CreateDynamicExpressionManager(filter.SQLExpression);

                    this.dynamicExpressionManager.RecomputeDynamicParametersWithinFilterArea(true,
                        filter.IsStandard, FilterManager.FilterContext.ProcedureId.ToString(), FilterManager.FilterContext.ListName, filter.Name);

                    string SQLExprWithNoTextVars = this.dynamicExpressionManager.WstawZmienneTekstowe(filter.SQLExpression);
                    if (this.dynamicExpressionManager.DynamicParameters != null)
                    {
                        // A parameter with ID "x" needs user input. The expression is finished
                        // later in FilterParameterSaved, so nothing is applied now.
                        if (this.dynamicExpressionManager.DynamicParameters.Values.Count(dp => dp.ID == "x") > 0)
                        {
                            View.AskForFilterParameter();
                            return;
                        }
                    }
                    FilterExpression = this.dynamicExpressionManager.Compute(SQLExprWithNoTextVars, this.dynamicExpressionManager.DynamicParameters, null);
                }
                catch(Exception e)
                {
                    // Any failure while preparing the filter falls through to SqlFilterChanged
                    // with an empty expression, so the list is shown unfiltered.
                    Context.MessageShower.ShowMessage(e);
                    FilterExpression = string.Empty;
                }
            }
            else // zgodność z wyrażeniami w starszym formacie
            {
                // If the filter is parametrized, then an open form allows you to fill in the formattings with notes
                this.filterParameters = this.parser.GetParametersFromExpression(filter.SQLExpression);
                // A filter with parameters is applied only after the user enters the values.
                if (this.filterParameters.Count > 0)
                {
                    View.AskForFilterParameter();
                    return;
                }
                FilterExpression = filter.SQLExpression;                
            }

            SqlFilterChanged(filter.IsAdvanced);
        }

        /// <summary>
        /// Prepares the simple filter.
        /// </summary>
        /// <param name="filter"></param>
        /// <returns>Gives the filter value.</returns>
        private string PrepareSimpleFilter(string filter)
        {
            string[] filteredFields = View.FilteredFields.ToArray();

            string[] expressions = FilterExpressionParser.ParseFilterExpression(filter);

            IFilterCondition fc = Context.Data.Where;

            // Every field is combined with every expression using OR. For example, 2 fields and 3
            // expressions give 6 Contains conditions.
            foreach (string field in filteredFields)
            {
                foreach (string expression in expressions)
                {
                    fc = fc.Contains(field, expression).Or;
                }
            }

            // Cancel drops the trailing Or left open by the last iteration. If there are no fields
            // or no expressions, the result is empty and so is the filter.
            string result = fc.Cancel().ToString();
            return (!string.IsNullOrEmpty(result)) ? "(" + result + ")" : string.Empty;
        }

        #region Event handlers

        /// <summary>
        /// Handler of event SelectedFilterChanged dla widoku IListaFiltrowView.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="args">Event arguments.</param>
        private void View_SelectedFilterChanged(object sender, EventArgs args)
        {
            // The cast result is not checked for null, so this handler must only be subscribed on
            // an IListaFiltrowView.
            IFilter FilterSave = (sender as IListaFiltrowView).SelectedFilter;
            if (FilterSave != null)
            {

                View.NeedRefreshSimpleFilter = true;
                View.SelectedFilter = FilterSave;
                UseSelectedSaveFilter();
            }
        }

        /// <summary>
        /// Called when the user cancels the filter list view.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="args">Event arguments.</param>
        private void ListViewChoiceCancelled(object sender, EventArgs args)
        {
            // Closing the list without a choice re-applies whatever filter is still selected.
            View.NeedRefreshSimpleFilter = true;
            UseSelectedSaveFilter();
        }

        /// <summary>
        /// Parameter Saved.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="args">Event arguments.</param>
        private void FilterParameterSaved(object sender, EventArgs args)
        {
            IUstalParametryFiltraView view = sender as IUstalParametryFiltraView;

            if (View.SelectedFilter != null)
            {
                IFilter selectedFilter = View.SelectedFilter;
                if (selectedFilter.IsAdvanced)
                {
                    string filter = string.Empty;
                    try
                    {
                        // Entered values are saved before recomputing with false, so the
                        // recomputed parameters show what was just saved.
                        foreach (DynamicParameter dp in this.dynamicExpressionManager.DynamicParameters.Values)
                            dp.SaveValueInRegistryFiltersArea(selectedFilter.IsStandard,
                                                              FilterManager.FilterContext.ProcedureId.ToString(),
                                                              FilterManager.FilterContext.ListName,
                                                              selectedFilter.Name);
                        this.dynamicExpressionManager.RecomputeDynamicParametersWithinFilterArea(false,
                            selectedFilter.IsStandard,
                            FilterManager.FilterContext.ProcedureId.ToString(),
                            FilterManager.FilterContext.ListName,
                            selectedFilter.Name);
                        filter = this.dynamicExpressionManager.Compute(
                            this.dynamicExpressionManager.WstawZmienneTekstowe(selectedFilter.SQLExpression),
                            this.dynamicExpressionManager.DynamicParameters,
                            null);
                    }
                    catch (ArgumentException ex)
                    {
                        Context.MessageShower.ShowMessage(ex);
                        return;
                    }

                    FilterExpression = filter.Trim();
                    SqlFilterChanged(true);
                    // This is cleared after applying, so a later parameter prompt needs a new
                    // selection to rebuild the manager.
                    this.dynamicExpressionManager = null;
                }
                else // zgodność z wyrażeniami w starszym formacie
                {                    
                    // The view from the sender is used here without a null check, so this handler
                    // must only be attached to an IUstalParametryFiltraView.
                    string filter = this.parser.SetParameterValues(selectedFilter.SQLExpression,
                                                                      view.ParameterValues,
                                                                      DataContext.FieldValueConverter);
                    FilterExpression = filter;
                    SqlFilterChanged(true);
                    this.filterParameters = null;
                }
            }
        }

        /// <summary>
        /// Called when filters are initialized.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="args">Event arguments.</param>
        private void ListViewInitializeFilters(object sender, FilterEventArgs args)
        {
            // The list view shares this presenter's filter manager instead of creating its own.
            args.FilterManager = FilterManager;
        }

        /// <summary>
        /// Called after view has been disposed.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="args">Event arguments</param>
        private void ListViewDisposed(object sender, EventArgs args)
        {
            // ListView doesn't have to release its references itself (is's troublesome due to DevExpress library)
            IListaFiltrowView listView = sender as IListaFiltrowView;
            if (listView != null)
            {
                listView.Disposed -= ListViewDisposed;
                listView.InitializeFilters -= ListViewInitializeFilters;
                listView.ItemAccepted -= View_SelectedFilterChanged;
                listView.ChoiceCancelled -= ListViewChoiceCancelled;
            }
        }

        /// <summary>
        /// Called when user clicks apply in the filter panel.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguments</param>
        private void ViewFilterApply(object sender, EventArgs e)
        {
            UseSelectedSaveFilter();
        }

        #endregion

    }//class FilterHandlerPresenter
}//ns
