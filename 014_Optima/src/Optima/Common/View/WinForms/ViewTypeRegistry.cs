using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Optima.Common;
using Optima.Common.Logic;

namespace Optima.Common.View.WinForms
{
  /// <summary>
  /// Służy do rejestracji typów widoków skojarzonych z identyfikatorem widoku (<see cref="ViewId"/>).
  /// </summary>
  /// <remarks>
  /// <para>
  /// Kasowanie niepotrzebnych odwołań na referencjach projektu Widoków WinForms
  /// wymusiło rezygnację z rejestracji typów widoków w obrębie tego właśnie projektu (np. ze względu na odwołania 
  /// do referencji projektu Ważnika). Rozwiązaniem przyjętym w takim przypadku jest rejestracja właściwej
  /// klasy widoków na wyższej warstwie aplikacji (np. w projekcie operatora).
  /// </para>
  /// <para>
  /// Pomimo zmiany warstwy, w której odbywa się rejestracja typów widoków nie jest zamierzeniem odbieranie
  /// programistom mozliwości nadpisania rejestracji typów. Możlwości takiej nie zabierają istniejące metody, zatem
  /// pozostawiłem metody debug, ale ukryłem na tyle, aby były widoczne dla programisty dopiero po rozwinięciu 
  /// przypisania do wyżej wymienionej właściwości.
  /// </para>
  /// <para>
  /// Koniecznym zatem stało się wprowadzenie kilku zmian:
  /// <ul type="disc">
  /// <li>
    /// zmienion został parametr właściwwości <see cref="this[ViewId]"/>, aby zamiast typu przyjmował funkcję
  /// dostarczającą typ widoku (<c>ViewTypeRegistry[viewId_] = () => typeof(viewClass_)</c>). Funkcja ta wykonywana
  /// jest dopiero przy właściwem rozwiązaniu identyfikatora;
  /// </li>
  /// <li>
  /// zmienione o sposób rejestracji. Początkowo w prototypie w projekcie widoków znajdowało się to w postaci właśnie tego
  /// ustawienia właściwości <see cref="this[ViewId]"/>. Rejestracja odbywała się zatem w definicji klasy
  /// <see cref="ViewTypeRegistry"/>. Obecnie definicja klasy pozostaje wyłącznie przy rejestracji najprostszych widoków,
  /// które nie wymagają drążenia w Ważniku.
  /// </li>
  /// <li>
  /// dodanie powyższego spowodowało potrzebę wyrejestrowania widoku:
  /// <code>ViewTypeRegistry[viewId_] = null;</code>
  /// </li>
  /// </ul>
  /// </para>
  /// </remarks>
  public class ViewTypeRegistry : IProcedureViewConverter
  {
    private readonly IDictionary<ViewId, Func<Type>> viewTypesFunc;
    private readonly IDictionary<ViewId, Type> viewTypes;
    private readonly IDictionary<ProcedureId, ViewId> pairs;
    private readonly IDictionary<ViewId, ProcedureId> pairsReverse;

    #region IProcedureViewConverter implementation

    /// <summary>
    /// Metoda zmienia stan wewnętrzny obiektu. Po wykonaniu tej metody dostępne są metody
    /// do rejestracji typów wirtualnych, które reprezentować będą perspektywy.
    /// </summary>
    /// <seealso cref="GetType(ViewId)"/>
    public void BeginInit()
    {
      // Only resolved state is cleared. Registered factories in viewTypesFunc survive, so types
      // are resolved again on demand afterwards.
      viewTypes.Clear();
      pairsReverse.Clear();
      pairs.Clear();
    }

    /// <summary>
    /// Metoda zmienia stan wewnętrzny obiektu. Po wykonaniu tej metody możliwe jest
    /// wykorzystanie zarejestrowanych typów za pomocą pozostałych metod.
    /// </summary>
    public void EndInit()
    {
      // Aby móc zwrócić prawidłowy widok za pomocą metody GetViewId 
      // dla uprawnienia 0 (domyślnego) musimy zarejsetrować widok 0,
      // ponieważ przy próbie pobrania Widoku za pomocą tego identyfikatora
      // nigdy nie będzie znalezionego widoku. Nie ma bowiem zarejestrownaego
      // widoku pod tym symbolicznym identyfkatorem, nie było potrzeby.
      pairs[(ProcedureId)0] = (ViewId)0;
      pairsReverse[(ViewId)0] = (ProcedureId)0;
    }

