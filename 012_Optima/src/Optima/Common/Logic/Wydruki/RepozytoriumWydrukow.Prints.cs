/*
 * Loads print definitions and their links to print sets from the configuration database, saves and
 * rearranges them, and guards their editing with a lock column. Each loader opens its own
 * connection through CreateConfigConnection and picks rows by the print's Standardowy flag
 * together with its IDs. The save, attach, detach, switch, move and delete methods pass straight
 * to AddPrint, UpdatePrint, PrivateAplikujPodlaczenieWydruku, DetachPrint, SwitchPrintSet,
 * ShiftPrintPosition, DeletePrint and SetPrintCondition. Edit locks work by writing the current
 * operator's string into Wdr_Edycja or WdPW_Edycja only when the column is empty, then reading the
 * column back to see who holds the lock.
 */
namespace Optima.Common.Logic.Wydruki
{

	using Optima.Common.Helpers;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Data;
	using ProcedureId = Optima.Common.ProcedureId;

	/// <summary>
	/// Repozytorium wydruków.
	/// </summary>
	public partial class RepozytoriumWydrukow : IRepozytoriumWydrukow
	{

		/// <summary>
		/// Załadowuje dane wydruku do obiektu.
		/// </summary>
		/// <param name="wydruk">Obiekt, do którego należy załadować dane obiektu.</param>
		public void LadujDaneKompletneWydruku(Wydruk wydruk)
		{
			// Returns at once if a load is already running for this object, or if nothing
			// identifies a row because ID, RpWID_Raw and RpFID_Raw are all zero.
			if (wydruk.LadowanieDanych || (wydruk.ID == 0 && wydruk.RpWID_Raw == 0 && wydruk.RpFID_Raw == 0))
				return;

			try
			{
				// The flag is set before any query so a nested call returns at the guard above.
				// The finally block clears it again even when the load throws.
				wydruk.LadowanieDanych = true;

				// określ warunek ID/RpWID/RpFID

				string warunek = String.Empty;

				// In COM mode with no ID yet, the row is found by its RpWID/RpFID pair; otherwise
				// by Wdr_ID. For example, ID 0, TrybCOM, RpWID_Raw 5 and RpFID_Raw 7 give " AND
				// Wdr_RpWID = 5 AND Wdr_RpFID = 7".
				if (wydruk.ID == 0 && wydruk.TrybCOM)
				{
					warunek = " AND Wdr_RpWID = " + wydruk.RpWID_Raw.ToString() + " AND Wdr_RpFID = " + wydruk.RpFID_Raw.ToString();
				}
				else
				{
					warunek = " AND Wdr_ID = " + wydruk.ID.ToString();
				}

				// ładuj z bazy

				using (IDbConnection conn = OptimaContext.Instance.Data.CreateConfigConnection())
				{

					// wczytaj dane obiektu

					IDbCommand cmd = conn.CreateCommand();
                    // IsNull supplies 0 or '' so the casts below don't meet DBNull. Wdr_Nazwa, the
                    // creator and modifier code and name columns, and both timestamps are read
                    // without defaults, so they must be non-NULL for the direct casts and
                    // conversions to succeed.
                    cmd.CommandText = OptimaContext.Instance.Data.Query.Select("Wdr_ID = IsNull(Wdr_ID, 0), Wdr_RpWID = IsNull(Wdr_RpWID, 0), Wdr_RpFID = IsNull(Wdr_RpFID, 0), Wdr_Nazwa, Wdr_Rodzaj = IsNull(Wdr_Rodzaj, 0), Wdr_Typ = IsNull(Wdr_Typ, 0), Wdr_PodTyp = IsNull(Wdr_PodTyp, 0), Wdr_TypObslugiZaznaczen = IsNull(Wdr_TypObslugiZaznaczen, 0), Wdr_ObslugaKolejki = IsNull(Wdr_ObslugaKolejki, 0), Wdr_Seryjny = IsNull(Wdr_Seryjny, 0), Wdr_Definicja = IsNull(Wdr_Definicja, ''), Wdr_RozmiarDefinicji = IsNull(Wdr_RozmiarDefinicji, 0), Wdr_Kompresja = IsNull(Wdr_Kompresja, 0), Wdr_UkryjDefinicje = IsNull(Wdr_UkryjDefinicje, 0), Wdr_Parametry = IsNull(Wdr_Parametry, ''), Wdr_Warunek = IsNull(Wdr_Warunek, ''), Wdr_WarunekAuto = IsNull(Wdr_WarunekAuto, ''), Wdr_IgnorujFiltrApp = IsNull(Wdr_IgnorujFiltrApp, 0), Wdr_IgnorujKluczApp = IsNull(Wdr_IgnorujKluczApp, 0), Wdr_DomyslnyTypUrzadzenia = IsNull(Wdr_DomyslnyTypUrzadzenia, 0), Wdr_DrukarkaDomyslna = IsNull(Wdr_DrukarkaDomyslna, ''), Wdr_DomyslnyFormatEksportu = IsNull(Wdr_DomyslnyFormatEksportu, 0), Wdr_WzorzecNazwyPlikuWynikowego = IsNull(Wdr_WzorzecNazwyPlikuWynikowego, ''), Wdr_LaczPDF = IsNull(Wdr_LaczPDF, 0), Wdr_IloscKopii = IsNull(Wdr_IloscKopii, 0), Wdr_SortujKopie = IsNull(Wdr_SortujKopie, 0), Wdr_KopiaEl = IsNull(Wdr_KopiaEl, 0), Wdr_KopiaElGdzie = IsNull(Wdr_KopiaElGdzie, 0), Wdr_PodpisCyfrowy = IsNull(Wdr_PodpisCyfrowy, 0), Wdr_eTeczka = IsNull(Wdr_eTeczka, 0), Wdr_eTeczkaCzesc = IsNull(Wdr_eTeczkaCzesc, 0), Wdr_MarginesL = IsNull(Wdr_MarginesL, 0), Wdr_MarginesG = IsNull(Wdr_MarginesG, 0), Wdr_Duplex = IsNull(Wdr_Duplex, 0), Wdr_Eco = IsNull(Wdr_Eco, 0), Wdr_ZrodloDanychFirmy = IsNull(Wdr_ZrodloDanychFirmy, 0), Wdr_OdswiezDanePoWykonaniu = IsNull(Wdr_OdswiezDanePoWykonaniu, 0), Wdr_Opis = IsNull(Wdr_Opis, ''), Wdr_Wersja = IsNull(Wdr_Wersja, ''), Wdr_Autor = IsNull(Wdr_Autor, ''), Wdr_Haslo = IsNull(Wdr_Haslo, ''), Wdr_Haslo_Chk = IsNull(Wdr_Haslo_Chk, ''), Wdr_Edycja = IsNull(Wdr_Edycja, ''), Wdr_OpeZalId = IsNull(Wdr_OpeZalId, 0), Wdr_OpeZalKod, Wdr_OpeZalNazwisko, Wdr_TS_Zal, Wdr_OpeModId = IsNull(Wdr_OpeModId, 0), Wdr_OpeModKod, Wdr_OpeModNazwisko, Wdr_TS_Mod")
						.From("CDN.Wydruki")
						.Where("Wdr_Standardowy = " + BoolToSqlFlag(wydruk.Standardowy) + warunek).ToString();
					IDataReader reader = cmd.ExecuteReader();
					// Records whether any row matched. Each row overwrites the object's fields, so
					// if several match, the last one read wins.
					var odczytano = false;
					while (reader.Read())
					{
                        odczytano = true;
						// The half of the identity that was not used for the lookup is filled from
						// the row: the ID in the COM pair lookup, otherwise RpWID and RpFID.
						if (wydruk.ID == 0 && wydruk.TrybCOM)
						{
							wydruk.ID = Convert.ToInt32(reader["Wdr_ID"]);
						}
						else
						{
							wydruk.RpWID = Convert.ToInt32(reader["Wdr_RpWID"]);
							wydruk.RpFID = Convert.ToInt32(reader["Wdr_RpFID"]);
						}
						wydruk.Nazwa = (string)reader["Wdr_Nazwa"];
						wydruk.Rodzaj = (RodzajWydruku)Convert.ToInt32(reader["Wdr_Rodzaj"]);
						wydruk.Typ = (TypWydruku)Convert.ToInt32(reader["Wdr_Typ"]);
						wydruk.Podtyp = (PodtypWydruku)Convert.ToInt32(reader["Wdr_PodTyp"]);
						wydruk.TypObslugiZaznaczen = (TypObslugiZaznaczenWydrukow)Convert.ToInt32(reader["Wdr_TypObslugiZaznaczen"]);
						wydruk.TypObslugiKolejki = (TypObslugiKolejkiWydrukow)Convert.ToInt32(reader["Wdr_ObslugaKolejki"]);
						wydruk.Seryjny = Convert.ToBoolean(reader["Wdr_Seryjny"]);
						wydruk.RozmiarDefinicji = Convert.ToInt32(reader["Wdr_RozmiarDefinicji"]);
						wydruk.Kompresja = Convert.ToBoolean(reader["Wdr_Kompresja"]);
						wydruk.UkryjDefinicje = Convert.ToBoolean(reader["Wdr_UkryjDefinicje"]);
						// rozkoduj definicję (zawiera definicję właściwą albo wstawkę do definicji właściwej)
						wydruk.DefinicjaDB = (string)reader["Wdr_Definicja"];
						// The stored text is decoded into Definicja, which is then kept in
						// DefinicjaOrg as the as-loaded copy. Parametry gets the same treatment
						// through ParametryOrg.
						wydruk.KonwertujDefinicjeZFormatuDB();
						wydruk.DefinicjaOrg = wydruk.Definicja;
						wydruk.ParametryOrg = (string)reader["Wdr_Parametry"];
						wydruk.Parametry = wydruk.ParametryOrg;
						wydruk.WarunekPodstawowy = (string)reader["Wdr_Warunek"];
						wydruk.WarunekAuto = (string)reader["Wdr_WarunekAuto"];
						wydruk.IgnorujFiltrApp = Convert.ToBoolean(reader["Wdr_IgnorujFiltrApp"]);
						wydruk.IgnorujKluczApp = Convert.ToBoolean(reader["Wdr_IgnorujKluczApp"]);
						wydruk.DomyslnyTypUrzadzenia = (UrzadzenieWydrukuTyp)Convert.ToInt16(reader["Wdr_DomyslnyTypUrzadzenia"]);
						wydruk.DrukarkaDomyslnaDB = (string)reader["Wdr_DrukarkaDomyslna"];
						wydruk.DomyslnyFormatEksportu = (UrzadzenieWydrukuFormatEksportu)Convert.ToInt16(reader["Wdr_DomyslnyFormatEksportu"]);
						wydruk.WzorzecNazwyPlikuWynikowego = (string)reader["Wdr_WzorzecNazwyPlikuWynikowego"];
						wydruk.LaczPDF = Convert.ToBoolean(reader["Wdr_LaczPDF"]);
						// In COM mode, values the caller already set take priority over stored
						// ones. IloscKopii is read only when it is 0, the margins only when
						// negative, ZrodloDanychFirmy only when Brak, and SortujKopie is not read
						// at all. For example, COM with IloscKopii 3 keeps 3 whatever the row
						// holds.
						if ((!wydruk.TrybCOM) || (wydruk.IloscKopii == 0)) wydruk.IloscKopii = Convert.ToInt16(reader["Wdr_IloscKopii"]);
						if (!wydruk.TrybCOM) wydruk.SortujKopie = Convert.ToBoolean(reader["Wdr_SortujKopie"]);
						wydruk.KopiaEl = Convert.ToBoolean(reader["Wdr_KopiaEl"]);
						wydruk.KopiaElGdzie = (ArchiwumPlikuWynikowegoWydruku)Convert.ToInt16(reader["Wdr_KopiaElGdzie"]);
						wydruk.PodpisCyfrowy = Convert.ToBoolean(reader["Wdr_PodpisCyfrowy"]);
						wydruk.eTeczka = Convert.ToBoolean(reader["Wdr_eTeczka"]);
						wydruk.eTeczkaCzesc = Convert.ToInt32(reader["Wdr_eTeczkaCzesc"]);
						if ((!wydruk.TrybCOM) || (wydruk.MarginesL < 0)) wydruk.MarginesL = Convert.ToInt32(reader["Wdr_MarginesL"]);
						if ((!wydruk.TrybCOM) || (wydruk.MarginesG < 0)) wydruk.MarginesG = Convert.ToInt32(reader["Wdr_MarginesG"]);
						// The stored short is turned into the duplex setting by ToDuplexMode
						// rather than by a direct enum cast.
						wydruk.Duplex = ToDuplexMode(Convert.ToInt16(reader["Wdr_Duplex"]));
						wydruk.Eco = Convert.ToBoolean(reader["Wdr_Eco"]);
						if ((!wydruk.TrybCOM) || (wydruk.ZrodloDanychFirmy == ZrodloDanychFirmyDlaWydrukow.Brak)) wydruk.ZrodloDanychFirmy = (ZrodloDanychFirmyDlaWydrukow)Convert.ToInt32(reader["Wdr_ZrodloDanychFirmy"]);
						wydruk.OdswiezDanePoWykonaniu = Convert.ToBoolean(reader["Wdr_OdswiezDanePoWykonaniu"]);
						wydruk.Opis = (string)reader["Wdr_Opis"];
						wydruk.Wersja = (string)reader["Wdr_Wersja"];
						wydruk.Autor = (string)reader["Wdr_Autor"];
						wydruk.Haslo = (string)reader["Wdr_Haslo"];
						wydruk.Haslo_Chk = (string)reader["Wdr_Haslo_Chk"];
						wydruk.Edycja = (string)reader["Wdr_Edycja"];
						wydruk.OpeZalID = Convert.ToInt32(reader["Wdr_OpeZalID"]);
						wydruk.OpeZalKod = (string)reader["Wdr_OpeZalKod"];
						wydruk.OpeZalNazwisko = (string)reader["Wdr_OpeZalNazwisko"];
						wydruk.TS_Zal = Convert.ToDateTime(reader["Wdr_TS_Zal"]);
						wydruk.OpeModID = Convert.ToInt32(reader["Wdr_OpeModID"]);
						wydruk.OpeModKod = (string)reader["Wdr_OpeModKod"];
						wydruk.OpeModNazwisko = (string)reader["Wdr_OpeModNazwisko"];
						wydruk.TS_Mod = Convert.ToDateTime(reader["Wdr_TS_Mod"]);

						// wczytaj data w obsudze zablokownaych operatorów
						wydruk.WczytajZablokowanychOperatorow(false);
					}

					// No matching row raises InvalidOperationException, with the message chosen by
					// the lookup mode used. The finally below still clears LadowanieDanych.
					if (!odczytano)
					{
						if (wydruk.ID == 0 && wydruk.TrybCOM)
						{
							throw new InvalidOperationException(String.Format(Properties.Wydruki_Resources.Brak_wydruku_o_podanych_RpWID_i_RpFID, wydruk.RpWID_Raw.ToString(), wydruk.RpFID_Raw.ToString()));
						}
						else
						{
							throw new InvalidOperationException(String.Format(Properties.Wydruki_Resources.Brak_wydruku_o_podanym_ID, wydruk.ID.ToString()));
						}
					}
				}
			}
			finally
			{
				wydruk.LadowanieDanych = false;
			}
		}

