/*
 * Supplies the cash-and-bank module with pick-list dictionaries (registers, settlement and batch
 * statuses, payment forms, code pages, bank-file format options), SQL WHERE fragments that hide
 * registers banned for an operator, and account number checks. Every ban filter reads
 * CDN.BnkRachZakazy for one operator. When TrybKBP is true, the filters also test per-action flag
 * columns through MapujCheckDoKasObiektu and CheckZakazuDoKas before adding a `<>` condition for a
 * register. The account checks normalise text with UsunZnakiNieAlfaNum and
 * PrzestawKodKrajuNaKoniec, then compare mod-97 digits from SumaKontrolnaIBAN. The only instance
 * state is CitiLogins, which is released on Dispose.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.ComponentModel;
using System.Numerics;

using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;

using ADODB;
using CDNConst;
using CDNBase;

using Common;
using Optima.Common;
using Optima.Common.Helpers;
using Optima.Common.Enums;
using Optima.Common.Logic.Properties;
using Optima.Common.ViewResources;
using Optima.Common.Exceptions;

using OP_KASBOLib;
using OP_IMPEXPLib;

using Optima.Common.Licensing;
using ICollection = CDNBase.ICollection;

namespace Optima.Common.Logic.Services
{
	using License = Optima.Common.Licensing.License;
	/// <summary>
	/// Serwis Kasy i Banku.
	/// </summary>
	public class KasaBankService : BaseModuleService
	{
		/// <summary>
		/// Disposable objects registered by other code on this service. DisposeCitiLogins releases
		/// them, and the list keeps only the entries whose disposed flag is still false afterwards.
		/// </summary>
		public List<IExtendedDisposable> CitiLogins;

		#region Constructors
		/// <summary>
		/// Konstruktor klasy KasaBankService.
		/// </summary>
		public KasaBankService(OptimaContext context) : base(context)
		{
			// Created empty in the constructor, so the dispose loop can always enumerate it
			// without a null check.
			CitiLogins = new List<IExtendedDisposable>();
		}
		#endregion

		#region Dispose
		/// <summary>
		/// Releases the base service resources first and the CitiLogins entries second. Any
		/// exception from base.Dispose stops the call before the logins are touched.
		/// </summary>
		public override void Dispose()
		{
			base.Dispose();
			DisposeCitiLogins();
		}

		/// <summary>
		/// Calls Dispose on every entry and then removes those whose disposed flag is set. An entry
		/// that throws before setting its flag stays in the list and is tried again on the next
		/// call.
		/// </summary>
		public void DisposeCitiLogins()
		{
			foreach (IExtendedDisposable citiLogin in CitiLogins)
			{
				// Each Dispose call has its own try, so one failing entry does not stop the rest.
				// Its exception is discarded.
				try { citiLogin.Dispose(); }
				catch (Exception) { }
			}
			// Wyczyść przechowywalnię
			CitiLogins.RemoveAll(x => x.disposed);
		}
		#endregion

		#region Słowniki
		/// <summary>
		/// Key 0 is filled with the "All" label before the registers are loaded. A register row
		/// with id 0 would overwrite that label, because the loader writes through the indexer.
		/// </summary>
		public IDictionary<int, string> RejestryKBPlusWszystkie(bool _ladujTakzeNieaktywne, string _filtr)
		{
			IDictionary<int, string> rejestry;
			rejestry = new Dictionary<int, string>();
			rejestry[0] = CommonResources.All;
			RejestryKBLoader(rejestry, _ladujTakzeNieaktywne, _filtr, false, false, false);
			return rejestry;
		}

		/// <summary>
		/// Loads all registers into a new dictionary, keyed by id, with the symbol as the value.
		/// The only filters are the inactive-register and caller filters.
		/// </summary>
		public IDictionary<int, string> RejestryKB(bool _ladujTakzeNieaktywne, string _filtr)
		{
			IDictionary<int, string> rejestry;
			rejestry = new Dictionary<int, string>();
			RejestryKBLoader(rejestry, _ladujTakzeNieaktywne, _filtr, false, false, false);
			return rejestry;
		}

		/// <summary>
		/// Passes true for _ladujTylkoSplitpay. In the loader that flag adds "BRa_SplitPay = 0", so
		/// it removes registers with a nonzero split-pay flag rather than keeping only them.
		/// </summary>
		public IDictionary<int, string> RejestryKB_BezSplitPay(bool _ladujTakzeNieaktywne, string _filtr)
		{
			IDictionary<int, string> rejestry;
			rejestry = new Dictionary<int, string>();
			RejestryKBLoader(rejestry, _ladujTakzeNieaktywne, _filtr, false, false, true);
			return rejestry;
		}
		/// <summary>
		/// _akronim switches the value column to BRa_Akronim. _tylkoWebservice adds the join to the
		/// format tables and the BFN_CDC = 1 condition.
		/// </summary>
		public IDictionary<int, string> RejestryKB(bool _ladujTakzeNieaktywne, string _filtr, bool _akronim, bool _tylkoWebservice = false)
		{
			IDictionary<int, string> rejestry;
			rejestry = new Dictionary<int, string>();
			RejestryKBLoader(rejestry, _ladujTakzeNieaktywne, _filtr, false, _akronim, false, _tylkoWebservice);
			return rejestry;
		}

		/// <summary>
		/// Keeps only registers whose BRa_MagazynWalut is nonzero, on top of the usual inactive and
		/// caller filters.
		/// </summary>
		public IDictionary<int, string> RejestryKBMW(bool _ladujTakzeNieaktywne, string _filtr)
		{
			IDictionary<int, string> rejestry;
			rejestry = new Dictionary<int, string>();
			RejestryKBLoader(rejestry, _ladujTakzeNieaktywne, _filtr, true, false, false);
			return rejestry;
		}

		/// <summary>
		/// Shared by every register pick-list above. It builds a WHERE text from the flags, selects
		/// id plus one text column, and writes each row into the dictionary the caller passed in.
		/// </summary>
		private void RejestryKBLoader(IDictionary<int, string> _rejestry, bool _ladujTakzeNieaktywne, string _filtr, bool _ladujTylkoMW, bool _akronim, bool _ladujTylkoSplitpay, bool _tylkoWebservice = false)
		{
			// Each active condition is joined with " AND ". For example, _ladujTakzeNieaktywne =
			// false, _filtr = "BRa_Symbol LIKE 'K%'" and _ladujTylkoMW = true give "BRa_Nieaktywny
			// = 0 AND BRa_Symbol LIKE 'K%' AND BRa_MagazynWalut <> 0". _filtr is pasted into the
			// SQL text as given.
			string sql = string.Empty;
			if (!_ladujTakzeNieaktywne)
				sql = "BRa_Nieaktywny = 0";
			if (!string.IsNullOrEmpty(_filtr))
			{
				if (!string.IsNullOrEmpty(sql))
					sql += " AND " + _filtr;
				else
					sql = _filtr;
			}
			if (_ladujTylkoMW)
			{
				string sqlFiltrMW = "BRa_MagazynWalut <> 0";
				if (!string.IsNullOrEmpty(sql))
					sql += " AND " + sqlFiltrMW;
				else
					sql = sqlFiltrMW;
			}
			// The condition keeps only rows where BRa_SplitPay is 0, whatever the parameter name
			// suggests.
			if (_ladujTylkoSplitpay)
			{
				string sqlFiltrSP = "BRa_SplitPay = 0";
				if (!string.IsNullOrEmpty(sql))
					sql += " AND " + sqlFiltrSP;
				else
					sql = sqlFiltrSP;
			}
			// BFN_CDC comes from cdn.BnkFormatyNag. That table is joined below under the same
			// flag, so this condition never appears without the join.
			if (_tylkoWebservice)
			{
				string sqlfiltrws = "BFN_CDC = 1";
				if (!string.IsNullOrEmpty(sql))
					sql += " AND " + sqlfiltrws;
				else
					sql = sqlfiltrws;
			}
			// A new company connection is opened per call and disposed by the using block, even if
			// reading fails.
			using (IDbConnection connection = DataContext.CreateCompanyConnection())
			{
				// The chosen column is used both in the SELECT list and when reading each row, so
				// the two stay in step.
				string column = string.Empty;
				if (_akronim)
					column = "BRa_Akronim";
				else
					column = "BRa_Symbol";
				var query = "CDN.BnkRachunki";
				if (_tylkoWebservice)
				{
					query += " LEFT OUTER JOIN cdn.BnkNazwy ON BNa_BNaID = BRa_BNaID LEFT OUTER JOIN cdn.BnkFormatyNag ON BFN_BFNID = BNa_Format";
				}
				IDbCommand command = connection.CreateCommand();
				// Rows are always ordered by BRa_Symbol, including when the acronym column is the
				// one returned.
				command.CommandText = DataContext.Query.Select("BRa_BRaId, " + column).From(query).Where(sql).OrderBy("BRa_Symbol").ToString();
				// CommandBehavior.CloseConnection makes closing the reader close the connection as
				// well.
				IDataReader reader = command.ExecuteReader(CommandBehavior.CloseConnection);
				while (reader.Read())
				{
					// Direct casts require BRa_BRaId to be an int and the text column to be
					// non-null. A DBNull value throws InvalidCastException.
					int id = (int)reader["BRa_BRaId"];
					string symbol = (string)reader[column];
					// Writing through the indexer means a repeated id replaces the earlier value
					// instead of throwing.
					_rejestry[id] = symbol;
				}
				reader.Close();
			}
		}


		/// <summary>
		/// Delegates to the ToName extension of TypRachunkuKB.
		/// </summary>
		public string NazwaTypuRachunkuBankowego(TypRachunkuKB _typ)
		{
			return _typ.ToName();
		}


		/// <summary>
		/// Metoda wypełnia słownik wszystkimi statusami rozliczenia (lub tylko NN wg wybranego parametru wejściowego)
		/// </summary>
		public IDictionary<StatusRozliczenia, string> StatusyRozliczenia(bool _tylkoNN)
		{
			// With _tylkoNN set, only NieRozliczono and NiePodlega are added. Otherwise all four
			// statuses are added, with the two settled ones between them.
			IDictionary<StatusRozliczenia, string> statusy = new Dictionary<StatusRozliczenia, string>();
			StatusRozliczenia status;
			status = StatusRozliczenia.NieRozliczono; statusy.Add(status, NazwaStatusuRozliczenia(status));
			if (!_tylkoNN)
			{
				status = StatusRozliczenia.RozliczonoCzesciowo; statusy.Add(status, NazwaStatusuRozliczenia(status));
				status = StatusRozliczenia.RozliczonoCalkowicie; statusy.Add(status, NazwaStatusuRozliczenia(status));
			}
			status = StatusRozliczenia.NiePodlega; statusy.Add(status, NazwaStatusuRozliczenia(status));
			return statusy;
		}

		/// <summary>
		/// Metoda wypełnia słownik słownych statusów rozliczenia (string -> string)
		/// </summary>
		public IDictionary<string, string> StatusyRozliczeniaStr2Str()
		{
			// Keys are the one-character symbols from SymbolStatusuRozliczenia ("N", "C", "R",
			// "-"). Dictionary.Add throws if two statuses ever map to the same symbol.
			IDictionary<string, string> statusy = new Dictionary<string, string>();
			StatusRozliczenia status;
			status = StatusRozliczenia.NieRozliczono; statusy.Add(SymbolStatusuRozliczenia(status), NazwaStatusuRozliczenia(status));
			status = StatusRozliczenia.RozliczonoCzesciowo; statusy.Add(SymbolStatusuRozliczenia(status), NazwaStatusuRozliczenia(status));
			status = StatusRozliczenia.RozliczonoCalkowicie; statusy.Add(SymbolStatusuRozliczenia(status), NazwaStatusuRozliczenia(status));
			status = StatusRozliczenia.NiePodlega; statusy.Add(SymbolStatusuRozliczenia(status), NazwaStatusuRozliczenia(status));
			return statusy;
		}


		/// <summary>
		/// Values outside the four listed statuses return string.Empty.
		/// </summary>
		public string SymbolStatusuRozliczenia(StatusRozliczenia _statusRozliczenia)
		{
			switch (_statusRozliczenia)
			{
				case StatusRozliczenia.NiePodlega: return "-";
				case StatusRozliczenia.NieRozliczono: return "N";
				case StatusRozliczenia.RozliczonoCzesciowo: return "C";
				case StatusRozliczenia.RozliczonoCalkowicie: return "R";
				default: return string.Empty;
			}
		}


		/// <summary>
		/// Display names come from the WspolneKasaBank_Resources strings. Unlisted values give
		/// string.Empty.
		/// </summary>
		public string NazwaStatusuRozliczenia(StatusRozliczenia _statusRozliczenia)
		{
			switch (_statusRozliczenia)
			{
				case StatusRozliczenia.NiePodlega: return WspolneKasaBank_Resources.Nie_podlega;
				case StatusRozliczenia.NieRozliczono: return WspolneKasaBank_Resources.Nie_rozliczono;
				case StatusRozliczenia.RozliczonoCzesciowo: return WspolneKasaBank_Resources.Rozliczono_częściowo;
				case StatusRozliczenia.RozliczonoCalkowicie: return WspolneKasaBank_Resources.Rozliczono_całkowicie;
				default: return string.Empty;
			}
		}


		/// <summary>
		/// Metoda wypełnia słownik wszystkimi statusami paczki przelewów (lub tylko statusami Bufor-Zatwierdzona wg wybranego parametru wejściowego)
		/// </summary>
		public IDictionary<StatusPaczkiPrzelewow, string> StatusyPaczkiPrzelewow(bool _tylkoBZ)
		{
			// Bufor and Zatwierdzona are always present. Wyslana is added only when _tylkoBZ is
			// false.
			IDictionary<StatusPaczkiPrzelewow, string> statusy = new Dictionary<StatusPaczkiPrzelewow, string>();
			StatusPaczkiPrzelewow status;
			status = StatusPaczkiPrzelewow.Bufor; statusy.Add(status, NazwaStatusuPaczkiPrzelewow(status));
			status = StatusPaczkiPrzelewow.Zatwierdzona; statusy.Add(status, NazwaStatusuPaczkiPrzelewow(status));
			if (!_tylkoBZ)
			{
				status = StatusPaczkiPrzelewow.Wyslana; statusy.Add(status, NazwaStatusuPaczkiPrzelewow(status));
			}
			return statusy;
		}


		/// <summary>
		/// Maps each of the three batch statuses to its resource text. Any other value gives
		/// string.Empty.
		/// </summary>
		public string NazwaStatusuPaczkiPrzelewow(StatusPaczkiPrzelewow _statusPaczkiPrzelewow)
		{
			switch (_statusPaczkiPrzelewow)
			{
				case StatusPaczkiPrzelewow.Bufor: return WspolneKasaBank_Resources.Paczka_Status_Bufor;
				case StatusPaczkiPrzelewow.Zatwierdzona: return WspolneKasaBank_Resources.Paczka_Status_Zatwierdzona;
				case StatusPaczkiPrzelewow.Wyslana: return WspolneKasaBank_Resources.Paczka_Status_Wyslana;
				default: return string.Empty;
			}
		}


		/// <summary>
		/// Includes inactive forms. The ComplexValue carries the name and whether Nieaktywny is 0.
		/// The session must also implement CDNBase.ISession, or the cast throws
		/// InvalidCastException. The result goes through SortByValue with
		/// ComplexValueStringComparer.
		/// </summary>
		public IDictionary<IFormaPlatnosci, IComplexValue> FormyPlatnosci(IAdoSession _session)
		{
			var formyPlatnosci = new Dictionary<IFormaPlatnosci, IComplexValue>();
			ICollection formyPlatnosciFromDB = GetCollection("CDN.FormyPlatnosci", (CDNBase.ISession)_session);
			foreach (IFormaPlatnosci fpl in formyPlatnosciFromDB)
			{
				formyPlatnosci[fpl] = new ComplexValue(fpl.Nazwa, fpl.Nieaktywny == 0);
			}
			return formyPlatnosci.SortByValue(new ComplexValueStringComparer());
		}


		/// <summary>
		/// Returns active forms only, as a plain list in the order the collection enumerates them,
		/// without sorting.
		/// </summary>
		public ICollection<IFormaPlatnosci> AktywneFormyPlatnosci(IAdoSession _session)
		{
			var formyPlatnosci = new List<IFormaPlatnosci>();
			ICollection formyPlatnosciFromDB = GetCollection("CDN.FormyPlatnosci", (CDNBase.ISession)_session);
			foreach (IFormaPlatnosci fpl in formyPlatnosciFromDB)
			{
				if (fpl.Nieaktywny == 0)
				{
					formyPlatnosci.Add(fpl);
				}
			}
			return formyPlatnosci;
		}

		/// <summary>
		/// Only forms with Nieaktywny == 0 are added, so the second ComplexValue argument is always
		/// true here.
		/// </summary>
		public IDictionary<IFormaPlatnosci, IComplexValue> AktywneFormyPlatnosciDict(IAdoSession _session)
		{
			var formyPlatnosci = new Dictionary<IFormaPlatnosci, IComplexValue>();
			ICollection formyPlatnosciFromDB = GetCollection("CDN.FormyPlatnosci", (CDNBase.ISession)_session);
			foreach (IFormaPlatnosci fpl in formyPlatnosciFromDB)
			{
				if (fpl.Nieaktywny == 0)
				{
					formyPlatnosci[fpl] = new ComplexValue(fpl.Nazwa, fpl.Nieaktywny == 0);
				}
			}
			return formyPlatnosci.SortByValue(new ComplexValueStringComparer());
		}

		/// <summary>
		/// Same as AktywneFormyPlatnosciDict, but also requires fpl.Typ to equal _typFPl.
		/// </summary>
		public IDictionary<IFormaPlatnosci, IComplexValue> AktywneFormyPlatnosciDanegoTypu(IAdoSession _session, int _typFPl)
		{
			var formyPlatnosci = new Dictionary<IFormaPlatnosci, IComplexValue>();
			ICollection formyPlatnosciFromDB = GetCollection("CDN.FormyPlatnosci", (CDNBase.ISession)_session);
			foreach (IFormaPlatnosci fpl in formyPlatnosciFromDB)
			{
				if (fpl.Nieaktywny == 0 && fpl.Typ == _typFPl)
				{
					formyPlatnosci[fpl] = new ComplexValue(fpl.Nazwa, fpl.Nieaktywny == 0);
				}
			}
			return formyPlatnosci.SortByValue(new ComplexValueStringComparer());
		}


		/// <summary>
		/// Returns every card from CDN.KartyKr with its name, unsorted and without any active
		/// filter.
		/// </summary>
		public IDictionary<IKartaKr, string> KartyKr(IAdoSession _session)
		{
			var kartyKr = new Dictionary<IKartaKr, string>();
			ICollection kartyKrFromDB = GetCollection("CDN.KartyKr", (CDNBase.ISession)_session);
			foreach (IKartaKr kr in kartyKrFromDB)
			{
				kartyKr[kr] = kr.Nazwa;
			}
			return kartyKr;
		}


		/// <summary>
		/// Always holds the two directions Przychod and Rozchod, named by NazwaKierunkuBOMW.
		/// </summary>
		public IDictionary<KierunekKB, string> KierunkiBOMW()
		{
			IDictionary<KierunekKB, string> kierunki = new Dictionary<KierunekKB, string>();
			KierunekKB kierunekKB;
			kierunekKB = KierunekKB.Przychod; kierunki.Add(kierunekKB, NazwaKierunkuBOMW(kierunekKB));
			kierunekKB = KierunekKB.Rozchod; kierunki.Add(kierunekKB, NazwaKierunkuBOMW(kierunekKB));
			return kierunki;
		}


		/// <summary>
		/// Returns fixed literal codes rather than resource strings. Directions other than the two
		/// listed give string.Empty.
		/// </summary>
		public string NazwaKierunkuBOMW(KierunekKB _kierunekKB)
		{
			switch (_kierunekKB)
			{
				case KierunekKB.Przychod: return "BOMWKP";
				case KierunekKB.Rozchod: return "BOMWKW";
				default: return string.Empty;
			}
		}


		/// <summary>
		/// Holds the two rate choices, Biezacy and Historyczny, with resource names.
		/// </summary>
		public IDictionary<KursMW, string> KursyMW()
		{
			IDictionary<KursMW, string> kursyMW = new Dictionary<KursMW, string>();
			KursMW kursMW;
			kursMW = KursMW.Biezacy; kursyMW.Add(kursMW, NazwaKursuMW(kursMW));
			kursMW = KursMW.Historyczny; kursyMW.Add(kursMW, NazwaKursuMW(kursMW));
			return kursyMW;
		}


		/// <summary>
		/// Maps each rate choice to its resource text. Any other value gives string.Empty.
		/// </summary>
		public string NazwaKursuMW(KursMW _kursMW)
		{
			switch (_kursMW)
			{
				case KursMW.Biezacy: return WspolneKasaBank_Resources.WgKursuMWBieżącego;
				case KursMW.Historyczny: return WspolneKasaBank_Resources.WgKursuMWHistorycznego;
				default: return string.Empty;
			}
		}


		/// <summary>
		/// Lists the four priorities from Niski to Wysoki, each named by NazwaPriorytetuPlatnosci.
		/// </summary>
		public IDictionary<PriorytetPlatnosci, string> PriorytetyPlatnosci()
		{
			IDictionary<PriorytetPlatnosci, string> priorytety = new Dictionary<PriorytetPlatnosci, string>();
			PriorytetPlatnosci priorytet;
			priorytet = PriorytetPlatnosci.Niski; priorytety.Add(priorytet, NazwaPriorytetuPlatnosci(priorytet));
			priorytet = PriorytetPlatnosci.Sredni; priorytety.Add(priorytet, NazwaPriorytetuPlatnosci(priorytet));
			priorytet = PriorytetPlatnosci.Duzy; priorytety.Add(priorytet, NazwaPriorytetuPlatnosci(priorytet));
			priorytet = PriorytetPlatnosci.Wysoki; priorytety.Add(priorytet, NazwaPriorytetuPlatnosci(priorytet));
			return priorytety;
		}


		/// <summary>
		/// Maps each priority to its resource text. Unlisted values give string.Empty.
		/// </summary>
		public string NazwaPriorytetuPlatnosci(PriorytetPlatnosci _priorytet)
		{
			switch (_priorytet)
			{
				case PriorytetPlatnosci.Niski: return WspolneKasaBank_Resources.PriorytetNiski;
				case PriorytetPlatnosci.Sredni: return WspolneKasaBank_Resources.PriorytetŚredni;
				case PriorytetPlatnosci.Duzy: return WspolneKasaBank_Resources.PriorytetDuży;
				case PriorytetPlatnosci.Wysoki: return WspolneKasaBank_Resources.PriorytetWysoki;
				default: return string.Empty;
			}
		}


		/// <summary>
		/// The two MT940 variants are returned as literal codes. Only Brak comes from resources.
		/// </summary>
		public string NazwaFormatuWymianyDanychBankowych(FormatWymianyDanychBankowych _format)
		{
			switch (_format)
			{
				case FormatWymianyDanychBankowych.MT940_002: return "MT940_002";
				case FormatWymianyDanychBankowych.MT940: return "MT940";
				case FormatWymianyDanychBankowych.Brak: return CommonResources.Brak;
				default: return string.Empty;
			}
		}


		/// <summary>
		/// Metoda wypełnia słownik dostępnych stronic kodowych formatu MT940.
		/// </summary>
		public IDictionary<StronaKodowa, string> StronyKodoweMT940()
		{
			// Offers five code pages for MT940. Flat is not among them.
			IDictionary<StronaKodowa, string> stronyKodowe = new Dictionary<StronaKodowa, string>();
			StronaKodowa stronaKodowa;
			stronaKodowa = StronaKodowa.Windows; stronyKodowe.Add(stronaKodowa, NazwaStronyKodowej(stronaKodowa));
			stronaKodowa = StronaKodowa.Latin2; stronyKodowe.Add(stronaKodowa, NazwaStronyKodowej(stronaKodowa));
			stronaKodowa = StronaKodowa.ISO_8859_2; stronyKodowe.Add(stronaKodowa, NazwaStronyKodowej(stronaKodowa));
			stronaKodowa = StronaKodowa.Mazovia; stronyKodowe.Add(stronaKodowa, NazwaStronyKodowej(stronaKodowa));
			stronaKodowa = StronaKodowa.UTF8; stronyKodowe.Add(stronaKodowa, NazwaStronyKodowej(stronaKodowa));
			return stronyKodowe;
		}

		/// <summary>
		/// Same five code pages as StronyKodoweMT940 plus Flat.
		/// </summary>
		public IDictionary<StronaKodowa, string> StronyKodoweBFN()
		{
			IDictionary<StronaKodowa, string> stronyKodowe = new Dictionary<StronaKodowa, string>();
			StronaKodowa stronaKodowa;
			stronaKodowa = StronaKodowa.Windows; stronyKodowe.Add(stronaKodowa, NazwaStronyKodowej(stronaKodowa));
			stronaKodowa = StronaKodowa.Latin2; stronyKodowe.Add(stronaKodowa, NazwaStronyKodowej(stronaKodowa));
			stronaKodowa = StronaKodowa.ISO_8859_2; stronyKodowe.Add(stronaKodowa, NazwaStronyKodowej(stronaKodowa));
			stronaKodowa = StronaKodowa.Mazovia; stronyKodowe.Add(stronaKodowa, NazwaStronyKodowej(stronaKodowa));
			stronaKodowa = StronaKodowa.UTF8; stronyKodowe.Add(stronaKodowa, NazwaStronyKodowej(stronaKodowa));
			stronaKodowa = StronaKodowa.Flat; stronyKodowe.Add(stronaKodowa, NazwaStronyKodowej(stronaKodowa));
			return stronyKodowe;
		}



		/// <summary>
		/// Metoda zwraca nazwę strony kodowej.
		/// Używana w parametrach wymiany danych bankowych.
		/// </summary>
		public string NazwaStronyKodowej(StronaKodowa _stronaKodowa)
		{
			// Covers all six code pages used by the two lists above, including Flat. Any other
			// value gives string.Empty.
			string nazwaStrony;
			switch (_stronaKodowa)
			{
				case StronaKodowa.Windows:
					nazwaStrony = WspolneKasaBank_Resources.BnkFormatWym_Kodowanie_Windows_1250;
					break;
				case StronaKodowa.Latin2:
					nazwaStrony = WspolneKasaBank_Resources.BnkFormatWym_Kodowanie_Latin_II;
					break;
				case StronaKodowa.ISO_8859_2: nazwaStrony = WspolneKasaBank_Resources.BnkFormatWym_Kodowanie_iso88592;
					break;
				case StronaKodowa.Mazovia: nazwaStrony = WspolneKasaBank_Resources.BnkFormatWym_Kodowanie_Mazovia;
					break;
				case StronaKodowa.Flat: nazwaStrony = WspolneKasaBank_Resources.BnkFormatWym_Kodowanie_Flat;
					break;
				case StronaKodowa.UTF8:
					nazwaStrony = WspolneKasaBank_Resources.BnkFormatWym_Kodowanie_UTF8;
					break;
				default: nazwaStrony = string.Empty;
					break;
			}
			return nazwaStrony;
		}

		/// <summary>
		/// The four transfer date kinds, each named by NazwaRodzajuDatyPrzelewu.
		/// </summary>
		public IDictionary<PaymentsTransferDateType, string> RodzajeDatyPrzelewu()
		{
			IDictionary<PaymentsTransferDateType, string> rodzaje = new Dictionary<PaymentsTransferDateType, string>();
			PaymentsTransferDateType typ;
			typ = PaymentsTransferDateType.Today; rodzaje.Add(typ, NazwaRodzajuDatyPrzelewu(typ));
			typ = PaymentsTransferDateType.DueDate; rodzaje.Add(typ, NazwaRodzajuDatyPrzelewu(typ));
			typ = PaymentsTransferDateType.RealizationDate; rodzaje.Add(typ, NazwaRodzajuDatyPrzelewu(typ));
			typ = PaymentsTransferDateType.Other; rodzaje.Add(typ, NazwaRodzajuDatyPrzelewu(typ));
			return rodzaje;
		}


		/// <summary>
		/// Maps each date kind to its resource text. Unlisted values give string.Empty.
		/// </summary>
		public string NazwaRodzajuDatyPrzelewu(PaymentsTransferDateType _rodzajDatyPrzelewu)
		{
			switch (_rodzajDatyPrzelewu)
			{
				case PaymentsTransferDateType.Today: return WspolneKasaBank_Resources.RodzajDatyPrzelewu_Dzisiejsza;
				case PaymentsTransferDateType.DueDate: return WspolneKasaBank_Resources.RodzajDatyPrzelewu_Termin_płatności;
				case PaymentsTransferDateType.RealizationDate: return WspolneKasaBank_Resources.RodzajDatyPrzelewu_Data_realizacji;
				case PaymentsTransferDateType.Other: return WspolneKasaBank_Resources.RodzajDatyPrzelewu_Inna;
				default: return string.Empty;
			}
		}
		#endregion Słowniki


		#region Przygotowanie tabeli wyboru konfiguracji formatu w parametrach
		/// <summary>
		/// Metoda wypełnia słownik dostępnych typów formatów dla podanych parametrów.
		/// Używana w parametrach wymiany danych bankowych.
		/// </summary>
		[Localizable(false)]
		public IList<string> BFNFormatyDaty()
		{
			// Only the list position identifies an entry, so reordering or inserting entries
			// shifts the meaning of every later index. The strings are literal and marked not
			// localizable.
			var formaty = new List<string>();
			formaty.Add("DD - MM - RR");	// 1; dd-mm-rr
			formaty.Add("DD-MM-RRRR");		// 2; dd-mm-rrrr
			formaty.Add("RR-MM-DD");			// 3; rr-mm-dd
			formaty.Add("RRRR-MM-DD");		// 4; rrrr-mm-dd
			formaty.Add("RRRRMMDD");			// 5; rrrrmmdd
			formaty.Add("DD/MM/RR");			// 6
			formaty.Add("MM/RR/DD");			// 7
			formaty.Add(@"<Clarion>");			// 8
			return formaty;
		}

		/// <summary>
		/// Metoda wypełnia słownik dostępnych separatorów pól.
		/// Używana w parametrach wymiany danych bankowych.
		/// </summary>
		public IDictionary<string, string> BFNSeparatoryPol()
		{
			// Keys are the actual separator strings and values are what the user sees. The comma
			// shows as itself. Environment.NewLine is the platform line break, for example "\r\n"
			// on Windows.
			var separatory = new Dictionary<string, string>();
			separatory.Add(" ", WspolneKasaBank_Resources.BnkFormaty_Separator_Spacja);
			separatory.Add(",", ",");
			separatory.Add("\t", WspolneKasaBank_Resources.BnkFormaty_Separator_Tab);
			separatory.Add(Environment.NewLine, WspolneKasaBank_Resources.BnkFormaty_Separator_Enter);
			return separatory;
		}
		/// <summary>
		/// Metoda wypełnia słownik dostępnych separatorów wierszy.
		/// Używana w parametrach wymiany danych bankowych.
		/// </summary>
		public IDictionary<string, string> BFNSeparatoryWierszy()
		{
			// Builds the same four entries as BFNSeparatoryPol in a separate dictionary instance.
			// Changing one list leaves the other as it is.
			var separatory = new Dictionary<string, string>();
			separatory.Add(" ", WspolneKasaBank_Resources.BnkFormaty_Separator_Spacja);
			separatory.Add(",", ",");
			separatory.Add("\t", WspolneKasaBank_Resources.BnkFormaty_Separator_Tab);
			separatory.Add(Environment.NewLine, WspolneKasaBank_Resources.BnkFormaty_Separator_Enter);
			return separatory;
		}
		/// <summary>
		/// Metoda wypełnia liste dostępnych separatorów liczb dziesietnych.
		/// Używana w parametrach wymiany danych bankowych.
		/// </summary>
		public IList<string> BFNSeparatoryDziesietne()
		{
			// Holds three entries, the first of them an empty string, followed by the period and
			// the comma.
			var separatory = new List<string>();
			separatory.Add("");
			separatory.Add(".");
			separatory.Add(",");
			return separatory;
		}
		/// <summary>
		/// Metoda wypełnia słownik dostępnych separatorów grup cyfr
		/// Używana w parametrach wymiany danych bankowych.
		/// </summary>
		public IList<string> BFNSeparatoryGrup()
		{
			// Same three entries as BFNSeparatoryDziesietne, as a new list.
			var separatory = new List<string>();
			separatory.Add("");
			separatory.Add(".");
			separatory.Add(",");
			return separatory;
		}

		/// <summary>
		/// Metoda wypełnia słownik dostępnych separatorow opisu zbiorczego.
		/// Używana w parametrach wymiany danych bankowych.
		/// </summary>
		public IDictionary<string, string> BFNSeparatoryOpisuZb()
		{
			// Keys are the separator characters. Only the space gets a resource label; the
			// semicolon and comma show as themselves.
			var separatory = new Dictionary<string, string>();
			separatory.Add(" ", WspolneKasaBank_Resources.Spacja);
			separatory.Add(";", ";");
			separatory.Add(",", ",");
			return separatory;
		}

		/// <summary>
		/// Only whether _tryb equals zero reaches the constructor, so every nonzero _tryb behaves
		/// the same. The first constructor argument is always false.
		/// </summary>
		public IDictionary<int, ResourceService.OpConst.IOpConstBnkFormatyRodzajElementu> BnkFormatyRodzajeElementow(int _tryb)
		{
			return new ResourceService.OpConst.OpConstBnkFormatyRodzajeElementow(false, _tryb == 0).itemsDictionary;
		}

		/// <summary>
		/// Metoda wypełnia słownik dostępnych typów danych.
		/// Używana w parametrach wymiany danych bankowych.
		/// </summary>
		public IDictionary<BFNTypDanych, string> BFNTypyDanych()
		{
			// Offers four data types only. BFNNazwaTypuDanych can also name Liczba3, Data and
			// Procent, but those three are not placed in this dictionary.
			var typyDanych = new Dictionary<BFNTypDanych, string>();
			BFNTypDanych typ;
			typ = BFNTypDanych.Tekst; typyDanych.Add(typ, BFNNazwaTypuDanych(typ));
			typ = BFNTypDanych.Liczba0; typyDanych.Add(typ, BFNNazwaTypuDanych(typ));
			typ = BFNTypDanych.Liczba2; typyDanych.Add(typ, BFNNazwaTypuDanych(typ));
			typ = BFNTypDanych.Liczba4; typyDanych.Add(typ, BFNNazwaTypuDanych(typ));
			return typyDanych;
		}


		/// <summary>
		/// Maps all seven data types to resource texts. Values outside them give string.Empty.
		/// </summary>
		public string BFNNazwaTypuDanych(BFNTypDanych _typDanych)
		{
			switch (_typDanych)
			{
				case BFNTypDanych.Tekst: return WspolneKasaBank_Resources.BnkFormaty_Separator_TypDanych_Tekst;
				case BFNTypDanych.Liczba0: return WspolneKasaBank_Resources.BnkFormaty_Separator_TypDanych_LiczbaCalkowita;
				case BFNTypDanych.Liczba2: return WspolneKasaBank_Resources.BnkFormaty_Separator_TypDanych_Liczba_Dziesietna2;
				case BFNTypDanych.Liczba3: return WspolneKasaBank_Resources.BnkFormaty_Separator_TypDanych_Liczba_Dziesietna3;
				case BFNTypDanych.Liczba4: return WspolneKasaBank_Resources.BnkFormaty_Separator_TypDanych_Liczba_Dziesietna4;
				case BFNTypDanych.Data: return WspolneKasaBank_Resources.BnkFormaty_Separator_TypDanych_Data;
				case BFNTypDanych.Procent: return WspolneKasaBank_Resources.BnkFormaty_Separator_TypDanych_Procent;
				default: return string.Empty;
			}
		}
		#endregion


		#region Metody biznesowe

		/// <summary>
		/// Casts the class number to the document-type enum and delegates to its GetKierunekKB
		/// extension. An int with no matching enum member still casts without error.
		/// </summary>
		public KierunekKB GetKierunekKB(int _klasa)
		{
			return ((OptimaType)_klasa).GetKierunekKB();
		}

		/// <summary>
		/// Forwards to DoFiltrZakazowDoKas. An _opeID of 0 there means the logged-in operator.
		/// </summary>
		public string FiltrZakazowDoKas(string _prf, ObiektZakazuDoKas _obj, AkcjaZakazuDoKas _act, int _opeID)
		{
			return DoFiltrZakazowDoKas(_prf, _obj, _act, _opeID);
		}
		/// <summary>
		/// Same as the overload above, with _opeID 0, so the logged-in operator's bans apply.
		/// </summary>
		public string FiltrZakazowDoKas(string _prf, ObiektZakazuDoKas _obj, AkcjaZakazuDoKas _act)
		{
			return DoFiltrZakazowDoKas(_prf, _obj, _act, 0);
		}

		/// <summary>
		/// Zwraca prawdę, jeżeli tryb działania AktywnyFK jest aktywny
		/// </summary>
		public bool TrybKBP
		{
			// True with the AktywnyFK licence. In read-only login mode it is also true when the
			// current modules include ModuleAktywnyFK. Each filter reads this once per call.
			get { return context.LicenseManager.HasLicense(License.AktywnyFK) || (context.LoginData.ReadOnlyMode && context.LoginData.CurrentModules.Contains(Module.ModuleAktywnyFK)); }
		}
		/// <summary>
		/// Zwraca część klauzuli WHERE do wykorzystania w przekazywanym zapytaniu typu SQLSELECT w celu 
		/// uwzględnienia w nim zakazów używania przez operatora rejestrów kasowych/bankowych.
		/// </summary>
		/// <param name="_opeID">Operator dla którego ma być zweryfikowane zezwolenie na dοdanie definicji rejestru do filtra.</param>
		[Localizable(false)]
		string DoFiltrZakazowDoKas(string _prf, ObiektZakazuDoKas _obj, AkcjaZakazuDoKas _act, int _opeID)
		{
			string filtr = string.Empty;

			// Zero is the default for "current operator", so passing 0 explicitly also means the
			// logged-in operator.
			if (_opeID == 0) _opeID = context.LoginData.OperatorId;

			// Read once so the selected columns and the branch taken for every row agree within
			// this call.
			bool trybKBP = TrybKBP;

			using (IDbConnection connection = DataContext.CreateCompanyConnection())
			{
				// Outside KBP mode only the register id is needed. In KBP mode the 23 ban flag
				// columns are selected as well, and they must match the names read below.
				string sql = "BRZ_BRaID";
				if (trybKBP)
					sql += ", BRZ_RachL, BRZ_RachP, BRZ_RachZ, BRZ_RachR, BRZ_RachU, BRZ_RapD, BRZ_RapP, BRZ_RapZ, BRZ_RapZC, BRZ_RapU, BRZ_RapUC, BRZ_ZdarzD, BRZ_ZdarzP, BRZ_ZdarzZ, BRZ_ZdarzZC, BRZ_ZdarzU, BRZ_ZdarzUC, BRZ_ZapD, BRZ_ZapP, BRZ_ZapZ, BRZ_ZapZC, BRZ_ZapU, BRZ_ZapUC";
				IDbCommand command = connection.CreateCommand();
				// _opeID is an int, so the WHERE text is built from its digits only.
				command.CommandText = DataContext.Query.Select(sql).From("CDN.BnkRachZakazy").Where("BRZ_OpeID = " + _opeID.ToString()).ToString();
				IDataReader reader = command.ExecuteReader();
				while (reader.Read())
				{
					int braID = System.Convert.ToInt32(reader["BRZ_BRaID"]);
					// Outside KBP mode every ban row excludes its register, whatever _obj and _act
					// are.
					if (!trybKBP)
					{
						DodajWarunekZakazuDoKas(_prf, braID, ref filtr);
					}
					else
					{
						// Flags are keyed by column name because CheckZakazuDoKas looks them up by
						// the name from MapujCheckDoKasObiektu. Each flag must be non-null, or
						// Convert.ToBoolean throws. A new flag column has to be added to the
						// SELECT list and here.
						var checks = new Dictionary<string, bool>();
						bool value;

						value = System.Convert.ToBoolean(reader["BRZ_RachL"]); checks.Add("BRZ_RachL", value);
						value = System.Convert.ToBoolean(reader["BRZ_RachP"]); checks.Add("BRZ_RachP", value);
						value = System.Convert.ToBoolean(reader["BRZ_RachZ"]); checks.Add("BRZ_RachZ", value);
						value = System.Convert.ToBoolean(reader["BRZ_RachR"]); checks.Add("BRZ_RachR", value);
						value = System.Convert.ToBoolean(reader["BRZ_RachU"]); checks.Add("BRZ_RachU", value);
						value = System.Convert.ToBoolean(reader["BRZ_RapD"]); checks.Add("BRZ_RapD", value);
						value = System.Convert.ToBoolean(reader["BRZ_RapP"]); checks.Add("BRZ_RapP", value);
						value = System.Convert.ToBoolean(reader["BRZ_RapZ"]); checks.Add("BRZ_RapZ", value);
						value = System.Convert.ToBoolean(reader["BRZ_RapZC"]); checks.Add("BRZ_RapZC", value);
						value = System.Convert.ToBoolean(reader["BRZ_RapU"]); checks.Add("BRZ_RapU", value);
						value = System.Convert.ToBoolean(reader["BRZ_RapUC"]); checks.Add("BRZ_RapUC", value);
						value = System.Convert.ToBoolean(reader["BRZ_ZdarzD"]); checks.Add("BRZ_ZdarzD", value);
						value = System.Convert.ToBoolean(reader["BRZ_ZdarzP"]); checks.Add("BRZ_ZdarzP", value);
						value = System.Convert.ToBoolean(reader["BRZ_ZdarzZ"]); checks.Add("BRZ_ZdarzZ", value);
						value = System.Convert.ToBoolean(reader["BRZ_ZdarzZC"]); checks.Add("BRZ_ZdarzZC", value);
						value = System.Convert.ToBoolean(reader["BRZ_ZdarzU"]); checks.Add("BRZ_ZdarzU", value);
						value = System.Convert.ToBoolean(reader["BRZ_ZdarzUC"]); checks.Add("BRZ_ZdarzUC", value);
						value = System.Convert.ToBoolean(reader["BRZ_ZapD"]); checks.Add("BRZ_ZapD", value);
						value = System.Convert.ToBoolean(reader["BRZ_ZapP"]); checks.Add("BRZ_ZapP", value);
						value = System.Convert.ToBoolean(reader["BRZ_ZapZ"]); checks.Add("BRZ_ZapZ", value);
						value = System.Convert.ToBoolean(reader["BRZ_ZapZC"]); checks.Add("BRZ_ZapZC", value);
						value = System.Convert.ToBoolean(reader["BRZ_ZapU"]); checks.Add("BRZ_ZapU", value);
						value = System.Convert.ToBoolean(reader["BRZ_ZapUC"]); checks.Add("BRZ_ZapUC", value);

						// In KBP mode a register is excluded only when its flag for this object
						// and action is set.
						if (CheckZakazuDoKas(_obj, _act, checks))
							DodajWarunekZakazuDoKas(_prf, braID, ref filtr);
					}
				}
				connection.Close();
			}

			// With no ban rows, "1=1" is returned, so callers can always AND the result into their
			// query. For example, prefix "BZp" with bans on registers 3 and 7 gives "BZp_BRaID<>3
			// AND BZp_BRaID<>7".
			if (string.IsNullOrEmpty(filtr))
				filtr = "1=1";

			return filtr;
		}


		/// <summary>
		/// Forwards to FiltrZakazowDoKas2V with an explicit operator. 0 still means the logged-in
		/// operator.
		/// </summary>
		public string FiltrZakazowDoKas2(string _prf, ObiektZakazuDoKas _obj1, AkcjaZakazuDoKas _act1, ObiektZakazuDoKas _obj2, AkcjaZakazuDoKas _act2, string _mode, int _opeID)
		{
			return FiltrZakazowDoKas2V(_prf, _obj1, _act1, _obj2, _act2, _mode, _opeID);
		}
		/// <summary>
		/// Same as above for the logged-in operator.
		/// </summary>
		public string FiltrZakazowDoKas2(string _prf, ObiektZakazuDoKas _obj1, AkcjaZakazuDoKas _act1, ObiektZakazuDoKas _obj2, AkcjaZakazuDoKas _act2, string _mode)
		{
			return FiltrZakazowDoKas2V(_prf, _obj1, _act1, _obj2, _act2, _mode, 0);
		}

		/// <summary>
		/// Zwraca część klauzuli WHERE do wykorzystania w przekazywanym zapytaniu typu SQLSELECT w celu 
		/// uwzględnienia w nim zakazów używania przez operatora rejestrów kasowych/bankowych.
		/// </summary>
		/// <param name="_opeID">Operator dla którego ma być zweryfikowane zezwolenie na dοdanie definicji rejestru do filtra.</param>
		[Localizable(false)]
		string FiltrZakazowDoKas2V(string _prf, ObiektZakazuDoKas _obj1, AkcjaZakazuDoKas _act1, ObiektZakazuDoKas _obj2, AkcjaZakazuDoKas _act2, string _mode, int _opeID)
		{
			// Works like DoFiltrZakazowDoKas, but in KBP mode it combines two object/action checks
			// with _mode before excluding a register.
			string filtr = string.Empty;

			if (_opeID == 0) _opeID = context.LoginData.OperatorId;

			bool trybKBP = TrybKBP;

			using (IDbConnection connection = DataContext.CreateCompanyConnection())
			{
				string sql = "BRZ_BRaID";
				if (trybKBP)
					sql += ", BRZ_RachL, BRZ_RachP, BRZ_RachZ, BRZ_RachR, BRZ_RachU, BRZ_RapD, BRZ_RapP, BRZ_RapZ, BRZ_RapZC, BRZ_RapU, BRZ_RapUC, BRZ_ZdarzD, BRZ_ZdarzP, BRZ_ZdarzZ, BRZ_ZdarzZC, BRZ_ZdarzU, BRZ_ZdarzUC, BRZ_ZapD, BRZ_ZapP, BRZ_ZapZ, BRZ_ZapZC, BRZ_ZapU, BRZ_ZapUC";
				IDbCommand command = connection.CreateCommand();
				command.CommandText = DataContext.Query.Select(sql).From("CDN.BnkRachZakazy").Where("BRZ_OpeID = " + _opeID.ToString()).ToString();
				IDataReader reader = command.ExecuteReader();
				while (reader.Read())
				{
					int braID = System.Convert.ToInt32(reader["BRZ_BRaID"]);
					if (!trybKBP)
					{
						DodajWarunekZakazuDoKas(_prf, braID, ref filtr);
					}
					else
					{
						var checks = new Dictionary<string, bool>();
						bool value;

						value = System.Convert.ToBoolean(reader["BRZ_RachL"]); checks.Add("BRZ_RachL", value);
						value = System.Convert.ToBoolean(reader["BRZ_RachP"]); checks.Add("BRZ_RachP", value);
						value = System.Convert.ToBoolean(reader["BRZ_RachZ"]); checks.Add("BRZ_RachZ", value);
						value = System.Convert.ToBoolean(reader["BRZ_RachR"]); checks.Add("BRZ_RachR", value);
						value = System.Convert.ToBoolean(reader["BRZ_RachU"]); checks.Add("BRZ_RachU", value);
						value = System.Convert.ToBoolean(reader["BRZ_RapD"]); checks.Add("BRZ_RapD", value);
						value = System.Convert.ToBoolean(reader["BRZ_RapP"]); checks.Add("BRZ_RapP", value);
						value = System.Convert.ToBoolean(reader["BRZ_RapZ"]); checks.Add("BRZ_RapZ", value);
						value = System.Convert.ToBoolean(reader["BRZ_RapZC"]); checks.Add("BRZ_RapZC", value);
						value = System.Convert.ToBoolean(reader["BRZ_RapU"]); checks.Add("BRZ_RapU", value);
						value = System.Convert.ToBoolean(reader["BRZ_RapUC"]); checks.Add("BRZ_RapUC", value);
						value = System.Convert.ToBoolean(reader["BRZ_ZdarzD"]); checks.Add("BRZ_ZdarzD", value);
						value = System.Convert.ToBoolean(reader["BRZ_ZdarzP"]); checks.Add("BRZ_ZdarzP", value);
						value = System.Convert.ToBoolean(reader["BRZ_ZdarzZ"]); checks.Add("BRZ_ZdarzZ", value);
						value = System.Convert.ToBoolean(reader["BRZ_ZdarzZC"]); checks.Add("BRZ_ZdarzZC", value);
						value = System.Convert.ToBoolean(reader["BRZ_ZdarzU"]); checks.Add("BRZ_ZdarzU", value);
						value = System.Convert.ToBoolean(reader["BRZ_ZdarzUC"]); checks.Add("BRZ_ZdarzUC", value);
						value = System.Convert.ToBoolean(reader["BRZ_ZapD"]); checks.Add("BRZ_ZapD", value);
						value = System.Convert.ToBoolean(reader["BRZ_ZapP"]); checks.Add("BRZ_ZapP", value);
						value = System.Convert.ToBoolean(reader["BRZ_ZapZ"]); checks.Add("BRZ_ZapZ", value);
						value = System.Convert.ToBoolean(reader["BRZ_ZapZC"]); checks.Add("BRZ_ZapZC", value);
						value = System.Convert.ToBoolean(reader["BRZ_ZapU"]); checks.Add("BRZ_ZapU", value);
						value = System.Convert.ToBoolean(reader["BRZ_ZapUC"]); checks.Add("BRZ_ZapUC", value);

						// Only the exact string "AND" takes this branch. Any other value,
						// including "and" or null, takes the OR branch below.
						if (_mode == "AND")
						{
							if (CheckZakazuDoKas(_obj1, _act1, checks) && CheckZakazuDoKas(_obj2, _act2, checks))
								DodajWarunekZakazuDoKas(_prf, braID, ref filtr);
						}
						else
						{ // _mode == "OR"
							// A register is excluded when either of the two object/action pairs is
							// banned.
							if (CheckZakazuDoKas(_obj1, _act1, checks) || CheckZakazuDoKas(_obj2, _act2, checks))
								DodajWarunekZakazuDoKas(_prf, braID, ref filtr);
						}
					}
				}
				connection.Close();
			}

			if (string.IsNullOrEmpty(filtr))
				filtr = "1=1";

			return filtr;
		}


		/// <summary>
		/// Forwards to FiltrZakazowDoKas3V with an explicit operator. 0 means the logged-in
		/// operator.
		/// </summary>
		public string FiltrZakazowDoKas3(string _prf1, string _prf2, ObiektZakazuDoKas _obj, AkcjaZakazuDoKas _act, string _mode, int _opeID)
		{
			return FiltrZakazowDoKas3V(_prf1, _prf2, _obj, _act, _mode, _opeID);
		}
		/// <summary>
		/// Same as above for the logged-in operator.
		/// </summary>
		public string FiltrZakazowDoKas3(string _prf1, string _prf2, ObiektZakazuDoKas _obj, AkcjaZakazuDoKas _act, string _mode)
		{
			return FiltrZakazowDoKas3V(_prf1, _prf2, _obj, _act, _mode, 0);
		}

		/// <summary>
		/// Zwraca część klauzuli WHERE do wykorzystania w przekazywanym zapytaniu typu SQLSELECT w celu 
		/// uwzględnienia w nim zakazów używania przez operatora rejestrów kasowych/bankowych.
		/// </summary>
		/// <param name="_opeID">Operator dla którego ma być zweryfikowane zezwolenie na dοdanie definicji rejestru do filtra.</param>
		[Localizable(false)]
		string FiltrZakazowDoKas3V(string _prf1, string _prf2, ObiektZakazuDoKas _obj, AkcjaZakazuDoKas _act, string _mode, int _opeID)
		{
			// Like DoFiltrZakazowDoKas, but each excluded register produces a pair of conditions
			// on two columns joined by _mode, built by the five-argument DodajWarunekZakazuDoKas.
			string filtr = string.Empty;

			if (_opeID == 0) _opeID = context.LoginData.OperatorId;

			bool trybKBP = TrybKBP;

			using (IDbConnection connection = DataContext.CreateCompanyConnection())
			{
				string sql = "BRZ_BRaID";
				if (trybKBP)
					sql += ", BRZ_RachL, BRZ_RachP, BRZ_RachZ, BRZ_RachR, BRZ_RachU, BRZ_RapD, BRZ_RapP, BRZ_RapZ, BRZ_RapZC, BRZ_RapU, BRZ_RapUC, BRZ_ZdarzD, BRZ_ZdarzP, BRZ_ZdarzZ, BRZ_ZdarzZC, BRZ_ZdarzU, BRZ_ZdarzUC, BRZ_ZapD, BRZ_ZapP, BRZ_ZapZ, BRZ_ZapZC, BRZ_ZapU, BRZ_ZapUC";
				IDbCommand command = connection.CreateCommand();
				command.CommandText = DataContext.Query.Select(sql).From("CDN.BnkRachZakazy").Where("BRZ_OpeID = " + _opeID.ToString()).ToString();
				IDataReader reader = command.ExecuteReader();
				while (reader.Read())
				{
					int braID = System.Convert.ToInt32(reader["BRZ_BRaID"]);
					if (!trybKBP)
					{
						// Outside KBP mode every ban row adds the two-column condition, without
						// looking at _obj or _act.
						DodajWarunekZakazuDoKas(_prf1, _prf2, braID, _mode, ref filtr);
					}
					else
					{
						var checks = new Dictionary<string, bool>();
						bool value;

						value = System.Convert.ToBoolean(reader["BRZ_RachL"]); checks.Add("BRZ_RachL", value);
						value = System.Convert.ToBoolean(reader["BRZ_RachP"]); checks.Add("BRZ_RachP", value);
						value = System.Convert.ToBoolean(reader["BRZ_RachZ"]); checks.Add("BRZ_RachZ", value);
						value = System.Convert.ToBoolean(reader["BRZ_RachR"]); checks.Add("BRZ_RachR", value);
						value = System.Convert.ToBoolean(reader["BRZ_RachU"]); checks.Add("BRZ_RachU", value);
						value = System.Convert.ToBoolean(reader["BRZ_RapD"]); checks.Add("BRZ_RapD", value);
						value = System.Convert.ToBoolean(reader["BRZ_RapP"]); checks.Add("BRZ_RapP", value);
						value = System.Convert.ToBoolean(reader["BRZ_RapZ"]); checks.Add("BRZ_RapZ", value);
						value = System.Convert.ToBoolean(reader["BRZ_RapZC"]); checks.Add("BRZ_RapZC", value);
						value = System.Convert.ToBoolean(reader["BRZ_RapU"]); checks.Add("BRZ_RapU", value);
						value = System.Convert.ToBoolean(reader["BRZ_RapUC"]); checks.Add("BRZ_RapUC", value);
						value = System.Convert.ToBoolean(reader["BRZ_ZdarzD"]); checks.Add("BRZ_ZdarzD", value);
						value = System.Convert.ToBoolean(reader["BRZ_ZdarzP"]); checks.Add("BRZ_ZdarzP", value);
						value = System.Convert.ToBoolean(reader["BRZ_ZdarzZ"]); checks.Add("BRZ_ZdarzZ", value);
						value = System.Convert.ToBoolean(reader["BRZ_ZdarzZC"]); checks.Add("BRZ_ZdarzZC", value);
						value = System.Convert.ToBoolean(reader["BRZ_ZdarzU"]); checks.Add("BRZ_ZdarzU", value);
						value = System.Convert.ToBoolean(reader["BRZ_ZdarzUC"]); checks.Add("BRZ_ZdarzUC", value);
						value = System.Convert.ToBoolean(reader["BRZ_ZapD"]); checks.Add("BRZ_ZapD", value);
						value = System.Convert.ToBoolean(reader["BRZ_ZapP"]); checks.Add("BRZ_ZapP", value);
						value = System.Convert.ToBoolean(reader["BRZ_ZapZ"]); checks.Add("BRZ_ZapZ", value);
						value = System.Convert.ToBoolean(reader["BRZ_ZapZC"]); checks.Add("BRZ_ZapZC", value);
						value = System.Convert.ToBoolean(reader["BRZ_ZapU"]); checks.Add("BRZ_ZapU", value);
						value = System.Convert.ToBoolean(reader["BRZ_ZapUC"]); checks.Add("BRZ_ZapUC", value);

						// In KBP mode only the single _obj/_act flag decides whether the
						// register's condition is added.
						if (CheckZakazuDoKas(_obj, _act, checks))
							DodajWarunekZakazuDoKas(_prf1, _prf2, braID, _mode, ref filtr);
					}
				}
				connection.Close();
			}

			if (string.IsNullOrEmpty(filtr))
				filtr = "1=1";

			return filtr;
		}


		/// <summary>
		/// Turns a prefix into one condition and appends it with AND. "BZp" gives
		/// "BZp_BRaID&lt;&gt;5". A prefix with "|" names the column itself, so "BZd|Rachunek" gives
		/// "BZd_Rachunek&lt;&gt;5". Only the first "|" splits the prefix.
		/// </summary>
		[Localizable(false)]
		void DodajWarunekZakazuDoKas(string _prf, int _braID, ref string _filtr)
		{
			string warunek = string.Empty;
			int pos = _prf.IndexOf("|");

			if (pos >= 0)
			{
				string par1 = _prf.Substring(0, pos), par2 = _prf.Substring(pos + 1);
				warunek = par1 + "_" + par2 + "<>" + _braID.ToString();
			}
			else
			{
				warunek = _prf + "_BRaID<>" + _braID.ToString();
			}

			if (string.IsNullOrEmpty(_filtr))
				_filtr = warunek;
			else
				_filtr += " AND " + warunek;
		}


		/// <summary>
		/// Builds one condition for each prefix and joins them with _mode. A prefix starting with
		/// "*" is a full column name, so "*Col" gives "Col&lt;&gt;5". Otherwise the "|" and
		/// "_BRaID" rules of the three-argument overload apply. For example, "*A" and "B" with "OR"
		/// give "(A&lt;&gt;5 OR B_BRaID&lt;&gt;5)".
		/// </summary>
		[Localizable(false)]
		void DodajWarunekZakazuDoKas(string _prf1, string _prf2, int _braID, string _mode, ref string _filtr)
		{
			string colName = string.Empty;
			if (_prf1.IndexOf("*") == 0)
			{
				colName = _prf1.Substring(1) + "<>" + _braID.ToString();
			}
			else
			{
				int pos = _prf1.IndexOf("|");
				if (pos >= 0)
				{
					string par1 = _prf1.Substring(0, pos), par2 = _prf1.Substring(pos + 1);
					colName = par1 + "_" + par2 + "<>" + _braID.ToString();
				}
				else
				{
					colName = _prf1 + "_BRaID<>" + _braID.ToString();
				}
			}

			string sourceName = string.Empty;
			if (_prf2.IndexOf("*") == 0)
			{
				sourceName = _prf2.Substring(1) + "<>" + _braID.ToString();
			}
			else
			{
				int pos = _prf2.IndexOf("|");
				if (pos >= 0)
				{
					string par1 = _prf2.Substring(0, pos), par2 = _prf2.Substring(pos + 1);
					sourceName = par1 + "_" + par2 + "<>" + _braID.ToString();
				}
				else
				{
					sourceName = _prf2 + "_BRaID<>" + _braID.ToString();
				}
			}

			// _mode is inserted verbatim between the two conditions. The parentheses keep it from
			// mixing with the AND that links registers.
			string warunek = "(" + colName + " " + _mode + " " + sourceName + ")";

			if (string.IsNullOrEmpty(_filtr))
				_filtr = warunek;
			else
				_filtr += " AND " + warunek;
		}


		/// <summary>
		/// Forwards to FiltrZakazowDoKas4V with an explicit operator. 0 means the logged-in
		/// operator.
		/// </summary>
		public string FiltrZakazowDoKas4(string _fieldBRa1, string _fieldBRa2, string _fielddokTypKB1, string _fielddokTypKB2, AkcjaZakazuDoKas _act, int _opeID)
		{
			return FiltrZakazowDoKas4V(_fieldBRa1, _fieldBRa2, _fielddokTypKB1, _fielddokTypKB2, _act, _opeID);
		}
		/// <summary>
		/// Same as above for the logged-in operator.
		/// </summary>
		public string FiltrZakazowDoKas4(string _fieldBRa1, string _fieldBRa2, string _fielddokTypKB1, string _fielddokTypKB2, AkcjaZakazuDoKas _act)
		{
			return FiltrZakazowDoKas4V(_fieldBRa1, _fieldBRa2, _fielddokTypKB1, _fielddokTypKB2, _act, 0);
		}
		/// <summary>
		/// Filters rows that carry two register fields and two document-type fields. In KBP mode
		/// the event (Zdarzenia) and payment (Zaplaty) bans for _act choose which document types
		/// are hidden.
		/// </summary>
		[Localizable(false)]
		string FiltrZakazowDoKas4V(string _fieldBRa1, string _fieldBRa2, string _fielddokTypKB1, string _fielddokTypKB2, AkcjaZakazuDoKas _act, int _opeID)
		{
			string filtr = string.Empty;

			if (_opeID == 0) _opeID = context.LoginData.OperatorId;

			bool trybKBP = TrybKBP;

			using (IDbConnection connection = DataContext.CreateCompanyConnection())
			{
				string sql = "BRZ_BRaID";
				if (trybKBP)
					sql += ", BRZ_RachL, BRZ_RachP, BRZ_RachZ, BRZ_RachR, BRZ_RachU, BRZ_RapD, BRZ_RapP, BRZ_RapZ, BRZ_RapZC, BRZ_RapU, BRZ_RapUC, BRZ_ZdarzD, BRZ_ZdarzP, BRZ_ZdarzZ, BRZ_ZdarzZC, BRZ_ZdarzU, BRZ_ZdarzUC, BRZ_ZapD, BRZ_ZapP, BRZ_ZapZ, BRZ_ZapZC, BRZ_ZapU, BRZ_ZapUC";
				IDbCommand command = connection.CreateCommand();
				command.CommandText = DataContext.Query.Select(sql).From("CDN.BnkRachZakazy").Where("BRZ_OpeID = " + _opeID.ToString()).ToString();
				IDataReader reader = command.ExecuteReader();
				while (reader.Read())
				{
					int braID = System.Convert.ToInt32(reader["BRZ_BRaID"]);

					if (!trybKBP)
					{
						// Outside KBP mode both kinds count as banned, so the condition hides rows
						// whose two register fields both equal the register.
						DodajWarunekZakazuDoKas(_fieldBRa1, _fieldBRa2, _fielddokTypKB1, _fielddokTypKB2, true, true, braID, ref filtr);
					}
					else
					{
						var checks = new Dictionary<string, bool>();
						bool value;

						value = System.Convert.ToBoolean(reader["BRZ_RachL"]); checks.Add("BRZ_RachL", value);
						value = System.Convert.ToBoolean(reader["BRZ_RachP"]); checks.Add("BRZ_RachP", value);
						value = System.Convert.ToBoolean(reader["BRZ_RachZ"]); checks.Add("BRZ_RachZ", value);
						value = System.Convert.ToBoolean(reader["BRZ_RachR"]); checks.Add("BRZ_RachR", value);
						value = System.Convert.ToBoolean(reader["BRZ_RachU"]); checks.Add("BRZ_RachU", value);
						value = System.Convert.ToBoolean(reader["BRZ_RapD"]); checks.Add("BRZ_RapD", value);
						value = System.Convert.ToBoolean(reader["BRZ_RapP"]); checks.Add("BRZ_RapP", value);
						value = System.Convert.ToBoolean(reader["BRZ_RapZ"]); checks.Add("BRZ_RapZ", value);
						value = System.Convert.ToBoolean(reader["BRZ_RapZC"]); checks.Add("BRZ_RapZC", value);
						value = System.Convert.ToBoolean(reader["BRZ_RapU"]); checks.Add("BRZ_RapU", value);
						value = System.Convert.ToBoolean(reader["BRZ_RapUC"]); checks.Add("BRZ_RapUC", value);
						value = System.Convert.ToBoolean(reader["BRZ_ZdarzD"]); checks.Add("BRZ_ZdarzD", value);
						value = System.Convert.ToBoolean(reader["BRZ_ZdarzP"]); checks.Add("BRZ_ZdarzP", value);
						value = System.Convert.ToBoolean(reader["BRZ_ZdarzZ"]); checks.Add("BRZ_ZdarzZ", value);
						value = System.Convert.ToBoolean(reader["BRZ_ZdarzZC"]); checks.Add("BRZ_ZdarzZC", value);
						value = System.Convert.ToBoolean(reader["BRZ_ZdarzU"]); checks.Add("BRZ_ZdarzU", value);
						value = System.Convert.ToBoolean(reader["BRZ_ZdarzUC"]); checks.Add("BRZ_ZdarzUC", value);
						value = System.Convert.ToBoolean(reader["BRZ_ZapD"]); checks.Add("BRZ_ZapD", value);
						value = System.Convert.ToBoolean(reader["BRZ_ZapP"]); checks.Add("BRZ_ZapP", value);
						value = System.Convert.ToBoolean(reader["BRZ_ZapZ"]); checks.Add("BRZ_ZapZ", value);
						value = System.Convert.ToBoolean(reader["BRZ_ZapZC"]); checks.Add("BRZ_ZapZC", value);
						value = System.Convert.ToBoolean(reader["BRZ_ZapU"]); checks.Add("BRZ_ZapU", value);
						value = System.Convert.ToBoolean(reader["BRZ_ZapUC"]); checks.Add("BRZ_ZapUC", value);

						// Both checks use the same action. The register is added only if at least
						// one of them is banned, which avoids the "1=1" branch of the helper.
						bool checkZdarz = CheckZakazuDoKas(ObiektZakazuDoKas.ZdarzeniaGospodarcze, _act, checks);
						bool checkZap = CheckZakazuDoKas(ObiektZakazuDoKas.Zaplaty, _act, checks);
						if (checkZdarz || checkZap)
							DodajWarunekZakazuDoKas(_fieldBRa1, _fieldBRa2, _fielddokTypKB1, _fielddokTypKB2, checkZdarz, checkZap, braID, ref filtr);
					}
				}
				connection.Close();
			}

			if (string.IsNullOrEmpty(filtr))
				filtr = "1=1";

			return filtr;
		}

		/// <summary>
		/// Builds the condition for one register from which bans apply, wraps it in parentheses and
		/// appends it with AND.
		/// </summary>
		[Localizable(false)]
		void DodajWarunekZakazuDoKas(string _fieldBRa1, string _fieldBRa2, string _fielddokTypKB1, string _fielddokTypKB2, bool _zdarz, bool _zap, int _braID, ref string _filtr)
		{
			string warunek = string.Empty;

			// Both banned: "f1<>5 OR f2<>5" is false only when both register fields equal 5, so
			// only such rows are removed.
			if (_zdarz & _zap)
			{
				warunek = _fieldBRa1 + "<>" + _braID.ToString() + " OR " +
							 _fieldBRa2 + "<>" + _braID.ToString();
			}
			else if (_zdarz && !_zap)
			{
				warunek = _fieldBRa1 + "<>" + _braID.ToString() + " OR " +
							 _fielddokTypKB1 + "<>" + ((int)TypDokumentuKB.KPPrzychod).ToString() + " OR " +
							 _fieldBRa2 + "<>" + _braID.ToString() + " OR " +
							 _fielddokTypKB2 + "<>" + ((int)TypDokumentuKB.KPPrzychod).ToString();
			}
			else if (!_zdarz & _zap)
			{
				warunek = _fieldBRa1 + "<>" + _braID.ToString() + " OR " +
							 _fielddokTypKB1 + "<>" + ((int)TypDokumentuKB.KPRozchod).ToString() + " OR " +
							 _fieldBRa2 + "<>" + _braID.ToString() + " OR " +
							 _fielddokTypKB2 + "<>" + ((int)TypDokumentuKB.KPRozchod).ToString();
			}
			else
			{ // _zdarz == false && _zap == false
				// With no ban the condition matches every row. FiltrZakazowDoKas4V never calls
				// with both flags false.
				warunek = "1=1";
			}

			// The parentheses matter because warunek contains OR. Without them, the AND joining
			// registers would bind tighter and change the result.
			if (string.IsNullOrEmpty(_filtr))
				_filtr = "(" + warunek + ")";
			else
				_filtr += " AND (" + warunek + ")";
		}


		/// <summary>
		/// Metoda sprawdza na podstawie przekazanego słownika zakazów obiektu (_obj) dla wybranej akcji (_act)
		/// czy jest na niego wydany zakaz
		/// </summary>
		public bool CheckZakazuDoKas(ObiektZakazuDoKas _obj, AkcjaZakazuDoKas _act, IDictionary<string, bool> _checks)
		{
			// The flag name comes from MapujCheckDoKasObiektu. A name not present in _checks
			// counts as no ban, and so does a pair the mapping does not cover.
			string obj = MapujCheckDoKasObiektu(_obj, _act);
			bool value;
			if (_checks.TryGetValue(obj, out value))
				return value;
			return false;
		}


		/// <summary>
		/// Metoda do pobierania zakazów dla wskazanego obiektu i akcji (bez odwoływania się do tabeli z cache-owaniem parametrów zakazów)
		/// </summary>
		[Localizable(false)]
		public bool CzyJestZakazDoKasy(int _braID, ObiektZakazuDoKas _obj, AkcjaZakazuDoKas _act)
		{
			// Queries the database directly for the logged-in operator rather than taking an
			// operator id. Outside KBP mode a Rejestry/Realizowanie check is answered false
			// without a query.
			bool trybKBP = TrybKBP;
			if (!trybKBP && _obj == ObiektZakazuDoKas.Rejestry && _act == AkcjaZakazuDoKas.Realizowanie)
			{
				return false;
			}

			// Outside KBP mode any ban row for this operator and register counts as a ban for
			// every other object and action.
			string sql = "SELECT COUNT(BRZ_BRZID) FROM cdn.BnkRachZakazy WHERE BRZ_OpeID = " + context.LoginData.OperatorId.ToString() + " AND BRZ_BRaID = " + _braID.ToString();
			// In KBP mode the count also requires the mapped flag column to be 1.
			if (trybKBP)
				sql += " AND " + MapujCheckDoKasObiektu(_obj, _act) + " = 1";
			return System.Convert.ToInt32(context.Data.SqlUtils.GetSqlScalar(sql, false)) > 0;
		}


		/// <summary>
		/// Translates an object and action into a BRZ_ flag column name. Each object has its own
		/// set of actions; any other combination leaves the name empty.
		/// </summary>
		[Localizable(false)]
		string MapujCheckDoKasObiektu(ObiektZakazuDoKas _obj, AkcjaZakazuDoKas _act)
		{
			string name = string.Empty;

			switch (_obj)
			{
				case ObiektZakazuDoKas.Rejestry:
					switch (_act)
					{
						case AkcjaZakazuDoKas.Odczyt: name = "BRZ_RachL"; break;
						case AkcjaZakazuDoKas.Zmiana: name = "BRZ_RachP"; break;
						case AkcjaZakazuDoKas.Usuniecie: name = "BRZ_RachZ"; break;
						case AkcjaZakazuDoKas.Realizowanie: name = "BRZ_RachR"; break;
						case AkcjaZakazuDoKas.OdczytUproszczony: name = "BRZ_RachU"; break;
						case AkcjaZakazuDoKas.ZapisZDefiniowanymStanem: name = "BRZ_RachS"; break;
					}
					break;
				case ObiektZakazuDoKas.RejestryPrzychodowe:
					switch (_act)
					{
						case AkcjaZakazuDoKas.Wstawienie: name = "BRZ_RapD"; break;
						case AkcjaZakazuDoKas.Zmiana: name = "BRZ_RapP"; break;
						case AkcjaZakazuDoKas.Usuniecie: name = "BRZ_RapZ"; break;
						case AkcjaZakazuDoKas.UsuniecieCaloscDokumentu: name = "BRZ_RapZC"; break;
						case AkcjaZakazuDoKas.OdczytUproszczony: name = "BRZ_RapU"; break;
						case AkcjaZakazuDoKas.OdczytUproszczonyCaloscDokumentu: name = "BRZ_RapUC"; break;
					}
					break;
				case ObiektZakazuDoKas.ZdarzeniaGospodarcze:
					switch (_act)
					{
						case AkcjaZakazuDoKas.Wstawienie: name = "BRZ_ZdarzD"; break;
						case AkcjaZakazuDoKas.Zmiana: name = "BRZ_ZdarzP"; break;
						case AkcjaZakazuDoKas.Usuniecie: name = "BRZ_ZdarzZ"; break;
						case AkcjaZakazuDoKas.UsuniecieCaloscDokumentu: name = "BRZ_ZdarzZC"; break;
						case AkcjaZakazuDoKas.OdczytUproszczony: name = "BRZ_ZdarzU"; break;
						case AkcjaZakazuDoKas.OdczytUproszczonyCaloscDokumentu: name = "BRZ_ZdarzUC"; break;
					}
					break;
				case ObiektZakazuDoKas.Zaplaty:
					switch (_act)
					{
						case AkcjaZakazuDoKas.Wstawienie: name = "BRZ_ZapD"; break;
						case AkcjaZakazuDoKas.Zmiana: name = "BRZ_ZapP"; break;
						case AkcjaZakazuDoKas.Usuniecie: name = "BRZ_ZapZ"; break;
						case AkcjaZakazuDoKas.UsuniecieCaloscDokumentu: name = "BRZ_ZapZC"; break;
						case AkcjaZakazuDoKas.OdczytUproszczony: name = "BRZ_ZapU"; break;
						case AkcjaZakazuDoKas.OdczytUproszczonyCaloscDokumentu: name = "BRZ_ZapUC"; break;
					}
					break;
			}

			return name;
		}


		/// <summary>
		/// Checks the Zmiana ban on each of two sides. A KPPrzychod side tests
		/// ZdarzeniaGospodarcze, a KPRozchod side tests Zaplaty, and any other type counts as not
		/// banned.
		/// </summary>
		public bool CzyJestZakazDoKasyLP(TypDokumentuKB _dokTypL, int _braIDL, TypDokumentuKB _dokTypP, int _braIDP)
		{
			bool zapL = false, zapP = false;

			if (_dokTypL == TypDokumentuKB.KPPrzychod)
			{
				if (CzyJestZakazDoKasy(_braIDL, ObiektZakazuDoKas.ZdarzeniaGospodarcze, AkcjaZakazuDoKas.Zmiana))
					zapL = true;
			}
			else if (_dokTypL == TypDokumentuKB.KPRozchod)
			{
				if (CzyJestZakazDoKasy(_braIDL, ObiektZakazuDoKas.Zaplaty, AkcjaZakazuDoKas.Zmiana))
					zapL = true;
			}

			if (_dokTypP == TypDokumentuKB.KPPrzychod)
			{
				if (CzyJestZakazDoKasy(_braIDP, ObiektZakazuDoKas.ZdarzeniaGospodarcze, AkcjaZakazuDoKas.Zmiana))
					zapP = true;
			}
			else if (_dokTypP == TypDokumentuKB.KPRozchod)
			{
				if (CzyJestZakazDoKasy(_braIDP, ObiektZakazuDoKas.Zaplaty, AkcjaZakazuDoKas.Zmiana))
					zapP = true;
			}

			// True only when both sides are banned. For example, a left KPPrzychod in a banned
			// register with a right side of another type returns false.
			return zapL & zapP;
		}


		/// <summary>
		/// Validates by throwing exceptions. _numerRachunku is passed by reference because a "@@"
		/// placeholder is replaced with computed check digits first, which changes the caller's
		/// string.
		/// </summary>
		public void CzyNumerRachunkuUIOK(ref string _numerRachunku, string _numerBanku, bool IBAN, bool _zagraniczny, bool _dopuszczajPustyBank, bool _dopuszczajPusteKonto, bool _trybCichy)
		{
			if (_numerRachunku.IndexOf("@@") >= 0)
				UzupelnijSumeKontrolnaIBAN(ref _numerRachunku);
			if (IBAN)
			{
				string rozbite = string.Empty;
				CzyNumerRachunkuIBANUIOK(_numerRachunku, _numerBanku, ref rozbite, _dopuszczajPustyBank, _dopuszczajPusteKonto, _trybCichy);
			}
			else
			{
				// A non-IBAN foreign number is accepted without any check.
				if (_zagraniczny)
					return;
				CzyNumerRachunkuKlasycznyUIOK(_numerRachunku, _dopuszczajPustyBank, _dopuszczajPusteKonto);
			}
		}


		/// <summary>
		/// Runs the IBAN check. Unless _trybCichy is set, it also extracts the 8-character bank
		/// part into _numerBankuRachunku and requires it to equal _numerBanku when that is given.
		/// </summary>
		public void CzyNumerRachunkuIBANUIOK(string _numerRachunku, string _numerBanku, ref string _numerBankuRachunku, bool _dopuszczajPustyBank, bool _dopuszczajPusteKonto, bool _trybCichy)
		{
			// When both empty allowances are true, an empty number is accepted and the bank output
			// is cleared.
			if (_dopuszczajPustyBank & _dopuszczajPusteKonto && string.IsNullOrEmpty(_numerRachunku))
			{
				_numerBankuRachunku = string.Empty;
				return;
			}

			CzyNumerRachunkuIBANOK(_numerRachunku, _dopuszczajPustyBank, _dopuszczajPusteKonto);

			// Quiet mode returns before _numerBankuRachunku is assigned, so the caller's variable
			// keeps its previous value.
			if (_trybCichy)
				return;

			string numerRachunku = _numerRachunku;
			UsunZnakiNieAlfaNum(ref numerRachunku);
			PrzestawKodKrajuNaKoniec(ref numerRachunku);
			// The input here has the country code at the end, and the number was already checked,
			// so it is longer than 4. The rotation moves the two check digits behind it. For
			// example, "99111122223333444455556666PL" becomes "111122223333444455556666PL99".
			if (numerRachunku.Length > 4)
				numerRachunku = numerRachunku.Substring(2) + numerRachunku.Substring(0, 2);

			// The first 8 characters of the rotated text are the bank part: "11112222" in the
			// example above.
			string numerBanku = numerRachunku.Substring(0, 8);
			_numerBankuRachunku = numerBanku;

			// A mismatch between the given bank number and the one inside the IBAN throws. An
			// empty or null _numerBanku skips the comparison.
			if (!string.IsNullOrEmpty(_numerBanku) && _numerBanku != numerBanku)
				throw new OptimaMessageException(OptimaMessageId.OM_IBAN_DlugoscBankuKontraktPoleBankowe);
		}


		/// <summary>
		/// Thin wrapper over CzyNumerRachunkuKlasycznyOK.
		/// </summary>
		public void CzyNumerRachunkuKlasycznyUIOK(string numerRachunku, bool _dopuszczajPustyBank, bool _dopuszczajPusteKonto)
		{
			CzyNumerRachunkuKlasycznyOK(numerRachunku, _dopuszczajPustyBank, _dopuszczajPusteKonto);
		}


		/// <summary>
		/// Turns any exception from the IBAN check into false. It has the same behaviour as
		/// CzyNumerRachunkuIBANOK_Bool below.
		/// </summary>
		public bool CzyNumerRachunkuIBANOK_bool(string _numerRachunku, bool _dopuszczajPustyBank, bool _dopuszczajPusteKonto)
		{
			try
			{
				CzyNumerRachunkuIBANOK(_numerRachunku, _dopuszczajPustyBank, _dopuszczajPusteKonto);
				return true;
			}
			catch (Exception) { }
			return false;
		}


		/// <summary>
		/// Throws a message exception on the first failed rule: a null number, a leading or
		/// trailing dash, a wrong length, or check digits that do not match.
		/// </summary>
		public void CzyNumerRachunkuIBANOK(string _numerRachunku, bool _dopuszczajPustyBank, bool _dopuszczajPusteKonto)
		{
			// Empty is accepted only when both allowances are true. With one allowance an empty
			// string reaches the length check and throws.
			if (_dopuszczajPustyBank & _dopuszczajPusteKonto && string.IsNullOrEmpty(_numerRachunku))
				return;

			if (_numerRachunku == null)
				throw new OptimaMessageException(OptimaMessageId.BNK_NiepoprawnyNrIBAN);

			// Dashes at either end are tested on the raw input, before UsunZnakiNieAlfaNum strips
			// them.
			if (_numerRachunku != null && _numerRachunku.Length > 0)
				if (_numerRachunku.Substring(0, 1) == "-" ||
					_numerRachunku.Substring(_numerRachunku.Length - 1) == "-")
					throw new OptimaMessageException(OptimaMessageId.BNK_NiepoprawnyNrRachunku);

			string numerRachunku = _numerRachunku;
			string sumaKontrolna = string.Empty;
			UsunZnakiNieAlfaNum(ref numerRachunku);

			// Two letters at the start count as a country code after uppercasing. Any country then
			// needs exactly 28 characters. The check digits at positions 2–3 are removed and the
			// rest is kept for recomputation.
			if (numerRachunku.Length >= 2 && Char.IsUpper(numerRachunku[0]) && Char.IsUpper(numerRachunku[1]))
			{ // Ma kod kraju
				if (numerRachunku.Length != 28)
					throw new OptimaMessageException(OptimaMessageId.BNK_NiepoprawnyNrIBAN);
				sumaKontrolna = numerRachunku.Substring(2, 2);
				numerRachunku = numerRachunku.Substring(0, 2) + numerRachunku.Substring(4);
			}
			else
			{
				// Without a country code, 26 characters are required. The first two are the check
				// digits.
				if (numerRachunku.Length != 26)
					throw new OptimaMessageException(OptimaMessageId.BNK_NiepoprawnyNrIBAN);

				sumaKontrolna = numerRachunku.Substring(0, 2);
				numerRachunku = numerRachunku.Substring(2);
			}

			// SumaKontrolnaIBAN assumes "PL" when no code is present, so both forms are checked
			// against the same value.
			if (SumaKontrolnaIBAN(ref numerRachunku) != sumaKontrolna) // jeżeli IBAN jest niepoprawny
				throw new OptimaMessageException(OptimaMessageId.OM_IBAN_NiepoprawnaSumaKontrolna); // IBAN zły
		}


		/// <summary>
		/// Identical to CzyNumerRachunkuIBANOK_bool above: any exception gives false.
		/// </summary>
		public bool CzyNumerRachunkuIBANOK_Bool(string _numerRachunku, bool _dopuszczajPustyBank, bool _dopuszczajPusteKonto)
		{
			try
			{
				CzyNumerRachunkuIBANOK(_numerRachunku, _dopuszczajPustyBank, _dopuszczajPusteKonto);
				return true;
			}
			catch (Exception) { }
			return false;
		}


		/// <summary>
		/// Turns any exception from CzyNumerRachunkuKlasycznyOK into false.
		/// </summary>
		public bool CzyNumerRachunkuKlasycznyOK_bool(string _numerRachunku, bool _dopuszczajPustyBank, bool _dopuszczajPusteKonto)
		{
			try
			{
				CzyNumerRachunkuKlasycznyOK(_numerRachunku, _dopuszczajPustyBank, _dopuszczajPusteKonto);
				return true;
			}
			catch (Exception) { }
			return false;
		}


		public void CzyNumerRachunkuKlasycznyOK(string _numerRachunku, bool _dopuszczajPustyBank, bool _dopuszczajPusteKonto)
		{
			// An empty number returns at once only when both an empty bank and an empty account
			// are allowed. Otherwise a null or empty number is rejected.
			if (string.IsNullOrEmpty(_numerRachunku) & _dopuszczajPustyBank & _dopuszczajPusteKonto)
				return;

			if (string.IsNullOrEmpty(_numerRachunku))
				throw new OptimaMessageException(OptimaMessageId.BNK_NiepoprawnyNrRachunku);

			// Only the first dash matters. It separates the bank part from the account part.
			int pozycja = _numerRachunku.IndexOf("-");

			if (pozycja >= 0) // jest podane, to sprawdzamy czy poprawnie czy niepoprawnie
			{
				if (pozycja == 0)
					throw new OptimaMessageException(OptimaMessageId.BNK_NiepoprawnyNrRachunku);
				// A trailing dash means the account part is empty. That passes only when empty
				// accounts are allowed, so "12345-" is rejected otherwise.
				if (pozycja == _numerRachunku.Length - 1 && !_dopuszczajPusteKonto)
					throw new OptimaMessageException(OptimaMessageId.BNK_NiepoprawnyNrRachunku);
			}
			else // nie ma myślnika to trzeba sprawdzić czy puste jest dopuszczalne
			{
				// A number without a dash is treated as having no bank part, which is allowed only
				// with _dopuszczajPustyBank.
				if (!_dopuszczajPustyBank)
					throw new OptimaMessageException(OptimaMessageId.BNK_NiepoprawnyNrRachunku);
			}
		}


		/// <summary>
		/// Splits a number into the 8-character bank part and the account part. Both outputs are
		/// cleared first, so an empty input returns two empty strings.
		/// </summary>
		public void RozbijNumerRachunkuIBAN(string _numerRachunku, ref string _numerBanku, ref string _numerKonta)
		{
			_numerBanku = string.Empty;
			_numerKonta = string.Empty;

			if (string.IsNullOrEmpty(_numerRachunku))
				return;

			string numerRachunku = _numerRachunku;
			UsunZnakiNieAlfaNum(ref numerRachunku);
			PrzestawKodKrajuNaKoniec(ref numerRachunku);
			if (numerRachunku.Length > 4)
				numerRachunku = numerRachunku.Substring(2) + numerRachunku.Substring(0, 2);

			// The normalised text has the bank part first, as in CzyNumerRachunkuIBANUIOK.
			_numerBanku = numerRachunku.Substring(0, 8);
			// Drops the last 4 characters (country code and check digits). For a 28-character text
			// such as "111122223333444455556666PL99" this gives the 16 characters
			// "3333444455556666".
			_numerKonta = numerRachunku.Substring(8, numerRachunku.Length - 8 - 4);
		}


		/// <summary>
		/// Splits at the first dash. "1234-5678" gives "1234" and "5678". "12-34-56" gives bank
		/// "12" and account "34-56". A leading dash yields only an account, and no dash puts
		/// everything in the account.
		/// </summary>
		public void RozbijNumerRachunkuKlasyczny(string _numerRachunku, ref string _numerBanku, ref string _numerKonta)
		{
			_numerBanku = string.Empty;
			_numerKonta = string.Empty;
			int pozycja = _numerRachunku.IndexOf("-");
			if (pozycja >= 0)
			{
				if (pozycja == 0)
				{
					_numerKonta = _numerRachunku.Substring(1);
				}
				else
				{
					_numerBanku = _numerRachunku.Substring(0, pozycja);
					_numerKonta = _numerRachunku.Substring(pozycja + 1);
				}
			}
			else
			{
				_numerKonta = _numerRachunku;
			}
		}


		/// <summary>
		/// Ta funkcja sprawdza IBAN pod kątem występowania suma kontrolnej i wstawia jej wartość.
		/// Zakłada, że suma kontrolna, składająca się z dwóch cyfr, ma postać: @@ na początku
		/// lub w środku.
		/// </summary>
		public void UzupelnijSumeKontrolnaIBAN(ref string _numerRachunku)
		{
			// Only the first "@@" is replaced. Text without it is left as it is.
			int pozycja = _numerRachunku.IndexOf("@@");
			if (pozycja < 0)
				return;

			string numerTemp = _numerRachunku;

			if (pozycja > 0)
			{ // znak wieloznaczności występuje w środku
				// The marker is removed and check digits are computed from the rest. Spaces and
				// dashes in the caller's text are kept around the inserted digits.
				numerTemp = _numerRachunku.Substring(0, pozycja) + _numerRachunku.Substring(pozycja + 2);
				_numerRachunku = _numerRachunku.Substring(0, pozycja) + SumaKontrolnaIBAN(ref numerTemp) + _numerRachunku.Substring(pozycja + 2);
			}
			else
			{ // znak wieloznaczności na początku
				// With the marker at the start there is no country code, so SumaKontrolnaIBAN
				// appends "PL" for the computation.
				numerTemp = _numerRachunku.Substring(pozycja + 2);
				_numerRachunku = SumaKontrolnaIBAN(ref numerTemp) + _numerRachunku.Substring(pozycja + 2);
			}
		}


		/// <summary>
		/// Computes two check digits. It moves the country code to the end (or appends "PL"),
		/// appends "00", replaces letters with numbers, and returns 98 minus the value mod 97.
		/// </summary>
		[Localizable(false)]
		public string SumaKontrolnaIBAN(ref string numerRachunku)
		{
			int i;

			i = 0;

			string numer = numerRachunku;
			// Works on a stripped, uppercased copy. The ref argument is not changed by this
			// method.
			UsunZnakiNieAlfaNum(ref numer);

			PrzestawKodKrajuNaKoniec(ref numer);

			numer += "00";

			int znaki = numer.Length;
			int j = -1;

			// Each letter becomes two digits with A = 10, so P gives 25 and L gives 21. Because
			// one character becomes two, j and znaki are incremented to step over the inserted
			// digit.
			while (++j < znaki)
			{
				char znak = numer[j];
				if (Char.IsLetter(znak))
				{
					int wartosc = znak - 'A' + 10;
					if (wartosc < 0)
						wartosc = 255 + wartosc;
					numer = numer.Substring(0, j) + ((wartosc < 10) ? "0" + wartosc.ToString() : wartosc.ToString()) + numer.Substring(j + 1);
					j++;
					znaki++;
				}
			}

			// BigInteger holds the long digit string exactly. For a remainder of 95, i = 98 − 95 =
			// 3, so the result is "03". i always lies between 1 and 98.
			i = 98 - (int)(BigInteger.Parse(numer) % 97);

			if (i > 9)
			{
				return i.ToString();
			}
			else
			{
				return "0" + i.ToString();
			}
		}


		/// <summary>
		/// Uppercases the string and removes every character that is not a letter or digit. "pl61
		/// 1090-1014" becomes "PL6110901014".
		/// </summary>
		public void UsunZnakiNieAlfaNum(ref string strPar)
		{
			string str = strPar.ToUpper();
			int strLen = str.Length;
			int i = -1;
			while (++i < strLen)
			{
				string sub = str.Substring(i, 1);
				if (Char.IsLetterOrDigit(sub, 0) == true && sub != string.Empty)
					continue;
				// After a removal, i and strLen are decremented so the character that moved into
				// position i is examined next.
				str = str.Substring(0, i) + str.Substring(i + 1);
				i--;
				strLen--;
			}

			strPar = str;
		}


		/// <summary>
		/// Two leading uppercase letters are treated as a country code and moved to the end.
		/// Otherwise "PL" is appended. Strings of 2 characters or fewer are returned unchanged.
		/// </summary>
		public void PrzestawKodKrajuNaKoniec(ref string numerRachunku)
		{
			if (numerRachunku.Length <= 2)
				return;

			string kodKraju = numerRachunku.Substring(0, 2);
			if (Char.IsUpper(kodKraju, 0) && Char.IsUpper(kodKraju, 1))
			{
				numerRachunku = numerRachunku.Sub(2) + kodKraju;
			}
			else
			{
				numerRachunku = numerRachunku + "PL";
			}
		}


		/// <summary>
		/// Drops two leading uppercase letters. Shorter strings and numbers without a code are left
		/// as they are.
		/// </summary>
		public void UsunKodKraju(ref string numerRachunku)
		{
			if (numerRachunku.Length <= 2)
				return;

			string kodKraju = numerRachunku.Substring(0, 2);
			if (Char.IsUpper(kodKraju, 0) && Char.IsUpper(kodKraju, 1))
			{
				numerRachunku = numerRachunku.Sub(2);
			}
		}


		/// <summary>
		/// Strips non-alphanumerics and a leading country code. Letters elsewhere in the number
		/// stay in the result.
		/// </summary>
		public string RachunekNrTylkoCyfry(string _numerRachunku)
		{
			string numer = _numerRachunku;
			UsunZnakiNieAlfaNum(ref numer);
			UsunKodKraju(ref numer);
			return numer;
		}


		public void CzyNumerKartyKredytowejOK(string _numer, bool _dopuszczajPuste)
		{
		}


		/// <summary>
		/// The three fee-bearer choices, each named by CDCNazwaOplatyPonosi.
		/// </summary>
		public IDictionary<CDCOplatyPonosi, string> CDCOplatyPonosza()
		{
			IDictionary<CDCOplatyPonosi, string> oplatyPonosi = new Dictionary<CDCOplatyPonosi, string>();
			CDCOplatyPonosi oplatyPonosiMapping;
			oplatyPonosiMapping = CDCOplatyPonosi.Zleceniodawca; oplatyPonosi.Add(oplatyPonosiMapping, CDCNazwaOplatyPonosi(oplatyPonosiMapping));
			oplatyPonosiMapping = CDCOplatyPonosi.Zleceniobiorca; oplatyPonosi.Add(oplatyPonosiMapping, CDCNazwaOplatyPonosi(oplatyPonosiMapping));
			oplatyPonosiMapping = CDCOplatyPonosi.ObajPoRowno; oplatyPonosi.Add(oplatyPonosiMapping, CDCNazwaOplatyPonosi(oplatyPonosiMapping));
			return oplatyPonosi;
		}


		/// <summary>
		/// Maps each fee-bearer choice to its resource text. Any other value gives string.Empty.
		/// </summary>
		public string CDCNazwaOplatyPonosi(CDCOplatyPonosi _oplatyPonosi)
		{
			switch (_oplatyPonosi)
			{
				case CDCOplatyPonosi.Zleceniodawca: return WspolneKasaBank_Resources.CDC_OplatyPonosi_Zleceniodawca;
				case CDCOplatyPonosi.Zleceniobiorca: return WspolneKasaBank_Resources.CDC_OplatyPonosi_Zleceniobiorca;
				case CDCOplatyPonosi.ObajPoRowno: return WspolneKasaBank_Resources.CDC_OplatyPonosi_Po_równo;
				default: return string.Empty;
			}
		}


		/// <summary>
		/// Metoda wypełnia słownik wszystkimi dostępnymi rodzajami dat używanymi 
		/// w Rozliczeniach Z Wyciągu Bankowego Krótszego Niż Ostatni Wyciąg.
		/// Używana przez KBP.
		/// </summary>
		public IDictionary<RodzajDatyRozliczeniaSeryjnego, string> RodzajeDatyRozliczeniaSeryjnego()
		{
			// The four date kinds used in serial settlement, each named by
			// NazwaRodzajuDatyRozliczeniaSeryjnego.
			IDictionary<RodzajDatyRozliczeniaSeryjnego, string> rodzajeDatRozliczenia = new Dictionary<RodzajDatyRozliczeniaSeryjnego, string>();
			RodzajDatyRozliczeniaSeryjnego rodzajDatyRozliczeniaSeryjnego;
			rodzajDatyRozliczeniaSeryjnego = RodzajDatyRozliczeniaSeryjnego.DataDok; rodzajeDatRozliczenia.Add(rodzajDatyRozliczeniaSeryjnego, NazwaRodzajuDatyRozliczeniaSeryjnego(rodzajDatyRozliczeniaSeryjnego));
			rodzajDatyRozliczeniaSeryjnego = RodzajDatyRozliczeniaSeryjnego.Termin; rodzajeDatRozliczenia.Add(rodzajDatyRozliczeniaSeryjnego, NazwaRodzajuDatyRozliczeniaSeryjnego(rodzajDatyRozliczeniaSeryjnego));
			rodzajDatyRozliczeniaSeryjnego = RodzajDatyRozliczeniaSeryjnego.DataReal; rodzajeDatRozliczenia.Add(rodzajDatyRozliczeniaSeryjnego, NazwaRodzajuDatyRozliczeniaSeryjnego(rodzajDatyRozliczeniaSeryjnego));
			rodzajDatyRozliczeniaSeryjnego = RodzajDatyRozliczeniaSeryjnego.Inna; rodzajeDatRozliczenia.Add(rodzajDatyRozliczeniaSeryjnego, NazwaRodzajuDatyRozliczeniaSeryjnego(rodzajDatyRozliczeniaSeryjnego));
			return rodzajeDatRozliczenia;
		}


		/// <summary>
		/// Metoda zwraca nazywę rodzaju daty w danym typie dokumentu.
		/// Używane przez KBP.
		/// </summary>
		public string NazwaRodzajuDatyRozliczeniaSeryjnego(RodzajDatyRozliczeniaSeryjnego _rodzajDaty)
		{
			// Maps each date kind to its resource text. Unlisted values give string.Empty.
			switch (_rodzajDaty)
			{
				case RodzajDatyRozliczeniaSeryjnego.DataDok: return WspolneKasaBank_Resources.RodzajDatyRozliczeniaSeryjnego_Data_dokumentu;
				case RodzajDatyRozliczeniaSeryjnego.Termin: return WspolneKasaBank_Resources.RodzajDatyRozliczeniaSeryjnego_Termin_płatności;
				case RodzajDatyRozliczeniaSeryjnego.DataReal: return WspolneKasaBank_Resources.RodzajDatyRozliczeniaSeryjnego_Data_realizacji;
				case RodzajDatyRozliczeniaSeryjnego.Inna: return WspolneKasaBank_Resources.RodzajDatyRozliczeniaSeryjnego_Inna;
				default: return string.Empty;
			}
		}


		/// <summary>
		/// Finds a register id from a text. Two fixed display strings map to the KASA and KARTA
		/// symbols, an empty text looks up _rejestrDlaIFa by acronym, and anything else is matched
		/// as an account number or import row id.
		/// </summary>
		public int PobierzBRaID(string _rachunekNr, string _rejestrDlaIFa = "", bool _poImportRowID = false)
		{
			int braID = 0;

			// The comparison is exact and case-sensitive, so any other spelling falls through to
			// the account-number branches.
			if (_rachunekNr == "Kasa gotówkowa")
			{
				braID = System.Convert.ToInt32(context.Data.SqlUtils.GetSqlInt("SELECT TOP 1 IsNull(BRa_BRaID, 0) FROM CDN.BnkRachunki WHERE BRa_Typ = 1 AND BRa_Symbol = 'KASA'"));
			}
			else if (_rachunekNr == "Karta płatnicza")
			{
				braID = System.Convert.ToInt32(context.Data.SqlUtils.GetSqlInt("SELECT TOP 1 IsNull(BRa_BRaID, 0) FROM CDN.BnkRachunki WHERE BRa_Typ = 1 AND BRa_Symbol = 'KARTA'"));
			}
			else if (string.IsNullOrEmpty(_rachunekNr))
			{ // rejestr na podstawie akronimu do IFa
				// An empty or null _rachunekNr selects this branch, which matches on the acronym
				// passed as _rejestrDlaIFa.
				braID = System.Convert.ToInt32(context.Data.SqlUtils.GetSqlInt($"SELECT TOP 1 IsNull(BRa_BRaID, 0) FROM CDN.BnkRachunki WHERE BRa_Typ = 1 AND BRa_Akronim = {_rejestrDlaIFa.ToSql()}"));
			}
			else if (_poImportRowID)
			{
				// Dashes and spaces are removed from the input before comparing it with
				// BRa_ImportRowID.
				braID = System.Convert.ToInt32(context.Data.SqlUtils.GetSqlInt($"SELECT TOP 1 IsNull(BRa_BRaID, 0) FROM CDN.BnkRachunki WHERE BRa_Typ = 2 AND BRa_ImportRowID = {_rachunekNr.Replace("-", "").Replace(" ", "").ToSql()}"));
			}
			else
			{
				// Dashes and spaces are removed on both sides, so "12 3456-78" matches a stored
				// "12345678" and the other way round.
				braID = System.Convert.ToInt32(context.Data.SqlUtils.GetSqlInt($"SELECT TOP 1 IsNull(BRa_BRaID, 0) FROM CDN.BnkRachunki WHERE BRa_Typ = 2 AND REPLACE(REPLACE(BRa_RachunekNr, '-', ''), ' ', '') = {_rachunekNr.Replace("-", "").Replace(" ", "").ToSql()}"));
			}

			return braID;
		}
		#endregion
	}
}
