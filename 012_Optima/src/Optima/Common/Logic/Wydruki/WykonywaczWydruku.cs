/*
 * Runs one print definition (Wydruk) through an engine-specific executor and drives the whole
 * sequence: connect, filter, sort, set up the output device, then preview, print, export, run or
 * archive. The constructor picks the executor from the definition's kind and type and reads the
 * SQL login data from OptimaContext. EdytujDefinicje, Wykonaj, WczytajParametryDynamiczne and
 * Landscape start the engine through TurnOn when it is not running. Before output, sort and filter
 * go to the engine and the values it resolves are copied back onto the Wydruk. Then a cloned
 * device is configured and passed to the executor, and the device type decides how many copies
 * run, under which file names, and which files are recorded as database copies.
 */
namespace Optima.Common.Logic.Wydruki
{
	public class WykonywaczWydruku
	{
		private Wydruk m_Wydruk;
		/// <summary>
		/// Assigned only in the constructor; it stays null when the kind/type pair has no case in
		/// the switch, and only ZatrzymajSilnik and the finalizer test it for null before use.
		/// </summary>
		private readonly IWykonywaczWydrukuDedykowany m_WykonywaczWydrukuDedykowany;
		/// <summary>
		/// Null until UstawUrzadzenie runs inside Wykonaj; WykonajDRUKUJ and WykonajZAPISPLIKEKSP
		/// read it, so they only work after a device has been set.
		/// </summary>
		private UrzadzenieWydruku m_UrzadzenieWydruku;
		/// <summary>
		/// Reset at the start of each Wykonaj; when a loop produces several copies, only the result
		/// of the last call is kept and returned.
		/// </summary>
		private object m_WynikWykonania;
		/// <summary>
		/// Filled by FixupLoginData from the current firm's login data; operatorName and
		/// operatorPassword are set only for SQL logins and stay null for trusted connections.
		/// </summary>
		private string parametrySerwera;
		private string dataBase;
		
		private string operatorName;
		private System.Security.SecureString operatorPassword;
		
		private bool trustedConnection;
		
		private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(WykonywaczWydruku));
		/// <summary>
		/// Created in the constructor before anything logs; every Debug/Error call dereferences it.
		/// </summary>
		private Optima.Common.Helpers.Log4netHelper log;
		
		#region Pomocnicze metody logowania
		private void Debug([System.ComponentModel.Localizable(false)] string _msg, Optima.Common.Helpers.LogInfoLevel logInfoLevel = Optima.Common.Helpers.LogInfoLevel.AssertOnly)
		{
			Debug(false, _msg, logInfoLevel);
		}
		private void Error([System.ComponentModel.Localizable(false)] string _msg, Optima.Common.Helpers.LogInfoLevel logInfoLevel = Optima.Common.Helpers.LogInfoLevel.AssertOnly)
		{
			Debug(true, _msg, logInfoLevel);
		}
		/// <summary>
		/// Builds the log text from the current definition: for XML, FunkcjaDodatkowaXML and
		/// FunkcjaDodatkowaSkrypt the subtype is added ("Typ/Podtyp msg"), other types give "Typ
		/// msg", and with no definition only the message is used; "WW " is then prepended and
		/// errorFlag picks Error or Info.
		/// </summary>
		private void Debug(bool errorFlag, [System.ComponentModel.Localizable(false)] string _msg, Optima.Common.Helpers.LogInfoLevel logInfoLevel = Optima.Common.Helpers.LogInfoLevel.AssertOnly)
		{
			string msgPrefix;
			if (m_Wydruk != null)
			{
				if ((m_Wydruk.Typ == TypWydruku.XML) || (m_Wydruk.Typ == TypWydruku.FunkcjaDodatkowaXML) || (m_Wydruk.Typ == TypWydruku.FunkcjaDodatkowaSkrypt))
				{
					msgPrefix = string.Format("{0}/{1} {2}", m_Wydruk.Typ, m_Wydruk.Podtyp, _msg);
				}
				else
				{
					msgPrefix = string.Format("{0} {1}", m_Wydruk.Typ, _msg);
				}
			}
			else
			{
				msgPrefix = _msg;
			}
			if (errorFlag)
			{
				this.log.Error(logger, "WW " + msgPrefix, logInfoLevel, null);
			}
			else
			{
				this.log.Info(logger, "WW " + msgPrefix, logInfoLevel);
			}
		}
		private void FixupLog4netHelper()
		{
			this.log = WydrukiNarzedziaLogic.GetLog4netHelper(logger);
		}
		#endregion
		
		/// <summary>
		/// The definition and the log helper must be set first, because FixupLoginData and the
		/// executors log through Debug, which reads both.
		/// </summary>
		public WykonywaczWydruku(Wydruk wydruk)
		{
			m_Wydruk = wydruk;
			FixupLog4netHelper();
			
			m_UrzadzenieWydruku = null;
			// Called before the switch so that Rodzaj and Typ are consistent when the executor is
			// chosen.
			m_Wydruk.SprawdzRodzajTyp();
			// sPrint, Deklaracje and Zlozony share the manager executor, and XML and
			// FunkcjaDodatkowaXML share the XML executor; any other combination leaves the
			// executor null.
			switch (m_Wydruk.Rodzaj)
			{
				case RodzajWydruku.RegularnyWydruk:
					switch (m_Wydruk.Typ)
					{
						case TypWydruku.Crystal:
							m_WykonywaczWydrukuDedykowany = new WykonywaczWydrukuDedykowany_Crystal_COM(m_Wydruk, this);
							break;
						case TypWydruku.GenRap:
							m_WykonywaczWydrukuDedykowany = new WykonywaczWydrukuDedykowany_GenRap(m_Wydruk, this);
							break;
						case TypWydruku.sPrint:
							m_WykonywaczWydrukuDedykowany = new WykonywaczWydrukuDedykowanyManager(m_Wydruk, this);
							break;
						case TypWydruku.Deklaracje:
							m_WykonywaczWydrukuDedykowany = new WykonywaczWydrukuDedykowanyManager(m_Wydruk, this);
							break;
						case TypWydruku.XML:
							m_WykonywaczWydrukuDedykowany = new WykonywaczWydrukuDedykowany_XML(m_Wydruk, this);
							break;
						case TypWydruku.Zlozony:
							m_WykonywaczWydrukuDedykowany = new WykonywaczWydrukuDedykowanyManager(m_Wydruk, this);
							break;
					}
					break;
				case RodzajWydruku.FunkcjaDodatkowa:
					switch (m_Wydruk.Typ)
					{
						case TypWydruku.FunkcjaDodatkowaXML:
							m_WykonywaczWydrukuDedykowany = new WykonywaczWydrukuDedykowany_XML(m_Wydruk, this);
							break;
						case TypWydruku.FunkcjaDodatkowaSkrypt:
							m_WykonywaczWydrukuDedykowany = new WykonywaczWydrukuDedykowany_Skrypt(m_Wydruk, this);
							break;
					}
					break;
			}
			// Runs after the executor is created; an exception from reading the context or from
			// the SQL accessor leaves the constructor and no instance is returned.
			FixupLoginData();
			m_WynikWykonania = null;
		}