		/// <summary>
		/// Załadowuje dane zablokowanych operatorów obsługi wydruku obiektu.
		/// </summary>
		/// <param name="wydruk">Obiekt, do którego należy załadować dane.</param>
		public IList<int> LadujZablokowanychOperatorowWydruku(Wydruk wydruk)
		{
			// Collects the IDs of operators who have a ban row for this print. The list is empty
			// when there are none.
			IList<int> wynik = new List<int>();

			// ładuj z bazy

			using (IDbConnection conn = OptimaContext.Instance.Data.CreateConfigConnection())
			{

				// wczytaj dane obiektu

				IDbCommand cmd = conn.CreateCommand();
				cmd.CommandText = OptimaContext.Instance.Data.Query.Select("WdZW_WdZWID, WdZW_OpeID")
					.From("CDN.WdrZakazyDoWydrukow")
					.Where(String.Format("WdZW_Standardowy = {0} AND WdZW_WdrID = {1}", BoolToSqlFlag(wydruk.Standardowy), wydruk.ID)).ToString();
				IDataReader reader = cmd.ExecuteReader();
				while (reader.Read())
				{
					// Only WdZW_OpeID is read from each row.
					wynik.Add(Convert.ToInt32(reader["WdZW_OpeID"]));
				}
			}

			return wynik;
		}

