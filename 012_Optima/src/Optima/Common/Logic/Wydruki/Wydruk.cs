/*
 * Holds the state of one printout definition and its execution: definition text, printer settings,
 * filters, dynamic parameters, GenRap security lists, PDF password data and e-mail and call
 * managers. A large group of static _Nadwydruk fields is shared by every instance rather than kept
 * per object. Each of the four constructors first resets the same fields to empty strings, one
 * copy, -1 margins, default duplex and fresh lists and event storage. They then differ in how the
 * rest is filled: new-by-kind, load-by-ID, or load by an RpWID/RpFID pair in COM mode. Log
 * messages from logInfo and logError pass through logItCmn, which prefixes them with the printout
 * type.
 */
namespace Optima.Common.Logic.Wydruki
{
	using System;
	using System.ComponentModel;
	using System.Collections.Generic;
	using System.Collections;
	using System.Data;
	using System.Drawing.Printing;
	using System.Reflection;

    using log4net;

	using Optima.Common.Logic.DynamicParametersLanguage;

    using ERP;
    using IOP;
    using C2_API_INT;
    using IOP_CCRMLib;
    using IOP_DBIMPLib;
    using IOP_IMPEXPLib;
    using IOP_KALBLib;

    using IOP_KASBOLib;

    using Optima.Common.Helpers;

    using static Optima.Common.Logic.Wydruki.WydrukiNarzedziaLogic;
    using static Optima.Common.Logic.Wydruki.WydrukiLogic;

    [Serializable]
	public partial class Wydruk : INotifyPropertyChanged, ICloneable<Wydruk>
	{
		/// <summary>
		/// Name of the copy-number variable. The field is public, static and not readonly, so any
		/// code can reassign it for all instances at once.
		/// </summary>
		public static string WYDRUKI_NAZWA_ZMIENNEJ_NR_KOPII = "NrKopii";

		/// <summary>
		/// Not serialized, so a deserialized instance has no repository until one is assigned
		/// again; every constructor sets it through the RepozytoriumWydrukow property.
		/// </summary>
		[NonSerialized]
		private IRepozytoriumWydrukow repozytoriumWydrukow;

		#region Pola prywatne

		#region 1. Ogólne

		/// <summary>
		/// Not assigned by any constructor here, so it starts false.
		/// </summary>
		private bool m_ZmienionoSortujKopie;


		/// <summary>
		/// Not assigned by any constructor here, so it starts null.
		/// </summary>
		private ZrodloDanychFirmyDlaWydrukow m_ZrodloDanychFirmy;

		/// <summary>
		/// These descriptive strings start as string.Empty in every constructor, never null.
		/// </summary>
		private string m_Opis;
		private string m_Wersja;
		private string m_Autor;
		private string m_Haslo;
		private string m_Haslo_Chk;

		private string m_Edycja;

		/// <summary>
		/// Creator operator data; the ID is not set by the constructors and stays 0, while code and
		/// name start empty.
		/// </summary>
		private int	 m_OpeZalID;
		private string m_OpeZalKod;
		private string m_OpeZalNazwisko;

		/// <summary>
		/// Starts at DateTime.MinValue in every constructor.
		/// </summary>
		private DateTime m_TS_Zal;

		/// <summary>
		/// Modifying operator data, initialised the same way as the creator fields above.
		/// </summary>
		private int	 m_OpeModID;
		private string m_OpeModKod;
		private string m_OpeModNazwisko;

		private DateTime m_TS_Mod;

		#endregion

		#region 5. Dane wynikowe

		/// <summary>
		/// Typed as object, so callers must cast it to whatever type the execution stored.
		/// </summary>
		private object m_Wynik;

		#endregion

		#region 6. Dane techniczne

		/// <summary>
		/// Not serialized, so a copied or deserialized instance starts without an executor.
		/// </summary>
		[NonSerialized]
		private WykonywaczWydruku m_WykonywaczWydruku;

		#endregion

		#region 7. Filtry, klucze i uprawnienia

		/// <summary>
		/// All four filter strings start empty in every constructor.
		/// </summary>
		private string m_FiltrDefinicji_Silnik;
		private string m_FiltrAplikacji;
		private string m_FiltrWymuszany;
		private string m_FiltrWynikowy_Silnik;

		/// <summary>
		/// Sorting values are typed as object and no constructor here assigns them, so they start
		/// null.
		/// </summary>
		private object m_SortowanieAplikacji;
		private object m_SortowanieDefinicji_Silnik;
		private object m_SortowanieWynikowe_Silnik;

		//właściwości związane z filtrami w Silniku
		private bool	m_KluczeWBazieKonfig;
		/// <summary>
		/// Starts as an empty array rather than null, so code can iterate the key columns of a
		/// fresh instance without a null check.
		/// </summary>
		private string[] m_KolumnyKlucza;
		private string	m_NazwaKolumnyKluczaGlownego;
		private string	m_ZapytanieOKlucze;