		/// <summary>
		/// Stops the engine when the object is collected without an explicit stop; it runs on the
		/// finalizer thread, and the null check covers combinations that produced no executor.
		/// </summary>
		~WykonywaczWydruku()
		{
			if (m_WykonywaczWydrukuDedykowany != null)
			{
				m_WykonywaczWydrukuDedykowany.ZatrzymajSilnik();
			}
		}
		/// <summary>
		/// Connection data must reach the executor before UruchomSilnik, because the engine starts
		/// with it. The flag is passed on as the temporary-table switch: Wykonaj and the GenRap
		/// path of EdytujDefinicje pass true, while reading parameters and orientation pass false.
		/// </summary>
		private void TurnOn(bool _tworzTabeleTymczasowe)
		{
			// The log line shows server, database, trust mode and user name, but not the password.
			Debug(string.Format("Logowanie do dedykowanego silnika wydruków: {0}, {1}, {2}, {3}", parametrySerwera, dataBase, trustedConnection, operatorName), Optima.Common.Helpers.LogInfoLevel.Verbose);
			m_WykonywaczWydrukuDedykowany.UstawDanePolaczeniaZBaza(parametrySerwera, dataBase, trustedConnection, operatorName, this.operatorPassword);
			Debug(string.Format("Uruchamianie dedykowanego silnika wydruków: {0}", _tworzTabeleTymczasowe), Optima.Common.Helpers.LogInfoLevel.Verbose);
			m_WykonywaczWydrukuDedykowany.UruchomSilnik(_tworzTabeleTymczasowe);
		}
		private void FixupLoginData()
		{
			parametrySerwera = OptimaContext.Instance.LoginData.Login.Firm.Server;
			dataBase = OptimaContext.Instance.LoginData.Login.Firm.Database;
			// The value goes through Convert.ToBoolean, so it must be convertible to a boolean or
			// the constructor throws.
			trustedConnection = System.Convert.ToBoolean(OptimaContext.Instance.LoginData.Login.Firm.Trusted_Connection);
			if (!trustedConnection)
			{
				Debug(string.Format("Log on SQL server (without Trusted_Connection)"), Optima.Common.Helpers.LogInfoLevel.AssertOnly);
				// For SQL logins the accessor supplies the user name and the password as a
				// SecureString, which TurnOn and EdytujDefinicje later pass to the executor.
				var logOnInfo = new SqlDataAccess.SqlDataAccessor(parametrySerwera, dataBase, trustedConnection);
				operatorName = logOnInfo.GetUserName();
				Debug(string.Format("Standard Operator name is {0}", operatorName), Optima.Common.Helpers.LogInfoLevel.AssertOnly);
				operatorPassword = logOnInfo.GetPassword();
				// The password is turned into a plain char array only to compute a checksum for
				// the log, and the array is zeroed right after.
				var insecureOp = Optima.Common.Helpers.SecureStringHelper.ToInsecureCharArray(operatorPassword);
				var cs = WydrukiNarzedziaLogic.CalcCheckSum(insecureOp);
				// skasuj smieci
				System.Array.Clear(insecureOp, 0, insecureOp.Length);
				Debug(string.Format("SK(pass) = {0}", cs), Optima.Common.Helpers.LogInfoLevel.AssertOnly);
			}
			else
			{
				Debug(string.Format("NT login (Trusted_Connection)"), Optima.Common.Helpers.LogInfoLevel.AssertOnly);
			}
		}
		/// <summary>
		/// Null-checked, so it can be called even when the constructor chose no executor; the
		/// engine's own state decides what stopping does.
		/// </summary>
		public void ZatrzymajSilnik()
		{
			if (m_WykonywaczWydrukuDedykowany != null)
			{
				m_WykonywaczWydrukuDedykowany.ZatrzymajSilnik();
			}
		}
		/// <summary>
		/// Starts the engine without temporary tables if needed and leaves it running, so the
		/// caller has to stop it with ZatrzymajSilnik.
		/// </summary>
		public System.Collections.Generic.IDictionary<string, Optima.Common.Logic.DynamicParametersLanguage.DynamicParameter> WczytajParametryDynamiczne()
		{
			if (!m_WykonywaczWydrukuDedykowany.CzySilnikUruchomiony)
			{
				TurnOn(false);
			}
			return m_WykonywaczWydrukuDedykowany.WczytajParametryDynamiczne();
		}
		/// <summary>
		/// First copies the engine's definition filter onto the Wydruk. A non-empty FiltrWymuszany
		/// is then sent as is with flag false and the application filter is ignored. Otherwise the
		/// application filter (default "1=1") may be replaced by an IN clause built from the
		/// selection, and is sent with flag true for selection-based filters, false when only the
		/// queue is handled by the engine, and true again when no mode applies unless
		/// IgnorujFiltrApp is set. The filter the engine ends up with is copied back as
		/// FiltrWynikowy_Silnik.
		/// </summary>
		[System.ComponentModel.Localizable(false)]
		private void UstawFiltr()
		{
			Debug("Ustawienie filtra...", Optima.Common.Helpers.LogInfoLevel.Verbose);
			m_Wydruk.FiltrDefinicji_Silnik = m_WykonywaczWydrukuDedykowany.FiltrDefinicji_Silnik;
			Debug(string.Format("m_Wydruk.FiltrDefinicji_Silnik = {0}", m_Wydruk.FiltrDefinicji_Silnik), Optima.Common.Helpers.LogInfoLevel.AssertOnly);
			if (!string.IsNullOrEmpty(m_Wydruk.FiltrWymuszany))
			{
				Debug(string.Format("m_Wydruk.FiltrWymuszany = {0}", m_Wydruk.FiltrWymuszany), Optima.Common.Helpers.LogInfoLevel.AssertOnly);
				m_WykonywaczWydrukuDedykowany.UstawFiltr(m_Wydruk.FiltrWymuszany, false);
			}
			else
			{
				var filtrApp = m_Wydruk.FiltrAplikacji;
				if (string.IsNullOrEmpty(filtrApp))
				{
					// "1=1" is always true, so the engine gets a valid condition that restricts
					// nothing.
					filtrApp = "1=1";
				}
				if (m_Wydruk.TypObslugiZaznaczen == TypObslugiZaznaczenWydrukow.KlauzulaIn)
				{
					string in_filter = string.Empty;
					if (m_Wydruk.ZaznaczeniaIn)
					{
						in_filter = PrzygotujTabeleTymczasowaZalsk3aDO();
						if (!string.IsNullOrEmpty(in_filter))
						{
							filtrApp = in_filter;
						}
						else
						{
							// An empty selection gives "0=1", which matches no rows, so the print
							// is empty instead of covering every record.
							filtrApp = "0=1";
						}
						// Written back so that later readers of FiltrAplikacji see the condition
						// that was actually sent.
						m_Wydruk.FiltrAplikacji = filtrApp;
						Debug(string.Format("m_Wydruk.FiltrAplikacji = {0}", m_Wydruk.FiltrAplikacji), Optima.Common.Helpers.LogInfoLevel.AssertOnly);
					}
				}
				// Selection modes (temporary table, or IN with ZaznaczeniaIn) send the filter with
				// flag true; engine-handled queues without such a selection send it with flag
				// false.
				if ((m_Wydruk.TypObslugiKolejki == TypObslugiKolejkiWydrukow.Silnik) ||
				    (m_Wydruk.TypObslugiZaznaczen == TypObslugiZaznaczenWydrukow.TabelaTymczasowa) ||
				    ((m_Wydruk.TypObslugiZaznaczen == TypObslugiZaznaczenWydrukow.KlauzulaIn) && m_Wydruk.ZaznaczeniaIn))
				{
					if ((m_Wydruk.TypObslugiZaznaczen == TypObslugiZaznaczenWydrukow.TabelaTymczasowa) ||
					    ((m_Wydruk.TypObslugiZaznaczen == TypObslugiZaznaczenWydrukow.KlauzulaIn) && m_Wydruk.ZaznaczeniaIn))
					{
						m_WykonywaczWydrukuDedykowany.UstawFiltr(filtrApp, true);
						Debug(string.Format("m_WykonywaczWydrukuDedykowany.UstawFiltr({0}, {1});", filtrApp, true), Optima.Common.Helpers.LogInfoLevel.AssertOnly);
					}
					else
					{
						m_WykonywaczWydrukuDedykowany.UstawFiltr(filtrApp, false);
						Debug(string.Format("m_WykonywaczWydrukuDedykowany.UstawFiltr({0}, {1});", filtrApp, false), Optima.Common.Helpers.LogInfoLevel.AssertOnly);
					}
				}
				else if (!m_Wydruk.IgnorujFiltrApp)
				{
					// filtr oryginalny z aplikacji

					m_WykonywaczWydrukuDedykowany.UstawFiltr(filtrApp, true);
					Debug(string.Format("m_WykonywaczWydrukuDedykowany.UstawFiltr({0}, {1}); - #2", filtrApp, true), Optima.Common.Helpers.LogInfoLevel.AssertOnly);
				}
			}
			m_Wydruk.FiltrWynikowy_Silnik = m_WykonywaczWydrukuDedykowany.FiltrBiezacy_Silnik;
			Debug(string.Format("m_Wydruk.FiltrWynikowy_Silnik = {0}", m_Wydruk.FiltrWynikowy_Silnik), Optima.Common.Helpers.LogInfoLevel.AssertOnly);
		}
		/// <summary>
		/// Builds an SQL IN condition on the primary key column from the selected items. For
		/// example, column "ID" and selection {5, 7, 12} give "ID IN (5,7,12)". It returns an empty
		/// string when nothing is selected and throws when the key column name is empty or the key
		/// has more than one column.
		/// </summary>
		[System.ComponentModel.Localizable(false)]
		private string PrzygotujTabeleTymczasowaZalsk3aDO()
		{
			var sb = new System.Text.StringBuilder();
			string filtrAppZZaznaczonych = string.Empty;
			if (this.m_Wydruk.Zaznaczenia.Count > 0)
			{
				if (string.IsNullOrEmpty(this.m_Wydruk.NazwaKolumnyKluczaGlownego))
				{
					throw new System.InvalidOperationException(Optima.Common.Logic.Properties.Wydruki_Resources.Wydruk_zaznaczonych_klauzula_IN_nie_została_ustawiona_nazwa_kolumny_klucza_głównego_na_liście);
				}
				else if (this.m_Wydruk.KolumnyKlucza.Length > 1)
				{
					throw new System.InvalidOperationException(Optima.Common.Logic.Properties.Wydruki_Resources.Wydruk_zaznaczonych_klauzula_IN_Klucz_listy_jest_wielopolowy);
				}
				sb.Append(this.m_Wydruk.NazwaKolumnyKluczaGlownego + " IN (");
				int licznik = 0;
				foreach (object elemKlucza in this.m_Wydruk.Zaznaczenia)
				{
					int id = 0;
					// Typed selection items contribute only their Id; any other item goes through
					// Convert.ToInt32, which throws for values that cannot be converted.
					if (elemKlucza is Optima.Common.Helpers.TypAndIdAndAtrID asAndIdAndAtrID)
					{
						var typ = asAndIdAndAtrID.Typ;
						id = asAndIdAndAtrID.Id;
						var atrid = asAndIdAndAtrID.AtrId;
					}
					else if (elemKlucza is Optima.Common.Helpers.TypAndId asAndId)
					{
						var typ = asAndId.Typ;
						id = asAndId.Id;
					}
					else
					{
						id = System.Convert.ToInt32(elemKlucza);
					}
					// The comma goes in front of every value except the first, so the list has no
					// leading or trailing separator.
					if (licznik == 0)
					{
						sb.Append(id.ToString());
					}
					else
					{
						sb.Append("," + id.ToString());
					}
					licznik++;
				}
				sb.Append(")");
				filtrAppZZaznaczonych = sb.ToString();
			}
			return filtrAppZZaznaczonych;
		}
		/// <summary>
		/// Works like UstawFiltr: the engine's definition sort is copied onto the Wydruk, the
		/// application sort is applied unless IgnorujKluczApp is set or the sort is null, and the
		/// engine's final sort is copied back as SortowanieWynikowe_Silnik. The application sort is
		/// converted to the form the engine declares in TypSortowania: a string for _string_
		/// engines, a field list for the others.
		/// </summary>
		private void UstawSortowanie()
		{
			Debug("Ustawianie sortowania...", Optima.Common.Helpers.LogInfoLevel.Verbose);
			this.m_Wydruk.SortowanieDefinicji_Silnik = this.m_WykonywaczWydrukuDedykowany.SortowanieDefinicji_Silnik;
			Debug(string.Format("m_Wydruk.SortowanieDefinicji_Silnik = {0}", this.m_Wydruk.SortowanieDefinicji_Silnik), Optima.Common.Helpers.LogInfoLevel.AssertOnly);
			if (!this.m_Wydruk.IgnorujKluczApp && (this.m_Wydruk.SortowanieAplikacji != null))
			{
				object userSorting;
				if (this.m_WykonywaczWydrukuDedykowany.TypSortowania == TypSortowaniaWydruku._string_)
				{
					if (this.m_Wydruk.SortowanieAplikacji is string)
					{
						userSorting = this.m_Wydruk.SortowanieAplikacji;
					}
					else
					{
						// The explicit casts throw InvalidCastException if SortowanieAplikacji is
						// neither a string nor an IList of PoleSortowaniaWydruku.
						userSorting = this.PrzygotujDeklaracjeSortowania((System.Collections.Generic.IList<PoleSortowaniaWydruku>) this.m_Wydruk.SortowanieAplikacji);
					}
				}
				else
				{
					if (this.m_Wydruk.SortowanieAplikacji is System.Collections.Generic.IList<PoleSortowaniaWydruku>)
					{
						userSorting = this.m_Wydruk.SortowanieAplikacji;
					}
					else
					{
						userSorting = this.PrzygotujListeSortowania((string) this.m_Wydruk.SortowanieAplikacji);
					}
				}
				this.m_WykonywaczWydrukuDedykowany.UstawSortowanie(userSorting);
				Debug(string.Format("UstawSortowanie({0})", userSorting), Optima.Common.Helpers.LogInfoLevel.AssertOnly);
			}
			this.m_Wydruk.SortowanieWynikowe_Silnik = this.m_WykonywaczWydrukuDedykowany.SortowanieBiezace_Silnik;
			Debug(string.Format("m_Wydruk.SortowanieWynikowe_Silnik = m_WykonywaczWydrukuDedykowany.SortowanieBiezace_Silnik = {0}", m_Wydruk.SortowanieWynikowe_Silnik), Optima.Common.Helpers.LogInfoLevel.AssertOnly);
		}
		