		/// <summary>
		/// Załadowuje dane ustawień operatorów wydruku obiektu.
		/// </summary>
		/// <param name="wydruk">Obiekt, do którego należy załadować dane.</param>
		[Localizable(false)]
		public IList<UstawieniaOperatora> LadujUstawieniaOperatorowWydruku(Wydruk wydruk, ProcedureId procID, int kontID, int zestawID)
		{
			// Builds one entry per operator, preceded by an entry with ID 0 and an empty code.
			IList<UstawieniaOperatora> wynik = new List<UstawieniaOperatora>();

			// ładuj z bazy

			using (IDbConnection conn = OptimaContext.Instance.Data.CreateConfigConnection())
			{

				// wczytaj ustawienia operatorów

				string cmdTxt;
				// The first SELECT produces the ID 0 row; the UNION ALL adds one row per
				// cdn.Operatorzy entry. Dostepny is 0 only if a ban row exists for that operator
				// ID. Domyslny is 1 only if WdrDomyslne has a row matching procID, kontID,
				// Standardowy, zestawID, the print ID and that operator. For example, operator 4
				// with a ban row yields Dostepny 0.
				cmdTxt = "SELECT OpeID = 0, OpeKod = '', Dostepny = CASE WHEN EXISTS(SELECT * FROM cdn.WdrZakazyDoWydrukow WHERE WdZW_Standardowy = " + BoolToSqlFlag(wydruk.Standardowy) +
					" AND WdZW_WdrID = " + wydruk.ID.ToString() + " AND WdZW_OpeID = 0) THEN 0 ELSE 1 END, Domyslny = CASE WHEN EXISTS(SELECT * FROM cdn.WdrDomyslne WHERE WdD_ProcID = " +
					((int)(procID)).ToString() + " AND WdD_KontID = " + kontID.ToString() + " AND WdD_Standardowy = " + BoolToSqlFlag(wydruk.Standardowy) + " AND WdD_WdZID = " +
					zestawID.ToString() + " AND WdD_WdrId = " + wydruk.ID.ToString() + " AND WdD_OpeID = 0) THEN 1 ELSE 0 END " + "UNION ALL SELECT OpeID = Ope_OpeID, OpeKod = Ope_Kod, Dostepny = CASE WHEN EXISTS(SELECT * FROM cdn.WdrZakazyDoWydrukow WHERE WdZW_Standardowy = " +
					BoolToSqlFlag(wydruk.Standardowy) + " AND WdZW_WdrID = " + wydruk.ID.ToString() + " AND WdZW_OpeID = Ope_OpeID) THEN 0 ELSE 1 END, Domyslny = CASE WHEN EXISTS(SELECT * FROM cdn.WdrDomyslne WHERE WdD_ProcID = " + ((int)(procID)).ToString() + " AND WdD_KontID = " + kontID.ToString() + " AND WdD_Standardowy = " +
					BoolToSqlFlag(wydruk.Standardowy) + " AND WdD_WdZID = " + zestawID.ToString() + " AND WdD_WdrId = " + wydruk.ID.ToString() + " AND WdD_OpeID = Ope_OpeID) THEN 1 ELSE 0 END FROM cdn.Operatorzy";
				IDbCommand cmd = conn.CreateCommand();
				cmd.CommandText = cmdTxt;
				IDataReader reader = cmd.ExecuteReader();
				while (reader.Read())
				{
					int operID = Convert.ToInt32(reader["OpeID"]);
					string operKod = Convert.ToString(reader["OpeKod"]);
					// The 0/1 columns from the CASE expressions convert directly to bool.
					bool dostepny = Convert.ToBoolean(reader["Dostepny"]);
					bool domyslny = Convert.ToBoolean(reader["Domyslny"]);
					UstawieniaOperatora uo = new UstawieniaOperatora(operID, operKod, dostepny, domyslny);
					wynik.Add(uo);
				}
			}

			return wynik;
		}

