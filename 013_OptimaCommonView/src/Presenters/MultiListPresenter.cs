using System;
using System.Collections.Generic;
using System.Data;
using Optima.Common.DataAccess;
using Optima.Common.View.Presenters.Helpers;
using Optima.Common.View.Presenters.ListEventArgs;
using Optima.Common.View.Presenters.Strategies;
using Optima.Common.Logic.Filters;
using Optima.Common.View.Filters;
using Optima.Common.Helpers;
using Optima.Common.View.DynamicParametersLanguage.DynamicVariableSources;

namespace Optima.Common.View.Presenters
{
    /// <summary>
    /// Prezenter widoku, który prezentuje listę w podstawowym układzie, z uwzględnieniem opierania na różnych źródłach danych.
    /// </summary>
    public abstract class MultiListPresenter<T> : ProviderListPresenterBase<T>,
        ICustomizableMultiListPresenter, IFilterableMultiListPresenter
		where T : IMultiListView, ILookupListView
	{

        #region pola
        
        // wszystkie indywidualne strategie dla wszystkich list       
        private readonly IDictionary<int, IListPartBehavingStrategy> _behavingStrategies;
        // wszystkie indywidualne strategie usuwania dla wszystkich list
        private readonly IDictionary<int, IRowDeletingStrategy> _deletingStrategies;
        //indywidualne źródła danych dla wszystkich list
        private readonly IDictionary<int, IListDataProvider> _dataProviders;
        // indywidualne managery filtrów
        private readonly IDictionary<int, FilterManager> _filterProviders;
        // menadżer filtrów ustawiony w widoku dla wszystkich list (preferowane jest ustawianie go dla danej listy, aby filtr - w tym również dynamiczny - było osobny dla każdej listy)
        private FilterManager _defaultFilterManager;

        // domyślna, niezależna od listy strategia usuwania
        private IRowDeletingStrategy _defaultDeletingStrategy;

        private readonly StringHelper _strHelp = new StringHelper();

        private string _lastDynamicFilter = string.Empty;
        private IListDataProvider _lastLoadedListProvider;

        private List<IFilterHandlerView> _filterHandlers;

        /// <summary>
        /// Lists whose provider was created while another list was active. Their filters are
        /// applied when they become active.
        /// </summary>
        private List<int> notApplyedProviders = new List<int>();
        /// <summary>
        /// Lists whose provider was fetched for customization or filtering (reloadData true).
        /// Filters are reapplied on their next plain fetch while active.
        /// </summary>
        private List<int> notApplyedMandatoryFilters = new List<int>();
        private bool presenterInitied = false;
        #endregion

		/// <summary>
		/// Konstruktor.
		/// </summary>
		/// <param name="view"> Widok, dla którego jest tworzony prezenter.</param>
		protected MultiListPresenter(T view) : base(view)
        {
			_behavingStrategies = new Dictionary<int, IListPartBehavingStrategy>();
			_deletingStrategies = new Dictionary<int, IRowDeletingStrategy>();
            _dataProviders = new Dictionary<int, IListDataProvider>();
            _filterProviders = new Dictionary<int, FilterManager>();
            _filterHandlers = new List<IFilterHandlerView>();
        }

		#region IMultiListPresenter members

		public virtual void AcceptItem()
		{
			var currentRow = View.CurrentRow;
			if (currentRow != null)
			{
				View.SelectedItemKey = this.GetRowKeyForActiveListContextId(currentRow);
				View.OnItemAccepted();
			}
			else if (View.CanAcceptManyItems)
				View.OnItemAccepted();
		}

		public virtual void Cancel()
		{
			View.OnChoiceCanceled();
		}

        #endregion

        #region Interfejs implementowany dla wszystkich okien multislistowych
        /// <summary>
        /// Inicjalizuje ogólną obsługę filtrów
        /// </summary>
        /// <param name="filterView">Pole wprowadzania filtra</param>
        public void InitDefaultFilterHandler(IFilterHandlerView filterView)
        {
            if (filterView != null)
            {
                var filterContext = new FilterContext(Context, View.ProcedureId, filterView.ListID, filterView.ListName, filterView.TableNames);
                _defaultFilterManager = new FilterManager(filterContext);
                _defaultFilterManager.ObligatoryFilterChanged += new EventHandler(defaultFilterManager_ObligatoryFilterChanged);
                _defaultFilterManager.LoadDynamicVariables += new EventHandler<FilterDynamicVariablesEventArgs>(defaultFilterManager_LoadDynamicVariables);
                // Hands the shared default manager to the view when it asks for its filter
                // manager.
                filterView.InitializeFilters += (o, e) => e.FilterManager = _defaultFilterManager;
                filterView.FilterChanged += new EventHandler<FilterChangedEventArgs>(activeFilterHandlerView_FilterChanged);
            }
        }

        /// <summary>
        /// Inicjalizuje ogólną obsługę filtrów dla wskazanego obszaru.
        /// </summary>
        /// <param name="listContextId">Identyfikator obszaru</param>
        /// <param name="filterView">Pole wprowadzania filtra</param>
        public void InitFilterHandler(int listContextId, IFilterHandlerView filterView)
        {          
            if (filterView != null)
            {
                var filterContext = new FilterContext(Context, View.ProcedureId, filterView.ListID, filterView.ListName, filterView.TableNames);
                var filterManager = new FilterManager(filterContext);
                filterManager.ObligatoryFilterChanged += (o, e) => CheckObligatoryFilterValidForList();
                filterManager.LoadDynamicVariables += (o, e) => SetFilterDynamicVariables(e);
                // The lookup happens when the event fires, not at registration. It relies on the
                // Add below having run for this listContextId.
                filterView.InitializeFilters += (o, e) => e.FilterManager = _filterProviders[listContextId];
                // One filter view may serve several lists. This stops its FilterChanged handler
                // from being attached more than once.
                if (!_filterHandlers.Contains(filterView))
                {
                    _filterHandlers.Add(filterView);
                    filterView.FilterChanged += new EventHandler<FilterChangedEventArgs>(activeFilterHandlerView_FilterChanged);
                }
                // Dictionary.Add throws if the same listContextId is registered twice.
                _filterProviders.Add(listContextId, filterManager);
            }
        }

        public IListDataProvider GetDataSource(int listContextId)
        {
            return GetDataProviderForList(listContextId, false);
        }

        /// <summary>
        /// With reloadData true, the provider is only returned and filters are deferred. With
        /// false, filters are applied at once for the active list.
        /// </summary>
        private IListDataProvider GetDataProviderForList(int listContextId, bool reloadData)
        {
            IListDataProvider result = null;       
            bool providerCreatedNow = false;
            if (_dataProviders.ContainsKey(listContextId))
            {
                result = _dataProviders[listContextId];
            }
            else
            {
                result = CreateDataProvider(listContextId);
                if (result != null)
                {
                    providerCreatedNow = true;
                    _dataProviders.Add(listContextId, result);
                    // A provider created for an inactive tab gets no filters now. It is queued so
                    // OnActiveListChanged applies them later.
                    if (listContextId != View.ActiveListContextId)
                        notApplyedProviders.Add(listContextId);
                }
            }

            bool mandatoryFilter = false;
            if(reloadData)
                notApplyedMandatoryFilters.AddIfNotContains(listContextId);
            else
                if (notApplyedMandatoryFilters.Contains(listContextId))
                    mandatoryFilter = true;

            if (result != null)
            {
                // While the active tab is switching, an existing provider is not refiltered here
                // unless it was just created or has a deferred reapply pending. This avoids a
                // double refresh.
                if (listContextId == View.ActiveListContextId && !reloadData && (!View.ActiveListChanging || providerCreatedNow || mandatoryFilter))
                {
                    CheckObligatoryFilterValidForList();
                    ApplyFilters(FilterApplyCause.DataSourceCreated, false);
                    if (mandatoryFilter)
                        notApplyedMandatoryFilters.Remove(listContextId);
                }
            }
            return result;
        }
        public virtual void OnActiveListChanged()
        {
            // Before AfterLoad, or for a queued list, filters are applied now. Otherwise the list
            // is queued, so the next switch back to it applies them.
            if (!presenterInitied || notApplyedProviders.Contains(View.ActiveListContextId))
                ApplyFilters(FilterApplyCause.ContextChanged, false);
            else
                notApplyedProviders.Add(View.ActiveListContextId);
            if (presenterInitied)
                ReCreateDynamicVariablesSources(true);
        }

        public void OnDataLoaded()
        {
            bool itemFound = false;
            if (View.SelectedItemKey != null)
            {
                // A pending selected key takes priority over SearchInfo, and it is consumed
                // whether or not the row was found.
                itemFound = View.SetCurrentItem(View.SelectedItemKey);
                View.SelectedItemKey = null;
            }

            // Falls back to the closest key for the search info. SearchInfo is then cleared so it
            // is used only once.
            if (!itemFound && DataProvider != null && View.SearchInfo != null)
            {
                var keyFinder = new ProviderListSearchInfoHelper(DataContext, DataProvider);
                object foundKey = keyFinder.FindClosestKey(View.SearchInfo);
                if (foundKey != null)
                    View.SetCurrentItem(foundKey);

                View.SearchInfo = null;
            }
        }

        public void OnDataCreated()
        {
            if(ApplyFiltersAfterDataCreated)
                ApplyFilters(FilterApplyCause.AfterDataSourceCreated, true);	
        }

        public int UserID
        {
            get { return this.Context.OptimaAccess.LoginInfo.OperatorID; }
        }

        #endregion

        #region ICustomizableMultiListPresenter Members

		/// <summary>
		/// Zwraca informację, czy dla listy o podanym identyfikatorze ma być udostępniona funkcjonalność personalizacji.
		/// </summary>
		/// <param name="listContextId">Identyfikator listy kontekstowej.</param>
		public bool GetAllowProviderCustomization(int listContextId)
		{
			var dataProvider = GetDataProviderForCustomization(listContextId);
			return dataProvider != null && dataProvider.AllowCustomization;
		}

		/// <summary>
		/// Zwraca ustawiony dla listy kontekstowej źródło danych, o ile implementuje ono interfejs ICustomizableListDataProvider.
		/// </summary>
		/// <param name="listContextId">Identyfikator listy kontekstowej.</param>
		public ICustomizableListDataProvider GetDataProviderForCustomization(int listContextId)
		{
			// Fetches with reloadData true, so asking about customization never triggers
			// filtering. It only marks the list for a later reapply.
			return GetDataProviderForList(listContextId, true) as ICustomizableListDataProvider;
		}
        #endregion

        #region IFilterableMultiListPresenter Members
        /// <summary>
        /// Zwraca ustawiony dla listy kontekstowej źródło danych, o ile implementuje ono interfejs IFilterableProvider.
        /// </summary>
        /// <param name="listContextId">Identyfikator listy kontekstowej.</param>
        IFilterableListDataProvider IFilterableMultiListPresenter.GetDataProviderForFiltering(int listContextId)
        {
            return GetDataProviderForList(listContextId, true) as IFilterableListDataProvider;
        }
        #endregion

        #region metody abstrakcyjne do nadpisania w klasach dziedziczących
        // ReSharper disable UnusedMember.Local

        internal override IRowDeletingStrategy CurrentRowDeletingStrategy
		{
            // Order of precedence: the explicit per-list deleting strategy, then one newly created
            // from the behaving strategy, then the default.
            get { return this.DeletingStrategyForActiveList ?? ((this.BehavingStrategyForActiveList != null) ? this.BehavingStrategyForActiveList.CreateDeletingStrategy() : _defaultDeletingStrategy); }
		}

		/// <summary>
		/// Zwraca nazwę pola, którego wartość ma być wyświetlona w komunikacie o usunięciu elementu listy.
		/// </summary>
		protected virtual string GetDeleteDescriptionFieldName(int listContextId)
		{
			return string.Empty;
		}

        protected override string GetDeleteDescription(object key)
        {
            return GetDeleteDescription(key, View.ActiveListContextId);
        }

        /// <summary>
        /// Zwraca opis usuwanego obiektu
        /// </summary>
        /// <param name="key">Klucz rekordu</param>
        /// <param name="listContextId">Identyfikator kontekstu listy</param>
        /// <returns>Opis obiektu do usunięcia</returns>
        protected virtual string GetDeleteDescription(object key, int listContextId)
		{
			return this.GetDeleteDescription(View.GetRow(key), key, GetDeleteDescriptionFieldName(listContextId));
		}

		#endregion

        #region właściwości dostępne dla klas dziedziczących

        protected IRowDeletingStrategy DefaultRowDeletingStrategy
        {
            get { return _defaultDeletingStrategy; }
            set
            {
                if (!ReferenceEquals(_defaultDeletingStrategy, value))
                    _defaultDeletingStrategy = value;
            }
        }

        protected IListPartBehavingStrategy BehavingStrategyForActiveList
        {
            get { return _behavingStrategies.ContainsKey(View.ActiveListContextId) ? _behavingStrategies[View.ActiveListContextId] : null; }
        }

        protected IRowDeletingStrategy DeletingStrategyForActiveList
        {
            get { return _deletingStrategies.ContainsKey(View.ActiveListContextId) ? _deletingStrategies[View.ActiveListContextId] : null; }
        }

        /// <summary>
        /// Dostarcza źródło danych powiązane z aktywną listą.
        /// </summary>
        protected override IListDataProvider DataProvider
        {
            get { return !_dataProviders.ContainsKey(View.ActiveListContextId) ? null : _dataProviders[View.ActiveListContextId]; }
            set
            {
                // The indexer throws KeyNotFoundException if the active list has no provider yet,
                // so this setter only replaces an existing one.
                var oldValue = _dataProviders[View.ActiveListContextId];
                if (!ReferenceEquals(value, oldValue))
                {
                    _dataProviders[View.ActiveListContextId] = value;
                    View.OnDataProviderChanged(View.ActiveListContextId, oldValue, value);
                }
            }
        }

        /// <summary>
        /// Zwraca wyrażenie filtru początkowego zwracane przez bieżące strategie.
        /// </summary>
        protected override string CustomFilter
        {
            get
            {
                var strategy = this.BehavingStrategyForActiveList;
                // The same strategy expression is joined to itself with AND, which does not change
                // the result but doubles the condition text.
                return (strategy != null) ? DataContext.Where.Condition(strategy.CustomFilterExpression).And.Condition(strategy.CustomFilterExpression).ToString() : base.CustomFilter;
            }
        }

        /// <summary>
        /// Rejestruje indywidualną strategię usuwania.
        /// </summary>
        /// <param name="listContextId"> Identyfikator listy kontekstowej.</param>
        /// <param name="deletingStrategy">Strategia usuwania.</param>
        protected void DefineDeletingStrategy(int listContextId, IRowDeletingStrategy deletingStrategy)
        {
            _deletingStrategies.Add(listContextId, deletingStrategy);
        }

        /// <summary>
        /// Rejestruje indywidualną strategię dla list kontekstowych.
        /// </summary>
        /// <param name="listContextId"> Identyfikator listy kontekstowej.</param>
        /// <param name="behavingStrategy">Strategia dla listy.</param>
        protected void DefineBehavingStrategy(int listContextId, IListPartBehavingStrategy behavingStrategy)
        {
            // The deleting strategy must be registered before the behaving strategy. Both use
            // Dictionary.Add, so a second definition for the same list throws.
            var deletingStrategy = behavingStrategy.CreateDeletingStrategy();
            if (deletingStrategy != null)
                DefineDeletingStrategy(listContextId, deletingStrategy);
            _behavingStrategies.Add(listContextId, behavingStrategy);
        }


        /// <summary>
        /// Obsługuje proces dodawania nowego elementu.
        /// </summary>
        /// <param name="e">Argumenty zdarzenia.</param>
        protected override void OnItemAdding(ProviderListItemAddingEventArgs e)
        {
            base.OnItemAdding(e);
            var listPartBehavingStrategy = this.BehavingStrategyForActiveList;
            if (listPartBehavingStrategy != null)
                listPartBehavingStrategy.AddNewItem(e);
            // For a copy, the edit view gets the source row's key. The add is cancelled when
            // AnonimNaKopiowanym reports true for that key.
            if (e.EditView.Clone)
            {
                e.EditView.ItemKey = this.GetRowKeyForActiveListContextId(e.Row);
                if (AnonimNaKopiowanym(e.EditView.ItemKey))
                {
                    e.Cancel = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Obsługuje proces edytowania elementu.
        /// </summary>
        /// <param name="e">Argumenty zdarzenia.</param>
        protected override void OnItemEditing(ProviderListItemEditingEventArgs e)
        {
            base.OnItemEditing(e);
            var listPartBehavingStrategy = this.BehavingStrategyForActiveList;
            if (listPartBehavingStrategy != null)
                listPartBehavingStrategy.EditItem(e);
            if (e.EditView != null)
                e.EditView.ItemKey = this.GetRowKeyForActiveListContextId(e.Row);
        }

        /// <summary>
        /// Obsługuje proces po zakończeniu dodaawania nowego elementu.
        /// </summary>
        /// <param name="e">Argumenty zdarzenia.</param>
        protected override void OnItemAdded(ProviderListItemAddedEventArgs e)
        {
            // The strategy runs before the base class here, but after it in OnItemAdding and
            // OnItemEditing.
            var listPartBehavingStrategy = this.BehavingStrategyForActiveList;
            if (listPartBehavingStrategy != null)
                listPartBehavingStrategy.OnItemAdded(e);
            base.OnItemAdded(e);
        }

		/// <summary>
		/// Obsługuje proces po zakończeniu edytowania elementu.
		/// </summary>
		/// <param name="e">Argumenty zdarzenia.</param>
		protected override void OnItemEdited(ProviderListItemEditedEventArgs e)
		{
			var listPartBehavingStrategy = this.BehavingStrategyForActiveList;
			if (listPartBehavingStrategy != null)
				listPartBehavingStrategy.OnItemEdited(e);
			base.OnItemEdited(e);
		}

		/// <summary>
		/// Obsługuję zdarzenia po usunięciu wiersza tabeli.
		/// </summary>
		/// <param name="keys">Klucze usuniętych wierszy.</param>
		protected override void OnItemsDeleted(object[] keys)
		{
			var listPartBehavingStrategy = this.BehavingStrategyForActiveList;
			if (listPartBehavingStrategy != null)
				listPartBehavingStrategy.OnItemsDeleted(keys);
			base.OnItemsDeleted(keys);
		}

		/// <summary>
		/// Obsługuje proces zakończenia wykonywania metody wywołanej opcją usuwania.
		/// </summary>
		/// <param name="sender">Obiekt, w którym wystąpiło zdarzenie.</param>
		/// <param name="e">Obiekt z informacjami o zdarzeniu.</param>
		protected virtual void OnDeleteItemError(object sender, RowDeletingStrategyErrorEventArgs e)
        {
			View.OnDeleteFailed(e.Message, e.ErrorCode, e.Exception);
		}

        /// <summary>
        /// Metoda, która dostarcza źródło danych powiązane z aktywną listą.
        /// </summary>
        /// <param name="listContextId">Identyfikator listy kontekstowej.</param>
        protected virtual IListDataProvider CreateDataProvider(int listContextId)
        {
            // Uses the strategy registered for listContextId, whether or not that list is active.
            IListPartBehavingStrategy listPartBehavingStrategy = _behavingStrategies.ContainsKey(listContextId) ? _behavingStrategies[listContextId] : null;
            return (listPartBehavingStrategy != null) ? listPartBehavingStrategy.CreateDataProvider() : null;
        }

        /// <summary>
        /// Pobiera klucz z wiersza danych źródła danych odpowiadającego aktywnej liście.
        /// </summary>
        /// <param name="row">Wiersz danych.</param>
        protected virtual object GetRowKeyForActiveListContextId(DataRow row)
        {
            var dataProvider = DataProvider;
            return (dataProvider != null) ? dataProvider.GetRowKey(row) : null;
        }
        /// <summary>
        /// Stosuje bieżące filtry do bieżącego obszaru listy.
        /// </summary>
        /// <param name="cause">Przyczyna wywołania procesu filtrowania.</param>
        /// <param name="forceRefreshData">Wymuszenie obowiązkowej zmiany danych.</param>
        protected override void ApplyFiltersCore(FilterApplyCause cause, bool forceRefreshData)
        {
            // jezeli provider jest różny od tego ustawionego aktualnie, to przepisujemy do niego filtry i ustawiamy metodę ustawiania filtrów na swoją
            var currentProvider = this.DataProvider;
            if (currentProvider != null)
            {
                string filterExpr = this.DynamicFilter;
                // Refreshes only when the provider, the filter text or the force flag changed.
                // This skips reloads when a tab is revisited without changes.
                if (!ReferenceEquals(_lastLoadedListProvider, currentProvider) || _lastDynamicFilter != filterExpr || forceRefreshData)
                {
                    currentProvider.ApplyDynamicFilters(filterExpr);
                    _lastDynamicFilter = filterExpr;
                    _lastLoadedListProvider = currentProvider;
                    // The refresh overload depends on ApplyFiltersAfterDataCreated. In that mode
                    // OnDataCreated runs a forced pass after the data exists.
                    if (ApplyFiltersAfterDataCreated)
                        View.RefreshData();
                    else
                        View.RefreshData(false);
                    RaisePostFiltersApplied();
                }
            }
        }

        /// <summary>
        /// Zwraca wyrażenie filtru dynamicznego.
        /// </summary>
		protected override string DynamicFilter
        {
            get
            {
                if (DataProvider != null)
                {
                    string customFilter = this.CustomFilter;
                    string regularFilter = string.Empty;
                    string obligatoryFilter = string.Empty;

                    if (ActiveFilterHandler != null)
                        regularFilter = ActiveFilterHandler.CurrentFilterExpression;

                    if (ActiveFilterManager != null)
                        obligatoryFilter = ActiveFilterManager.ObligatoryFilterExpression;

                    // The obligatory, regular and custom parts are joined with AND. An empty part
                    // is left to the Where builder.
                    return DataContext.Where.Condition(obligatoryFilter).And.Condition(regularFilter).And.Condition(customFilter).ToString();
                }
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// Zwraca ostatnio przypisany do dostawcy filtr dynamiczny
        /// </summary>
        protected virtual string LastDynamicFilter
        {
            get { return _lastDynamicFilter; }
        }
        /// <summary>
        /// Zwraca wyrażenie filtru aktywnego.
        /// </summary>
        protected override string ActiveFilter
        {
            get
            {
                string mandatoryFilter = this.DataProvider != null ? this.DataProvider.MandatoryFilter : string.Empty;
                // The provider's mandatory filter is added to the active expression, but is not
                // part of DynamicFilter passed to ApplyDynamicFilters.
                return DataContext.Where.Condition(this.DynamicFilter).And.Condition(mandatoryFilter).ToString();
            }
        }

        /// <summary>
        /// Zwraca ustawiony dla aktywnego obszaru managera filtrów
        /// </summary>
        protected override FilterManager ActiveFilterManager
        {
            get 
            {
                // Lists without their own manager fall back to the shared default manager, which
                // may be null.
                return _filterProviders.ContainsKey(View.ActiveListContextId) ? _filterProviders[View.ActiveListContextId] : _defaultFilterManager ;
            }
        }
        /// <summary>
        /// Zwraca aktywny w widoku obiekt obsługi filtra.
        /// </summary>
        protected override IFilterHandlerView ActiveFilterHandler
        {
            get
            {
                return View.ActiveFilterHandlerView;
            }
        }

        internal override void AfterLoad()
        {
            base.AfterLoad();
            presenterInitied = true;
            // Marks the initial active list as already filtered, so OnActiveListChanged queues it
            // instead of applying filters again.
            notApplyedProviders.Add(View.ActiveListContextId);
        }

        /// <summary>
        /// Ustawianie zmiennych dynamicznych dla filtrów obsługiwanych przez FilterManager. 
        /// </summary>
        /// <param name="args">Dostarczane dla zdarzenia parametry, w tym filtr dla którego ustawiane są zmienne dynamiczne.</param>
        protected virtual void SetFilterDynamicVariables(FilterDynamicVariablesEventArgs args)
        {
            SetParameters(args.Manager);
        }
        #endregion
        #region procedury obsługi zdarzeń
        #region obsługa uniwersalna filtra
        // ReSharper disable InconsistentNaming
        void activeFilterHandlerView_FilterChanged(object sender, FilterChangedEventArgs e)
        {
            var activeView = (IFilterHandlerView)sender;
            // Events from filter views of inactive lists are ignored, because filter views may be
            // shared between lists.
            if (object.Equals(ActiveFilterHandler, activeView))
            {
                var dataProvider = this.DataProvider;
                if (e.CheckFilter && dataProvider != null)
                {
                    // An invalid expression is reported back through e.IsValid, and no filters are
                    // applied.
                    e.IsValid = dataProvider.CheckFilterIsValid(e.NewFilterExpression);
                    if (!e.IsValid)
                        return;
                }
                ApplyFilters(FilterApplyCause.FilterChanged, e.ForceRefresh);
            }
        }
        /// <summary>
        /// Wyznacza proces, który nastąpi po zastosowaniu nowych filtrów
        /// </summary>
        private void RaisePostFiltersApplied()
        {
            if (ActiveFilterHandler != null)
                ActiveFilterHandler.NotifyFilterApplied();
            View.OnActiveFilterChanged();
        }
        /// <summary>
        /// Sprawdza ważność filtra obligatoryjnego i czyści go w razie potrzeby.
        /// </summary>
        private void CheckObligatoryFilterValidForList()
        {
            if (DataProvider != null && ActiveFilterManager != null)
            {
                string obligatoryFilterExpr = ActiveFilterManager.ObligatoryFilterExpression;
                // An obligatory filter the current provider rejects is cleared rather than
                // applied.
                if (!string.IsNullOrEmpty(obligatoryFilterExpr))
                    if (!DataProvider.CheckFilterIsValid(obligatoryFilterExpr))
                        ActiveFilterManager.ClearObligatoryFilter();
            }
        }
        #endregion
        /// <summary>
        /// Tworzy listę źródeł danych dynamicznych.
        /// </summary>
        protected override IList<IDynamicVariablesSource> CreateDynamicVariablesSources()
        {
            var result = base.CreateDynamicVariablesSources();
            result.Add(new MultiListViewDynamicVariableSource(_dataProviders, View));
            var filterSource = new Optima.Common.Logic.DynamicParametersLanguage.CurrentDynamicVariableSource(View.ActiveFilterHandlerView as Optima.Common.Logic.DynamicParametersLanguage.IDynamicVariableSourceFactory);
            SetFilterDynamicVariablesSource(filterSource);
            result.Add(filterSource);
            return result;
        }
        // procedura przypisywana do ObligatoryFilterChanged w defaultFilterManager
        void defaultFilterManager_ObligatoryFilterChanged(object sender, EventArgs e)
        {
            CheckObligatoryFilterValidForList();
        }
        // procedura przypisywana do LoadDynamicVariables w defaultFilterManager
        void defaultFilterManager_LoadDynamicVariables(object sender, FilterDynamicVariablesEventArgs e)
        {
            SetFilterDynamicVariables(e);
        }
        #endregion
    }
}