		//ClaDef
		private WydrukTypOkna m_TypOkna;

		/// <summary>
		/// The document type, document ID and parent IDs below are ints that no constructor here
		/// sets, so they start at 0.
		/// </summary>
		private string m_InfoDod;
		private int m_DokumentTyp;
		private int m_DokumentID;
		private int m_ParentZrodloID;
		private int m_ParentWydrukID;
		private int m_ParentFormatID;

	    /// <summary>
	    /// Public field, readable and writable by any caller without going through a property.
	    /// </summary>
	    public string m_OdciskCertyfikatu;

		//Zróżnicowanie zaznaczeń
		private string m_ZazGUID;
		/// <summary>
		/// Starts empty together with m_ZazGUID in every constructor.
		/// </summary>
		private string m_KolGUID;

		#endregion

		#region 8. Parametry

		/// <summary>
		/// Not serialized; a deserialized instance has no dynamic variables until they are rebuilt.
		/// </summary>
		[NonSerialized]
		private IDictionary<string, DynamicVariable> m_ZmienneDynamiczne;
        /// <summary>
        /// Also excluded from serialization, same as the dictionary above.
        /// </summary>
        [NonSerialized]
		private IDictionary<string, DynamicVariable> m_ZmienneDynamiczneWydruku;

		/// <summary>
		/// The three parameter dictionaries are serialized but not created by these constructors,
		/// so they start null.
		/// </summary>
		private IDictionary<string,DynamicParameter> m_ParametryDynamiczneDef;
		private IDictionary<string,DynamicParameter> m_ParametryDynamicznePar;

		private IDictionary<string,DynamicParameter> m_ParametryDynamiczne;

		#endregion

		#region 9. Zmienne modułowe

		/// <summary>
		/// Not created by these constructors, so it starts null.
		/// </summary>
		private IList<object> m_Zaznaczenia;
		private DataTable m_Kolejka;
		private IList<int> m_ZablokowaniOperatorzy;

		#endregion

		#region 10. Zmienne dla GenRAP

		/// <summary>
		/// Report type is an int left at 0; the two strings below start empty in every constructor.
		/// </summary>
		private Int32 m_GenRapReportType;
		private String m_GenRapNewReportInitObjects;
		private String m_GenRapContextAttribute;

		/// <summary>
		/// The three GenRap security collections are not created by these constructors and start
		/// null.
		/// </summary>
		private IList<String> m_GenRapSecurityAccessibleAttributes;
		private IList<String> m_GenRapSecurityForbiddenObjects;
		private IDictionary<String, String> m_GenRapSecurityObligatoryFilters;

		#endregion

		#region 11. Obsługa skryptów

		/// <summary>
		/// Serialized with the object, unlike the handler-type fields marked NonSerialized.
		/// </summary>
		private IScriptRunnerInitializer m_ScriptRunnerInitializer;

		#endregion

		#region 12. Pliki pdf

		/// <summary>
		/// Hasło do wynikowego pliku.
		/// </summary>
		private string pdfPassword;

		/// <summary>
		/// Kolekcja zawierająca nazwy plików z hasłem użytkownika
		/// </summary>
		private ICollection<string> plikiZHaslemUzytkownika;
        /// <summary>
        /// Starts false; no constructor here sets it.
        /// </summary>
        private bool wymusHasloUzytkownika;

        #endregion

		#region 13. Definicja XSD/XML

		/// <summary>
		/// Starts false; no constructor here sets it.
		/// </summary>
		private bool m_TrybEdycji;

        /// <summary>
        /// Starts true in every constructor.
        /// </summary>
        private bool m_KonwertujDefinicjeDoDB;

        #endregion

        #region 14. Stan wydruku

        /// <summary>
        /// These state flags are not assigned by the constructors and start false, and the two
        /// managers start null.
        /// </summary>
        private bool m_LadowanieDanych;
        private bool m_ZamknijOknoPoWykonaniu;
        private bool m_DaneStartoweZaladowane;
        private bool m_DaneKompletneZaladowane;
        private ICallManager m_CallManager;
        private EMailManager m_EMailManager;
        private bool brakZaznaczen;
        private bool m_TrybCOM;

        #endregion

        #region Wykonywanie wydruku

        #region Obsługa zdarzeń

        /// <summary>
        /// A static event, so handlers attached through it are shared by all instances and stay
        /// attached until removed.
        /// </summary>
        private static event EventHandler<ParametryWydrukuEventArgs> m_UstawParametryWydrukuEvent_Nadwydruk;

        #endregion


        #endregion

        /// <summary>
        /// Non-error path into logItCmn; the info level defaults to Info.
        /// </summary>
        private void logInfo([Localizable(false)] string _msg, LogInfoLevel _infoLevel = LogInfoLevel.Info)
        {
	        logItCmn(false, _msg, _infoLevel);
        }