		/// <summary>
		/// Przygotowuje tekstową deklarację sortowania
		/// </summary>
		[System.ComponentModel.Localizable(false)]
		private string PrzygotujDeklaracjeSortowania(System.Collections.Generic.IList<PoleSortowaniaWydruku> _pola)
		{
			// Joins the fields as "Name DIR" separated by ", "; for example, [Nazwa Asc, Data
			// Desc] gives "Nazwa ASC, Data DESC". Any direction other than Asc becomes DESC, and
			// an empty list gives an empty string.
			string sortKod = string.Empty;
			
			foreach (var sort in _pola)
			{
				if (string.IsNullOrEmpty(sortKod))
				{
					sortKod = sort.Nazwa + " " + ((sort.Kierunek == PoleSortowaniaWydrukuKierunek.Asc) ? "ASC" : "DESC");
				}
				else
				{
					sortKod = sortKod + ", " + sort.Nazwa + " " + ((sort.Kierunek == PoleSortowaniaWydrukuKierunek.Asc) ? "ASC" : "DESC");
				}
			}
			return sortKod;
		}
		private System.Collections.Generic.IList<PoleSortowaniaWydruku> PrzygotujListeSortowania(string sortKod)
		{
			var result = new System.Collections.Generic.List<PoleSortowaniaWydruku>();
			return result;
		}
		/// <summary>
		/// Only GenRap starts the engine, with temporary tables, and applies filter and sort before
		/// editing. sPrint receives only the connection data, and other types edit directly. The
		/// finally block stops a GenRap engine when zatrzymajSilnik is set, even if editing threw.
		/// </summary>
		public object EdytujDefinicje(bool zatrzymajSilnik, IPrintView widokWydruku, System.Collections.Generic.IDictionary<string, object> parametryDodatkowe)
		{
			object result = null;
			try
			{
				if (m_Wydruk.Typ == TypWydruku.GenRap)
				{
					if (!m_WykonywaczWydrukuDedykowany.CzySilnikUruchomiony)
					{
						TurnOn(true);
					}
					UstawFiltr();
					UstawSortowanie();
				}
				else if (m_Wydruk.Typ == TypWydruku.sPrint)
				{
					m_WykonywaczWydrukuDedykowany.UstawDanePolaczeniaZBaza(parametrySerwera, dataBase, trustedConnection, operatorName, this.operatorPassword);
				}
				result = m_WykonywaczWydrukuDedykowany.EdytujDefinicje(widokWydruku, parametryDodatkowe);
			}
			finally
			{
				if (m_Wydruk.Typ == TypWydruku.GenRap)
				{
					if (zatrzymajSilnik)
					{
						m_WykonywaczWydrukuDedykowany.ZatrzymajSilnik();
					}
				}
			}
			return result;
		}		