		/// <summary>
		/// Załadowuje dane podłączenia wydruku do zestawu.
		/// </summary>
		/// <param name="podlaczenieWydruku">Obiekt, do którego należy załadować dane obiektu.</param>
		public void LadujDanePodlaczeniaWydruku(PodlaczenieWydruku podlaczenieWydruku, bool cache)
		{
			// dla cache nie używaj bazy danych tylko loaderów - nie musi być isntniejacego zestawu i wydruku
			if (cache && printCache.CzyIstniejePodlaczenieWydruku(podlaczenieWydruku).HasValue)
			{
				// This branch runs only when caching is requested and
				// CzyIstniejePodlaczenieWydruku returns a value. A null result from the cache
				// leaves Warunek, Edycja and Lp unchanged.
				var podlaczenieZCache = printCache.LoadPodlaczenieWydruku(podlaczenieWydruku);
				// podlaczenie moze byc nullem dla czesciowego cache 
				if (podlaczenieZCache != null)
				{
					podlaczenieWydruku.Warunek = podlaczenieZCache.Warunek;
					podlaczenieWydruku.Edycja = podlaczenieZCache.Edycja;
					podlaczenieWydruku.Lp = podlaczenieZCache.Lp;
				}
			}
			else
			{
				// The link is read from the database by set ID and print ID. Rows are ordered by
				// WdPW_Lp and each one overwrites the fields, so if there are several rows the one
				// with the highest Lp remains.
				using (IDbConnection conn = OptimaContext.Instance.Data.CreateConfigConnection())
				{
					IDbCommand cmd = conn.CreateCommand();
					cmd.CommandText = OptimaContext.Instance.Data.Query.Select("WdPW_Warunek = IsNull(WdPW_Warunek, ''), WdPW_Lp, WdPW_Edycja = IsNull(WdPW_Edycja, '')")
						.From("CDN.WdrPodlaczeniaWydrukow")
						.Where("WdPW_Standardowy = " + BoolToSqlFlag(podlaczenieWydruku.Standardowy) + " AND WdPW_WdZID = " + podlaczenieWydruku.Zestaw.ID.ToString() + " AND WdPW_WdrID = " + podlaczenieWydruku.Wydruk.ID.ToString())
						.OrderBy("WdPW_Lp").ToString();
					IDataReader reader = cmd.ExecuteReader();
					while (reader.Read())
					{
						podlaczenieWydruku.Warunek = (string)reader["WdPW_Warunek"];
						podlaczenieWydruku.Lp = Convert.ToInt32(reader["WdPW_Lp"]);
						podlaczenieWydruku.Edycja = (string)reader["WdPW_Edycja"];
					}
					conn.Close();
				}
			}
		}