        /// <summary>
        /// Always logs at error level with no info level, since logItCmn ignores the level for
        /// errors.
        /// </summary>
        private void logError([Localizable(false)] string _msg)
        {
	        logItCmn(true, _msg);
        }

        /// <summary>
        /// Builds one prefixed line and routes it to lh.Error or lh.Info, so lh must already be set
        /// by UstawLogHelper.
        /// </summary>
        private void logItCmn(bool _error, String _msg, LogInfoLevel _infoLevel = LogInfoLevel.Info)
        {
	        // For example, Typ XML with subtype S and message "start" gives "W XML/S start", while
	        // any other type gives "W <Typ> start" without a subtype.
	        string msgComplete;
			// Only the XML, additional-XML and additional-script types include Podtyp in the
			// prefix.
			if(Typ == TypWydruku.XML || Typ == TypWydruku.FunkcjaDodatkowaXML || Typ == TypWydruku.FunkcjaDodatkowaSkrypt)
				msgComplete = String.Format("{0} {1}/{2} {3}", "W", Typ.ToString(), Podtyp.ToString(), _msg);
			else
				msgComplete = String.Format("{0} {1} {2}", "W", Typ.ToString(), _msg);

	        // The info level is passed only on the non-error branch.
	        if (_error)
		        lh.Error(log, msgComplete);
	        else
		        lh.Info(log, msgComplete, _infoLevel);
        }

        /// <summary>
        /// Wraps the static class logger in the helper used by logItCmn; every constructor calls
        /// this before any load or init step that could log.
        /// </summary>
        private void UstawLogHelper()
        {
	        lh = WydrukiNarzedziaLogic.GetLog4netHelper(log);
        }

		#region Nadwydruk

        /// <summary>
        /// A single static slot for the whole process; whichever instance writes it last replaces
        /// the values any other instance stored.
        /// </summary>
        private static Wydruk m_Nadwydruk;

        private static Optima.Common.ProcedureId m_CallProcID_Nadwydruk;

        private static Int32 m_CallKontID_Nadwydruk;

        private static String m_NazwaZestawu_Nadwydruk;

        /// <summary>
        /// Unlike the surrounding _Nadwydruk fields, this flag is an instance field, so each object
        /// keeps its own copy.
        /// </summary>
        private bool m_KluczeWBazieKonfig_Nadwydruk;


        /// <summary>
        /// Also an instance field, not static like most of this region.
        /// </summary>
        private string[] m_KolumnyKlucza_Nadwydruk;

        /// <summary>
        /// Nazwa kolumny klucza głównego dla Nadwydruku
        /// </summary>
        private static String m_NazwaKolumnyKluczaGlownego_Nadwydruk;

        /// <summary>
        /// Zapytanie o klucze dla Nadwydruku
        /// </summary>
        private static String m_ZapytanieOKlucze_Nadwydruk;

        /// <summary>
        /// Static and shared by every instance, like the other static _Nadwydruk fields.
        /// </summary>
        private static WydrukTypOkna m_TypOkna_Nadwydruk;

        /// <summary>
        /// Informacje dodatkowe dla Nadwydruku
        /// </summary>
        private static String m_InfoDod_Nadwydruk;

        /// <summary>
        /// Zaznaczenia dla Nadwydruku
        /// </summary>
        private static IList<object> m_Zaznaczenia_Nadwydruk;

        [NonSerialized]
		private static IDictionary<String, DynamicVariable> m_ZmienneDynamiczne_Nadwydruk;
        [NonSerialized]
        private static IDictionary<String, DynamicParameter> m_ParametryDynamiczne_Nadwydruk;

        /// <summary>
        /// Urządzenie drukowania dla Nadwydruku
        /// </summary>
        private static UrzadzenieWydruku m_Urzadzenie_Nadwydruk;

        /// <summary>
        /// Inicjalizator interpretera skryptów
        /// </summary>
        private static IScriptRunnerInitializer m_ScriptRunnerInitializer_Nadwydruk;

		/// <summary>
		/// Static and shared by every instance.
		/// </summary>
		private static IPrintView m_PrintView_Nadwydruk;

		/// <summary>
		/// Manager obsługujący wirtualne wywołania procedur
		/// </summary>
        private static ICallManager m_CallManager_Nadwydruk;

		/// <summary>
		/// Manager obsługujący wysyłanie e-maili
		/// </summary>
		private static EMailManager m_EMailManager_Nadwydruk;

        /// <summary>
        /// The GenRap _Nadwydruk fields mirror the instance GenRap fields but are shared by every
        /// instance.
        /// </summary>
        private static Int32 m_GenRapReportType_Nadwydruk;
        private static String m_GenRapNewReportInitObjects_Nadwydruk;
        private static String m_GenRapContextAttribute_Nadwydruk;

        private static IList<string> m_GenRapSecurityAccessibleAttributes_Nadwydruk;
		private static IList<string> m_GenRapSecurityForbiddenObjects_Nadwydruk;
		private static IDictionary<string, string> m_GenRapSecurityObligatoryFilters_Nadwydruk;