    /// <summary>
    /// Pozwala na ustawienie i pobranie typu reprezentującego wirtualny widok
    /// wykorzystywany przy konstrukcji perspektyw.
    /// <br />
    /// Można przyjąć następującą konwencję: ViewIdsMap[(ViewId)XX] = #C<ViewControlXX>
    /// </summary>
    /// <param name="viewId">Identyfikator określający dany widok.</param>
    /// <exception cref="ArgumentException">Rzucany w przypadku gdy nie ma zarejestrowanego widoku dla parametru <paramref name="viewId"/>.</exception>
    public Func<Type> this[ViewId viewId]
    {
      get
      {
        if (viewTypesFunc.ContainsKey(viewId))
        {
          // The getter returns a wrapper, not the stored factory. Calling the wrapper resolves
          // through GetType, which caches the type and its procedure link and can throw if the
          // factory yields a type without IView.
          return () => GetType(viewId);
        }
        else
        {
          throw new ArgumentException("Brak zdefiniowanego typu widoku dla ViewId = " + viewId, "viewId");
        }
      }
      set
      {
        // Dropping the cached type and both link entries makes the next lookup call the new
        // factory, so the old type and its procedure link are not kept. A null value removes the
        // registration, and after that the getter throws.
        viewTypes.Remove(viewId);

        if (pairsReverse.ContainsKey(viewId))
        {
          pairs.Remove(pairsReverse[viewId]); // usuwamy mapping
        }
        pairsReverse.Remove(viewId);

        if (value == null)
        {
          viewTypesFunc.Remove(viewId);
        }
        else
        {
          viewTypesFunc[viewId] = value;
        }
      }
    }

    /// <summary>
    /// Metoda rozwiązuje typ View wykorzystując odwzorowanie tabel ViewIdsMap i ProceduresMap.
    /// Wymagane jest stosowanie atrybutu <see cref="ProcedureAttribute"/> w na implementującą IView.
    /// </summary>
    /// <param name="viewId">Identyfikator wirtualnego widoku.</param>
    /// <returns>Typ wirtualnego widoku reprezentującego ViewProcedure.</returns>
    /// <exception cref="ArgumentException">Rzucany w przypadku gdy nie ma zarejestrowanego widoku dla parametru <paramref name="viewId"/>.</exception>
    public Type GetType(ViewId viewId)
    {
      if (!viewTypes.ContainsKey(viewId))
      {
        RegisterView(viewId);
      }

      if (viewTypes.ContainsKey(viewId))
      {
        return viewTypes[viewId];
      }

      throw MakeViewIdNotSupportedException(viewId);
    }

    private static ProcedureId GetProcedureId(Type viewType)
    {
      // A type without ProcedureAttribute maps to procedure 0. The attribute is read with inherit
      // false, so one declared only on a base class is not seen.
      var procedureId = (ProcedureId)0;
      var attribute = viewType
          .GetCustomAttributes(typeof(ProcedureAttribute), false)
          .OfType<ProcedureAttribute>()
          .FirstOrDefault();

      if (null != attribute)
      {
        procedureId = attribute.ProcedureId;
      }

      return procedureId;
    }

    /// <summary>
    /// Metoda rozwiązuje procedureId dla widoku definowanego za pomocą atrybutu <see cref="ProcedureAttribute"/>
    /// oznaczającego implementującą interfejs <see cref="IView"/> klasę jako powiązana z daną procedurą.
    /// </summary>
    /// <param name="viewId">Identyfikator widoku.</param>
    /// <returns>Identyfikator procedure powiązanej z widokiem lub 0 w przypadku gdy widok nie ma powiązanej procedury.</returns>
    /// <exception cref="ArgumentException">Rzucany w przypadku gdy nie ma zarejestrowanego widoku dla parametru <paramref name="viewId"/>.</exception>
    public ProcedureId GetProcedureId(ViewId viewId)
    {
      ProcedureId procedureId = (ProcedureId)0;

      // An unregistered or non-IView view throws from RegisterView. So 0 is returned only for a
      // registered view whose type carries no ProcedureAttribute.
      if (!pairsReverse.ContainsKey(viewId))
      {
        RegisterView(viewId);
      }

      if (pairsReverse.ContainsKey(viewId))
      {
        procedureId = pairsReverse[viewId];
      }

      return procedureId;
    }

