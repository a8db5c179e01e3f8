/*
 * Declares three COM-visible interfaces: a name/value chart parameter, a chart manager and a
 * chart. Each carries a fixed Guid that COM clients bind to, so changing one breaks those clients.
 * The manager and the chart both take a CDNBase.ILogin and an ADODB.Connection through setters.
 * The chart's Start, Wykonaj and PobierzZapytanieSQL each take a CDNLib.Dictionary of dynamic
 * variables.
 */
using System.Runtime.InteropServices;

namespace Optima.Common.Logic.Analizy
{
	/// <summary>
	/// Parametr wykresu.
	/// </summary>
	[Guid("A3C5A1C8-0249-49c5-8113-CF1656685F8F")]
	[ComVisible(true)]
	public interface IParametrGrf
	{
		string Nazwa { get; set; }

		string Wartosc { get; set; }
	}

	/// <summary>
	/// Menadżer wykresów.
	/// </summary>
	[Guid("3EEA0B4F-600B-4938-B72F-2596DD5B670D")]
	[ComVisible(true)]
	public interface IWykrMgr
	{
		CDNBase.ILogin Login { get; set; }

		ADODB.Connection Connection { get; set; }

		int ProcID { get; set; }

		int KontekstID { get; set; }

		/// <summary>
		/// DomyslnyZrodloID, DomyslnyWykresID and WykresyStartowe are getters only; a caller cannot
		/// set them through this interface.
		/// </summary>
		int DomyslnyZrodloID { get; }

		int DomyslnyWykresID { get; }

		CDNLib.Dictionary WykresyStartowe { get; }
	}

	/// <summary>
	/// Wykres.
	/// </summary>
	[Guid("2679894F-3F2E-4be8-B5E5-6D29A2553C82")]
	[ComVisible(true)]
	public interface IWykres
	{
		CDNBase.ILogin Login { get; set; }

		ADODB.Connection Connection { get; set; }

		/// <summary>
		/// ZrodloID, ID and Lp are the only int members a caller can set on a chart; every other
		/// int member is read-only here.
		/// </summary>
		int ZrodloID { get; set; }

		int ID { get; set; }

		int Lp { get; set; }

		string Nazwa { get; }

		int TypAkcji { get; }

		string ProcNazwa { get; }

		int ProcIloscPar { get; }

		string ProcPar1 { get; }

		string ProcPar2 { get; }

		string ProcPar3 { get; }

		int TypWyniku { get; }

		int PropX { get; }

		int WynikSkalarny { get; }

		int Format { get; }

		string XslSpec { get; }

		string PlikNazwa { get; }

		int Plik { get; }

		string PlikKatalog { get; }

		int DolaczDoPliku { get; }

		int Exe { get; }

		string ExeSpec { get; }

		int EMail { get; }

		string EMailAdres { get; }

		int EMailAdresPodmiotTyp { get; }

		int EMailAdresPodmiotID { get; }

		int Podglad { get; }

		int Zaznaczenia { get; }

		int AutoOdswiezanie { get; }

		int DomyslnyPodwykresID { get; }

		CDNLib.Dictionary Podwykresy { get; }

		/// <summary>
		/// ParametryDyn is the only dictionary a caller can replace; Podwykresy and ParametryGrf
		/// are read-only.
		/// </summary>
		CDNLib.Dictionary ParametryDyn { get; set; }

		CDNLib.Dictionary ParametryGrf { get; }

		string Opis { get; }

		void Start(CDNLib.Dictionary _rZmienneDyn);

		/// <summary>
		/// Unlike Start, which returns nothing, Wykonaj hands back an ADODB.Recordset built from
		/// the same dictionary argument.
		/// </summary>
		ADODB.Recordset Wykonaj(CDNLib.Dictionary _rZmienneDyn);

		void PrzeliczOpcjeGrParametrowDyn();

		void OdziedziczParametryDyn(ADODB.Recordset _rRSNad, int _PunktIDNad, CDNLib.Dictionary _rParametryDynNad);

		void WczytajDefinicje();

		string PobierzZapytanieSQL(CDNLib.Dictionary _rZmienneDyn);
	}
}