		/// <summary>
		/// Static and shared by every instance.
		/// </summary>
		private static DBSavePrintoutManager m_dbSavePrintoutCopyManager_Nadwydruk;


		/// <summary>
		/// Odcisk certyfikatu używanego do podpisania wydruku - nadwydruk
		/// </summary>
	    private static string m_OdciskCertyfikatu_Nadwydruk;


		/// <summary>
		/// Static and shared by every instance.
		/// </summary>
		private static bool m_PulpitM_Nadwydruk;

		/// <summary>
		/// Informuje że wydruk kaskasowy nie ma być rejestrowany
		/// </summary>
		private static bool m_NieRejestrujWykonaniaWydrukuKaskasowego_Nadwydruk;


        #endregion

		/// <summary>
		/// One logger for the class, named after the declaring type and shared by every instance.
		/// </summary>
		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Set by UstawLogHelper from the static logger; logItCmn relies on it.
		/// </summary>
		private Log4netHelper lh;

        /// <summary>
        /// Starts false; no constructor here sets it.
        /// </summary>
        private bool m_FlagaWykonania;

	    //PDF - teczka
	    private bool m_eTeczkaOpcja1;
	    private bool m_eTeczkaOpcja2;
		/// <summary>
		/// Declared without an access modifier, so it is private to the class.
		/// </summary>
		ArchiwumPlikuWynikowegoWydruku m_ArchiwumPlikuWynikowego;

	    #region  Filtry i warunki definicji

        /// <summary>
        /// These filter and mail option flags are not set by the constructors and start false.
        /// </summary>
        private bool m_OpcjaFiltra1;
        private bool m_OpcjaFiltra2;
        private bool nowyTrybObslugiMailaOpcjeMailaZawszePrzedWydrukiem;
        private bool m_OpcjaMaila1;
        private bool m_NieWysylajPlikuWynikowegoNaKlienta;
        private bool m_OpcjaMaila2;
        private bool m_NagrywanieAutoTestu;

	    #endregion

        /// <summary>
        /// Call identifiers are not set by these constructors and start at their default values.
        /// </summary>
        private Optima.Common.ProcedureId m_CallProcID;
        private WydrukTypOkna m_TypOknaWywolania;
        private Int32 m_CallKontID;
        private bool m_WywolanieZapisane;
	    private int m_IdWywolania1;
	    private int m_IdWywolania2;
	    private int m_IdWywolania3;
	    /// <summary>
	    /// Starts empty; the flag below is a separate boolean and starts false.
	    /// </summary>
	    private string m_EMAIL_ATTACHFILEPREFIX;
        private bool m_EMAIL_ATTACHFILEPREFIXSet;

        /// <summary>
        /// Starts empty in every constructor.
        /// </summary>
        private String m_WatekID;

        /// <summary>
        /// Starts false together with the other _Nadwydruk bookkeeping below.
        /// </summary>
        private bool m_ZapisanoDaneNadwydruku;
		private Optima.Common.ProcedureId m_ProcIDNadwydruku;
        private Int32 m_KontIDNadwydruku;
	    private bool m_FlagaNadwydruku;
	    /// <summary>
	    /// Created empty in every constructor, so callers can add queries without a null check.
	    /// </summary>
	    private List<string> zapytaniaAktualizacjiDanychRecordsetu;
	    private bool m_AktualizujDaneRecordsetu;
		private bool m_PulpitM;

        /// <summary>
        /// Starts empty in every constructor.
        /// </summary>
        private String m_TabelaFiltraSQL;

        /// <summary>
        /// Readonly and not serialized, so only a constructor can set it, and a deserialized
        /// instance has it null.
        /// </summary>
        [NonSerialized]
		private readonly EventHandlerList events;

		[NonSerialized]
		private static readonly object poZaladowaniuDanychWydrukuObject;

		/// <summary>
		/// Created empty in every constructor.
		/// </summary>
		private List<string> wyeksportowanePlikiWynikowePodwydrukow;

		/// <summary>
		/// Public field, writable by any caller.
		/// </summary>
		public bool PrzeslanoPlikNaKlienta;

		/// <summary>
		/// Starts true in every constructor.
		/// </summary>
		private bool laczeniePDF_pierwszyPodwydruk;

        /// <summary>
        /// Neither of these flags is set by the constructors, so both start false.
        /// </summary>
        private bool m_WykonywanyWWatku;

        private bool m_UsuwajEksportujPamiec;

		/// <summary>
		/// The handler fields below are not set by the constructors and start null.
		/// </summary>
		private EventHandler<ParametryWydrukuEventArgs> vrsAbortHandler;

        private EventHandler<ParametryEMailWydrukuEventArgs> wysylanieEMAILHandler;

		private PropertyChangedEventHandler propertyChangedHandler;

		private EventHandler potwierdzenieWykonaniaWydrukuPODSHandler;

