using System;
using System.Collections.Generic;
using System.Linq;
using Optima.Common.Logic.DynamicParametersLanguage;

namespace Optima.Common.Logic.Filters
{
  /// <summary>
  /// Kontroler filtrów.
  /// </summary>
  public class FilterManager
  {
    #region Zdarzenia
    /// <summary>
    /// Występuje w momencie, gdy zmieni się repozytorium filtrów.
    /// </summary>
    public event EventHandler ListChanged;

    /// <summary>
    /// Występuje w momencie, gdy używany filtr ulegnie zmianie.
    /// </summary>
    public event EventHandler FilterChanged;

    /// <summary>
    /// Występuje w momencie zmiany obowiązkowego filtru.
    /// </summary>
    public event EventHandler ObligatoryFilterChanged;

    /// <summary>
    /// Występuje w momencie zapytania o załadowanie dodatkowych zmiennych dynamicznych.
    /// </summary>
    public event EventHandler<FilterDynamicVariablesEventArgs> LoadDynamicVariables;
    #endregion

    #region Właściwości
    /// <summary>
    /// Kontekst danych w ramach obsługi filtrów.
    /// </summary>
    public FilterContext FilterContext
    {
      get { return context; }
    }

    /// <summary>
    /// Wyrażenie filtra obowiązkowego.
    /// </summary>
    public string ObligatoryFilterExpression
    {
      get
      {
        // Loads the operator's obligatory filter from the repository on the first read only. The
        // flag is cleared after the setter runs, so this first load does not raise
        // ObligatoryFilterChanged.
        if (context.StosujFiltryObowiazkowe && ObligatoryFilter == null && lazyLoadObligatoryFilter)
        {
          ObligatoryFilter = RozpoznajFiltrObowiazkowy();
          lazyLoadObligatoryFilter = false;
        }
        return obligatoryFilterExpression;
      }
    }

    /// <summary>
    /// Czyści filtr obowiązkowy.
    /// </summary>
    public void ClearObligatoryFilter()
    {
      // isClearing stops the setter from raising ObligatoryFilterChanged during an explicit clear.
      isClearing = true;
      ObligatoryFilter = null;
      isClearing = false;
    }

