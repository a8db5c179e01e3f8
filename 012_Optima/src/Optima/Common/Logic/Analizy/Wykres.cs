using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Optima.Common;
using CDNBase;
using CDNLib;
using Optima.Printing;

namespace Optima.Common.Logic.Analizy
{
	/////////////////////////////////////////////////////////////////////////////
	[ComVisible(true)]
	[Guid("A5F0D8BB-5AAC-48f7-9F36-8CA639F23C90")]
	[ProgId("CDN.Wykres")]
	[ComDefaultInterface(typeof(IWykres))]
	[ClassInterface(ClassInterfaceType.None)]
	public class Wykres : IWykres
	{
		/// <summary>
		/// Obiekt Login
		/// </summary>
		private ILogin mLogin;

		/// <summary>
		/// Obiekt Connection
		/// </summary>
		private ADODB.Connection mConnection;

		/// <param name="mZrodloID">ID Zródła</param>
		private int mZrodloID;

		/// <param name="mID">ID wykresu</param>
		private int mID;

		/// <param name="mLp">Lp</param>
		private int mLp;

		/// <param name="mNazwa">Nazwa</param>
		private string mNazwa;

		/// <param name="mTypAkcji">ID Typu Akcji</param>
		private int mTypAkcji;

		/// <param name="mProcNazwa">Nazwa procedury tworzącej zestaw - używana, gdy zródło jest typu "procedura"</param>
		private string mProcNazwa;

		/// <param name="mProcIloscPar">Ilość parametrów procedury tworzącej zestaw ADO</param>
		private int mProcIloscPar;

		/// <param name="mProcPar1">Pierwszy parametr procedury tworzącej zestaw ADO (np. alias BP lub id dokumentu)</param>
		private string mProcPar1;

		/// <param name="mProcPar2">Drugi parametr procedury tworzącej zestaw ADO (np. alias BP lub id dokumentu)
		/// 'Uwaga: w przypadku podania tego parametru używane jest tylko pierwsze zapytanie z otrzymanego ADO</param>
		private string mProcPar2;
		
		/// <param name="mProcPar3">Trzeci parametr procedury tworzącej zestaw ADO (np. alias BP lub id dokumentu)
		/// 'Uwaga: w przypadku podania tego parametru używane jest tylko pierwsze zapytanie z otrzymanego ADO</param>
		private string mProcPar3;

		/// <param name="mTypWyniku">Typ danych wynikowych</param>
		private int mTypWyniku;
		
		/// <param name="mPropX">Czy właściwość X jest wymagana</param>
		private int mPropX;
		
		/// <param name="mWynikSkalarny">Stwierdza, czy pierwsza kolumna zestawu rekordów jest skalarna</param>
		private int mWynikSkalarny;
		
		/// <param name="mFormat">Format wykresu: 0 - xsl; 1 - XML</param>
		private int mFormat;

		/// <param name="mXslSpec">Specyfikacja (wartość) klucza xsl</param>
		private string mXslSpec;
		
		/// <param name="mPlikNazwa">Wzorzec nazwy pliku z danymi (np. word'a lub html'a)</param>
		private string mPlikNazwa;

		/// <param name="mPlik">Czy rzeczywiście wygenerować plik lub reklamę wyniku</param>
		private int mPlik;

		/// <param name="mPlikKatalog">Katalog zapisu pliku</param>
		private string mPlikKatalog;

		/// <param name="mDolaczDoPliku">Czy dołączyć dane wyniku do utworzonego pliku 
		/// (uwaga! nie dotyczy wyników typu wektorowego)</param>
		private int mDolaczDoPliku;
		
		/// <param name="mExe">Czy wygenerować plik wykonywalny</param>
		private int mExe;

		/// <param name="mExeSpec">Specyfikacja pliku wykonywalnego</param>
		private string mExeSpec;

		/// <param name="mEMail">Czy wysłać wiadomość poprzez e-mail. 
		/// Zeleznie od ustawień lokalnych, adres e-mail pobierany jest z zestawu wyników lub z konfiguracji</param>
		private int mEMail;

		/// <param name="mEMailAdres">Adres e-mail do którego ma być wysłana wiadomość gdy sparametryzowany</param>
		private string mEMailAdres;
	