		/// <summary>
		/// Załadowuje ścieżki podłączeń wydruku.
		/// </summary>
		[Localizable(false)]
		public IList<string> LadujSciezkiPodlaczenWydruku(Wydruk wydruk)
		{
			// Returns one readable path per place the print is reachable from. For example, a
			// print in set Z attached to procedure X with context Y gives "ROOT / PROC: [X] /
			// KONT: [Y] / ZEST: [Z]".
			IList<string> wynik = new List<string>();
			// Sets are keyed by ID, so if the join returned the same set twice, Dictionary.Add on
			// the later line would throw ArgumentException.
			IDictionary<int, string> zestawy = new Dictionary<int, string>();

			// The first connection only gathers the sets. Each set then gets its own connection
			// and query in the loop below.
			using (IDbConnection conn = OptimaContext.Instance.Data.CreateConfigConnection())
			{
				// wybierz dostepne zesatwy podlaczenia

				IDbCommand cmd = conn.CreateCommand();
				cmd.CommandText = OptimaContext.Instance.Data.Query.Select("WdZ_ID, WdZ_Nazwa")
					.From("CDN.WdrPodlaczeniaWydrukow  INNER JOIN CDN.WdrZestawy ON WdZ_Standardowy = WdPW_Standardowy AND WdZ_ID = WdPW_WdZID ")
					.Where("WdPW_Standardowy = " + BoolToSqlFlag(wydruk.Standardowy) + " AND WdPW_WdrID = " + wydruk.ID.ToString()).ToString();
				IDataReader reader = cmd.ExecuteReader();
				while (reader.Read())
				{
					int id = Convert.ToInt32(reader["WdZ_ID"]);
					string nazwa = (string)reader["WdZ_Nazwa"];
					zestawy.Add(id, nazwa);
				}
			}

			// określ ścieżki

			foreach (KeyValuePair<int, string> zestawyItem in zestawy)
			{
				// informacje do ścieżki

				string zestawNazwa = zestawyItem.Value;

				// określ co jest po tym zestawie

				using (IDbConnection conn = OptimaContext.Instance.Data.CreateConfigConnection())
				{
					// flagi

					bool wynikOkreslony = false; // czy określony został wynik ścieżki ('ROOT' lub [PROC][KONT])
					// These hold the last resolved names and are reset for each set.
					string wynikProcedura = String.Empty; // nazwa procedury wpiętej w zestaw
					string wynikKontekst = String.Empty; // nazwa kontekstu wpiętego w zestaw

					// załduj dane z bazy

					IDbCommand cmd = conn.CreateCommand();
					cmd.CommandText = OptimaContext.Instance.Data.Query.Select("WdPZ_ProcID, WdPZ_KontID")
						.From("CDN.WdrPodlaczeniaZestawow")
						.Where("WdPZ_Standardowy = " + BoolToSqlFlag(wydruk.Standardowy) + " AND WdPZ_WdZID = " + zestawyItem.Key.ToString()).ToString();
					IDataReader reader = cmd.ExecuteReader();
					while (reader.Read())
					{
						// Marks the set as attached to at least one procedure/context, so the
						// fallback path below is skipped.
						wynikOkreslony = true;

						// informacje do ścieżki

						string sciezka = String.Empty;
						int pWdPZ_ProcID = Convert.ToInt32(reader["WdPZ_ProcID"]);
						int pWdPZ_KontID = Convert.ToInt32(reader["WdPZ_KontID"]);
						// A service is created for each attachment row to turn the stored
						// procedure and context IDs into names.
						var analizyWydrukiService = new Optima.Common.Logic.Services.AnalizyWydrukiService(OptimaContext.Instance);
						wynikProcedura = analizyWydrukiService.PobierzNazweProcedury(pWdPZ_ProcID);
						wynikKontekst = analizyWydrukiService.PobierzNazweKontekstu(pWdPZ_ProcID, pWdPZ_KontID);

						sciezka = "ROOT / PROC: [" + wynikProcedura + "] / KONT: [" + wynikKontekst + "] / ZEST: [" + zestawNazwa + "]";

						wynik.Add(sciezka);
					}

					// A set not attached to any procedure still yields an entry, holding only its
					// name.
					if (!wynikOkreslony)
					{
						wynik.Add("ZEST: [" + zestawNazwa + "]");
					}
				}
			}

			return wynik;
		}