		/// <summary>
		/// Order matters: the engine is started, sort and filter are applied, then UstawUrzadzenie
		/// must run before the switch reads m_UrzadzenieWydruku. On success the engine stops only
		/// if zatrzymajSilnik is set. A TemplateException stops the engine and is not rethrown, so
		/// the method returns whatever m_WynikWykonania holds at that point. Any other exception
		/// stops the engine and is rethrown.
		/// </summary>
		[System.ComponentModel.Localizable(false)]
		public object Wykonaj(UrzadzenieWydruku urzadzenie, bool zatrzymajSilnik, IPrintView widokWydruku)
		{
			Debug("WYKONYWACZ - Wykonaj", Optima.Common.Helpers.LogInfoLevel.Verbose);
			m_WynikWykonania = null;
			try
			{
				if (!m_WykonywaczWydrukuDedykowany.CzySilnikUruchomiony)
				{
					TurnOn(true);
				}				
				UstawSortowanie();
				UstawFiltr();
				UstawUrzadzenie(urzadzenie);
				switch (m_UrzadzenieWydruku.TypUrzadzenia)
				{
					case UrzadzenieWydrukuTyp.Podglad:
						// With sorted copies the preview runs once per copy, numbered 0 to
						// IloscKopii-1, or once when the preview parameters do not allow copies.
						// Without sorting it runs once with -1, which WykonajPOGLĄD maps to copy
						// number 0.
						if (m_Wydruk.SortujKopie)
						{
							var IleRazy = m_Wydruk.IloscKopii;
							if (!m_UrzadzenieWydruku.ParametryUrzadzenia.ParametryPodgladu.ZKopiami)
							{
								IleRazy = 1;
							}
							for (var i = 0; i < IleRazy; i++)
							{
								m_WynikWykonania = WykonajPOGLĄD(i, widokWydruku);
							}
						}
						else
						{
							m_WynikWykonania = WykonajPOGLĄD(-1, widokWydruku);
						}
						if (m_Wydruk.PodgladNadwydrukuKaskadowegoZLaczeniemPDF)
						{
							// The preview result is converted to a string and passed on as the
							// path of the produced file.
							m_Wydruk.PoWyeksportowaniuPliku(System.Convert.ToString(m_WynikWykonania));							
						}
						break;
					case UrzadzenieWydrukuTyp.DrukarkaDomyslna:
					case UrzadzenieWydrukuTyp.DrukarkaInna:
						// The collate and copies values come from the cloned device's printer
						// settings; for the default printer, UstawDrukarke has just overwritten
						// them from the Wydruk.
						var JestDowolnaKolejnoscDrukowania1 = m_UrzadzenieWydruku.ParametryUrzadzenia.ParametryDrukarki.PrinterSettings.Collate;
						var IleRazy1 = m_UrzadzenieWydruku.ParametryUrzadzenia.ParametryDrukarki.PrinterSettings.Copies;
						// With collation, each copy is a separate one-copy print numbered from 0.
						// For example, with Copies 3 and KopiaEl set, two prints run (copies 0 and
						// 1) and the archive copy is then exported to the alternative file. A PDF
						// printer whose definition cannot number copies prints once.
						if (JestDowolnaKolejnoscDrukowania1)
						{
							if (m_UrzadzenieWydruku.ParametryUrzadzenia.ParametryDrukarki.PDF && !m_WykonywaczWydrukuDedykowany.CzyObslugaNumeruKopiiWDefinicji())
							{
								IleRazy1 = 1;
							}

							if (m_Wydruk.KopiaEl && IleRazy1 > 1)
							{
								IleRazy1--;
							}
							for (var i = 0; i < IleRazy1; i++)
							{
								m_WynikWykonania = WykonajDRUKUJ(i, false, 1);
							}
							// The archive export happens only for electronic copy or eTeczka, and
							// then only for non-cascaded prints or cascades that join PDFs;
							// XML_Kaskadowy exports are not added to the database copy collection.
							if ((m_Wydruk.KopiaEl || m_Wydruk.eTeczka) && (!m_Wydruk.Kaskadowy || m_Wydruk.WydrukKaskadowyLaczPDF))
							{
								string WyeksportowanyPlik = string.Empty;
								m_WynikWykonania = WykonajZAPISPLIKEKSP(0, true, out WyeksportowanyPlik);
								if ((m_Wydruk.Typ != TypWydruku.XML) || (m_Wydruk.Podtyp != PodtypWydruku.XML_Kaskadowy))
								{
									m_Wydruk.DodajWyeksportowanyPlikDoKolekcjiZapisanychDoBazyKopii(WyeksportowanyPlik);
								}
							}
						}
						else
						{
							// Without collation, one print call asks the printer for all copies.
							// With electronic copy or eTeczka one copy is held back (3 becomes 2)
							// and replaced by an export to the alternative file.
							var IleRazy2 = m_UrzadzenieWydruku.ParametryUrzadzenia.ParametryDrukarki.PrinterSettings.Copies;
							if (m_Wydruk.KopiaEl || m_Wydruk.eTeczka)
							{
								if (IleRazy2 > 1)
								{
									IleRazy2--;
								}
								m_WynikWykonania = WykonajDRUKUJ(-1, true, IleRazy2);
								string WyeksportowanyPlik = string.Empty;
								m_WynikWykonania = WykonajZAPISPLIKEKSP(0, true, out WyeksportowanyPlik);
								if ((m_Wydruk.Typ != TypWydruku.XML) || (m_Wydruk.Podtyp != PodtypWydruku.XML_Kaskadowy))
								{
									m_Wydruk.DodajWyeksportowanyPlikDoKolekcjiZapisanychDoBazyKopii(WyeksportowanyPlik);
								}
							}
							else
							{
								m_WynikWykonania = WykonajDRUKUJ(-1, true, IleRazy2);
							}
						}
						break;
					case UrzadzenieWydrukuTyp.PlikEksp:
					case UrzadzenieWydrukuTyp.EMail:
					case UrzadzenieWydrukuTyp.ZapisDoBazy:
						// The iBard24 and BIPoint options count only when the device itself is a
						// file export; for email and database saving both are false.
						var WyeksportowanyPlik1 = string.Empty;
						var WyeksportowanyPlikOryginalnegoWydruku = string.Empty;
						var iBard = m_UrzadzenieWydruku.TypUrzadzenia == UrzadzenieWydrukuTyp.PlikEksp && m_UrzadzenieWydruku.ParametryUrzadzenia.ParametryPlikuEksp.iBard24;
						var BiPoint = m_UrzadzenieWydruku.TypUrzadzenia == UrzadzenieWydrukuTyp.PlikEksp && m_UrzadzenieWydruku.ParametryUrzadzenia.ParametryPlikuEksp.BIPoint;
						var IleRazy4 = m_Wydruk.IloscKopii;
						if (m_Wydruk.SortujKopie)
						{
							var czyObslugaNumeruKopii = m_WykonywaczWydrukuDedykowany.CzyObslugaNumeruKopiiWDefinicji();
							var czyEMail = m_UrzadzenieWydruku.TypUrzadzenia == UrzadzenieWydrukuTyp.EMail ||
								(m_Wydruk.UrzadzenieNadwydruku != null && m_Wydruk.UrzadzenieNadwydruku.TypUrzadzenia == UrzadzenieWydrukuTyp.EMail);
							var czyBndujacyPlik = m_UrzadzenieWydruku.TypUrzadzenia == UrzadzenieWydrukuTyp.PlikEksp ||
								(m_Wydruk.UrzadzenieNadwydruku != null && m_Wydruk.UrzadzenieNadwydruku.TypUrzadzenia == UrzadzenieWydrukuTyp.PlikEksp);
							// Sorted copies collapse to a single export when the definition cannot
							// number copies, when email is the device or the overprint device, or
							// when BIPoint archives to iBard24.
							if (!czyObslugaNumeruKopii || czyEMail || (iBard && czyBndujacyPlik && !czyObslugaNumeruKopii) ||
								(BiPoint && m_Wydruk.KopiaElGdzie == ArchiwumPlikuWynikowegoWydruku.iBard24))
							{
								IleRazy4 = 1;
							}
							// Copy 0 keeps the configured path and later copies get
							// "Kopia"-prefixed names from PrzygotujNazwePliku; the first path is
							// kept as the original file for a possible email attachment.
							for (int i = 0; i < IleRazy4; i++)
							{
								m_WynikWykonania = WykonajZAPISPLIKEKSP(i, false, out WyeksportowanyPlik1);
								if (i == 0)
								{
									WyeksportowanyPlikOryginalnegoWydruku = WyeksportowanyPlik1;
								}
								if ((m_Wydruk.Typ != TypWydruku.XML) || (m_Wydruk.Podtyp != PodtypWydruku.XML_Kaskadowy))
								{
									// PoWyeksportowaniuPliku is skipped for iBard24 uploads and
									// for XML_Kaskadowy.
									if (!iBard)
									{
										m_Wydruk.PoWyeksportowaniuPliku(WyeksportowanyPlik1);
									}
								}
								if (!((m_Wydruk.Typ == TypWydruku.XML) && (m_Wydruk.Podtyp == PodtypWydruku.XML_Kaskadowy)) && BiPoint && !m_Wydruk.NadwydrukKaskadowyLaczPDF)
								{
									m_Wydruk.DodajWyeksportowanyPlikDoKolekcjiZapisanychDoBazyKopii(WyeksportowanyPlik1);
								}
								// Offering to open the file applies only to plain file export with
								// no overprint device, or a file overprint that is not joined into
								// a PDF. It is skipped for password-protected PDF and
								// accounting-office exports, and in the loop it may be offered
								// once per copy.
								if (m_UrzadzenieWydruku.TypUrzadzenia == UrzadzenieWydrukuTyp.PlikEksp)
								{
									if (m_Wydruk.UrzadzenieNadwydruku == null ||
										(m_Wydruk.UrzadzenieNadwydruku.TypUrzadzenia == UrzadzenieWydrukuTyp.PlikEksp && !m_Wydruk.NadwydrukKaskadowyLaczPDF))
									{
										if (!((m_Wydruk.Typ == TypWydruku.XML) && (m_Wydruk.Podtyp == PodtypWydruku.XML_Kaskadowy)))
										{
											if ((m_Wydruk.Urzadzenie.ParametryUrzadzenia.ParametryPlikuEksp.Format != UrzadzenieWydrukuFormatEksportu.PortableDocFormatWithPassword) &&
												(!m_Wydruk.ExportToAccountingOffice) &&
												(!m_Wydruk.NadwydrukKaskadowyExportToAccountingOffice))
											{
												WypiszPlikWynikowyNaEkranie(WyeksportowanyPlik1, iBard, BiPoint);
											}
										}
									}
								}
							}
						}
						else
						{
							// Unsorted output is one export with -1, which keeps the configured
							// path unchanged and sets copy number 0.
							IleRazy4 = 1;
							WyeksportowanyPlik1 = string.Empty;
							m_WynikWykonania = WykonajZAPISPLIKEKSP(-1, false, out WyeksportowanyPlik1);
							WyeksportowanyPlikOryginalnegoWydruku = WyeksportowanyPlik1;
							if ((m_Wydruk.Typ != TypWydruku.XML) || (m_Wydruk.Podtyp != PodtypWydruku.XML_Kaskadowy))
							{
								m_Wydruk.PoWyeksportowaniuPliku(WyeksportowanyPlik1);
							}
							if (!((m_Wydruk.Typ == TypWydruku.XML) && (m_Wydruk.Podtyp == PodtypWydruku.XML_Kaskadowy)) && (BiPoint))
							{
								m_Wydruk.DodajWyeksportowanyPlikDoKolekcjiZapisanychDoBazyKopii(WyeksportowanyPlik1);
							}
							if (m_UrzadzenieWydruku.TypUrzadzenia == UrzadzenieWydrukuTyp.PlikEksp)
							{
								if (m_Wydruk.UrzadzenieNadwydruku == null
									|| (m_Wydruk.UrzadzenieNadwydruku.TypUrzadzenia == UrzadzenieWydrukuTyp.PlikEksp && !m_Wydruk.NadwydrukKaskadowyLaczPDF))
								{
									if (!((m_Wydruk.Typ == TypWydruku.XML) && (m_Wydruk.Podtyp == PodtypWydruku.XML_Kaskadowy)))
									{
										if (m_Wydruk.Urzadzenie.ParametryUrzadzenia.ParametryPlikuEksp.Format != UrzadzenieWydrukuFormatEksportu.PortableDocFormatWithPassword)
										{
											WypiszPlikWynikowyNaEkranie(WyeksportowanyPlik1, iBard, BiPoint);
										}
									}
								}
							}
						}
						// For non-cascaded prints that keep an electronic copy and involve email,
						// the attachment has to be the original file. If the first export left no
						// path, or the file no longer exists, the export is repeated to the
						// alternative file before it is registered.
						if (!m_Wydruk.Kaskadowy)
						{
							if (m_Wydruk.KopiaEl || m_Wydruk.eTeczka ||
								m_Wydruk.NadwydrukKopiaEl || m_Wydruk.NadwydrukeTeczka)
							{
								// Czyżbysmy mieli ewentualnie wysłać maila? Jeżeli tak to przygotujmy załącznik.
								// W każdym wypadku w załączniku ma być oryginalny plik.
								if ((m_UrzadzenieWydruku.TypUrzadzenia == UrzadzenieWydrukuTyp.EMail) ||
									(m_Wydruk.UrzadzenieNadwydruku != null && m_Wydruk.UrzadzenieNadwydruku.TypUrzadzenia == UrzadzenieWydrukuTyp.EMail))
								{
									Debug(string.Format("Wydruk {0}; plikZWydrukiemOryginalu = {1}, {2}", m_Wydruk.Typ, WyeksportowanyPlikOryginalnegoWydruku, System.IO.File.Exists(WyeksportowanyPlikOryginalnegoWydruku) ? "EXISTS" : "DOES NOT EXIST!"), Optima.Common.Helpers.LogInfoLevel.Verbose);
									if (string.IsNullOrEmpty(WyeksportowanyPlikOryginalnegoWydruku) ||
										(!string.IsNullOrEmpty(WyeksportowanyPlikOryginalnegoWydruku) && !System.IO.File.Exists(WyeksportowanyPlikOryginalnegoWydruku)))
									{
										m_WynikWykonania = WykonajZAPISPLIKEKSP(0, true, out WyeksportowanyPlik1);
									}
									else
									{
										WyeksportowanyPlik1 = WyeksportowanyPlikOryginalnegoWydruku;	
									}									
									if ((m_Wydruk.Typ != TypWydruku.XML) || (m_Wydruk.Podtyp != PodtypWydruku.XML_Kaskadowy))
									{
										m_Wydruk.DodajWyeksportowanyPlikDoKolekcjiZapisanychDoBazyKopii(WyeksportowanyPlik1);
									}
								}
							}
						}
						break;
					case UrzadzenieWydrukuTyp.Uruchomienie:
						m_WynikWykonania = WykonajRUN();
						break;
					// Electronic-service devices always produce a single export to the alternative
					// file, which is registered as a database copy and passed to
					// PoWyeksportowaniuPliku unless the print is XML_Kaskadowy.
					case UrzadzenieWydrukuTyp.ePracownik:
					case UrzadzenieWydrukuTyp.eTeczka:
					case UrzadzenieWydrukuTyp.eSklep:
						var WyeksportowanyPlik2 = string.Empty;
						m_WynikWykonania = WykonajZAPISPLIKEKSP(0, true, out WyeksportowanyPlik2);
						if ((m_Wydruk.Typ != TypWydruku.XML) || (m_Wydruk.Podtyp != PodtypWydruku.XML_Kaskadowy))
						{
							m_Wydruk.DodajWyeksportowanyPlikDoKolekcjiZapisanychDoBazyKopii(WyeksportowanyPlik2);
							m_Wydruk.PoWyeksportowaniuPliku(WyeksportowanyPlik2);
						}
						break;
				}
				// This stop covers only the success path; the catch blocks stop the engine on
				// failure whatever the flag says.
				if (zatrzymajSilnik)
				{
					m_WykonywaczWydrukuDedykowany.ZatrzymajSilnik();
				}
			}
			catch (TemplateErrors.TemplateException)
			{
				m_WykonywaczWydrukuDedykowany.ZatrzymajSilnik();
			}
			catch (System.Exception ex)
			{
				// Zatrzymaj silnik, ale wyrzuc dalej wyjatek.
				m_WykonywaczWydrukuDedykowany.ZatrzymajSilnik();
				throw;
			}
			return m_WynikWykonania;
		}