    /// <summary>
    /// Wybrany (aktywny) filtr.
    /// </summary>
    public IFilter SelectedFilter
    {
      get { return selectedFilter; }
      set
      {
        selectedFilter = value;

        if (FilterChanged != null)
          FilterChanged.Invoke(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// Ilość zdefiniowanych filtrów w systemie.
    /// </summary>
    public int FilterCount
    {
      get { return Repository.Count; }
    }

    /// <summary>
    /// Zwraca listę zdefiniowanych filtrów.
    /// </summary>
    /// <param name="browsable"></param>
    /// <returns></returns>
    public IFilter[] GetFilterList(bool browsable)
    {
      // Browsable lists everything for administrators and hides obligatory filters from others;
      // otherwise only global, user and the operator's own operator filters are returned.
      return browsable ? Repository.FindAll(a => FindBrowsableFilters(a)) : Repository.FindAll(a => FindAvaiableFilters(a));
    }
    #endregion

    #region Pola prywatne
    private readonly FilterContext context;
    private IFilterRepository repository;
    private IFilter obligatoryFilter;
    private IFilter selectedFilter;
    private string obligatoryFilterExpression = string.Empty;
    private bool lazyLoadObligatoryFilter = true;
    private bool isClearing;
    #endregion

    #region Konstruktor
    /// <summary>
    /// Konstruktor obiektu.
    /// </summary>
    /// <param name="context"></param>
    public FilterManager(FilterContext context)
    {
      this.context = context;
    }
    #endregion
    #region Properties
    #region Protected

    /// <summary>
    /// Repozytorium filtrów.
    /// </summary>
    protected IFilterRepository Repository
    {
      // Created and sorted on first access; later changes are sorted again in OnListChanged.
      get { if (repository == null) { repository = context.Factory.CreateRepository(context); repository.Sort(); } return repository; }
    }

    /// <summary>
    /// Pamięć podręczna filtrów.
    /// </summary>
    protected FilterCache Cache
    {
      get { return context.Factory.Cache; }
    }
    #endregion
    #region Private

    /// <summary>
    /// Wyrażenie filtra obowiązkowego.
    /// </summary>
    protected IFilter ObligatoryFilter
    {
      get { return obligatoryFilter; }
      set 
      { 
        // With obligatory filters off, assignments are ignored and the stored filter and
        // expression stay unchanged.
        if (!context.StosujFiltryObowiazkowe)
        {
          return;
        }

        obligatoryFilter = value;
        // Despite its name this holds the new computed expression; it stays empty when the filter
        // is null.
        string OldObligatoryFilterExpression = string.Empty;
        if (obligatoryFilter != null)
        {
          DynamicExpressionManager p = CreateDynamicExpressionManager(obligatoryFilter.SQLExpression);
          OldObligatoryFilterExpression = p.WstawZmienneTekstowe(obligatoryFilter.SQLExpression);
          OldObligatoryFilterExpression = p.Compute(OldObligatoryFilterExpression);
        }
        // Compared with the expression before this assignment, so setting an equal filter does not
        // update the cache.
        bool changed = obligatoryFilterExpression != OldObligatoryFilterExpression;

        if (changed)
        {
          // Keeps the shared cache in step so FilterHelper reads the same computed expression for
          // this procedure and list.
          Cache.UpdateObligatoryExpression(new FilterCacheKey(context.ProcedureId, context.ListId), OldObligatoryFilterExpression);          
        }

        obligatoryFilterExpression = OldObligatoryFilterExpression;

        // No event during the first lazy load or while clearing; it is raised only for real
        // changes after loading.
        if (!lazyLoadObligatoryFilter && !isClearing && changed)
          OnObligatoryFilterChanged();
      }
    }
    #endregion
    #endregion

    #region Filters Management
    /// <summary>
    /// Tworzy instancję obiektu filtra.
    /// </summary>
    /// <returns></returns>
    public Filter CreateFilter()
    {
      return new Filter {Operators = context.Operators};
    }

    /// <summary>
    /// Zwraca filtr o podanym indeksie na liście filtrów.
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public IFilter GetFilterByIndex(int index)
    {
      // Negative indexes give null instead of reaching the repository indexer.
      if (index >= 0)
      {
        return Repository[index];
      }

      return null;
    }

    /// <summary>
    /// Zwraca filtr o podanym identyfikatorze.
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public IFilter GetFilter(int id)
    {
      return Repository.Find(o => o.GeneratedId == id);
    }

    /// <summary>
    /// Zwraca indeks filtra w repozytorium filtrów.
    /// </summary>
    /// <param name="filter"></param>
    /// <returns></returns>
    public int GetFilterIndex(IFilter filter)
    {
      return Repository.IndexOf(filter);
    }

    /// <summary>
    /// Dodaje filtr do repozytorium.
    /// </summary>
    /// <param name="filter"></param>
    /// <returns></returns>
    public bool AddFilter(IFilter filter)
    {
      // Rejected as a duplicate when either the generated id or the name and type match an
      // existing filter.
      if (Repository.Find(item => item.GeneratedId == filter.GeneratedId || item.NameAndTypeEquals(filter)) == null)
      {
        Repository.Add(filter);

        // Adding the operator's own obligatory filter makes it the active obligatory filter at
        // once.
        if (filter.Type == FilterType.Obligatory && filter.OwnerId == context.OperatorId)
          ObligatoryFilter = filter;

        OnListChanged();

        return true;
      }

      return false;
    }

    /// <summary>
    /// Aktualizuje filtr w repozytorium.
    /// </summary>
    /// <param name="filter"></param>
    /// <returns></returns>
    public bool UpdateFilter(IFilter filter)
    {
      int index = Repository.IndexOf(item => item.GeneratedId == filter.GeneratedId);

      if (index >= 0)
      {
        // If the filter becomes this operator's obligatory filter it is applied; if it was one and
        // no longer is, the obligatory filter is cleared.
        if (filter.Type == FilterType.Obligatory && filter.OwnerId == context.OperatorId)
          ObligatoryFilter = filter;
        else if (filter.OriginalType == FilterType.Obligatory && filter.OriginalOwnerId == context.OperatorId)
          ObligatoryFilter = null;

        // The updated filter is placed at the found index; the list is then sorted again by
        // OnListChanged.
        Repository.Insert(filter, index);
        OnListChanged();

        return true;
      }

      return false; // filter nieistniejący
    }

    /// <summary>
    /// Informuje czy dany filtr można usunąć.
    /// </summary>
    /// <param name="filter"></param>
    /// <returns></returns>
    public bool HasPermissionToDeleteFilter(IFilter filter)
    {
      // Unprotected filters can be deleted by anyone; protected ones only by an administrator.
      return !filter.IsProtected || context.Admin;
    }

    /// <summary>
    /// Usuwa filtr z repozytorium.
    /// </summary>
    /// <param name="filter"></param>
    public void DeleteFilter(IFilter filter)
    {
      if (!HasPermissionToDeleteFilter(filter))
        throw new Exceptions.OptimaMessageException(Common.OptimaMessageId.OperationDeletingForHeadquarterDenied);

      // Clearing before removal drops the obligatory expression along with its filter.
      if (filter.Type == FilterType.Obligatory && filter.OwnerId == context.OperatorId)
        ObligatoryFilter = null;

      Repository.Remove(filter);
      OnListChanged();
    }

    /// <summary>
    /// Informuje czy dany filtr jest dostępny do użycia w systemie.
    /// </summary>
    /// <param name="filter"></param>
    /// <returns></returns>
    public bool CanApplyFilter(IFilter filter)
    {
      return FindAvaiableFilters(filter);
    }

    /// <summary>
    /// Aktualizuje repozytotium filtrów.
    /// </summary>
    public void ReloadFilters()
    {
      Repository.Reload();
    }

    /// <summary>
    /// Sprawdza, czy podany operator nie ma już innego filtra obowiązkowego.
    /// </summary>
    /// <param name="filter"></param>
    /// <param name="operId"></param>
    /// <returns></returns>
    public bool ObligatoryFilterCorrect(IFilter filter, int operId)
    {
      // True when no other filter, ignoring this one by id, is already obligatory for the given
      // operator.
      return Repository.Find(item => item.GeneratedId != filter.GeneratedId && item.Type == FilterType.Obligatory && item.OwnerId == operId) == null;
    }
    #endregion

    #region FindFilters

    private bool FindAvaiableFilters(IFilter a)
    {
      if (a.Type == FilterType.Global || a.Type == FilterType.User)
        return true;

      if (a.OwnerId == context.OperatorId && a.Type == FilterType.Operator)
        return true;

      return false;
    }

    private bool FindBrowsableFilters(IFilter a)
    {
      if (context.Admin)
        return true;

      return a.Type != FilterType.Obligatory;
    }

    #endregion

    #region Standard Filter
    /// <summary>
    /// Metoda pozwala odczytać filtr obowiązkowy.
    /// </summary>
    /// <remarks>
    /// Procedura jest efektywna ponieważ operuje na już wcześniej załadowanych filtrach.
    /// </remarks>
    /// <returns>Aktualny filtr obowiązkowy</returns>
    private IFilter RozpoznajFiltrObowiazkowy()
    {
      // Returns the first match in sorted order, or null when the operator has none.
      return Repository.Find(IsOperatorObligatoryFilter);

      bool IsOperatorObligatoryFilter(IFilter a)
      {
        return a.Type == FilterType.Obligatory && a.OwnerId == context.OperatorId;
      }
    }

    /// <summary>
    /// Metoda pozwala odczytać domyślny filtr.
    /// </summary>
    /// <remarks>
    /// Schemat odczytu filtrów jest następujący:
    /// - Priorytet ma filtr użytkownika.
    /// - Drugi priorytet ma filtr operatora.
    /// - Trzecia możliwość to filtr globalny.
    /// </remarks>
    public void CheckStandardFilter()
    {
      // Set on the field directly, so FilterChanged is not raised.
      selectedFilter = RozpoznajFiltrStandardowy();

      IFilter RozpoznajFiltrStandardowy()
      {
        // filtry standardowe, dostępne dla operatora
        IFilter[] standardFilters = Repository.FindAll(IsAvailableStandardFilter);
        // Priority user, then operator, then global; null when no standard filter is available.
        return standardFilters.FirstOrDefault(filter => filter.Type == FilterType.User)
            ?? standardFilters.FirstOrDefault(filter => filter.Type == FilterType.Operator)
            ?? standardFilters.FirstOrDefault(filter => filter.Type == FilterType.Global);

        bool IsAvailableStandardFilter(IFilter a)
        {
          return a.IsStandard && FindAvaiableFilters(a);
        }
      }
    }
    #endregion

    #region Functions

    /// <summary>
    /// Pobiera zmienne dynamiczne konieczne dla obliczenia wartości filtra.
    /// </summary>
    /// <returns></returns>
    /// <remarks>Zmienne pobierane na podstawie <see cref="FilterManager.LoadDynamicVariables"/>.</remarks>
    public DynamicExpressionManager CreateDynamicExpressionManager(string expression)
    {
      return new DynamicExpressionManager(expression, GetDynamicVariables());
    }

    /// <summary>
    /// Zwraca słownik z definicjami zmiennych dynamicznych.
    /// </summary>
    /// <returns></returns>
    public IDictionary<string, DynamicVariable> GetDynamicVariables()
    {
      // Global variables come from the manager's constructor; handlers of LoadDynamicVariables may
      // add or override entries in the same dictionary.
      FilterDynamicParametersManager m = new FilterDynamicParametersManager(context.ProcedureId, context.ListId);

      if (LoadDynamicVariables != null)
      {
        LoadDynamicVariables.Invoke(this, new FilterDynamicVariablesEventArgs() { Manager = m });
      }

      return m.ZmienneDynamiczne;
    }
    #endregion

    #region Event Invoker
    private void OnListChanged()
    {
      // Sorted again before notifying, so listeners see the list in order.
      Repository.Sort();

      if (ListChanged != null)
        ListChanged.Invoke(this, EventArgs.Empty);
    }

    private void OnObligatoryFilterChanged()
    {
      if (ObligatoryFilterChanged != null)
        ObligatoryFilterChanged.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Weryfikuje obecność zmiennych dynamicznych w wyrażeniu.
    /// </summary>
    /// <param name="filter">Wzorzec filtra do sprawdzenia w kontekście parametrów dynamicznych.</param>
    /// <returns></returns>
    /// <remarks>Sprawdzenie nie obejmuje <see cref="FilterManager.ObligatoryFilterExpression">wyrażenia filtra obowiązkowego</see>.</remarks>
    public bool FilterHasDynamicParameters(IFilter filter)
    {
      return context.Parser.ExpressionHasDynamicParameters(filter.SQLExpression);
    }

    #endregion
  }
}