    /// <summary>
    /// Metoda pozwala rozwiązać identyfikator widoku z identyfikatora procedury wykorzystując
    /// bierzące skojarzenia 'procedura-widok' na podstawie interfejsu <see cref="IView"/>
    /// i atrybutu <see cref="ProcedureAttribute"/>
    /// </summary>
    /// <param name="procedureId">Identyfikator procedury, której skojarzenie z widokiem chcemy rozwiązać.</param>
    /// <returns>Identyfikator widoku zwiazanego z procedurą lub 0 w przypadku, gdy nie ma zarejestrowanego widoku powiązanego z procedurą.</returns>
    public ViewId GetViewId(ProcedureId procedureId)
    {
      ViewId viewId = (ViewId)0;

      // Unlike the lookups by ViewId, an unknown procedure does not throw here: when both the name
      // match and the scan fail, 0 is returned. Factories invoked on the way can still throw.
      if (!pairs.ContainsKey(procedureId))
      {
        RegisterViewForProcedure(procedureId);
      }

      if (pairs.ContainsKey(procedureId))
      {
        viewId = pairs[procedureId];
      }

      return viewId;
    }

    /// <summary>
    /// Wyznacza identyfikator widoku na podstawie procedury (typ widoku komunikatu).
    /// </summary>
    /// <param name="procedureId">Procedura skojarzona z widokiem komunikatu</param>
    /// <returns>Identyfikator widoku.</returns>
    public ViewId GetViewIdForShowViewMessage(ProcedureId procedureId)
    {
      // MsgPrintedSuccess uses the view of MsgPrinted, and KSEFWriteInputOutputCopiesTogether uses
      // that of ShowInfo. ExciseEntryCustomsQuestion returns its view directly without consulting
      // the registry.
      switch (procedureId)
      {
        case ProcedureId.MsgPrintedSuccess:
          procedureId = ProcedureId.MsgPrinted;
          break;

        case ProcedureId.ExciseEntryCustomsQuestion:
          return ViewId.ExciseEntryMessage;

        case ProcedureId.KSEFWriteInputOutputCopiesTogether:
          procedureId = ProcedureId.ShowInfo;
          break;
      }

      return GetViewId(procedureId);
    }

    #endregion

    private void RegisterView(ViewId viewId)
    {
      if (viewTypesFunc.ContainsKey(viewId))
      {
        var viewTypeFunc = viewTypesFunc[viewId];
        // The factory is invoked only when the view is first resolved. A null or non-IView result
        // raises ArgumentException for this viewId.
        var viewType = viewTypeFunc.Invoke();
        if (!IsViewType(viewType))
        {
          throw MakeViewIdNotSupportedException(viewId, viewType);
        }

        var procedureId = GetProcedureId(viewType);
        RegisterViewWithProcedure(viewType, viewId, procedureId);
      }
      else
      {
        throw MakeViewIdNotSupportedException(viewId);
      }
    }

    private void RegisterViewWithProcedure(Type viewType, ViewId viewId, ProcedureId procedureId)
    {
      // pairs holds one view per procedure, so a later registration with the same procedure
      // replaces the earlier one. A view without the attribute is recorded under procedure 0 only
      // in pairsReverse, so the link EndInit set for procedure 0 is kept.
      viewTypes[viewId] = viewType;
      pairsReverse[viewId] = procedureId;
      if (procedureId != (ProcedureId)0)
      {
        pairs[procedureId] = viewId;
      }
    }

    private void RegisterViewForProcedure(ProcedureId procedureId)
    {
      var registered = RegisterViewForProceduresWithViewId(procedureId);
      if (!registered)
      {
        FindViewTypeRelatedToProcedure(procedureId);
      }
    }