		/// <param name="mEMailAdresPodmiotTyp">Typ podmiotu zapisanego jako adres e-mail wiadomości 
		/// (0 - z konfiguracji; 1 - kontrahent; 2 - odbiorca; 3 - pracownik; 4 - bank; 5 - user)</param>
		private int mEMailAdresPodmiotTyp;
		
		/// <param name="mEMailAdresPodmiotID">ID podmiotu zapisanego jako adres e-mail wiadomości</param>
		private int mEMailAdresPodmiotID;

		/// <param name="mPodglad">Czy wyświetlić okno z przygotowanym wyrenderowanym wynikiem akcji</param>
		private int mPodglad;
		
		/// <param name="mZaznaczenia">Czy eksportowane dane są jedynie dla aktualnie zaznaczonych wierszy (obiektów) ekranu</param>
		private int mZaznaczenia;
		
		/// <param name="mAutoOdswiezanie">Stwierdza, czy tablica danych pochodzi ze zrodlo wykresu
		/// gdzie zestaw zapytań musi zostać ponownie uruchomiony aby zaktualizować nagłówek i dane
		/// (akcja AutoOdswiezanie ustawiona jest na Nie)</param>
		private int mAutoOdswiezanie;
		
		/// <param name="mDomyslnyPodwykresID">ID podwykresu, który uruchomiony jest po uruchomieniu wykresu
		/// (różny od -1, gdy na liście rekordów wykresu podrzędnego znaleziono rekord odpowiadający temu wykresowi)</param>
		private int mDomyslnyPodwykresID;
		
		/// <param name="mPodwykresy">Wykresy podrzędne: ID wykresu sparametryzowany jako wartość (IWykres?)</param>
		private CDNLib.Dictionary mPodwykresy;

		/// <param name="mParametryDyn">Dostępne Parametry Dynamiczne</param>
		private CDNLib.Dictionary mParametryDyn;

		/// <param name="mParametryGrf">Parametry Graficzne (wczytane lub ustawiane w procedurach skryptu)</param>
		private CDNLib.Dictionary mParametryGrf;

		/// <param name="mOpis">Opis Wykresu</param>
		private string mOpis;

		/// <summary>
		/// Numeric fields stay at zero and the dictionaries stay null; only the strings are set, so
		/// the getters never return a null string.
		/// </summary>
		public Wykres()
		{
			// Nazwa and the other read-only strings below have no setter and are not changed
			// elsewhere in this class, so they stay empty.
			mNazwa					= string.Empty;
			mProcNazwa				= string.Empty;
			mProcPar1				= string.Empty;
			mProcPar2				= string.Empty;
			mProcPar3				= string.Empty;
			mXslSpec				= string.Empty;
			mPlikNazwa				= string.Empty;
			mPlikKatalog			= string.Empty;
			mExeSpec				= string.Empty;
			mEMailAdres				= string.Empty;
			mOpis					= string.Empty;
		}

		#region IWykres Members
		//deklaracje właściwości

		/// <summary>
		/// Obiekt Login, reprezentuje działającą sesję
		/// </summary>
		public ILogin Login
		{
			// Stored as given, with no null check.
			get { return mLogin; }
			set { mLogin = value; }
		}

		/// <summary>
		/// Obiekt połączenia z bazą
		/// </summary>
		public ADODB.Connection Connection
		{
			get { return mConnection; }
			set { mConnection = value; }
		}

		/// <summary>
		/// ID Zródła
		/// </summary>
		public int ZrodloID
		{
			get	{return mZrodloID;}
			set	{mZrodloID = value;}
		}

		/// <summary>
		/// ID wykresu
		/// </summary>
		public int ID
		{
			get{return mID;}
			set{mID = value;}
		}

		/// <summary>
		/// Lp
		/// </summary>
		public int Lp
		{
			get{return mLp;}
			set{mLp = value;}
		}

		/// <summary>
		/// Nazwa
		/// </summary>
		public string Nazwa
		{
			get{return mNazwa;}
		}

		/// <summary>
		/// ID Typu Akcji
		/// </summary>
		public int TypAkcji
		{
			get{return mTypAkcji;}
		}

		/// <summary>
		/// Nazwa procedury tworzącej zestaw - używana, gdy zródło jest typu "procedura"
		/// </summary>
		public string ProcNazwa
		{
			get{return mProcNazwa;}
		}

