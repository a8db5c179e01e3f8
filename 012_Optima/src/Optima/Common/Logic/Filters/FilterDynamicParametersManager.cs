using System;
using System.Collections.Generic;
using Optima.Common.Logic.Services;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Wydruki;

namespace Optima.Common.Logic.Filters
{
  /// <summary>
  /// Przekazuje informację zapytaniu o wartość parametrów dynamicznych.
  /// </summary>
  public class FilterDynamicVariablesEventArgs : EventArgs
  {
    private IManager manager;

    /// <summary>
    /// Odczytuje lub ustawia kontroler zmiennych dynamicznych.
    /// </summary>
    public IManager Manager
    {
      get { return manager; }
      set { manager = value; }
    }
  }

  /// <summary>
  /// Kontroler zmiennych dynamicznych dla FilterManagera.
  /// </summary>
  public class FilterDynamicParametersManager : IManager
  {
    #region Fields

    private Optima.Common.ProcedureId procID;

    private int kontId;

    private IDictionary<string, DynamicVariable> zmienneDynamiczne = new Dictionary<string, DynamicVariable>();

    #endregion

    #region Konstruktor

    /// <summary>
    /// Tworzy instancję obiektu.
    /// </summary>
    /// <param name="procID">Procedura.</param>
    /// <param name="kontID">Konfiguracja.</param>
    public FilterDynamicParametersManager(Optima.Common.ProcedureId procID, int kontID)
    {
      this.procID = procID;
      this.kontId = kontID;

      // Uses the static context instance, not one passed in, to load global filter variables.
      AnalizyWydrukiService analizyWydrukiService = new AnalizyWydrukiService(OptimaContext.Instance);
      analizyWydrukiService.LadujZmienneDynamiczneGlobalne(zmienneDynamiczne, AnalizyWydrukiService.DynamicVariableContext.Filters, ZrodloDanychFirmyDlaWydrukow.PieczatkaFirmy);
    }

    #endregion

    #region Properties

    /// <summary>
    /// Identyfikator procedury.
    /// </summary>
    public Optima.Common.ProcedureId ProcID
    {
      get { return this.procID; }
      set
      {
        if (this.procID != value)
        {
          this.procID = value;
        }
      }
    }

    /// <summary>
    /// Identyfikator konfiguracji.
    /// </summary>
    public int KontID
    {
      get { return this.kontId; }
      set
      {
        if (this.kontId != value)
        {
          this.kontId = value;
        }
      }
    }

    /// <summary>
    /// Słownik dostępnych zmiennych dynamicznych.
    /// </summary>
    public IDictionary<string, DynamicVariable> ZmienneDynamiczne
    {
      // Never returns null: a null assigned through the setter is replaced by a new empty
      // dictionary on the next read.
      get { return zmienneDynamiczne ?? (zmienneDynamiczne = new Dictionary<string, DynamicVariable>()); }
      set { this.zmienneDynamiczne = value; }
    }

    /// <summary>
    /// Określa czy klucz rekordu jest sprawdzany w bazie konfiguracji czy w aktualnej bazie danych firmy.
    /// </summary>
    public bool KluczeWBazieKonfig
    {
      get { return this.kluczeWBazieKonfig; }
      set { this.kluczeWBazieKonfig = value; }
    }

    /// <summary>
    /// Kolumny określające klucz odczytu wartości zmiennej dynamicznej.
    /// </summary>
    public string[] KeyColumns
    {
      get { return this.kolumnyKlucza; }
      set { this.kolumnyKlucza = value; }
    }

    /// <summary>
    /// Zapytanie pozwalające na odczyt wartości zmiennej dynamicznej.
    /// </summary>
    public string ZapytanieOKlucze
    {
      get { return this.zapytanieOKlucze; }
      set { this.zapytanieOKlucze = value; }
    }

    /// <summary>
    /// Kolekcja wartości zaznaczonych w ListView.
    /// </summary>
    public IList<object> Selections
    {
      // Created empty on first read when unset.
      get { return this.zaznaczenia ?? (zaznaczenia = new List<object>()); }
      set { this.zaznaczenia = value; }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Zwraca słownik z parametrami dynamicznymi wykorzystywanymi w wyrażeniu.
    /// </summary>
    /// <param name="nazwa">Nazwa zmiennej dynamicznej.</param>
    /// <param name="wartosc">Przypisana wartość do zmiennej dynamicznej.</param>
    /// <param name="typ">Typ przypisanej wartości zmiennej dynamicznej.</param>
    /// <param name="zakres">Zakres wartości (Lista ID, Opcja w opcji, Suwak).</param>
    public void UstawZmiennaDynamiczna(string nazwa, object wartosc, DynamicVariableValueType typ, DynamicVariableValueRange zakres)
    {
      DynamicVariable dv = new DynamicVariable(nazwa, wartosc, typ, zakres);
      // Keyed by the variable's name, so a later variable with the same name replaces the earlier
      // one.
      zmienneDynamiczne[dv.Name] = dv;
    }

    /// <summary>
    /// Dodaje/ustawia zmienną dynamiczną na podstawie obiektu <see cref="DynamicVariable"/>.
    /// </summary>
    /// <param name="zmiennaDynamiczna"></param>
    public void UstawZmiennaDynamiczna(DynamicVariable zmiennaDynamiczna)
    {
      zmienneDynamiczne[zmiennaDynamiczna.Name] = zmiennaDynamiczna;
    }

    /// <summary>
    /// Powoduje uaktualnienie ustawionych parametrów.
    /// </summary>
    public void Refresh()
    {
    }

    #endregion

    /// <summary>
    /// Odczytuje lub ustawia flagę identyfkator w bazie konfiguracji sprawdzanie zmiennej dynamicznej.
    /// </summary>
    private bool kluczeWBazieKonfig;

    /// <summary>
    /// Tablica określająca kolumny, na podstawie których uzyskiwane są wartości parametrów dynamicznych.
    /// </summary>
    private string[] kolumnyKlucza = new string[0];

    /// <summary>
    /// Zapytanie pozwalające na odczyt parametrów zmiennych dynamicznych.
    /// </summary>
    private string zapytanieOKlucze = string.Empty;

    /// <summary>
    /// Lista identyfikatorów zaznaczonych obiektów na liście.
    /// </summary>
    private IList<object> zaznaczenia;
  }
}