    /// <summary>
    /// Szuka typu widoku na podstawie identyfikatora procedury. Typy widoków implementujące interfejs IView
    /// posiadają identyfikator procedury ustawiony za pomocą <see cref="ProcedureAttribute"/>.
    /// </summary>
    /// <param name="procedureId"></param>
    private void FindViewTypeRelatedToProcedure(ProcedureId procedureId)
    {
      // Views are visited in ascending ViewId order because viewTypesFunc is a SortedDictionary. A
      // scan stops at the lowest unresolved ViewId whose type carries the procedure. Every IView
      // type met before it is resolved and cached on the way. The loop writes only viewTypes,
      // pairs and pairsReverse; changing viewTypesFunc here would break the enumeration.
      foreach (var viewTypeFunc in viewTypesFunc)
      {
        if (!viewTypes.ContainsKey(viewTypeFunc.Key))
        {          
          var viewType = viewTypeFunc.Value.Invoke();
          // A type without IView is skipped and not cached, so its factory runs again on every
          // later scan.
          if (IsViewType(viewType))
          {
            var procedureId_ = GetProcedureId(viewType);
            RegisterViewWithProcedure(viewType, viewTypeFunc.Key, procedureId_);

            if (procedureId_ == procedureId)
            {
              break;
            }
          }
        }
      }
    }

    /// <summary>
    /// Szuka typu widoku do zarejestrowania na podstawie jego identyfikatora
    /// </summary>
    /// <param name="procedureId">Identyfikator procedury</param>
    /// <returns><c>true</c>, jeśli udało znaleźć pasujący typ widoku</returns>
    private bool RegisterViewForProceduresWithViewId(ProcedureId procedureId)
    {
      bool registered = false;
      var viewId = GetViewIdFromProcedureId(procedureId);

      if(viewId != null && viewTypesFunc.ContainsKey(viewId.Value))
      {
        var type = viewTypesFunc[viewId.Value].Invoke();

        if (IsViewType(type))
        {
          var procedureId_ = GetProcedureId(type);
          // A name match alone is not enough: the resolved type must declare this very procedure
          // in ProcedureAttribute. On a mismatch nothing is cached and the caller falls back to
          // scanning all views.
          registered = procedureId_ == procedureId;

          if(registered)
          {
            RegisterViewWithProcedure(type, viewId.Value, procedureId);
          }
        }
      }

      return registered;
    }

    /// <summary>
    /// Szuka odwzorowanego identyfikatora widoku na podstawie identyfikatora procedury o ile
    /// nazwy obu identyfikatów różnią się tylko wielkością liter. W ten sposób można w prosty
    /// sposób biorąc pod uwagę nazewnictwo widoków (np. InputOperationMargin) odnaleźć widok
    /// bez jego jawnego zarejestrowania.
    /// </summary>
    /// <param name="procedureId">Identyfikator procedury</param>
    private ViewId? GetViewIdFromProcedureId(ProcedureId procedureId)
    {
      ViewId? viewId = null;
      try
      {
        // Enum.Parse with ignoreCase matches names that differ only in letter case. It also
        // accepts a numeric string, so a ProcedureId value with no name (ToString gives e.g.
        // "1234") yields (ViewId)1234. A failed parse throws ArgumentException, which leaves null
        // and sends the caller to the full scan.
        viewId = (ViewId)Enum.Parse(typeof(ViewId), procedureId.ToString(), true);
      }
      catch (ArgumentException)
      {
      }

      return viewId;
    }

    #region Private static helpers

    private static bool IsViewType(Type viewType)
    {
      // GetInterfaces includes interfaces inherited from base types, so IView implemented by a
      // base class counts. Null is not a view.
      return viewType != null && Array.IndexOf(viewType.GetInterfaces(), typeof(IView)) >= 0;
    }

    private ArgumentException MakeViewIdNotSupportedException(ViewId viewId)
    {
      return new ArgumentException(String.Format("Brak zdefiniowanego typu widoku dla ViewId = {0}", viewId), "viewId");
    }

    private ArgumentException MakeViewIdNotSupportedException(ViewId viewId, Type viewType)
    {
      return new ArgumentException(String.Format(
        "Brak zdefiniowanego typu widoku dla ViewId = {0}{1}",
        viewId,
        viewType == null ? string.Empty : Environment.NewLine + "Typ " + viewType.FullName + " nie implementuje interfejsu IView"), "viewId");
    }

    #endregion

    /// <summary>
    /// Tworzy niezainicjalizowaną instancję rejestru typów widoków.
    /// </summary>
    public ViewTypeRegistry()
    {
      viewTypesFunc = new SortedDictionary<ViewId, Func<Type>>();
      viewTypes = new SortedDictionary<ViewId, Type>();
      pairs = new SortedDictionary<ProcedureId, ViewId>();
      pairsReverse = new SortedDictionary<ViewId, ProcedureId>();
    }
  }
}
