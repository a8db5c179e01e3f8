/*
 * Exposes a printout definition's settings as properties and drives its loading, saving, linking,
 * deleting and definition editing through RepozytoriumWydrukow and WykonywaczWydruku. Descriptive
 * setters such as Opis or Haslo run SprawdzUprawnienia before writing and raise PropertyChanged.
 * The filter and sort setters also publish their value as runtime dynamic variables through
 * UstawZmiennaIParametrDynamiczny. Data loads in two stages, startup and complete, with flags that
 * stop repeated calls from reloading, and several collections are created or fetched on first
 * read. EdytujDefinicje prepares GenRap reports by loading data, setting variables and filling
 * temporary selection and queue tables before handing off to the executor, then clears those
 * tables in a finally block.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using Optima.Common;
using Optima.Printing;
using Optima.Printing.Parameters;
using Optima.Printing.Enums;
using Optima.Common.Logic.DynamicParametersLanguage;

namespace Optima.Common.Logic.Wydruki
{
/// <summary>
/// Klasa danych wydruku.
/// </summary>
public partial class Wydruk : INotifyPropertyChanged, ICloneable<Wydruk>, ICloneable
	{
    #region Właściwości

    /// <summary>Źródło danych firmy dla wydruku.</summary>
    public ZrodloDanychFirmyDlaWydrukow ZrodloDanychFirmy
      {
      get
        {
        return m_ZrodloDanychFirmy;
        }
      set
        {
        // No permission check here, unlike Opis. DaneFirmyJednostkaSamorzadowa writes through this
        // setter, so its changes are announced under the name ZrodloDanychFirmy.
        m_ZrodloDanychFirmy = value;
        OnPropertyChanged("ZrodloDanychFirmy");
        }
      }

    /// <summary>Tryb danych jednostki samorządowej dla wydruku.</summary>
    public bool DaneFirmyJednostkaSamorzadowa
      {
      get
        {
        // True only for this exact enum value. Any other company data source reads as false.
        return m_ZrodloDanychFirmy == ZrodloDanychFirmyDlaWydrukow.PieczatkaFirmyJednostkaSamorzadowa;
        }
      set
        {
        // Assigning false selects PieczatkaFirmy. Whatever source was stored before is replaced,
        // not kept.
        this.ZrodloDanychFirmy = value ? ZrodloDanychFirmyDlaWydrukow.PieczatkaFirmyJednostkaSamorzadowa : ZrodloDanychFirmyDlaWydrukow.PieczatkaFirmy;
        }
      }

    /// <summary>Opis wydruku.</summary>
    public string Opis
      {
      get
        {
        return m_Opis;
        }
      set
        {
        // The permission check runs before the field is written and before the notification.
        // Wersja, Autor, Haslo and Haslo_Chk follow the same order.
        SprawdzUprawnienia();
        m_Opis = value;
        OnPropertyChanged("Opis");
        }
      }

    /// <summary>Wersja wydruku.</summary>
    public string Wersja
      {
      get
        {
        return m_Wersja;
        }
      set
        {
        SprawdzUprawnienia();
        m_Wersja = value;
        OnPropertyChanged("Wersja");
        }
      }

    /// <summary>Autor wydruku.</summary>
    public string Autor
      {
      get
        {
        return m_Autor;
        }
      set
        {
        SprawdzUprawnienia();
        m_Autor = value;
        OnPropertyChanged("Autor");
        }
      }

    /// <summary>Hasło edycji wydruku.</summary>
    public string Haslo
      {
      get
        {
        return m_Haslo;
        }
      set
        {
        SprawdzUprawnienia();
        m_Haslo = value;
        OnPropertyChanged("Haslo");
        }
      }

    /// <summary>
    /// Uses the same checked and notified setter pattern as Haslo.
    /// </summary>
    public string Haslo_Chk
      {
      get
        {
        return m_Haslo_Chk;
        }
      set
        {
        SprawdzUprawnienia();
        m_Haslo_Chk = value;
        OnPropertyChanged("Haslo_Chk");
        }
      }


    /// <summary>Ciąg kodujący hasło edycji wydruku oraz informacje o procedurze wydruku.</summary>
    public string Edycja
      {
      get
        {
        return m_Edycja;
        }
      set
        {
        // Plain assignment with no permission check and no PropertyChanged, so bound views are not
        // told about changes.
        m_Edycja = value;
        }
      }

    /// <summary>
    /// The creator and modifier properties (OpeZal*, OpeMod*, TS_*) run the permission check but
    /// raise no PropertyChanged.
    /// </summary>
    public int OpeZalID
      {
      get
        {
        return m_OpeZalID;
        }
      set
        {
        SprawdzUprawnienia();
        m_OpeZalID = value;
        }
      }

    public string OpeZalKod
      {
      get
        {
        return m_OpeZalKod;
        }
      set
        {
        SprawdzUprawnienia();
        m_OpeZalKod = value;
        }
      }

    public string OpeZalNazwisko
      {
      get
        {
        return m_OpeZalNazwisko;
        }
      set
        {
        SprawdzUprawnienia();
        m_OpeZalNazwisko = value;
        }
      }

    public DateTime TS_Zal
      {
      get
        {
        return m_TS_Zal;
        }
      set
        {
        SprawdzUprawnienia();
        m_TS_Zal = value;
        }
      }

    public int OpeModID
      {
      get
        {
        return m_OpeModID;
        }
      set
        {
        SprawdzUprawnienia();
        m_OpeModID = value;
        }
      }

    public string OpeModKod
      {
      get
        {
        return m_OpeModKod;
        }
      set
        {
        SprawdzUprawnienia();
        m_OpeModKod = value;
        }
      }

    public string OpeModNazwisko
      {
      get
        {
        return m_OpeModNazwisko;
        }
      set
        {
        SprawdzUprawnienia();
        m_OpeModNazwisko = value;
        }
      }

    public DateTime TS_Mod
      {
      get
        {
        return m_TS_Mod;
        }
      set
        {
        SprawdzUprawnienia();
        m_TS_Mod = value;
        }
      }


    /// <summary>
    /// Stored as is. Unlike the other filter properties, it is not published as a dynamic variable.
    /// </summary>
    public string FiltrDefinicji_Silnik
      {
      get
        {
        return m_FiltrDefinicji_Silnik;
        }
      set
        {
        m_FiltrDefinicji_Silnik = value;
        }
      }


    public string FiltrAplikacji
      {
      get
        {
        return m_FiltrAplikacji;
        }
      set
        {
        m_FiltrAplikacji = value;
        // The same text is published under four variable names in the RuntimeFilters range, so a
        // definition using any of these names sees the application filter. The field is written
        // first so the getter and the published value agree.
        UstawZmiennaIParametrDynamiczny("CDN_FiltrAplikacji", m_FiltrAplikacji, DynamicVariableValueType.Text, DynamicVariableValueRange.RuntimeFilters);
        UstawZmiennaIParametrDynamiczny("CDN_Filtr", m_FiltrAplikacji, DynamicVariableValueType.Text, DynamicVariableValueRange.RuntimeFilters);
        UstawZmiennaIParametrDynamiczny("CDN_FiltrApp", m_FiltrAplikacji, DynamicVariableValueType.Text, DynamicVariableValueRange.RuntimeFilters);
        UstawZmiennaIParametrDynamiczny("Filtr", m_FiltrAplikacji, DynamicVariableValueType.Text, DynamicVariableValueRange.RuntimeFilters);
        OnPropertyChanged("FiltrAplikacji");
        }
      }

    public string FiltrWymuszany
      {
      get
        {
        return m_FiltrWymuszany;
        }
      set
        {
        m_FiltrWymuszany = value;
        // Published under a single variable name, in the same RuntimeFilters range as the
        // application filter.
        UstawZmiennaIParametrDynamiczny("CDN_FiltrWymuszany", m_FiltrWymuszany, DynamicVariableValueType.Text, DynamicVariableValueRange.RuntimeFilters);
        OnPropertyChanged("FiltrWymuszany");
        }
      }

    public string FiltrWynikowy_Silnik
      {
      get
        {
        return m_FiltrWynikowy_Silnik;
        }
      set
        {
        m_FiltrWynikowy_Silnik = value;
        // Publishes the engine's result filter under its own name, alongside the application and
        // forced filters.
        UstawZmiennaIParametrDynamiczny("CDN_FiltrWynikowy_Silnik", m_FiltrWynikowy_Silnik, DynamicVariableValueType.Text, DynamicVariableValueRange.RuntimeFilters);
        OnPropertyChanged("FiltrWynikowy_Silnik");
        }
      }


    public object SortowanieDefinicji_Silnik
      {
      get
        {
        return m_SortowanieDefinicji_Silnik;
        }
      set
        {
        m_SortowanieDefinicji_Silnik = value;
        // Accepts a list of sort fields, a string or null. The raw value is kept in the field
        // while the variable gets text. A list becomes text through Sortowanie2String, and null
        // casts to a null string. Any other type makes the cast throw InvalidCastException after
        // the field has already been stored.
        string v;
        if (value is IList<PoleSortowaniaWydruku>)
          v = Sortowanie2String((IList<PoleSortowaniaWydruku>)value);
        else
          v = (string)value;
        UstawZmiennaIParametrDynamiczny("CDN_SortowanieDefinicji_Silnik", v, DynamicVariableValueType.Text, DynamicVariableValueRange.RuntimeSortOrder);
        OnPropertyChanged("SortowanieDefinicji_silnik");
        }
      }

    public object SortowanieAplikacji
      {
      get
        {
        return m_SortowanieAplikacji;
        }
      set
        {
        m_SortowanieAplikacji = value;
        string v;
        if (m_SortowanieAplikacji is IList<PoleSortowaniaWydruku>)
          v = Sortowanie2String((IList<PoleSortowaniaWydruku>)m_SortowanieAplikacji);
        else
          v = (string)m_SortowanieAplikacji;
        // The application sort order is published under three alias names, all in the
        // RuntimeSortOrder range.
        UstawZmiennaIParametrDynamiczny("CDN_SortowanieAplikacji", v, DynamicVariableValueType.Text, DynamicVariableValueRange.RuntimeSortOrder);
        UstawZmiennaIParametrDynamiczny("CDN_SortowanieApp", v, DynamicVariableValueType.Text, DynamicVariableValueRange.RuntimeSortOrder);
        UstawZmiennaIParametrDynamiczny("CDN_Sortowanie", v, DynamicVariableValueType.Text, DynamicVariableValueRange.RuntimeSortOrder);
        OnPropertyChanged("SortowanieAplikacji");
        }
      }


    public object SortowanieWynikowe_Silnik
      {
      get
        {
        return m_SortowanieWynikowe_Silnik;
        }
      set
        {
        m_SortowanieWynikowe_Silnik = value;
        string v;
        if (value is IList<PoleSortowaniaWydruku>)
          v = Sortowanie2String((IList<PoleSortowaniaWydruku>)value);
        else
          v = (string)value;
        // Follows the same list-or-string handling as SortowanieDefinicji_Silnik, under a single
        // variable name.
        UstawZmiennaIParametrDynamiczny("CDN_SortowanieWynikowe_Silnik", v, DynamicVariableValueType.Text, DynamicVariableValueRange.RuntimeSortOrder);
        OnPropertyChanged("SortowanieWynikowe_Silnik");
        }
      }

    /// <summary>
    /// Joins sort fields into SQL-style text. For example, fields Nazwa (Asc) and Data (Desc) give
    /// "Nazwa ASC, Data DESC". Any direction other than Asc is written as DESC.
    /// </summary>
    [Localizable(false)]
    private string Sortowanie2String(IList<PoleSortowaniaWydruku> sortowanie)
      {
      string wynik = string.Empty;
      // A null list and an empty list both yield an empty string.
      if (sortowanie != null)
        foreach (var pole in sortowanie)
          if (string.IsNullOrEmpty(wynik))
            wynik = pole.Nazwa + " " + (pole.Kierunek == PoleSortowaniaWydrukuKierunek.Asc ? "ASC" : "DESC");
          else
            wynik = wynik + ", " + pole.Nazwa + " " + (pole.Kierunek == PoleSortowaniaWydrukuKierunek.Asc ? "ASC" : "DESC");
      return wynik;
      }


    public bool KluczeWBazieKonfig
      {
      get
        {
        return m_KluczeWBazieKonfig;
        }
      set
        {
        m_KluczeWBazieKonfig = value;
        }
      }

    public string[] KolumnyKlucza
      {
      get
        {
        return m_KolumnyKlucza;
        }
      set
        {
        m_KolumnyKlucza = value;
        // The first key column becomes the main key name. For example, {"A","B"} sets
        // NazwaKolumnyKluczaGlownego to "A". A null or empty array leaves the previous main key
        // name unchanged.
        if (m_KolumnyKlucza != null && m_KolumnyKlucza.Length != 0)
          this.NazwaKolumnyKluczaGlownego = m_KolumnyKlucza[0];
        }
      }

    public string NazwaKolumnyKluczaGlownego
      {
      get
        {
        return m_NazwaKolumnyKluczaGlownego;
        }
      set
        {
        m_NazwaKolumnyKluczaGlownego = value;
        }
      }


    public string ZapytanieOKlucze
      {
      get
        {
        return m_ZapytanieOKlucze;
        }
      set
        {
        m_ZapytanieOKlucze = value;
        }
      }

    /// <summary>
    /// Read-only here. EdytujDefinicje publishes the underlying m_ZazGUID as the CDN_GUID variable
    /// when selections use a temporary table.
    /// </summary>
    public string ZazGUID
      {
      get
        {
        return m_ZazGUID;
        }
      }

    public string KolGUID
      {
      get
        {
        return m_KolGUID;
        }
      }


    public WydrukTypOkna TypOkna
      {
      get
        {
        return m_TypOkna;
        }
      set
        {
        m_TypOkna = value;
        }
      }


    public string InfoDod
      {
      get
        {
        return m_InfoDod;
        }
      set
        {
        m_InfoDod = value;
        }
      }

    public int DokumentTyp
      {
      get
        {
        return m_DokumentTyp;
        }
      set
        {
        m_DokumentTyp = value;
        }
      }

    public int DokumentID
      {
      get
        {
        return m_DokumentID;
        }
      set
        {
        m_DokumentID = value;
        }
      }

    public int ParentZrodloID
      {
      get
        {
        return m_ParentZrodloID;
        }
      set
        {
        m_ParentZrodloID = value;
        }
      }

    public int ParentWydrukID
      {
      get
        {
        return m_ParentWydrukID;
        }
      set
        {
        m_ParentWydrukID = value;
        }
      }

    public int ParentFormatID
      {
      get
        {
        return m_ParentFormatID;
        }
      set
        {
        m_ParentFormatID = value;
        }
      }

    public bool NieWysylajPlikuWynikowegoNaKlienta
      {
      get
        {
        return this.m_NieWysylajPlikuWynikowegoNaKlienta;
        }
      set
        {
        this.m_NieWysylajPlikuWynikowegoNaKlienta = value;
        }
      }


    /// <summary>
    /// EdytujDefinicje replaces this dictionary with its zmienneDynamiczne argument on the GenRap
    /// path.
    /// </summary>
    public IDictionary<string, DynamicVariable> ZmienneDynamiczne
      {
      get
        {
        return m_ZmienneDynamiczne;
        }
      set
        {
        m_ZmienneDynamiczne = value;
        }
      }

    public IDictionary<string, DynamicVariable> ZmienneDynamiczneWydruku
      {
      get
        {
        return m_ZmienneDynamiczneWydruku;
        }
      set
        {
        m_ZmienneDynamiczneWydruku = value;
        }
      }


    public IList<object> Zaznaczenia
      {
      get
        {
        return m_Zaznaczenia;
        }
      set
        {
        m_Zaznaczenia = value;
        }
      }

    public DataTable Kolejka
      {
      get
        {
        return m_Kolejka;
        }
      set
        {
        m_Kolejka = value;
        }
      }

    /// <summary>Zbiór parametrów dynamicznych.</summary>
    public IDictionary<string, DynamicParameter> ParametryDynamiczne
      {
      get
        {
        // On first read, ObsluzParametryDynamiczne(false) is expected to fill
        // m_ParametryDynamiczne. Later reads return the cached dictionary.
        if (m_ParametryDynamiczne == null)
          ObsluzParametryDynamiczne(false);
        return m_ParametryDynamiczne;
        }
      }

    /// <summary>Zbiór parametrów dynamicznych z definicji.</summary>
    public IDictionary<string, DynamicParameter> ParametryDynamiczneDefinicji
      {
      get
        {
        if (m_ParametryDynamiczneDef == null)
          {
          // The empty dictionary is assigned before loading, so a nested read during
          // WczytajParametryDynamiczne_Definicja sees a non-null dictionary and does not start a
          // second load.
          m_ParametryDynamiczneDef = new Dictionary<string, DynamicParameter>();
          WczytajParametryDynamiczne_Definicja();
          }
        return m_ParametryDynamiczneDef;
        }
      }

    /// <summary>Dopisuje do parametrów wydruku te parametry dynamiczne z definicji, których jeszcze w nich nie ma.</summary>
    public void ImportujParametryDynamiczneDefinicji()
      {
      // Reading the property forces the lazy load of m_ParametryDynamiczneDef, which the loop
      // below iterates.
      if (this.ParametryDynamiczneDefinicji == null)
        return;

      // The manager parses only the current m_Parametry text, with no variables, type info or
      // selection. Its DynamicParameters therefore reflect what the printout already declares. It
      // is built once, before the loop.
      var man = new DynamicExpressionManager(m_Parametry, (IDictionary<string, DynamicVariable>)null, (OptimaObjectTypeInfoClass)null, (IList<object>)null);
      foreach (var par in m_ParametryDynamiczneDef)
        {
        DynamicParameter p;
        // Matches by parameter Name. Only definition parameters missing from the printout's own
        // text are appended, and existing ones keep the printout's version.
        if (!man.DynamicParameters.TryGetValue(par.Value.Name, out p))
          {
          if (string.IsNullOrEmpty(m_Parametry))
            this.m_Parametry = par.Value.Source;
          else
            this.m_Parametry += Environment.NewLine + par.Value.Source;

          // The text is reassigned through the Parametry setter so its processing runs on the
          // combined text. For example, if m_Parametry declares A and the definition has A and B,
          // only B's Source is added, after a newline.
          this.Parametry = m_Parametry;
          }
        }
      }

    /// <summary>Lista operatorów zablokowanych do odczytu wydruku.</summary>
    public IList<int> ZablokowaniOperatorzy
      {
      get
        {
        // Loads from the repository only the first time, or after the setter stored null.
        // Otherwise the cached list is returned.
        this.WczytajZablokowanychOperatorow(false);
        return m_ZablokowaniOperatorzy;
        }
      set
        {
        m_ZablokowaniOperatorzy = value;
        }
      }

    /// <summary>
    /// Odświeżenie listy operatorów zablokowanych do odczytu wydruku.
    /// </summary>
    /// <param name="odswiez">Czy wymusić odświeżenie ze źródła danych. Jeżeli false to z lokalnej pamięci, o ile dane zostały wcześniej załadowane.</param>
    public void WczytajZablokowanychOperatorow(bool odswiez)
      {
      // Passing true always reloads. Passing false loads only when no list is cached yet.
      if (odswiez || m_ZablokowaniOperatorzy == null)
        {
        m_ZablokowaniOperatorzy = RepozytoriumWydrukow.LadujZablokowanychOperatorowWydruku(this);
        }
      }

    public bool DostepnyDlaOperatora
      {
      get
        {
        // Reading ZablokowaniOperatorzy here may trigger the load. For example, with {5, 12}
        // operator 12 gets false and operator 7 gets true. An empty list gives true.
        for (int itr = 0; itr < this.ZablokowaniOperatorzy.Count; itr++)
          {
          // An entry of 0 blocks every operator, not just one.
          if (this.ZablokowaniOperatorzy[itr] == OptimaContext.Instance.LoginData.OperatorId || this.ZablokowaniOperatorzy[itr] == 0)
            return false;
          }
        return true;
        }
      }

    /// <summary>Odwołanie do wydruku w Silniku.</summary>
    public PrintoutDefinitionInfo PrintoutDefinitionInfo
      {
      // A new instance is built on every read from the current Standardowy flag and ID.
      get
        {
        // The engine resolves the printout by the type together with ID (PrintoutParametersProvider
        // reads Wdr_Standardowy = 1 for Standard).
        return new PrintoutDefinitionInfo(this.Standardowy ? PrintoutDefinitionType.Standard : PrintoutDefinitionType.UserPrintout, this.ID);
        }
      }

    /// <summary>Typ raportu GenRap.</summary>
    public int GenRapReportType
      {
      get
        {
        return this.m_GenRapReportType;
        }
      set
        {
        this.m_GenRapReportType = value;
        }
      }

    /// <summary>Obiekty do inicjalizacji nowego raportu.</summary>
    public string GenRapNewReportInitObjects
      {
      get
        {
        return this.m_GenRapNewReportInitObjects;
        }
      set
        {
        this.m_GenRapNewReportInitObjects = value;
        }
      }

    /// <summary>Atrybut obiektu drzewa obiektów GenRap, z którego można załadować definicję raportu po wywołaniu skryptu.</summary>
    public string GenRapContextAttribute
      {
      get
        {
        return this.m_GenRapContextAttribute;
        }
      set
        {
        this.m_GenRapContextAttribute = value;
        }
      }

    /// <summary>Atrybuty do których można się dobrać w generatorze raportów.</summary>
    public IList<string> GenRapSecurityAccessibleAttributes
      {
      get
        {
        // Created on first read, and again after null is assigned, so the getter never returns
        // null. The two lists and dictionary below behave the same way.
        if (m_GenRapSecurityAccessibleAttributes == null)
          {
          m_GenRapSecurityAccessibleAttributes = new List<string>();
          }
        return this.m_GenRapSecurityAccessibleAttributes;
        }
      set
        {
        m_GenRapSecurityAccessibleAttributes = value;
        }
      }

    /// <summary>Obiekty drzewa GenRap zabronione w dodawanym raporcie.</summary>
    public IList<string> GenRapSecurityForbiddenObjects
      {
      get
        {
        if (m_GenRapSecurityForbiddenObjects == null)
          {
          m_GenRapSecurityForbiddenObjects = new List<string>();
          }
        return this.m_GenRapSecurityForbiddenObjects;
        }
      set
        {
        m_GenRapSecurityForbiddenObjects = value;
        }
      }

    /// <summary>Filtry obowiązkowe obiektów.</summary>
    public IDictionary<string, string> GenRapSecurityObligatoryFilters
      {
      get
        {
        if (m_GenRapSecurityObligatoryFilters == null)
          {
          m_GenRapSecurityObligatoryFilters = new Dictionary<string, string>();
          }
        return this.m_GenRapSecurityObligatoryFilters;
        }
      set
        {
        m_GenRapSecurityObligatoryFilters = value;
        }
      }

    /// <summary>Obiekt skryptu uruchamianego przez silnik.</summary>
    public IScriptRunnerInitializer ScriptRunnerInitializer
      {
      get
        {
        return this.m_ScriptRunnerInitializer;
        }
      set
        {
        this.m_ScriptRunnerInitializer = value;
        }
      }

    /// <summary>Lista ścieżek podłączeń wydruku.</summary>
    public IList<string> SciezkiPodlaczenWydruku
      {
      get
        {
        // Not cached: every read calls the repository again, so copy the result to a local when
        // reading it more than once.
        return RepozytoriumWydrukow.LadujSciezkiPodlaczenWydruku(this);
        }
      }


    public bool TrybEdycji
      {
      get
        {
        return m_TrybEdycji;
        }
      set
        {
        m_TrybEdycji = value;
        }
      }

    /// <summary>True - normalny wydruk w trybie testu wykonania (bez wyswietlania okien błędów z silnika i wykonania programu drukującego).</summary>
    public bool TestWykonania
      {
      // Each of these properties keeps its value in its own store (Wydruk.State.cs).
      get
        {
        return IsRecordingAutoTest;
        }
      set
        {
        IsRecordingAutoTest = value;
        }
      }

    /// <summary>
    /// These properties read and write other members directly (CallProcedureId, WindowType,
    /// CopyCount, IsInitialized, ReportVersion, SaveCounter, FormatIndex, ExportProcedureId,
    /// ExportCounter). They have no checks or notifications, so a value written under either name
    /// is read back under both.
    /// </summary>
    public ProcedureId NagrywanieAutoTestu_ProcID
      {
      get
        {
        return CallProcedureId;
        }
      set
        {
        CallProcedureId = value;
        }
      }

    public WydrukTypOkna NagrywanieAutoTestu_TypOkna
      {
      get
        {
        return WindowType;
        }
      set
        {
        WindowType = value;
        }
      }

    public int NagrywanieAutoTestu_ObiektID
      {
      get
        {
        return CopyCount;
        }
      set
        {
        CopyCount = value;
        }
      }

    public bool AutoTest
      {
      get
        {
        return IsInitialized;
        }
      set
        {
        IsInitialized = value;
        }
      }

    public int AutoTest_MFLID
      {
      get
        {
        return ReportVersion;
        }
      set
        {
        ReportVersion = value;
        }
      }

    public int AutoTest_MKEID
      {
      get
        {
        return SaveCounter;
        }
      set
        {
        SaveCounter = value;
        }
      }

    public int AutoTest_DDfID
      {
      get
        {
        return FormatIndex;
        }
      set
        {
        FormatIndex = value;
        }
      }

    public bool TrybCOM
      {
      get
        {
        return m_TrybCOM;
        }
      set
        {
        m_TrybCOM = value;
        }
      }

    public string WatekID
      {
      get
        {
        return m_WatekID;
        }
      set
        {
        m_WatekID = value;
        }
      }

    public bool PulpitM
      {
      get
        {
        return m_PulpitM;
        }
      set
        {
        m_PulpitM = value;
        }
      }

    public string TabelaFiltraSQL
      {
      get
        {
        return m_TabelaFiltraSQL;
        }
      set
        {
        m_TabelaFiltraSQL = value;
        }
      }

    public bool LadowanieDanych
      {
      get
        {
        return m_LadowanieDanych;
        }
      set
        {
        m_LadowanieDanych = value;
        }
      }

    public bool DaneStartoweZaladowane
      {
      get
        {
        return m_DaneStartoweZaladowane;
        }
      set
        {
        m_DaneStartoweZaladowane = value;
        }
      }



    public bool DaneKompletneZaladowane
      {
      get
        {
        return m_DaneKompletneZaladowane;
        }
      set
        {
        m_DaneKompletneZaladowane = value;
        }
      }

    
    /// <summary>Prefiks nazwy pliku wynikowego.</summary>
    public string EMAIL_ATTACHFILEPREFIX
      {
      get
        {
        return m_EMAIL_ATTACHFILEPREFIX;
        }
      set
        {
        m_EMAIL_ATTACHFILEPREFIX = value;
        // Marks the prefix as explicitly set, even to null or empty, so an explicit value can be
        // told apart from one never assigned.
        m_EMAIL_ATTACHFILEPREFIXSet = true;
        }
      }

    public ProcedureId CalledFromProcID
      {
      get
        {
        return ExportProcedureId;
        }
      set
        {
        ExportProcedureId = value;
        }
      }

    public int CalledFromKontID
      {
      get
        {
        return ExportCounter;
        }
      set
        {
        ExportCounter = value;
        }
      }

    public bool ZamknijOknoPoWykonaniu
      {
      get
        {
        return m_ZamknijOknoPoWykonaniu;
        }
      set
        {
        m_ZamknijOknoPoWykonaniu = value;
        }
      }

    /// <summary>Odczyt wyniku po wykonaniu skryptu.</summary>
    public object Wynik
      {
      get
        {
        return m_Wynik;
        }
      }

    /// <summary>
    /// Hasło do pliku pdf.
    /// </summary>
    public string PdfPassword
      {
      get
        {
        return pdfPassword;
        }
      set
        {
        pdfPassword = value;
        }
      }

    /// <summary>
    /// Flaga informuje czy hasło do plików wynikowych PDF było ustawione przez 
    /// operatora podczas wykonywania wydruku  
    /// </summary>
    public bool HasloUstawionePrzezUzytkownika
      {
      // Stored in IsDataLoaded. Only code inside the class can change it.
      get => IsDataLoaded;
      private set => IsDataLoaded = value;
      }


    /// <summary>
    /// Kolekcja plików z hasłem dla wyniku wydruków głównego i podwydruków.
    /// </summary>
    public ICollection<string> PlikiZHaslemUzytkownika
      {
      get
        {
        // The list is created on first read, so callers can add file names without a null check.
        if (plikiZHaslemUzytkownika == null)
          {
          plikiZHaslemUzytkownika = new List<string>();
          }
        return plikiZHaslemUzytkownika;
        }
      }

    /// <summary>
    /// Pliki z hasłem użytkownika nadwydruku wydruku kaskadowego.
    /// </summary>
    public ICollection<string> NadwydrukPlikiZHaslemUzytkownika
      {
      get
        {
        // Reads the cascade parent's collection and needs m_Nadwydruk to be set. Otherwise this
        // throws NullReferenceException.
        return m_Nadwydruk.PlikiZHaslemUzytkownika;
        }
      }

    /// <summary>
    /// Bezpośrednie pobranie wartości pola WymusHasloUzytkownika (odczyt)
    /// lub jego ustawienie (zapis).
    /// Jeżeli występuje wydruk kaskadowy to zwracany jest stan nadwydruku.
    /// </summary>
    public bool WymusHasloUzytkownika
      {
      get
        {
        // For a cascade sub-printout, the getter reports the parent's flag. The setter below still
        // writes this instance's own field, so setting it on a sub-printout does not change what
        // the getter returns.
        if (PodwydrukWydrukuKaskadowego)
          {
          return m_Nadwydruk.wymusHasloUzytkownika;
          }
        return this.wymusHasloUzytkownika;
        }
      set
        {
        // Always writes this instance's field, whether or not it is a cascade sub-printout.
        wymusHasloUzytkownika = value;
        }
      }
    #endregion


    #region Metody publiczne


    /// <summary>
    /// Inicjalizacja różnych właściwości wydruku na potrzeby tworzenia nowego wydruku w funkcjonalności edytora.
    /// </summary>
    /// <param name="rodzaj">Rodzaj wydruku.</param>
    public void InicjalizujNowy(RodzajWydruku rodzaj)
      {
      this.Rodzaj = rodzaj;
      // A regular printout starts as a Crystal type. Every other kind starts as an
      // additional-function script.
      if (rodzaj == RodzajWydruku.RegularnyWydruk)
        this.Typ = TypWydruku.Crystal;
      else
        this.Typ = TypWydruku.FunkcjaDodatkowaSkrypt;

      // Defaults for a new printout: no selection handling, default printer, PDF export, empty
      // output name pattern, no PDF merge, one collated copy, compression on.
      this.TypObslugiZaznaczen = TypObslugiZaznaczenWydrukow.Brak;
      this.DomyslnyTypUrzadzenia = UrzadzenieWydrukuTyp.DrukarkaDomyslna;
      this.DomyslnyFormatEksportu = UrzadzenieWydrukuFormatEksportu.PortableDocFormat;
      this.WzorzecNazwyPlikuWynikowego = string.Empty;
      this.LaczPDF = false;
      this.IloscKopii = 1;
      this.Kompresja = true;
      this.SortujKopie = true;
      }


    /// <summary>Załadowanie danych startowych wydruku, o ile nie zostały jeszcze załadowane.</summary>
    public void LadujDaneStartowe()
      {
      // Declaration printouts are not loaded here at all.
      if (CzyToWydrukDeklaracjiCOM)
        return;
      // Nothing is loaded while m_LadowanieDanych is true, so a call during an ongoing load
      // returns without doing anything.
      if (m_LadowanieDanych)
        return;

      if (!m_DaneStartoweZaladowane)
        {
        RepozytoriumWydrukow.LadujDaneStartoweWydruku(this);
        // The flag is set only after the repository call returns. If the load throws, the flag
        // stays false and the next call retries.
        m_DaneStartoweZaladowane = true;
        }
      }

    private bool CzyToWydrukDeklaracjiCOM
      {
      get
        {
        return m_Typ == TypWydruku.Deklaracje;
        }
      }


    /// <summary>Załadowanie wydruku w całości.</summary>
    public void LadujDaneKompletne(bool _przeladuj)
      {
      // Declaration printouts are skipped here too, tested through the Typ property rather than
      // the field.
      if (Typ == TypWydruku.Deklaracje) 
        return;

      if (m_LadowanieDanych)
        return;

      // _przeladuj forces a full reload even if complete data is already present.
      if (_przeladuj || !m_DaneKompletneZaladowane)
        {
        RepozytoriumWydrukow.LadujDaneKompletneWydruku(this);
        // Blocked operators are reloaded with the complete data, so a reload also refreshes access
        // rights.
        this.WczytajZablokowanychOperatorow(true);
        this.m_DaneKompletneZaladowane = true;
        // Complete data includes the startup data, so both flags are set. A later
        // LadujDaneStartowe then does nothing.
        this.m_DaneStartoweZaladowane = true;
        }

      }


    /// <summary>Zapis zmienionych właściwości obiektu.</summary>
    public void Zapisz()
      {
      // Conversion to the database format runs before the repository save, so the saved definition
      // is in that format. The flag is cleared only after a successful conversion; if conversion
      // throws, it stays set and nothing is saved.
      if (m_KonwertujDefinicjeDoDB)
        {
        KonwertujDefinicjeDoFormatuDB();
        m_KonwertujDefinicjeDoDB = false;
        }
      RepozytoriumWydrukow.ZapiszWydruk(this);
      }

    /// <summary>Zapis wydruku i podłączenie go do wskazanej ścieżki w drzewie definicji wydruków.</summary>
    /// <param name="zestaw">Identyfikator ścieżki elementu drzewa definicje wydruków.</param>
    public void ZapiszIPodlacz(ZestawWydrukow zestaw)
      {
      // Uses the same one-time conversion as Zapisz, done before saving and linking in a single
      // repository call.
      if (m_KonwertujDefinicjeDoDB)
        {
        KonwertujDefinicjeDoFormatuDB();
        m_KonwertujDefinicjeDoDB = false;
        }
      RepozytoriumWydrukow.ZapiszIPodlaczWydruk(this, zestaw);
      }

    /// <summary>Manualne podłączenie wydruku do ścieżki w drzewie definicji wydruków.</summary>
    /// <param name="zestaw">Identyfikator ścieżki elementu drzewa definicje wydruków.</param>
    /// <returns>Informacja o podłączeniu wydruku.</returns>
    public PodlaczenieWydruku Podlacz(ZestawWydrukow zestaw)
      {
      // Only links the printout; unlike ZapiszIPodlacz, nothing is saved or converted here.
      return RepozytoriumWydrukow.PodlaczWydruk(this, zestaw);
      }

    /// <summary>Odłączenie wydruku od ścieżki w drzewie definicji wydruków.</summary>
    /// <param name="zestaw">Identyfikator ścieżki elementu drzewa definicje wydruków.</param>
    public void Odlacz(ZestawWydrukow zestaw)
      {
      RepozytoriumWydrukow.OdlaczWydruk(this, zestaw);
      }

    /// <summary>Usunięcie wydruku.</summary>
    public void Usun()
      {
      RepozytoriumWydrukow.UsunWydruk(this);
      }


    /// <summary>
    /// Opens definition editing. Non-GenRap printouts go straight to the executor. GenRap reports
    /// get full runtime preparation first: data, variables, selection and queue tables. Returns the
    /// executor's result, or null when dynamic parameter handling declines.
    /// </summary>
    public object EdytujDefinicje(IDictionary<string, DynamicVariable> zmienneDynamiczne, IList<object> zaznaczenia, IPrintView widokWydruku, IDictionary<string, object> parametryDodatkowe)
      {
      object wynik = null;

      // A fresh executor is created on every call and kept in m_WykonywaczWydruku.
      m_WykonywaczWydruku = new WykonywaczWydruku(this);

      // On this path the zmienneDynamiczne and zaznaczenia arguments are not stored, and no tables
      // are filled or cleared.
      if (Typ != TypWydruku.GenRap)
        {
        wynik = m_WykonywaczWydruku.EdytujDefinicje(true, widokWydruku, parametryDodatkowe);
        return wynik;
        }

      bool zaznaczeniaZrzucone = false;
      bool kolejkaZrzucona = false;
      try
        {
        if (!m_DaneKompletneZaladowane)
          {
          // Complete data is loaded for COM mode or a printout with a nonzero ID. A new GenRap
          // report with ID 0 outside COM mode is not loaded.
          if (this.TrybCOM || this.ID != 0)
            {
            LadujDaneKompletne(false);
            }
          }

        m_ZmienneDynamiczne = zmienneDynamiczne;
        // The incoming variables are stored before the runtime variables are initialised, so that
        // initialisation works on the caller's dictionary.
        InicjalizujZmienneDynamiczneRuntime();

        m_Zaznaczenia = zaznaczenia;
        // A selection GUID is needed for temporary-table selection, or for a new GenRap report (ID
        // 0) of report type 1.
        if (this.TypObslugiZaznaczen == TypObslugiZaznaczenWydrukow.TabelaTymczasowa || (this.Typ == TypWydruku.GenRap && this.ID == 0 && this.GenRapReportType == 1))
          WygenerujGUIDZaznaczen();
        if (this.TypObslugiKolejki != TypObslugiKolejkiWydrukow.Brak)
          WygenerujGUIDKolejki();

        // Dynamic parameters are handled only when complete data is loaded or for a new GenRap
        // report. An existing report whose load did not happen skips this block.
        if (m_DaneKompletneZaladowane || (this.Typ == TypWydruku.GenRap && this.ID == 0))
          {
          // When parameter handling returns false, the method returns null. The finally block
          // still runs, but no table has been filled yet.
          if (!ObsluzParametryDynamiczne(true))
            return wynik;

          // CDN_GUID is published only for temporary-table selections, not for the new GenRap
          // type-1 case, even though that case also gets a GUID.
          if (this.TypObslugiZaznaczen == TypObslugiZaznaczenWydrukow.TabelaTymczasowa)
            UstawZmiennaIParametrDynamiczny("CDN_GUID",
                                            m_ZazGUID,
                                            DynamicVariableValueType.Text,
                                            DynamicVariableValueRange.RuntimeFilters);
          }
        // && binds tighter than ||, so this is the same condition as the GUID generation above.
        // The flag records the fill so finally clears only what was filled.
        if (this.TypObslugiZaznaczen == TypObslugiZaznaczenWydrukow.TabelaTymczasowa || this.Typ == TypWydruku.GenRap && this.ID == 0 && this.GenRapReportType == 1)
          {
          WypelnijTabeleZaznaczen();
          zaznaczeniaZrzucone = true;
          }
        // The queue table is filled only in Silnik mode, although a queue GUID is generated for
        // any mode other than Brak.
        if (this.TypObslugiKolejki == TypObslugiKolejkiWydrukow.Silnik)
          {
          WypelnijTabeleKolejki();
          kolejkaZrzucona = true;
          }
        wynik = m_WykonywaczWydruku.EdytujDefinicje(true, widokWydruku, parametryDodatkowe);
        }

      finally
        {
        if (zaznaczeniaZrzucone)
          {
          // The selection table is cleared even if the executor threw.
          WyczyscTabeleZaznaczen();
          }
        // In Wydruk queue mode the table is cleared even though this method did not fill it.
        if (kolejkaZrzucona || this.TypObslugiKolejki == TypObslugiKolejkiWydrukow.Wydruk)
          {
          WyczyscTabeleKolejki();
          }
        }

      return wynik;
      }


    /// <summary>Pobranie ustawień z wydruku w.</summary>
    /// <param name="w">Wydruk, którego ustawienia chcemy pobrać.</param>
    public void PobierzUstawieniaZ(Wydruk w)
      {
      // Copies w's settings into this instance through KopiujUstawienia.
      KopiujUstawienia(w, this);
      }


    /// <summary>Pobranie ustawień z wydruku w, bez flagi wydruku Standardowy</summary>
    /// <param name="w">Wydruk, którego ustawienia chcemy pobrać.</param>
    public void PobierzUstawieniaZ_bezStd(Wydruk w)
      {
      // Delegates to KopiujUstawienia_bezStd, which this summary says omits the Standardowy flag.
      KopiujUstawienia_bezStd(w, this);
      }


    /// <summary>Kopiowanie ustawień wydruku do w.</summary>
    /// <param name="w">Wydruk, do którego chcemy przepisać ustawienia.</param>
    public void KopiujUstawieniaDo(Wydruk w)
      {
      // Copies this instance's settings into w, the reverse direction of PobierzUstawieniaZ.
      KopiujUstawienia(this, w);
      }
    #endregion


    #region Metody prywatne

    /// <summary>
    /// Copies from w1 to w2 through the public setters, so w2's permission checks and
    /// PropertyChanged notifications run for the properties that have them.
    /// </summary>
    private void KopiujUstawienia(Wydruk w1, Wydruk w2)
      {
      // w2 is held in TrybEdycji while values are assigned. If any setter throws, w2 is left with
      // TrybEdycji true.
      w2.TrybEdycji = true;
      w2.Standardowy = w1.Standardowy;
      w2.Nazwa = w1.Nazwa;
      w2.Rodzaj = w1.Rodzaj;
      w2.Typ = w1.Typ;
      w2.TypObslugiZaznaczen = w1.TypObslugiZaznaczen;
      w2.TypObslugiKolejki = w1.TypObslugiKolejki;
      w2.Seryjny = w1.Seryjny;
      w2.Definicja = w1.Definicja;
      w2.Kompresja = w1.Kompresja;
      w2.RozmiarDefinicji = w1.RozmiarDefinicji;
      w2.UkryjDefinicje = w1.UkryjDefinicje;
      // Parametry is copied as text. Cached dynamic parameter dictionaries on w2 are not touched
      // here.
      w2.Parametry = w1.Parametry;
      w2.WarunekPodstawowy = w1.WarunekPodstawowy;
      w2.WarunekAuto = w1.WarunekAuto;
      w2.IgnorujFiltrApp = w1.IgnorujFiltrApp;
      w2.IgnorujKluczApp = w1.IgnorujKluczApp;
      w2.DomyslnyTypUrzadzenia = w1.DomyslnyTypUrzadzenia;
      w2.DomyslnyFormatEksportu = w1.DomyslnyFormatEksportu;
      w2.WzorzecNazwyPlikuWynikowego = w1.WzorzecNazwyPlikuWynikowego;
      w2.LaczPDF = w1.LaczPDF;
      w2.DrukarkaDomyslnaDB = w1.DrukarkaDomyslnaDB;
      w2.IloscKopii = w1.IloscKopii;
      w2.SortujKopie = w1.SortujKopie;
      w2.MarginesL = w1.MarginesL;
      w2.MarginesG = w1.MarginesG;
      w2.Duplex = w1.Duplex;
      w2.Eco = w1.Eco;
      w2.ZrodloDanychFirmy = w1.ZrodloDanychFirmy;
      w2.eTeczka = w1.eTeczka;
      w2.eTeczkaCzesc = w1.eTeczkaCzesc;
      // Opis through Haslo_Chk pass through setters that call SprawdzUprawnienia on w2.
      w2.Opis = w1.Opis;
      w2.Wersja = w1.Wersja;
      w2.Autor = w1.Autor;
      w2.Haslo = w1.Haslo;
      w2.Haslo_Chk = w1.Haslo_Chk;
      // Ends with TrybEdycji false, whatever value w2 had before the copy.
      w2.TrybEdycji = false;
      }
    #endregion
	}
}