		/// <summary>
		/// Ilość parametrów procedury tworzącej zestaw ADO
		/// </summary>
		public int ProcIloscPar
		{
			get{return mProcIloscPar;}
		}

		/// <summary>
		/// Pierwszy parametr procedury tworzącej zestaw ADO (np. alias BP lub id dokumentu)
		/// </summary>
		public string ProcPar1
		{
			get{return mProcPar1;}
		}

		/// <summary>
		/// Drugi parametr procedury tworzącej zestaw ADO (np. alias BP lub id dokumentu).
		/// Uwaga: w przypadku podania tego parametru używane jest tylko pierwsze 
		/// zapytanie z otrzymanego ADO 
		/// </summary>
		public string ProcPar2
		{
			get{return mProcPar2;}
		}

		/// <summary>
		/// Trzeci parametr procedury tworzącej zestaw ADO (np. alias BP lub id dokumentu).
		/// Uwaga: w przypadku podania tego parametru używane jest tylko pierwsze 
		/// zapytanie z otrzymanego ADO 
		/// </summary>
		public string ProcPar3
		{
			get{return mProcPar3;}
		}

		/// <summary>
		/// Typ danych wynikowych
		/// </summary>
		public int TypWyniku
		{
			get{return mTypWyniku;}
		}

		/// <summary>
		/// Właściwość X
		/// </summary>
		public int PropX
		{
			get{return mPropX;}
		}

		/// <summary>
		/// Stwierdza, czy pierwsza kolumna zestawu rekordów jest skalarna
		/// </summary>
		public int WynikSkalarny
		{
			get{return mWynikSkalarny;}
		}

		/// <summary>
		/// Format wykresu: 0 - xsl; 1 - XML
		/// </summary>
		public int Format
		{
			get{return mFormat;}
		}

		/// <summary>
		/// Specyfikacja (wartość) klucza xsl
		/// </summary>
		public string XslSpec
		{
			get{return mXslSpec;}
		}

		/// <summary>
		/// Wzorzec nazwy pliku z danymi (np. word'a lub html'a)
		/// </summary>
		public string PlikNazwa
		{
			get{return mPlikNazwa;}
		}

		/// <summary>
		/// Czy rzeczywiście wygenerować plik lub reklamę wyniku
		/// </summary>
		public int Plik
		{
			get{return mPlik;}
		}

		/// <summary>
		/// Katalog zapisu pliku
		/// </summary>
		public string PlikKatalog
		{
			get{return mPlikKatalog;}
		}

		/// <summary>
		/// Czy dołączyć dane wyniku do utworzonego pliku 
		/// (uwaga! nie dotyczy wyników typu wektorowego)
		/// </summary>
		public int DolaczDoPliku
		{
			get{return mDolaczDoPliku;}
		}

		/// <summary>
		/// Czy wygenerować plik wykonywalny
		/// </summary>
		public int Exe
		{
			get{return mExe;}
		}

		/// <summary>
		/// Specyfikacja pliku wykonywalnego
		/// </summary>
		public string ExeSpec
		{
			get{return mExeSpec;}
		}

		/// <summary>
		/// Czy wysłać wiadomość poprzez e-mail. 
		/// Zeleznie od ustawień lokalnych, adres e-mail pobierany 
		/// jest z zestawu wyników lub z konfiguracji
		/// </summary>
		public int EMail
		{
			get{return mEMail;}
		}

		/// <summary>
		/// Adres e-mail do którego ma być wysłana wiadomość gdy sparametryzowany
		/// </summary>
		public string EMailAdres
		{
			get{return mEMailAdres;}
		}

		/// <summary>
		/// Typ podmiotu zapisanego jako adres e-mail wiadomości 
		/// (0 - z konfiguracji; 1 - kontrahent; 2 - odbiorca; 3 - pracownik; 4 - bank; 5 - user)
		/// </summary>
		public int EMailAdresPodmiotTyp
		{
			get{return mEMailAdresPodmiotTyp;}
		}

		/// <summary>
		/// ID podmiotu zapisanego jako adres e-mail wiadomości
		/// </summary>
		public int EMailAdresPodmiotID
		{
			get{return mEMailAdresPodmiotID;}
		}