		private EventHandler<ShowFilesEncryptedWithUserPasswordEventArgs> showFilesEncryptedWithUserPasswordHandler;

		private EventHandler<SelectCertificateEventArgs> selectCertificateHandler;

		#endregion

		#region CTORS

		/// <summary>
		///  Konstruktor tworzy obiekt standardowy lub użytkownika z pustymi wartościami
		/// </summary>
		public Wydruk()
		{
			// Runs first so that lh is available before any later step can log.
			UstawLogHelper();

            // The parameterless constructor always uses the default repository.
            RepozytoriumWydrukow = new RepozytoriumWydrukow();

            this.CanViewExportedFile = true;

            // Neither InicjalizujNowy nor LadujDaneStartowe is called here, so the object stays
            // empty until a caller fills it.
            this.m_Standardowy        = false;
			this.m_ID                 = 0;
            this.NieRejestrujWykonaniaWydrukuKaskasowego = false;

			#region Inicjowanie zmiennych

			this.m_Nazwa = string.Empty;
			this.m_NazwaZestawu = string.Empty;

			this.m_DefinicjaDB = string.Empty;
			this.m_Definicja = string.Empty;
			this.m_DefinicjaOrg = string.Empty;
            // Compression starts on in every constructor.
            this.m_Kompresja = true;
			this.m_ParametryOrg = string.Empty;
			this.m_Parametry = string.Empty;

			this.m_WarunekPodstawowy = string.Empty;
			this.m_WarunekAuto = string.Empty;

			this.m_WzorzecNazwyPlikuWynikowego = string.Empty;
			this.m_DrukarkaDomyslnaDB = string.Empty;
			this.m_Drukarka = string.Empty;
            // One copy by default.
            this.m_IloscKopii = 1;
			// Both margins start at -1 in every constructor.
			this.m_MarginesL = -1;
			this.m_MarginesG = -1;
			// System.Drawing.Printing's Duplex.Default leaves duplex to the printer's own setting.
			this.m_Duplex = Duplex.Default;

			this.m_Opis = string.Empty;
			this.m_Wersja = string.Empty;
			this.m_Autor = string.Empty;
			this.m_Haslo = string.Empty;
			this.m_Haslo_Chk = string.Empty;
			this.m_OpeZalKod = "";
			this.m_OpeZalNazwisko = "";
			this.m_TS_Zal = DateTime.MinValue;

			this.m_OpeModKod = "";
			this.m_OpeModNazwisko = "";
			this.m_TS_Mod = DateTime.MinValue;

			this.m_FiltrDefinicji_Silnik = string.Empty;
			this.m_FiltrAplikacji = string.Empty;
			this.m_FiltrWymuszany = string.Empty;
			this.m_FiltrWynikowy_Silnik = string.Empty;

			// Empty array, not null.
			this.m_KolumnyKlucza = new string[0];
			this.m_NazwaKolumnyKluczaGlownego = string.Empty;
			this.m_ZapytanieOKlucze = string.Empty;
			this.m_TypOkna = WydrukTypOkna.Inne;

			this.m_InfoDod = string.Empty;
			this.m_ZazGUID = string.Empty;
			this.m_KolGUID = string.Empty;

			this.m_GenRapNewReportInitObjects = string.Empty;
            this.m_GenRapContextAttribute = string.Empty;

			this.pdfPassword = string.Empty;

			// Starts true in every constructor.
			this.m_KonwertujDefinicjeDoDB = true; 
			
			this.m_WatekID = string.Empty;

			this.m_TabelaFiltraSQL = string.Empty;

			this.m_EMAIL_ATTACHFILEPREFIX = string.Empty;
			
			// This list, the event list and the list of exported files are created fresh for each
			// instance, so nothing is shared between objects.
			this.zapytaniaAktualizacjiDanychRecordsetu = new List<string>();

			this.events = new EventHandlerList();

			this.wyeksportowanePlikiWynikowePodwydrukow = new List<string>();

			// Starts true in every constructor.
			this.laczeniePDF_pierwszyPodwydruk = true;
			#endregion



		}