		/// <summary>
		/// Zapisuje wydruk.
		/// </summary>
		/// <param name="wydruk">Obiekt, którego dane zostaną zapisane do bazy danych.</param>
		public void ZapiszWydruk(Wydruk wydruk)
		{
			// An ID of 0 marks a print not yet stored, so it is inserted without a set; any other
			// ID is updated in place.
			if (wydruk.ID == 0)
			{

				AddPrint(wydruk, null);
			}
			else
			{
				UpdatePrint(wydruk);
			}
		}

		/// <summary>
		/// Zapisuje wydruk i podłącza do zestawu.
		/// </summary>
		public void ZapiszIPodlaczWydruk(Wydruk wydruk, ZestawWydrukow zestaw)
		{
			// Always inserts, whatever the ID, and attaches the new print to the given set.
			AddPrint(wydruk, zestaw);
		}

		/// <summary>
		/// Podłącza wydruk do zestawu.
		/// </summary>
		public PodlaczenieWydruku PodlaczWydruk(Wydruk wydruk, ZestawWydrukow zestaw)
		{
			// The link is applied first, and only then is a link object built for the caller.
			PrivateAplikujPodlaczenieWydruku(wydruk, zestaw, null);
			return new PodlaczenieWydruku(zestaw, wydruk, this, true);
		}

		/// <summary>
		/// Odłącza wydruk od zestawu.
		/// </summary>
		public void OdlaczWydruk(Wydruk wydruk, ZestawWydrukow zestaw)
		{
			DetachPrint(wydruk, zestaw, null);
		}