		/// <summary>
		/// Sets copy number -1 to 0, publishes it, then lets the engine show the preview in the
		/// given view.
		/// </summary>
		private object WykonajPOGLĄD(int _nrKopii, IPrintView _widokOdbiorca)
		{
			Debug("Wykonanie akcji PODGLĄD", Optima.Common.Helpers.LogInfoLevel.Verbose);
			UstawNrKopii_Aplik((_nrKopii != -1) ? _nrKopii : 0);
			return m_WykonywaczWydrukuDedykowany.Podgladaj(_widokOdbiorca);
		}
		/// <summary>
		/// On a default or other printer flagged as PDF, with PDF export format, a non-empty target
		/// path and native PDF export in the engine, the copy is exported to that file instead of
		/// printed. Otherwise the engine prints either the requested count (printer-managed copies)
		/// or one copy per call.
		/// </summary>
		private object WykonajDRUKUJ(int _nrKopii, bool _iloscKopiiJakWDrukarce, int _iloscKopii)
		{
			Debug(string.Format("Wykonanie akcji DRUKUJ({0}, {1}, {2})", _nrKopii, _iloscKopiiJakWDrukarce, _iloscKopii), Optima.Common.Helpers.LogInfoLevel.Verbose);
			int iloscKopii;
			if ((m_UrzadzenieWydruku.TypUrzadzenia == UrzadzenieWydrukuTyp.DrukarkaDomyslna) || (m_UrzadzenieWydruku.TypUrzadzenia == UrzadzenieWydrukuTyp.DrukarkaInna))
			{
				if (m_UrzadzenieWydruku.ParametryUrzadzenia.ParametryDrukarki.PDF)
				{
					if ((m_UrzadzenieWydruku.ParametryUrzadzenia.ParametryPlikuEksp.Format == UrzadzenieWydrukuFormatEksportu.PortableDocFormat) && (!string.IsNullOrEmpty(m_UrzadzenieWydruku.ParametryUrzadzenia.ParametryPlikuEksp.Plik)))
					{
						if (m_WykonywaczWydrukuDedykowany.ObslugaNatywnegoEksportuDoPDF)
						{
							string WyeksportowanyPlik = string.Empty;
							return WykonajZAPISPLIKEKSP(_nrKopii, false, out WyeksportowanyPlik);
						}
					}
				}
			}
			UstawNrKopii_Aplik((_nrKopii != -1) ? _nrKopii : 0);
			if (_iloscKopiiJakWDrukarce)
				iloscKopii = _iloscKopii;
			else
				iloscKopii = 1;
			return m_WykonywaczWydrukuDedykowany.Drukuj(iloscKopii);
		}
		