		/// <summary>
		/// Czy wyświetlić okno z przygotowanym wyrenderowanym wynikiem akcji
		/// </summary>
		public int Podglad
		{
			get{return mPodglad;}
		}

		/// <summary>
		/// Czy eksportowane dane są jedynie dla aktualnie zaznaczonych wierszy 
		/// (obiektów) ekranu
		/// </summary>
		public int Zaznaczenia
		{
			get{return mZaznaczenia;}
		}

		/// <summary>
		/// Stwierdza, czy tablica danych pochodzi ze zrodlo wykresu
		/// gdzie zestaw zapytań musi zostać ponownie uruchomiony aby zaktualizować nagłówek i dane
		/// (akcja AutoOdswiezanie ustawiona jest na Nie)
		/// </summary>
		public int AutoOdswiezanie
		{
			get{return mAutoOdswiezanie;}
		}
		
		/// <summary>
		/// ID podwykresu, który uruchomiony jest po uruchomieniu wykresu
		/// (różny od -1, gdy na liście rekordów wykresu podrzędnego znaleziono rekord
		/// odpowiadający temu wykresowi)
		/// </summary>
		public int DomyslnyPodwykresID
		{
			// Remains 0 here, not -1, because the constructor does not set it.
			get{return mDomyslnyPodwykresID;}
		}

		/// <summary>
		/// Wykresy podrzędne: ID wykresu sparametryzowany jako wartość (IWykres?)
		/// </summary>
		public CDNLib.Dictionary Podwykresy
		{
			// Podwykresy and ParametryGrf have no setter and stay null in this class.
			get{return mPodwykresy;}
		}

		/// <summary>
		/// Parametry Dynamiczne (wczytane lub ustawiane w procedurach skryptu)
		/// </summary>
		public CDNLib.Dictionary ParametryDyn
		{
			get{return mParametryDyn;}
			// The only dictionary a COM client can assign.
			set{mParametryDyn = value;}
		}

		/// <summary>
		/// Parametry Graficzne (wczytane lub ustawiane w procedurach skryptu)
		/// </summary>
		public CDNLib.Dictionary ParametryGrf
		{
			get{return mParametryGrf;}
		}

		/// <summary>
		/// Opis Wykresu
		/// </summary>
		public string Opis
		{
			get{return mOpis;}
		}

		//deklaracje metod

		/// <summary>
		/// Metoda wywoływana przez menedżera wykresów przed uruchomieniem wykresu
		/// </summary>
		/// <param name="_rZmienneDyn">Parametry dynamiczne wykresu</param>
		public void Start(CDNLib.Dictionary _rZmienneDyn)
		{
		}

		/// <summary>
		/// Generuje ADO ze zrodla wykresu
		/// </summary>
		/// <param name="_rZmienneDyn">Słownik parametrów dynamicznych</param>
		/// <returns>Zawsze null</returns>
		public ADODB.Recordset Wykonaj(CDNLib.Dictionary _rZmienneDyn)
		{
			// No recordset is built; callers must handle null.
			return null;
		}

		/// <summary>
		/// Aktualizuje opcje grup w słowniku parametrów dynamicznych
		/// </summary>
		public void PrzeliczOpcjeGrParametrowDyn()
		{
		}

		/// <summary>
		/// Lokalna odmiana metody Update (tej dostępnej w CDN.StartRaport), w celu uzyskania synchronizacji parametrów z obiektu wykresu
		/// głównego.
		/// </summary>
		public void OdziedziczParametryDyn(ADODB.Recordset _rRSNad, int _PunktIDNad, CDNLib.Dictionary _rParametryDynNad)
		{
		}

		/// <summary>
		/// Wczytuje właściwości wykresu z dokumentu xml
		/// </summary>
		public void WczytajDefinicje()
		{
		}

		/// <summary>
		/// Zwraca określone zapytanie SQL jako typ string
		/// </summary>
		/// <param name="_rZmienneDyn">Słownik parametrów dynamicznych</param>
		/// <returns>Pusty ciąg znaków</returns>
		public string PobierzZapytanieSQL(CDNLib.Dictionary _rZmienneDyn)
		{
			// The dynamic parameters are ignored and an empty string is always returned.
			string pSQL = String.Empty;
			
			return pSQL;
		}

		#endregion
	}
}