		/// <summary>
		///  Konstruktor inicjalizujący obiekt Wydruk o ID
		/// </summary>
		/// <param name="Standardowy">Typ wydruku</param>
		/// <param name="ID">Numer ID w odpowiednim typie definicji wydruków</param>
		public Wydruk(bool Standardowy, int ID)
		{
            // The constructors with parameters set this before UstawLogHelper; it does not log, so
            // the order does not matter here.
            this.CanViewExportedFile = true;

            UstawLogHelper();
            RepozytoriumWydrukow = new RepozytoriumWydrukow();

			#region Inicjowanie zmiennych

            // The same initialisation block appears in all four constructors; a new field default
            // has to be added to each one.
            this.m_Nazwa = string.Empty;
			this.m_NazwaZestawu = string.Empty;
			
			this.m_DefinicjaDB = string.Empty;
			this.m_Definicja = string.Empty;
			this.m_DefinicjaOrg = string.Empty;
			this.m_Kompresja = true;
			this.m_ParametryOrg = string.Empty;
			this.m_Parametry = string.Empty;
			
			this.m_WarunekPodstawowy = string.Empty;
			this.m_WarunekAuto = string.Empty;

            this.m_WzorzecNazwyPlikuWynikowego = string.Empty;
			this.m_DrukarkaDomyslnaDB = string.Empty;
			this.m_Drukarka = string.Empty;
            this.m_IloscKopii = 1;
			this.m_MarginesL = -1;
			this.m_MarginesG = -1;
			this.m_Duplex = Duplex.Default;

            this.m_Opis = string.Empty;
			this.m_Wersja = string.Empty;
			this.m_Autor = string.Empty;
			this.m_Haslo = string.Empty;
			this.m_Haslo_Chk = string.Empty;
			this.m_OpeZalKod = "";
			this.m_OpeZalNazwisko = "";
			this.m_TS_Zal = DateTime.MinValue;

			this.m_OpeModKod = "";
			this.m_OpeModNazwisko = "";
			this.m_TS_Mod = DateTime.MinValue;

			this.m_FiltrDefinicji_Silnik = string.Empty;
			this.m_FiltrAplikacji = string.Empty;
			this.m_FiltrWymuszany = string.Empty;
			this.m_FiltrWynikowy_Silnik = string.Empty;

			this.m_KolumnyKlucza = new string[0];
			this.m_NazwaKolumnyKluczaGlownego = string.Empty;
            this.m_ZapytanieOKlucze = string.Empty;
			this.m_TypOkna = WydrukTypOkna.Inne;

            this.m_InfoDod = string.Empty;
			this.m_ZazGUID = string.Empty;
			this.m_KolGUID = string.Empty;

            this.m_GenRapNewReportInitObjects = string.Empty;
            this.m_GenRapContextAttribute = string.Empty;

			this.pdfPassword = string.Empty;

			this.m_KonwertujDefinicjeDoDB = true;

			this.m_WatekID = string.Empty;

			this.m_TabelaFiltraSQL = string.Empty;

			this.m_EMAIL_ATTACHFILEPREFIX = string.Empty;

			this.zapytaniaAktualizacjiDanychRecordsetu = new List<string>();

			this.events = new EventHandlerList();

			this.wyeksportowanePlikiWynikowePodwydrukow = new List<string>();

			this.laczeniePDF_pierwszyPodwydruk = true;
			#endregion


			// Standardowy and ID are set before the branch, so InicjalizujNowy and
			// LadujDaneStartowe both see them.
			this.m_Standardowy = Standardowy;
			this.m_ID          = ID;

			// ID 0 starts a new regular printout; any other ID, including a negative one, loads
			// start data for that ID.
			if(ID == 0)
			{
                InicjalizujNowy(RodzajWydruku.RegularnyWydruk);
			}
			else
			{
                LadujDaneStartowe();
			}
            // Runs after the init or load call, so it overwrites whatever value those calls may
            // have set with false.
            NieRejestrujWykonaniaWydrukuKaskasowego = false;
		}