		/// <summary>
		/// The alternative mode writes the database/archive copy: its format falls back to the
		/// export format when NoFormat, and its path is either its own file, left unchanged by
		/// PrzygotujNazwePliku, or the export path. The normal mode uses the export settings and
		/// renames copies 1 and up. The engine may change the path through ref, and that final path
		/// is returned in the out parameter. Either mode may then send the file to iBard24.
		/// </summary>
		[System.ComponentModel.Localizable(false)]
		private object WykonajZAPISPLIKEKSP(int _nrKopii, bool _alternatywnyPlik, out string _pelnaSciezkaUzyta4Kopia)
		{
			Debug(string.Format("Wydruk {0}; wykonanie akcji ZAPISZPLIKEKSP({1}, {2})", m_Wydruk.Typ, _nrKopii, _alternatywnyPlik), Optima.Common.Helpers.LogInfoLevel.Verbose);
			object k = null;
			UrzadzenieWydrukuFormatEksportu _format;
			string _pelnaSciezka;
			if (_alternatywnyPlik)
			{
				Debug("do bazy", Optima.Common.Helpers.LogInfoLevel.Verbose);
				_format = this.m_UrzadzenieWydruku.ParametryUrzadzenia.ParametryZapisuKopiiDoBazy.Format;
				if (_format == UrzadzenieWydrukuFormatEksportu.NoFormat)
				{
					_format = this.m_UrzadzenieWydruku.ParametryUrzadzenia.ParametryPlikuEksp.Format;
				}
				if (!string.IsNullOrEmpty(this.m_UrzadzenieWydruku.ParametryUrzadzenia.ParametryZapisuKopiiDoBazy.Plik))
				{
					_pelnaSciezka = PrzygotujNazwePliku(this.m_UrzadzenieWydruku.ParametryUrzadzenia.ParametryZapisuKopiiDoBazy.Plik, _nrKopii, _alternatywnyPlik);
				}
				else
				{
					_pelnaSciezka = this.m_UrzadzenieWydruku.ParametryUrzadzenia.ParametryPlikuEksp.Plik;
				}
				// Negative copy numbers, used for "no specific copy", are published as 0.
				this.UstawNrKopii_Aplik((_nrKopii < 0) ? 0 : _nrKopii);
				k = this.m_WykonywaczWydrukuDedykowany.EksportujDoPliku(_format, ref _pelnaSciezka);
				_pelnaSciezkaUzyta4Kopia = _pelnaSciezka;
				if (this.m_UrzadzenieWydruku.ParametryUrzadzenia.ParametryPlikuEksp.iBard24)
				{
					var ib24 = new Optima.Common.Logic.IBard24.IBard24NoFormsSupport();
					ib24.SaveFile(_pelnaSciezka, this.m_UrzadzenieWydruku.ParametryUrzadzenia.ParametryPlikuEksp.PlikIBard24, false, false, true);
				}
			}
			else
			{
				_format = this.m_UrzadzenieWydruku.ParametryUrzadzenia.ParametryPlikuEksp.Format;
				if (_nrKopii >= 1)
				{
					_pelnaSciezka = PrzygotujNazwePliku(this.m_UrzadzenieWydruku.ParametryUrzadzenia.ParametryPlikuEksp.Plik, _nrKopii, _alternatywnyPlik);
				}
				else
				{
					_pelnaSciezka = this.m_UrzadzenieWydruku.ParametryUrzadzenia.ParametryPlikuEksp.Plik;
				}
				this.UstawNrKopii_Aplik((_nrKopii < 0) ? 0 : _nrKopii);
				// The XML executor is told before exporting that the file is meant for email.
				if (this.m_WykonywaczWydrukuDedykowany is WykonywaczWydrukuDedykowany_XML && this.m_UrzadzenieWydruku.TypUrzadzenia == UrzadzenieWydrukuTyp.EMail)
				{
					((WykonywaczWydrukuDedykowany_XML)(this.m_WykonywaczWydrukuDedykowany)).DocelowoEMail = true;
				}
				k = this.m_WykonywaczWydrukuDedykowany.EksportujDoPliku(_format, ref _pelnaSciezka);
				_pelnaSciezkaUzyta4Kopia = _pelnaSciezka;
				if (this.m_UrzadzenieWydruku.ParametryUrzadzenia.ParametryPlikuEksp.iBard24)
				{
					// When the cascade joins PDFs, the file is attached to the overprint PDF and
					// not uploaded on its own.
					if (this.m_Wydruk.NadwydrukKaskadowyLaczPDF)
					{
						this.m_Wydruk.Nadwydruk_DolaczWyeksportowanyPlikPDF(_pelnaSciezka, _format);
					}
					else
					{
						string ibFile = this.m_UrzadzenieWydruku.ParametryUrzadzenia.ParametryPlikuEksp.PlikIBard24;
						// Copies 1 and up get a network-style "Kopia" name for the iBard24 target.
						if (_nrKopii >= 1)
						{
							ibFile = PrzygotujNazwePliku(ibFile, _nrKopii, _alternatywnyPlik, true);
						}
						Debug(string.Format("Wydruk {0}. Wysyłanie pliku {1} na IBard24, do pliku {2}", m_Wydruk.Typ, _pelnaSciezka, ibFile), Optima.Common.Helpers.LogInfoLevel.AssertOnly);
						var ib24 =  new Optima.Common.Logic.IBard24.IBard24NoFormsSupport();
						try
						{
							ib24.SaveFile(_pelnaSciezka, ibFile, false, false, true);
							
							Debug("Wysłano", Optima.Common.Helpers.LogInfoLevel.AssertOnly);
						}
						catch (Optima.Common.Exceptions.OptimaMessageException ex)
						{
							// The upload error is wrapped with an added explanation, keeping the
							// original exception as the inner exception.
							throw new System.InvalidOperationException(ex.Message + System.Environment.NewLine + Optima.Common.Logic.Properties.Wydruki_Resources.Wydruk_nie_został_zapisany_w_IBARD, ex);
						}
					}
				}
			}
			return k;
		}
		private object WykonajRUN()
		{
			Debug("Wykonanie akcji Run...", Optima.Common.Helpers.LogInfoLevel.Verbose);
			return m_WykonywaczWydrukuDedykowany.Uruchom();
		}
		/// <summary>
		/// Offers to open the exported file only when the definition allows it, a message shower
		/// exists, GetUseDvc returns true and the file is neither an iBard24 nor a BIPoint target.
		/// After a Yes, the file is opened locally with Process.Start, or through RDPFile when data
		/// comes from a terminal client. Each path first checks that the file exists and waits for
		/// it to be closed, and throws if either check fails.
		/// </summary>
		private void WypiszPlikWynikowyNaEkranie(string _pdfSpec, bool _iBard24, bool _biPoint)
		{
			bool isUseDVC = WydrukiNarzedziaLogic.GetUseDvc();
			if (m_Wydruk.CanViewExportedFile && (OptimaContext.Instance.MessageShower != null) && isUseDVC && !_iBard24 && !_biPoint)
			{
				Optima.Common.Logic.Messages.OptimaMessage msg = OptimaContext.Instance.MessageManager.GetMessage((OptimaMessageId)34966); // OTO JEST WYDRUK - ZOBACZYĆ?
				if (OptimaContext.Instance.MessageShower.ShowMessage(msg) == Optima.Common.Logic.Messages.ViewResult.Yes)
				{
					if (OptimaContext.Instance.OptimaAccess.Application.UseDataFromTerminalClient == 0)
					{
						if (!System.IO.File.Exists(_pdfSpec))
						{
							throw new System.ArgumentException(string.Format(Optima.Common.Logic.Properties.Wydruki_Resources.Nie_można_otworzyć_pliku_z_wydrukiem_Plik_nie_istnieje, _pdfSpec), "fSpec");
						}
						if (!Optima.Common.Logic.Services.AnalizyWydrukiService.CzekajNaZamknietyPlik(_pdfSpec, 30, false))
						{
							throw new System.InvalidOperationException(string.Format(Optima.Common.Logic.Properties.Wydruki_Resources.Nie_można_otworzyć_pliku_z_wydrukiem_Plik_w_użyciu, _pdfSpec));
						}
						
						System.Diagnostics.Process.Start(_pdfSpec);
					}
					else
					{
						// On a terminal client the existence check and the opening go through
						// RDPFile, and the wait is called with its third argument set to true.
						RDPFileLib.RDPFile klFile = new RDPFileLib.RDPFile();
						if (!klFile.FileExist(_pdfSpec))
						{
							throw new System.ArgumentException(string.Format(Optima.Common.Logic.Properties.Wydruki_Resources.Nie_można_otworzyć_pliku_z_wydrukiem_Plik_nie_istnieje, _pdfSpec), "fSpec");
						}
						if (!Optima.Common.Logic.Services.AnalizyWydrukiService.CzekajNaZamknietyPlik(_pdfSpec, 30, true))
						{
							throw new System.InvalidOperationException(string.Format(Optima.Common.Logic.Properties.Wydruki_Resources.Nie_można_otworzyć_pliku_z_wydrukiem_Plik_w_użyciu, _pdfSpec));
						}
						klFile.ExecuteFile(_pdfSpec);
					}
				}
			}
		}
		/// <summary>
		/// Opens an existing result file with the associated program; a launch error is logged and
		/// rethrown, and a missing file raises InvalidOperationException.
		/// </summary>
		public void PodgladPlikuWynikowego(string _pdfSpec)
		{
			if (System.IO.File.Exists(_pdfSpec))
			{
				Debug("Uruchamianie podglądu pliku wynikowego " + _pdfSpec, Optima.Common.Helpers.LogInfoLevel.AssertOnly);
				try
				{
					Optima.Common.Logic.Services.AnalizyWydrukiService.UruchomProgram(string.Empty, _pdfSpec, false);
				}
				catch (System.Exception ex)
				{
					Error(string.Format("Exception occured: {0}", ex.Message), Optima.Common.Helpers.LogInfoLevel.AssertOnly);
					throw;
				}
			}
			else
			{
				throw new System.InvalidOperationException(string.Format("Plik wynikowy {0} nie istnieje!", _pdfSpec));
			}
		}
		public System.Collections.Generic.IList<UrzadzenieWydrukuFormatEksportu> ObslugiwaneFormatyEksportuPliku
		{
			get
			{
				return m_WykonywaczWydrukuDedykowany.ObslugiwaneFormatyEksportuPliku;
			}
		}