		/// <summary>
		/// Przełącza podłączony zestaw.
		/// </summary>
		/// <param name="podlaczenieWydruku">Podłączenie przełączanego wydruku.</param>
		/// <param name="zestaw">Zestaw, do którego zostanie podłączony wydruk.</param>
		public PodlaczenieWydruku PrzelaczWydruk(PodlaczenieWydruku podlaczenieWydruku, ZestawWydrukow zestaw)
		{
			return SwitchPrintSet(podlaczenieWydruku, zestaw);
		}

		/// <summary>
		/// Podnosi wydruk.
		/// </summary>
		public void PodniesWydruk(PodlaczenieWydruku podlaczenieWydruku)
		{
			// +1 moves the print up in the set's order; ObnizWydruk passes -1 to move it down.
			ShiftPrintPosition(podlaczenieWydruku, 1);
		}

		/// <summary>
		/// Obniża wydruk.
		/// </summary>
		public void ObnizWydruk(PodlaczenieWydruku podlaczenieWydruku)
		{
			ShiftPrintPosition(podlaczenieWydruku, -1);
		}

		/// <summary>
		/// Usuwa wydruk.
		/// </summary>
		public void UsunWydruk(Wydruk wydruk)
		{
			DeletePrint(wydruk);
		}

		/// <summary>
		/// Blokuje wydruk do edycji.
		/// </summary>
		/// <remarks>Próbuje zablokuj do edycji dany wydruk i zwraca informację, czy pomyślnie udało się zablokować.</remarks>
		[Localizable(false)]
		public bool ZablokujDoEdycjiWydruku(Wydruk w, out string Oper, bool zaakceptowane)
		{
			// Oper comes back as the lock holder read from the row, or stays empty if no row is
			// read.
			Oper = string.Empty;

			string opUserID = GetUserString(OptimaContext.Instance.LoginData.OperatorId); //operator który edytuje wydruk.

			using (IDbConnection conn = OptimaContext.Instance.Data.CreateConfigConnection())
			{
				IDbCommand cmd = conn.CreateCommand();
				// The conditional UPDATE claims the lock only when Wdr_Edycja is NULL or empty, so
				// an existing holder is not overwritten here.
				cmd.CommandText = @"UPDATE CDN.Wydruki SET Wdr_edycja = " + opUserID.ToSql() + @" WHERE Wdr_Standardowy = " + ((w.Standardowy) ? "1" : "0") + @" AND Wdr_ID = " + w.ID +
					@" AND (wdr_edycja IS NULL OR wdr_edycja = '')";
				cmd.ExecuteNonQuery();

				cmd = conn.CreateCommand();
				cmd.CommandText = @"SELECT wdr_edycja FROM CDN.Wydruki WHERE Wdr_Standardowy = " + ((w.Standardowy) ? "1" : "0") + @" AND Wdr_ID = " + w.ID;
				cmd.ExecuteScalar();

				// The read-back shows who actually holds the lock after the attempt.
				IDataReader reader = cmd.ExecuteReader();
				if (reader.Read())
				{
					Oper = (string)reader["wdr_edycja"];
				}
				reader.Close();

				// Any holder other than this operator means failure. An admin with zaakceptowane
				// set overwrites the lock with their own string, but the method still returns
				// false and Oper still holds the previous holder. For example, holder "ABC" and an
				// accepting admin give a column holding the admin's string, a return of false and
				// Oper "ABC".
				if (Oper != opUserID)
				{
					if (OptimaContext.Instance.LoginData.IsAdmin && zaakceptowane)
					{

						cmd = conn.CreateCommand();
						cmd.CommandText = @"UPDATE CDN.Wydruki SET Wdr_Edycja = " + opUserID.ToSql() + @" WHERE Wdr_Standardowy = " + ((w.Standardowy) ? "1" : "0") + @" AND Wdr_ID = " + w.ID;
						cmd.ExecuteNonQuery();
					}

					conn.Close();
					return false;
				}

				conn.Close();
			}

			// True only when the lock column reads back as this operator's string.
			return true;
		}

