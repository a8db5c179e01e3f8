/*
 * Drives a list view from a list data provider, builds filter expressions and pushes them into the
 * provider, and handles lookup choice and cancellation. Filtering is wired in the constructor only
 * when the view has a FilterHandler. OnInitialize creates the provider, but ApplyFiltersCore does
 * nothing until AfterLoad sets canApplyFilters_. AfterLoad then validates the obligatory filter,
 * applies filters, gives the provider to the view and restores the selected row. Filter changes
 * coming from the handler are checked by the provider before they are applied.
 */
namespace Optima.Common.View.Presenters
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using Optima.Common.DataAccess;
    using Optima.Common.DataAccess.Querying;
    using Optima.Common.DataAccess.Slowniki.Infrastructure;
    using Optima.Common.Exceptions;
    using Optima.Common.Helpers;
    using Optima.Common.Logic.DynamicParametersLanguage;
    using Optima.Common.Logic.Filters;
    using Optima.Common.View.DynamicParametersLanguage.DynamicVariableSources;
    using Optima.Common.View.Filters;
    using Optima.Common.View.Presenters.Helpers;
    using Optima.Common.View.Presenters.ListEventArgs;
    using Optima.Common.View.Presenters.Strategies;

    public abstract class ProviderListPresenter<T> :
        ProviderListPresenterBase<T>,
        ICustomizableProviderListPresenter,
        ICustomDetailsProviderListPresenter,
        ILookupListPresenter,
        IDataProviderExpressionManager,
        IFilterableProviderListPresenter
        where T : IProviderListView, ILookupListView
    {
        /// <summary>
        /// This is assigned only through the DataProvider setter, which also reapplies filters and
        /// notifies the view.
        /// </summary>
        private IListDataProvider dataProvider_;
        private IRowDeletingStrategy rowDeletingStrategy_;

        /// <summary>
        /// This is null when the view had no FilterHandler at construction, and the members below
        /// check for that.
        /// </summary>
        private readonly FilterManager filterManager_;

        protected ProviderListPresenter(T view)
            : base(view)
        {
            // FilterHandler is checked only here, so a handler set on the view later is not wired.
            if (this.View.FilterHandler != null)
            {
                FilterContext context = this.CreateFilterContext();
                this.filterManager_ = new FilterManager(context);
                this.filterManager_.ObligatoryFilterChanged += this.FilterManagerObligatoryFilterChanged;
                this.filterManager_.LoadDynamicVariables += this.FilterManagerLoadDynamicVariablesEventHandler;
                this.View.FilterHandler.InitializeFilters += this.OnFilterHandlerViewInitialize;
                this.View.FilterHandler.FilterChanged += this.FilterHandlerFilterChanged;
            }
        }

        public bool AllowProviderCustomization
        {
            get { return this.DataProviderForCustomization != null && this.DataProviderForCustomization.AllowCustomization; }
        }

        public ICustomizableListDataProvider DataProviderForCustomization
        {
            get { return this.DataProvider as ICustomizableListDataProvider; }
        }

        public ICustomDetailsDataProvider CustomDetailsDataProvider
        {
            get { return this.DataProvider as ICustomDetailsDataProvider; }
        }

        /// <summary>
        /// When there is a current row, its key goes to the view before acceptance. With no row,
        /// acceptance happens only if the view allows many items, and SelectedItemKey is left
        /// unchanged.
        /// </summary>
        public virtual void AcceptItem()
        {
            DataRow row = this.View.CurrentRow;

            if (row != null)
            {
                this.View.SelectedItemKey = this.dataProvider_.GetRowKey(row);
                this.View.OnItemAccepted();
            }
            else if (this.View.CanAcceptManyItems)
            {
                this.View.OnItemAccepted();
            }
        }

        public virtual void Cancel()
        {
            this.View.OnChoiceCanceled();
        }

        #region IFilterableProviderListPresenter Members

        IFilterableListDataProvider IFilterableProviderListPresenter.FilterableListDataProvider
        {
            get
            {
                return this.DataProvider as IFilterableListDataProvider;
            }
        }

        #endregion

        protected override IListDataProvider DataProvider
        {
            get
            {
                return this.dataProvider_;
            }

            set
            {
                // Only a change of reference counts, so assigning the same provider again neither
                // reapplies filters nor notifies the view.
                if (value != this.dataProvider_)
                {
                    IListDataProvider oldProvider = this.dataProvider_;
                    this.dataProvider_ = value;

                    // Assigning null skips filtering but still tells the view, passing the old
                    // provider.
                    if (this.dataProvider_ != null) this.ApplyFilters(FilterApplyCause.DataSourceCreated, false);
                    if (this.View != null) this.View.OnDataProviderChanged(oldProvider, this.dataProvider_);
                }
            }
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // A provider already set, for example by a derived constructor, is kept. The default
            // CreateDataProvider returns null, which leaves the list without a provider.
            if (this.dataProvider_ == null)
            {
                this.DataProvider = this.CreateDataProvider();
            }
        }

        protected virtual FilterContext CreateFilterContext()
        {
            if (this.View.FilterHandler != null)
            {
                return new FilterContext(
                    this.Context,
                    this.View.ProcedureId,
                    this.View.ListId,
                    this.View.FilterHandler.ListName,
                    this.View.FilterHandler.TableNames);
            }

            return null;
        }

        protected virtual void SetFilterDynamicVariables(FilterDynamicVariablesEventArgs args)
        {
            this.SetParameters(args.Manager);
        }

        protected virtual void OnFilterHandlerViewInitialize(object sender, FilterEventArgs e)
        {
            e.FilterManager = this.filterManager_;
        }

        protected virtual IListDataProvider CreateDataProvider()
        {
            return null;
        }

        protected override FilterManager ActiveFilterManager
        {
            get
            {
                return this.filterManager_;
            }
        }

        protected override IFilterHandlerView ActiveFilterHandler
        {
            get { return this.View.FilterHandler; }
        }

        protected IRowDeletingStrategy RowDeletingStrategy
        {
            get { return this.rowDeletingStrategy_; }
            set
            {
                if (this.rowDeletingStrategy_ != value)
                {
                    this.rowDeletingStrategy_ = value;
                }
            }
        }

        internal override IRowDeletingStrategy CurrentRowDeletingStrategy
        {
            get { return this.RowDeletingStrategy; }
        }

        public override void Delete(object[] keys, bool log)
        {
            base.Delete(keys, log);
        }

        protected virtual string DeleteDescriptionFieldName
        {
            get { return string.Empty; }
        }

        protected override string GetDeleteDescription(object key)
        {
            DataRow row = this.View.GetRow(key);
            return this.GetDeleteDescription(row, key, this.DeleteDescriptionFieldName);
        }

        protected override void OnItemAdding(ProviderListItemAddingEventArgs e)
        {
            // For a clone, the source row's key becomes the edit view's key. When
            // AnonimNaKopiowanym returns true for that key, the add is cancelled.
            if (e.EditView != null && e.EditView.Clone)
            {
                e.EditView.ItemKey = this.dataProvider_.GetRowKey(e.Row);
                if (this.AnonimNaKopiowanym(e.EditView.ItemKey))
                {
                    e.Cancel = true;
                    return;
                }
            }
        }

        protected override void OnItemEditing(ProviderListItemEditingEventArgs e)
        {
            if (e.EditView != null)
            {
                e.EditView.ItemKey = this.dataProvider_.GetRowKey(e.Row);
            }
        }

        protected virtual object GetCurrentKey()
        {
            return this.GetItemKey(this.View.CurrentRow);
        }

        /// <summary>
        /// Filters are applied only with a provider and after AfterLoad. The call is skipped when
        /// the composed filter equals the last one sent, unless forceRefreshData is set. Example:
        /// two FilterChanged events with the same expression and ForceRefresh false cause only one
        /// refresh.
        /// </summary>
        protected override void ApplyFiltersCore(FilterApplyCause cause, bool forceRefreshData)
        {
            if (this.dataProvider_ != null && this.canApplyFilters_)
            {
                string dynamicFilter = this.DynamicFilter;

                if (this.dynamicFilter_ != dynamicFilter || forceRefreshData)
                {
                    this.dataProvider_.ApplyDynamicFilters(dynamicFilter);

                    this.dynamicFilter_ = dynamicFilter;

                    // odświeżenie danych tylko jeśli można filtrować
                    if (this.canApplyFilters_) this.View.RefreshData(false);

                    this.HandleFilterApplied();
                }
            }
        }

        /// <summary>
        /// The result joins with AND the obligatory filter, the view's static filter, the current
        /// filter and CustomFilter. The provider's MandatoryFilter is not part of it.
        /// </summary>
        protected override string DynamicFilter
        {
            get
            {
                string staticFilter = (this.filterManager_ != null) ? this.filterManager_.ObligatoryFilterExpression : string.Empty;

                IFilterBuilder composer = this.DataContext.Where.Condition(staticFilter)
                    .And.Condition(this.View.StaticFilterExpression)
                    .And.Condition(this.View.CurrentFilterExpression)
                    .And.Condition(this.CustomFilter);

                return composer.ToString();
            }
        }

        /// <summary>
        /// ActiveFilter adds the provider's MandatoryFilter to DynamicFilter, but ApplyFiltersCore
        /// sends only DynamicFilter to the provider.
        /// </summary>
        protected override string ActiveFilter
        {
            get
            {
                string mandatoryFilter = (this.dataProvider_ != null) ? this.dataProvider_.MandatoryFilter : string.Empty;

                IFilterBuilder composer = this.DataContext.Where.Condition(this.DynamicFilter)
                    .And.Condition(mandatoryFilter);

                return composer.ToString();
            }
        }

        /// <summary>
        /// When the provider rejects the expression, the handler sees IsValid false and filters are
        /// not applied. Without a provider the check is skipped and filters are applied.
        /// </summary>
        private void FilterHandlerFilterChanged(object sender, FilterChangedEventArgs e)
        {
            // Sprawdzanie filtrów należy robić tutaj, ponieważ w przypadku dodania nowego filtra
            // nie chcemy go automatycznie zastosowywać dopóki aby sprawdzić jego składnię.
            if (e.CheckFilter && this.dataProvider_ != null)
            {
                e.IsValid = this.dataProvider_.CheckFilterIsValid(e.NewFilterExpression);

                if (!e.IsValid)
                {
                    return;
                }
            }

            this.ApplyFilters(FilterApplyCause.FilterChanged, e.ForceRefresh);
        }

        private void HandleFilterApplied()
        {
            // zaraportuj, że zastosowywany jest filtr w widoku
            if (this.View.FilterHandler != null)
            {
                this.View.FilterHandler.NotifyFilterApplied();
            }

            this.View.OnActiveFilterChanged();
        }

        protected virtual void OnBeforeLoadData()
        {
        }

        /// <summary>
        /// SelectedItemKey is cleared once it has been used, so it applies to one load only. If it
        /// is missing or not found, the static search falls back to the closest key, and SearchInfo
        /// is cleared in either case.
        /// </summary>
        protected virtual void OnDataLoaded()
        {
            bool currentRowSet = false;

            if (this.View.SelectedItemKey != null)
            {
                currentRowSet = this.View.SetCurrentItem(this.View.SelectedItemKey);
                this.View.SelectedItemKey = null;
            }

            if (!currentRowSet && this.DataProvider != null &&
                this.View.SearchInfo != null) // wyszukiwanie statyczne
            {
                ProviderListSearchInfoHelper helper = new ProviderListSearchInfoHelper(this.DataContext, this.DataProvider);

                object key = helper.FindClosestKey(this.View.SearchInfo);

                if (key != null)
                {
                    this.View.SetCurrentItem(key);
                }

                this.View.SearchInfo = null;
            }
        }

        /// <summary>
        /// canApplyFilters_ is set first so the ApplyFilters calls below take effect. CheckFilters
        /// runs before ApplyFilters so a rejected obligatory filter is cleared before it goes into
        /// DynamicFilter. The view gets the provider only after the first apply.
        /// </summary>
        internal override void AfterLoad()
        {
            this.canApplyFilters_ = true;

            base.AfterLoad();

            if (this.dataProvider_ != null)
            {
                this.OnBeforeLoadData();

                this.CheckFilters();

                this.ApplyFilters();

                this.View.DataProvider = this.dataProvider_;

                if (this.ApplyFiltersAfterDataCreated)
                {
                    // This second, forced apply runs after the view has received the provider.
                    this.ApplyFilters(FilterApplyCause.AfterDataSourceCreated, true);
                }

                this.OnDataLoaded();
            }
        }

        /// <summary>
        /// The obligatory filter is cleared when the provider rejects it. This runs in AfterLoad
        /// and again whenever the FilterManager reports an obligatory filter change.
        /// </summary>
        private void CheckFilters()
        {
            if (this.dataProvider_ != null && this.filterManager_ != null)
            {
                string staticFilter = this.filterManager_.ObligatoryFilterExpression;

                if (!string.IsNullOrEmpty(staticFilter) &&
                    !this.dataProvider_.CheckFilterIsValid(staticFilter))
                {
                    this.filterManager_.ClearObligatoryFilter();
                }
            }
        }

        /// <summary>
        /// The provider and filter sources are added only when a provider exists. The filter source
        /// gets the FilterHandler only if it implements IDynamicVariableSourceFactory, otherwise
        /// null.
        /// </summary>
        protected override IList<IDynamicVariablesSource> CreateDynamicVariablesSources()
        {
            IList<IDynamicVariablesSource> dynamicVariables = base.CreateDynamicVariablesSources();

            if (this.dataProvider_ != null)
            {
                dynamicVariables.Add(new ProviderListViewDynamicVariableSource(this.dataProvider_, this.View));

                CurrentDynamicVariableSource source = new CurrentDynamicVariableSource(this.View.FilterHandler as IDynamicVariableSourceFactory);

                this.SetFilterDynamicVariablesSource(source);

                dynamicVariables.Add(source);
            }

            return dynamicVariables;
        }

        #region IDataProviderExpressionManager Members

        /// <summary>
        /// The current DataProvider must implement IDataProviderExpressionManager; the arguments
        /// are passed on unchanged.
        /// </summary>
        void IDataProviderExpressionManager.ManageAttributes(
            Dictionary<string, AttributeGridColumnInfo> shownAttributeFieldNames,
            Dictionary<string, AttributeGridColumnInfo> hiddenAttributeFieldNames)
        {
            ((IDataProviderExpressionManager) this.DataProvider).ManageAttributes(
                shownAttributeFieldNames, hiddenAttributeFieldNames);
        }

        void IDataProviderExpressionManager.ChangeExpression(
            string fieldName, AttributeGridColumnInfo columnInfo, bool changeFieldNameSortGroup)
        {
            ((IDataProviderExpressionManager)this.DataProvider).ChangeExpression(
                fieldName, columnInfo, changeFieldNameSortGroup);
        }

        #endregion

        private void FilterManagerObligatoryFilterChanged(object sender, EventArgs e)
        {
            this.CheckFilters();
        }

        private void FilterManagerLoadDynamicVariablesEventHandler(object sender, FilterDynamicVariablesEventArgs e)
        {
            this.SetFilterDynamicVariables(e);
        }

        /// <summary>
        /// This holds the last expression sent to the provider. Because it starts empty, an
        /// unforced apply whose composed filter is also empty is skipped.
        /// </summary>
        private string dynamicFilter_ = string.Empty;
        private readonly StringHelper stringHelper_ = new StringHelper();
        /// <summary>
        /// This stays false until AfterLoad, so setting the provider during initialization does not
        /// filter or refresh the view.
        /// </summary>
        private bool canApplyFilters_ = false;
    }
}