		/// <summary>
		/// Lets callers know whether reading Landscape will start the engine temporarily.
		/// </summary>
		public bool OdczytLandscapeWymagaUruchomieniaSilnika
		{
			get
			{
				return m_WykonywaczWydrukuDedykowany.CzyOdczytLandscapeWymagaUruchomieniaSilnika;
			}
		}
		
		/// <summary>
		/// When the engine must be running to read orientation and is not, it is started without
		/// temporary tables, read, and stopped again; an engine that is already running is read and
		/// left as it is.
		/// </summary>
		public bool Landscape
		{
			get
			{
				bool result = false;
				if (m_WykonywaczWydrukuDedykowany.CzyOdczytLandscapeWymagaUruchomieniaSilnika && !m_WykonywaczWydrukuDedykowany.CzySilnikUruchomiony)
				{
					TurnOn(false);
					result = m_WykonywaczWydrukuDedykowany.Landscape;
					ZatrzymajSilnik();
				}
				else
				{
					result = m_WykonywaczWydrukuDedykowany.Landscape;
				}
				return result;
			}
		}


		#region Metody obsługi polimorficznych klas urządzeń wydruku
		/// <summary>
		/// The executor gets a clone, so the device setup below changes that clone and not the
		/// device the caller passed in. Missing device parameters are replaced with an empty set
		/// before the per-type setup reads them. Types without a case here (run, electronic
		/// services) get no setup.
		/// </summary>
		private void UstawUrzadzenie(UrzadzenieWydruku urzadzenieAktualne)
		{
	 	   Debug("Ustawianie urządzenia...", Optima.Common.Helpers.LogInfoLevel.Verbose);
	 	   m_UrzadzenieWydruku = (UrzadzenieWydruku) urzadzenieAktualne.Clone();
	 	   if (m_UrzadzenieWydruku.ParametryUrzadzenia == null)
	 	   {
	 	   	   m_UrzadzenieWydruku.ParametryUrzadzenia = new UrzadzenieWydrukuParametry();
	 	   }
	 	   switch (m_UrzadzenieWydruku.TypUrzadzenia)
	 	   {
	 	   	   case UrzadzenieWydrukuTyp.Podglad:
	 	   	   	   Podglad();
	 	   	   	   break;
	 	   	   case UrzadzenieWydrukuTyp.DrukarkaDomyslna:
	 	   	   	   DrukarkaDomyslna();
	 	   	   	   break;
	 	   	   case UrzadzenieWydrukuTyp.DrukarkaInna:
	 	   	   	   DrukarkaInna();
	 	   	   	   break;
	 	   	   case UrzadzenieWydrukuTyp.PlikEksp:
	 	   	   	   PlikEkspotr();
	 	   	   	   break;
	 	   	   case UrzadzenieWydrukuTyp.EMail:
	 	   	   	   EMailEtc();
	 	   	   	   break;
	 	   	   case UrzadzenieWydrukuTyp.ZapisDoBazy:
	 	   	   	   ZapisDoBazy();
	 	   	   	   break;
	 	   }
		   m_WykonywaczWydrukuDedykowany.Urzadzenie = m_UrzadzenieWydruku;
		}
		private void Podglad()
		{
	 	   Debug("Ustawianie urządzenia: PODGLĄD...", Optima.Common.Helpers.LogInfoLevel.AssertOnly);
		}
		/// <summary>
		/// Only the default printer is filled from the Wydruk; DrukarkaInna only logs, so the
		/// printer settings carried by the passed device are used as they are.
		/// </summary>
		private void DrukarkaDomyslna()
		{
	 	   Debug("Ustawianie urządzenia: DOMYŚLNA DRUKARKA...", Optima.Common.Helpers.LogInfoLevel.AssertOnly);
	 	   UstawDrukarke();
		}
		private void DrukarkaInna()
		{
	 	   Debug("Ustawianie urządzenia: INNA DRUKARKA...", Optima.Common.Helpers.LogInfoLevel.AssertOnly);
		}