		/// <summary>
		///  Konstruktor inicjalizujący obiekt Wydruk o ID
		/// </summary>
		/// <param name="Standardowy">Typ wydruku</param>
		/// <param name="ID">Numer ID w odpowiednim typie definicji wydruków</param>
        /// <param name="repozytoriumWydrukow">Repozytorium wydruków</param>
		public Wydruk(bool Standardowy, int ID, IRepozytoriumWydrukow repozytoriumWydrukow)
		{
            this.CanViewExportedFile = true;

            UstawLogHelper();
            // The default repository is created first; a null argument leaves it in place, and any
            // non-null argument replaces it.
            this.RepozytoriumWydrukow = new RepozytoriumWydrukow();
            if (repozytoriumWydrukow != null) { this.RepozytoriumWydrukow = repozytoriumWydrukow; }

            #region Inicjowanie zmiennych

            this.m_Nazwa = string.Empty;
			this.m_NazwaZestawu = string.Empty;
			
			this.m_DefinicjaDB = string.Empty;
			this.m_Definicja = string.Empty;
			this.m_DefinicjaOrg = string.Empty;
			this.m_Kompresja = true;
			this.m_ParametryOrg = string.Empty;
			this.m_Parametry = string.Empty;
			
			this.m_WarunekPodstawowy = string.Empty;
			this.m_WarunekAuto = string.Empty;

            this.m_WzorzecNazwyPlikuWynikowego = string.Empty;
			this.m_DrukarkaDomyslnaDB = string.Empty;
			this.m_Drukarka = string.Empty;
            this.m_IloscKopii = 1;
			this.m_MarginesL = -1;
			this.m_MarginesG = -1;
			this.m_Duplex = Duplex.Default;

            this.m_Opis = string.Empty;
			this.m_Wersja = string.Empty;
			this.m_Autor = string.Empty;
			this.m_Haslo = string.Empty;
			this.m_Haslo_Chk = string.Empty;
			this.m_OpeZalKod = "";
			this.m_OpeZalNazwisko = "";
			this.m_TS_Zal = DateTime.MinValue;

			this.m_OpeModKod = "";
			this.m_OpeModNazwisko = "";
			this.m_TS_Mod = DateTime.MinValue;

			this.m_FiltrDefinicji_Silnik = string.Empty;
			this.m_FiltrAplikacji = string.Empty;
			this.m_FiltrWymuszany = string.Empty;
			this.m_FiltrWynikowy_Silnik = string.Empty;

			this.m_KolumnyKlucza = new string[0];
			this.m_NazwaKolumnyKluczaGlownego = string.Empty;
            this.m_ZapytanieOKlucze = string.Empty;
			this.m_TypOkna = WydrukTypOkna.Inne;

            this.m_InfoDod = string.Empty;
			this.m_ZazGUID = string.Empty;
			this.m_KolGUID = string.Empty;

            this.m_GenRapNewReportInitObjects = string.Empty;
            this.m_GenRapContextAttribute = string.Empty;

			this.pdfPassword = string.Empty;

			this.m_KonwertujDefinicjeDoDB = true;
			
			this.m_WatekID = string.Empty;

			this.m_TabelaFiltraSQL = string.Empty;

			this.m_EMAIL_ATTACHFILEPREFIX = string.Empty;
			
			this.zapytaniaAktualizacjiDanychRecordsetu = new List<string>();

			this.events = new EventHandlerList();

			this.wyeksportowanePlikiWynikowePodwydrukow = new List<string>();

			this.laczeniePDF_pierwszyPodwydruk = true;
			#endregion


			this.m_Standardowy = Standardowy;
			this.m_ID          = ID;

			// Same branch as the two-argument constructor: 0 starts a new regular printout,
			// anything else loads start data.
			if(ID == 0)
			{
                InicjalizujNowy(RodzajWydruku.RegularnyWydruk);
			}
			else
			{
                LadujDaneStartowe();
			}
            // Set last, so the flag is false whatever the load or init step set.
            NieRejestrujWykonaniaWydrukuKaskasowego = false;
		}

		/// <summary>
		/// Identifies the printout by the RpWID/RpFID pair instead of an ID; m_ID is not assigned
		/// here.
		/// </summary>
		public Wydruk(bool Standardowy, int RpWID, int RpFID)
		{
            this.CanViewExportedFile = true;

            UstawLogHelper();
            // No repository argument exists here, so the default repository is always used.
            this.RepozytoriumWydrukow = new RepozytoriumWydrukow();

			#region Inicjowanie zmiennych

            this.m_Nazwa = string.Empty;
			this.m_NazwaZestawu = string.Empty;
			
			this.m_DefinicjaDB = string.Empty;
			this.m_Definicja = string.Empty;
			this.m_DefinicjaOrg = string.Empty;
			this.m_Kompresja = true;
			this.m_ParametryOrg = string.Empty;
			this.m_Parametry = string.Empty;
			
			this.m_WarunekPodstawowy = string.Empty;
			this.m_WarunekAuto = string.Empty;

            this.m_WzorzecNazwyPlikuWynikowego = string.Empty;
			this.m_DrukarkaDomyslnaDB = string.Empty;
			this.m_Drukarka = string.Empty;
            this.m_IloscKopii = 1;
			this.m_MarginesL = -1;
			this.m_MarginesG = -1;
			this.m_Duplex = Duplex.Default;

            this.m_Opis = string.Empty;
			this.m_Wersja = string.Empty;
			this.m_Autor = string.Empty;
			this.m_Haslo = string.Empty;
			this.m_Haslo_Chk = string.Empty;
			this.m_OpeZalKod = "";
			this.m_OpeZalNazwisko = "";
			this.m_TS_Zal = DateTime.MinValue;

			this.m_OpeModKod = "";
			this.m_OpeModNazwisko = "";
			this.m_TS_Mod = DateTime.MinValue;

			this.m_FiltrDefinicji_Silnik = string.Empty;
			this.m_FiltrAplikacji = string.Empty;
			this.m_FiltrWymuszany = string.Empty;
			this.m_FiltrWynikowy_Silnik = string.Empty;

			this.m_KolumnyKlucza = new string[0];
			this.m_NazwaKolumnyKluczaGlownego = string.Empty;
            this.m_ZapytanieOKlucze = string.Empty;
			this.m_TypOkna = WydrukTypOkna.Inne;

            this.m_InfoDod = string.Empty;
			this.m_ZazGUID = string.Empty;
			this.m_KolGUID = string.Empty;

            this.m_GenRapNewReportInitObjects = string.Empty;
            this.m_GenRapContextAttribute = string.Empty;

			this.pdfPassword = string.Empty;

			this.m_KonwertujDefinicjeDoDB = true; 
			
			this.m_WatekID = string.Empty;

			this.m_TabelaFiltraSQL = string.Empty;

			this.m_EMAIL_ATTACHFILEPREFIX = string.Empty;
			
			this.zapytaniaAktualizacjiDanychRecordsetu = new List<string>();

			this.events = new EventHandlerList();

			this.wyeksportowanePlikiWynikowePodwydrukow = new List<string>();

			this.laczeniePDF_pierwszyPodwydruk = true;
			#endregion

            // Set again to true, the same value as at the top of the constructor.
            this.CanViewExportedFile = true;

            this.m_Standardowy = Standardowy;
			this.m_RpWID = RpWID;
			this.m_RpFID = RpFID;
			// COM mode is switched on before LadujDaneStartowe, so loading runs with it already
			// set.
			this.TrybCOM = true;

			// Loading always runs here, with no new-definition branch as in the ID-based
			// constructors.
			LadujDaneStartowe();

            // Set after loading, so any value set during the load is overwritten with false.
            NieRejestrujWykonaniaWydrukuKaskasowego = false;
		}