		/// <summary>
		/// Odblokowuje wydruk od edycji.
		/// </summary>
		/// <remarks>Próbuje odblokować dany wydruk i zwraca informację, czy pomyślnie udało się odblokować.</remarks>
		[Localizable(false)]
		public bool ZwolnijEdycjeWydruku(Wydruk w, out string Oper)
		{
			Oper = string.Empty;

			// The operator string matched against the lock column, built the same way as when
			// locking.
			string operator_ = GetUserString(OptimaContext.Instance.LoginData.OperatorId); //operator, którzy zwalnia blokadę.
			using (IDbConnection conn = OptimaContext.Instance.Data.CreateConfigConnection())
			{
				IDbCommand cmd = conn.CreateCommand();
				// A non-admin clears the lock only if they hold it; the admin command below
				// replaces this and clears it unconditionally.
				cmd.CommandText = @"UPDATE CDN.Wydruki SET wdr_edycja = Null WHERE Wdr_Standardowy = " + ((w.Standardowy) ? "1" : "0") + @" AND Wdr_ID = " + w.ID +
					@" AND wdr_edycja = " + operator_.ToSql();
				if (OptimaContext.Instance.LoginData.IsAdmin)
				{
					cmd.CommandText = @"UPDATE CDN.Wydruki SET wdr_edycja = Null WHERE Wdr_Standardowy = " + ((w.Standardowy) ? "1" : "0") + @" AND Wdr_ID = " + w.ID;
				}
				cmd.ExecuteNonQuery();

				cmd = conn.CreateCommand();
				cmd.CommandText = @"SELECT wdr_edycja FROM CDN.Wydruki WHERE Wdr_Standardowy = " + ((w.Standardowy) ? "1" : "0") + @" AND Wdr_ID = " + w.ID;
				cmd.ExecuteScalar();

				IDataReader reader = cmd.ExecuteReader();
				if (reader.Read())
				{
					// NULL means the lock is free, and is reported as Oper null.
					if (DBNull.Value.Equals(reader["wdr_edycja"]))
					{
						Oper = null;

					}
					else
					{
						Oper = reader["wdr_edycja"].ToString();
					}

				}
				conn.Close();
			}
			// Success means the column read back NULL or empty. Otherwise Oper names whoever still
			// holds the lock, for example another operator when a non-admin tried to release it.
			if (!string.IsNullOrEmpty(Oper))
				return false;

			return true;
		}

		/// <summary>
		/// Ustawia warunek podłączenia wydruku.
		/// </summary>
		public void UstawWarunekPodlaczeniaWydruku(PodlaczenieWydruku podlaczenieWydruku, string warunek)
		{
			SetPrintCondition(podlaczenieWydruku, warunek);
		}

		/// <summary>
		/// Blokuje warunek wydruku do edycji.
		/// </summary>
		/// <remarks>Próbuje zablokuj do edycji warunek wydruku i zwraca informację, czy pomyślnie udało się zablokować.</remarks>
		[Localizable(false)]
		public bool ZablokujDoEdycjiWarunkuWydruku(PodlaczenieWydruku podlaczenieWydruku, out string Oper, bool zaakceptowane)
		{
			// Same lock scheme as for the print itself, applied to one link row, identified by
			// standard flag, set ID and print ID.
			Oper = string.Empty;

			string opUserID = GetUserString(OptimaContext.Instance.LoginData.OperatorId); //operator który edytuje wydruk.

			using (IDbConnection conn = OptimaContext.Instance.Data.CreateConfigConnection())
			{
				IDbCommand cmd = conn.CreateCommand();
				// Claims WdPW_Edycja only when it is NULL or empty.
				cmd.CommandText = @"UPDATE CDN.WdrPodlaczeniaWydrukow SET WdPW_Edycja = " + opUserID.ToSql() + @" WHERE WdPW_Standardowy = " + ((podlaczenieWydruku.Wydruk.Standardowy) ? "1" : "0") + @" AND WdPW_WdZID = " + podlaczenieWydruku.Zestaw.ID + @" AND WdPW_WdrID = " +
					podlaczenieWydruku.Wydruk.ID + @" AND (WdPW_Edycja IS NULL OR WdPW_Edycja = '')";
				cmd.ExecuteNonQuery();

				cmd = conn.CreateCommand();
				cmd.CommandText = @"SELECT WdPW_Edycja FROM CDN.WdrPodlaczeniaWydrukow WHERE WdPW_Standardowy = " + ((podlaczenieWydruku.Wydruk.Standardowy) ? "1" : "0") + @" AND WdPW_WdZID = " + podlaczenieWydruku.Zestaw.ID +
					@" AND WdPW_WdrID = " + podlaczenieWydruku.Wydruk.ID;
				cmd.ExecuteScalar();

				// The read-back shows the link's current lock holder.
				IDataReader reader = cmd.ExecuteReader();
				if (reader.Read())
				{
					Oper = (string)reader["WdPW_Edycja"];
				}
				reader.Close();

				// As with print locks, an accepting admin takes over the lock but still gets
				// false, with Oper naming the previous holder.
				if (Oper != opUserID)
				{
					if (OptimaContext.Instance.LoginData.IsAdmin && zaakceptowane)
					{

						cmd = conn.CreateCommand();
						cmd.CommandText = @"UPDATE CDN.WdrPodlaczeniaWydrukow SET WdPW_Edycja = " + opUserID.ToSql() + @" WHERE WdPW_Standardowy = " + ((podlaczenieWydruku.Wydruk.Standardowy) ? "1" : "0") + @" AND WdPW_WdZID = " + podlaczenieWydruku.Zestaw.ID + @" AND WdPW_WdrID = " +
							podlaczenieWydruku.Wydruk.ID;
						cmd.ExecuteNonQuery();
					}

					conn.Close();
					return false;
				}

				conn.Close();
			}

			// Reached only when the link's lock column holds this operator's string.
			return true;
		}
	}
}