		/// <summary>
		/// Overwrites printer name, copies and collation with the definition's values, which
		/// Wykonaj then reads for its copy loop. A margin of -1 keeps the printer default.
		/// Duplex.Default changes nothing, Simplex is always applied, and other duplex modes only
		/// when the printer reports CanDuplex.
		/// </summary>
		private void UstawDrukarke()
		{
			System.Drawing.Printing.PrinterSettings pSettings = m_UrzadzenieWydruku.ParametryUrzadzenia.ParametryDrukarki.PrinterSettings;
			pSettings.PrinterName = m_Wydruk.Drukarka;
			// Copies and Wydruk.IloscKopii are both short, so the count is assigned as is.
			pSettings.Copies = m_Wydruk.IloscKopii;
			pSettings.Collate = m_Wydruk.SortujKopie;
			if (m_Wydruk.MarginesL != -1)
			{
				pSettings.DefaultPageSettings.Margins.Left = m_Wydruk.MarginesL;
			}
			if (m_Wydruk.MarginesG != -1)
			{
				pSettings.DefaultPageSettings.Margins.Top = m_Wydruk.MarginesG;
			}
			if (m_Wydruk.Duplex != System.Drawing.Printing.Duplex.Default)
			{
				if ((m_Wydruk.Duplex == System.Drawing.Printing.Duplex.Simplex) || ((m_Wydruk.Duplex != System.Drawing.Printing.Duplex.Simplex) && pSettings.CanDuplex))
				{
					pSettings.Duplex = m_Wydruk.Duplex;
				}
			}
		}
		private void PlikEkspotr()
		{
	 	   Debug("Ustawianie urządzenia: EKSPORT DO PLIKU...", Optima.Common.Helpers.LogInfoLevel.AssertOnly);
		}
		
		/// <summary>
		/// The Wydruk fills the clone's export parameters for email, which WykonajZAPISPLIKEKSP
		/// then uses as the file target.
		/// </summary>
		private void EMailEtc()
		{
 	   	   Debug("Ustawianie urządzenia: EMAIL...", Optima.Common.Helpers.LogInfoLevel.AssertOnly);
 	   	   m_Wydruk.UstawUrzadzeniePlikEkspDlaEMail(m_UrzadzenieWydruku.ParametryUrzadzenia.ParametryPlikuEksp);
		}
		/// <summary>
		/// Same as for email, but the export parameters are prepared for saving to the database.
		/// </summary>
		private void ZapisDoBazy()
		{
	 	   Debug("Ustawianie urządzenia: ZAPIS DO BAZY...", Optima.Common.Helpers.LogInfoLevel.AssertOnly);
	 	   m_Wydruk.UstawUrzadzeniePlikEkspDlaZapisuDoBazy(m_UrzadzenieWydruku.ParametryUrzadzenia.ParametryPlikuEksp);
		}
		#endregion
		
		/// <summary>
		/// The copy number is published twice: as the runtime dynamic variable CDN_NrKopii for the
		/// definition, and directly to the engine.
		/// </summary>
		private void UstawNrKopii_Aplik(int _nrKopii)
		{
			m_Wydruk.UstawZmiennaIParametrDynamiczny("CDN_NrKopii", _nrKopii, Optima.Common.Logic.DynamicParametersLanguage.DynamicVariableValueType.IntegerNumber, Optima.Common.Logic.DynamicParametersLanguage.DynamicVariableValueRange.Runtime);
			m_WykonywaczWydrukuDedykowany.UstawNrKopii(_nrKopii);
		}
		
		/// <summary>
		/// Database paths (_czyRelacjaBaza) come back unchanged. Local paths get "Kopia " or "Kopia
		/// (n) " before the file name: "C:\Out\a.pdf" becomes "C:\Out\Kopia a.pdf" for copy 1 and
		/// "C:\Out\Kopia (2) a.pdf" for copy 2. Network paths (_siec) use forward slashes and the
		/// same prefixes.
		/// </summary>
		[System.ComponentModel.Localizable(false)]
		private string PrzygotujNazwePliku(string _nazwaPliku, int _nrKopii, bool _czyRelacjaBaza, bool _siec = false)
		{
			string result = string.Empty;
			if (_czyRelacjaBaza)
			{
				result = _nazwaPliku;
			}
			else if (_siec)
			{
				// Backslashes become slashes and ":/?" becomes "://?", so the directory reads like
				// a URL prefix.
				var dir = System.IO.Path.GetDirectoryName(_nazwaPliku).Replace("\\", "/").Replace(":/?", "://?");
				if (dir.ToUpper() == "IBARD:")
				{
					dir = "IBARD://";
				}
				else
				{
					int sepZnak = dir.IndexOf(":/");
					if ((sepZnak > 0) && (sepZnak < dir.Length - 2))
					{
						if (dir.Substring(sepZnak + 2) != "/")
						{
							dir = dir.Substring(0, sepZnak + 2) + "/" + dir.Substring(sepZnak + 2);
						}
					}
					else if ((sepZnak > 0) && (sepZnak == dir.Length - 2))
					{
						dir = dir + "/";
					}
				}				
				var name = System.IO.Path.GetFileName(_nazwaPliku);
				if (_nrKopii == 1)
				{
					result = string.Format("{0}/Kopia {1}", dir, name);
				}
				else
				{
					result = string.Format("{0}/Kopia ({1}) {2}", dir, _nrKopii.ToString(), name);
				}
			}
			else
			{
				if (_nrKopii == 1)
				{
					result = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(_nazwaPliku), "Kopia ") + System.IO.Path.GetFileName(_nazwaPliku);
				}
				else
				{
					result = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(_nazwaPliku), "Kopia (" + _nrKopii.ToString() + ") ") + System.IO.Path.GetFileName(_nazwaPliku);
				}
			}
			return result;
		}
	}
}