		/// <summary>
		/// Always creates a new definition of the given kind and never loads existing data.
		/// </summary>
		public Wydruk(bool Standardowy, RodzajWydruku rodzajWydruku, IRepozytoriumWydrukow repozytoriumWydrukow)
        {
            this.CanViewExportedFile = true;

            UstawLogHelper();
            // A null repository argument keeps the default; any non-null one replaces it.
            this.RepozytoriumWydrukow = new RepozytoriumWydrukow();
            if (repozytoriumWydrukow != null) { this.RepozytoriumWydrukow = repozytoriumWydrukow; }

            #region Inicjowanie zmiennych

            this.m_Nazwa = string.Empty;
			this.m_NazwaZestawu = string.Empty;
			
			this.m_DefinicjaDB = string.Empty;
			this.m_Definicja = string.Empty;
			this.m_DefinicjaOrg = string.Empty;
            this.m_Kompresja = true;
			this.m_ParametryOrg = string.Empty;
			this.m_Parametry = string.Empty;
			
			this.m_WarunekPodstawowy = string.Empty;
			this.m_WarunekAuto = string.Empty;

			this.m_WzorzecNazwyPlikuWynikowego = string.Empty;
			this.m_DrukarkaDomyslnaDB = string.Empty;
			this.m_Drukarka = string.Empty;
			this.m_IloscKopii = 1;
			this.m_MarginesL = -1;
			this.m_MarginesG = -1;
			this.m_Duplex = Duplex.Default;

			this.m_Opis = string.Empty;
			this.m_Wersja = string.Empty;
			this.m_Autor = string.Empty;
			this.m_Haslo = string.Empty;
			this.m_Haslo_Chk = string.Empty;
			this.m_OpeZalKod = "";
			this.m_OpeZalNazwisko = "";
			this.m_TS_Zal = DateTime.MinValue;

			this.m_OpeModKod = "";
			this.m_OpeModNazwisko = "";
			this.m_TS_Mod = DateTime.MinValue;

			this.m_FiltrDefinicji_Silnik = string.Empty;
			this.m_FiltrAplikacji = string.Empty;
			this.m_FiltrWymuszany = string.Empty;
			this.m_FiltrWynikowy_Silnik = string.Empty;

			this.m_KolumnyKlucza = new string[0];
			this.m_NazwaKolumnyKluczaGlownego = string.Empty;
			this.m_ZapytanieOKlucze = string.Empty;
			this.m_TypOkna = WydrukTypOkna.Inne;

			this.m_InfoDod = string.Empty;
			this.m_ZazGUID = string.Empty;
			this.m_KolGUID = string.Empty;

			this.m_GenRapNewReportInitObjects = string.Empty;
			this.m_GenRapContextAttribute = string.Empty;

			this.pdfPassword = string.Empty;

			this.m_KonwertujDefinicjeDoDB = true;

			this.m_WatekID = string.Empty;

			this.m_TabelaFiltraSQL = string.Empty;

			this.m_EMAIL_ATTACHFILEPREFIX = string.Empty;

			this.zapytaniaAktualizacjiDanychRecordsetu = new List<string>();

			this.events = new EventHandlerList();

			this.wyeksportowanePlikiWynikowePodwydrukow = new List<string>();

			this.laczeniePDF_pierwszyPodwydruk = true;
			#endregion


			this.m_Standardowy = Standardowy;
			// ID is forced to 0, matching the new-definition path of the ID-based constructors.
			this.m_ID          = 0;

            // Unlike the ID-based constructors, the caller chooses the kind instead of
            // RegularnyWydruk.
            InicjalizujNowy(rodzajWydruku);

            // Set after InicjalizujNowy, so the flag ends false whatever it set.
            NieRejestrujWykonaniaWydrukuKaskasowego = false;
		}

		#endregion
    }
}
