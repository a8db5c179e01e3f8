#pragma warning disable 1591
namespace Optima.Common.Logic.Wydruki
{
	using Optima.Common.Helpers;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Data;
	using Optima.Common;
	using Optima.Common.Logic.Services;

	/// <summary>
	/// Repozytorium wydruków. Dostarcza wszystkie definicje wydruków oraz podlączeń wydruków
	/// do kontekstów.
	/// </summary>
	public partial class RepozytoriumWydrukow : IRepozytoriumWydrukow
	{
		/// <summary>
		/// Odczytuje wartość logiczną pola DataRow.
		/// </summary>
		/// <param name="dr">Analizowany <see cref="DataRow"/></param>
		/// <param name="field">Pole <paramref name="dr"/> do analizy</param>
		/// <returns><b>true</b> gdy pole ma wartość prawdziwą, inaczej <b>false</b></returns>
		private bool GetBoolField(DataRow dr, [Localizable(false)]string field)
		{
			// A null or DBNull field reads as false instead of throwing.
			return (!dr[field].IsNullOrDBNull() && Convert.ToBoolean(dr[field]));
		}

		/// <summary>
		/// Znajduje wartość DateTime w bazie w innym przypadku zwraca <see cref="DateTime.MinValue"/>
		/// </summary>
		/// <param name="dr"><see cref="DataRow"/></param>
		/// <param name="field">Pole <paramref name="dr"/></param>
		/// <returns><see cref="DateTime"/> z bazy lub <see cref="DateTime.MinValue"/></returns>
		private DateTime GetDateField(DataRow dr, [Localizable(false)]string field)
		{
			// A null or DBNull date becomes DateTime.MinValue, which callers see as "no date".
			if (!dr[field].IsNullOrDBNull())
				return Convert.ToDateTime(dr[field]);
			return DateTime.MinValue;
		}

		/// <summary>
		/// Załaduj do repozytorium wydruków nazwę i rodzaj zestawu (standardowego lub określonego przez
		/// użytkownika).
		/// </summary>
		/// <param name="zestaw">Załadowywany zestaw wydruków, ważne jest pole Standardowy oraz ID</param>
		/// <seealso cref="ZestawWydrukow.Standardowy"/>
		/// <seealso cref="ZestawWydrukow.ID"/>
		/// <seealso cref="LadujDaneKompletneZestawuWydrukow(ZestawWydrukow)"/>
		public void LadujDaneStartoweZestawuWydrukow(ZestawWydrukow zestaw)
		{
			// LadowanieDanych guards against re-entry while a load is in progress. ID 0 means the
			// set is not yet saved, so there is nothing to read and the set is left untouched.
			if (zestaw.LadowanieDanych || zestaw.ID == 0)
				return;

			try
			{
				zestaw.LadowanieDanych = true;

				// Ładujmy informację z cache
				ZestawWydrukow cz = printCache.LoadZestawWydrukow(zestaw);

				// Jeżeli zestaw będzie w cache to nie musimy ładować do cache
				if (cz != null)
				{
					// The cached instance is flagged as loading while its fields are copied, then
					// released before returning.
					cz.LadowanieDanych = true;

					zestaw.Nazwa = cz.Nazwa;
					zestaw.Rodzaj = cz.Rodzaj;
					zestaw.WarunekPodstawowy = cz.WarunekPodstawowy;
					zestaw.WarunekAuto = cz.WarunekAuto;

					cz.LadowanieDanych = false;
					zestaw.LadowanieDanych = false;

					return;
				}
			}
			finally
			{
				// Clearing the flag here also runs on a cache miss, so the database block below
				// can set it again from a clean state.
				zestaw.LadowanieDanych = false;
			}

			try
			{
				// Reached only when the cache had no entry for this set.
				zestaw.LadowanieDanych = true;

				using (IDbConnection connection = OptimaContext.Instance.Data.CreateConfigConnection())
				{
					IDbCommand command = connection.CreateCommand();
					command.CommandText = OptimaContext.Instance.Data.Query
						.Select("WdZ_Nazwa, WdZ_Rodzaj, WdZ_Warunek = IsNull(WdZ_Warunek, ''), "
							+ "WdZ_WarunekAuto = IsNull(WdZ_WarunekAuto, '')")
						.From("CDN.WdrZestawy")
						.Where(string.Format("WdZ_Standardowy = {0} AND WdZ_ID = {1}", BoolToSqlFlag(zestaw.Standardowy), zestaw.ID))
						.ToString();

					IDataReader dr = command.ExecuteReader();

					// If no row matches, the set keeps its current values and is still added to
					// the cache below.
					while (dr.Read())
					{
						zestaw.Nazwa = (string)dr["WdZ_Nazwa"];
						zestaw.Rodzaj = (RodzajWydruku)Convert.ToInt32((dr["WdZ_Rodzaj"]));
						zestaw.WarunekPodstawowy = Convert.ToString((dr["WdZ_Warunek"]));
						zestaw.WarunekAuto = Convert.ToString((dr["WdZ_WarunekAuto"]));
					}
				}

				// Caches the set after reading it, so the next start-data load for the same
				// Standardowy and ID is served from the cache.
				printCache.AddZestaw(zestaw);
			}
			finally
			{
				zestaw.LadowanieDanych = false;
			}
		}

		/// <summary>
		/// Załaduj do repozytorium wszystkie parametry zestawu (standardowego lub określonego przez
		/// użytkownika).
		/// </summary>
		/// <param name="zestaw">Załadowywany zestaw wydruków, ważne jest pole Standardowy oraz ID</param>
		/// <seealso cref="ZestawWydrukow.Standardowy"/>
		/// <seealso cref="ZestawWydrukow.ID"/>
		/// <seealso cref="LadujDaneStartoweZestawuWydrukow(ZestawWydrukow)"/>
		public void LadujDaneKompletneZestawuWydrukow(ZestawWydrukow zestaw)
		{
			// The same re-entry and unsaved-set guard as the start-data load. Unlike that method,
			// the full load always reads the database, even when the set is cached.
			if (zestaw.LadowanieDanych || zestaw.ID == 0)
				return;

			try
			{
				zestaw.LadowanieDanych = true;

				// Ładujmy informację z cache
				ZestawWydrukow cz = printCache.LoadZestawWydrukow(zestaw);

				using (IDbConnection connection = OptimaContext.Instance.Data.CreateConfigConnection())
				{
					IDbCommand command = connection.CreateCommand();

					command.CommandText = OptimaContext.Instance.Data.Query
						.Select("WdZ_Nazwa, WdZ_Rodzaj, WdZ_Warunek = IsNull(WdZ_Warunek, ''), "
							+ "WdZ_WarunekAuto = IsNull(WdZ_WarunekAuto, ''), "
							+ "WdZ_KopiaEl = IsNull(WdZ_KopiaEl, 0), "
							+ "WdZ_KopiaElGdzie = IsNull(WdZ_KopiaElGdzie, 0), "
							+ "WdZ_PodpisCyfrowy = IsNull(WdZ_PodpisCyfrowy, 0), "
							+ "WdZ_Opis = IsNull(WdZ_Opis, ''), "
							+ "WdZ_Wersja = IsNull(WdZ_Wersja, ''), "
							+ "WdZ_Autor = IsNull(WdZ_Autor, ''), "
							+ "WdZ_Haslo = IsNull(WdZ_Haslo, ''), "
							+ "WdZ_Haslo_Chk = IsNull(WdZ_Haslo_Chk, ''), "
							+ "WdZ_Edycja = IsNull(WdZ_Edycja, ''), "
							+ "WdZ_OpeZalId = IsNull(WdZ_OpeZalId, 0), WdZ_OpeZalKod, WdZ_OpeZalNazwisko, WdZ_TS_Zal, "
							+ "WdZ_OpeModId = IsNull(WdZ_OpeModId, 0), WdZ_OpeModKod, WdZ_OpeModNazwisko, WdZ_TS_Mod")
						.From("CDN.WdrZestawy")
						.Where(string.Format("WdZ_Standardowy = {0} AND WdZ_ID = {1}", BoolToSqlFlag(zestaw.Standardowy), zestaw.ID))
						.ToString();

					IDataReader dr = command.ExecuteReader();

					while (dr.Read())
					{
						zestaw.Nazwa = (string)dr["WdZ_Nazwa"];
						zestaw.Rodzaj = (RodzajWydruku)Convert.ToInt32((dr["WdZ_Rodzaj"]));
						zestaw.WarunekPodstawowy = Convert.ToString((dr["WdZ_Warunek"]));
						zestaw.WarunekAuto = Convert.ToString(dr["WdZ_WarunekAuto"]);
						zestaw.KopiaEl = Convert.ToBoolean(dr["WdZ_KopiaEl"]);
						zestaw.KopiaElGdzie = (ArchiwumPlikuWynikowegoWydruku)Convert.ToInt32(dr["WdZ_KopiaElGdzie"]);
						zestaw.PodpisCyfrowy = Convert.ToBoolean(dr["WdZ_PodpisCyfrowy"]);
						zestaw.Opis = (string)dr["WdZ_Opis"];
						zestaw.Wersja = (string)dr["WdZ_Wersja"];
						zestaw.Autor = (string)dr["WdZ_Autor"];
						zestaw.Haslo = (string)dr["WdZ_Haslo"];
						zestaw.Haslo_Chk = (string)dr["WdZ_Haslo_Chk"];
						zestaw.Edycja = (string)dr["WdZ_Edycja"];
						zestaw.OpeZalID = Convert.ToInt32(dr["WdZ_OpeZalID"]);
						zestaw.OpeZalKod = (string)dr["WdZ_OpeZalKod"];
						zestaw.OpeZalNazwisko = (string)dr["WdZ_OpeZalNazwisko"];
						zestaw.TS_Zal = Convert.ToDateTime(dr["WdZ_TS_Zal"]);
						zestaw.OpeModID = Convert.ToInt32(dr["WdZ_OpeModID"]);
						zestaw.OpeModKod = (string)dr["WdZ_OpeModKod"];
						zestaw.OpeModNazwisko = (string)dr["WdZ_OpeModNazwisko"];
						zestaw.TS_Mod = Convert.ToDateTime(dr["WdZ_TS_Mod"]);

						// Ladujemy zablokowanych operatorow
						zestaw.WczytajZablokowanychOperatorow(false);
	
						// Cleared inside the loop so that the restricted operators are read while
						// the flag is still set. The finally block clears it again when no row was
						// read.
						zestaw.LadowanieDanych = false;
					}

					// Załaduj zestaw do cache - rodzic nie został załadowany
					if (cz == null)
						printCache.AddZestaw(zestaw);
				}
			}
			finally
			{
				// Runs on both success and exception, so a failed read never leaves the set stuck
				// in the loading state.
				zestaw.LadowanieDanych = false;
			}
		}

		/// <summary>
		/// Załaduj zablokowanych operatorów dla zestawu wydruków
		/// </summary>
		/// <param name="zestaw"></param>
		public IList<int> LadujZablokowanychOperatorowZestawuWydrukow(ZestawWydrukow zestaw)
		{
			// Returns an empty list when the set has no restrictions. Each entry is an operator
			// ID, and 0 is possible (see the operator settings query).
			IList<int> ZablokowaniOperatorzy = new List<int>();

			using (IDbConnection connection = OptimaContext.Instance.Data.CreateConfigConnection())
			{
				IDbCommand command = connection.CreateCommand();
				command.CommandText = OptimaContext.Instance.Data.Query
					.Select("WdZZ_WdZZID, WdZZ_OpeID")
					.From("CDN.WdrZakazyDoZestawow")
					.Where(string.Format("WdZZ_Standardowy = {0} AND WdZZ_WdZID = {1}", BoolToSqlFlag(zestaw.Standardowy), zestaw.ID))
					.ToString();

				IDataReader dr = command.ExecuteReader();

				while (dr.Read())
				{
					ZablokowaniOperatorzy.Add(Convert.ToInt32(dr["WdZZ_OpeID"]));
				}
			}

			return ZablokowaniOperatorzy;
		}

		/// <summary>
		/// Ustawienia operatorów dla zestawu wydruków
		/// </summary>
		/// <param name="zestaw"></param>
		/// <param name="procID"></param>
		/// <param name="kontID"></param>
		[Localizable(false)]
		public IList<UstawieniaOperatora> LadujUstawieniaOperatorowZestawuWydrukow(ZestawWydrukow zestaw, ProcedureId procID, int kontID)
		{
			IList<UstawieniaOperatora> UstawieniaOperatorow = new List<UstawieniaOperatora>();

			using (IDbConnection connection = OptimaContext.Instance.Data.CreateConfigConnection())
			{
				//Operator 0 zawsze jest dostępny na liście
				string query = "SELECT OpeID = 0, OpeKod = '', Dostepny = CASE WHEN EXISTS(SELECT * FROM cdn.WdrZakazyDoZestawow WHERE WdZZ_Standardowy = " + BoolToSqlFlag(zestaw.Standardowy) + " AND WdZZ_WdZID = " + zestaw.ID.ToString() + " AND WdZZ_OpeID = 0) THEN 0 ELSE 1 END, Domyslny = 0 " +
								"UNION ALL SELECT OpeID = Ope_OpeID, OpeKod = Ope_Kod, Dostepny = CASE WHEN EXISTS(SELECT * FROM cdn.WdrZakazyDoZestawow WHERE WdZZ_Standardowy = " + BoolToSqlFlag(zestaw.Standardowy) + " AND WdZZ_WdZID = " + zestaw.ID.ToString() + " AND WdZZ_OpeID = Ope_OpeID) THEN 0 ELSE 1 END, Domyslny = 0 FROM cdn.Operatorzy";
				// The query yields a pseudo-operator 0 plus every row of cdn.Operatorzy. Dostepny
				// is 0 when a restriction row exists for that operator and this set, otherwise 1.
				// Domyslny is always 0. For example, a restriction on operator 5 gives (5, code,
				// false, false).
				IDbCommand command = connection.CreateCommand();
				command.CommandText = query;

				IDataReader dr = command.ExecuteReader();

				while (dr.Read())
				{
					int OpeId = Convert.ToInt32(dr["OpeID"]);
					string OpeKod = Convert.ToString(dr["OpeKod"]);
					bool Dostepny = Convert.ToBoolean(dr["Dostepny"]);
					bool Domyslny = Convert.ToBoolean(dr["Domyslny"]);

					UstawieniaOperatora UstawieniaOperatora = new UstawieniaOperatora(OpeId, OpeKod, Dostepny, Domyslny);
					UstawieniaOperatorow.Add(UstawieniaOperatora);
				}
			}

			return UstawieniaOperatorow;
		}

		/// <summary>
		/// Funkcja odpowiedzialna za wczytanie listy podłączonych wydruków do określonego zestawu
		/// </summary>
		/// <param name="zestaw"> Zakres zestawu, dla typu Wydruki</param>
		/// <param name="cache"></param>
		/// <returns>Lista wydruków podłączonych do zestawu</returns>
		public IList<PodlaczenieWydruku> LadujWydruki(ZestawWydrukow zestaw, bool cache)
		{
			IList<PodlaczenieWydruku> PodlaczoneWydruki = new List<PodlaczenieWydruku>();

			if (cache)
			{
				// Load ustawienia wydruków z cache
				ZestawWydrukow cz = printCache.LoadZestawWydrukow(zestaw);

				if (cz != null)
				{
					// Returns the cached set's attachment list as it stands. The database and the
					// cache are not touched on this path.
					PodlaczoneWydruki = cz.PodlaczeniaWydrukowRaw;
					return PodlaczoneWydruki;
					// Koniec logiki, wszystkie dane zostały wczytane z cache
				}
			}

			using (IDbConnection connection = OptimaContext.Instance.Data.CreateConfigConnection())
			{
				IDbCommand command = connection.CreateCommand();
				command.CommandText = OptimaContext.Instance.Data.Query
					.Select("WdPW_WdrID, WdPW_Standardowy, WdPW_Warunek = IsNull(WdPW_Warunek, ''), WdPW_Edycja = IsNull(WdPW_Edycja, ''), WdPW_Lp, "
						+ "Wdr_Warunek = IsNull(Wdr_Warunek, ''),  Wdr_WarunekAuto = IsNull(Wdr_WarunekAuto, '')")
					.From("CDN.WdrPodlaczeniaWydrukow LEFT OUTER JOIN CDN.Wydruki"
						+ " ON Wdr_Standardowy = WdPW_Standardowy AND Wdr_ID = WdPW_WdrID")
					.Where(string.Format("WdPW_Standardowy = {0} AND WdPW_WdZID = {1}", BoolToSqlFlag(zestaw.Standardowy), zestaw.ID))
					.OrderBy("WdPW_Standardowy, WdPW_Lp")
					.ToString();

				IDataReader dr = command.ExecuteReader();

				while (dr.Read())
				{
					Wydruk wydruk = new Wydruk(Convert.ToBoolean(dr["WdPW_Standardowy"]), Convert.ToInt32(dr["WdPW_WdrID"]), this);
					wydruk.LadujDaneStartowe();
					wydruk.WarunekPodstawowy = (string)dr["Wdr_Warunek"];
					wydruk.WarunekAuto = (string)dr["Wdr_WarunekAuto"];
					// Each print keeps the name of the set it was loaded through.
					wydruk.NazwaZestawu = zestaw.Nazwa;

					PodlaczenieWydruku podlaczenie = new PodlaczenieWydruku(zestaw, wydruk, this, true);
					podlaczenie.Warunek = (string)dr["WdPW_Warunek"];
					podlaczenie.Lp = Convert.ToInt32(dr["WdPW_Lp"]);
					podlaczenie.Edycja = (string)dr["WdPW_Edycja"];

					PodlaczoneWydruki.Add(podlaczenie);
				}
			}

			//Ładujemy cache
			printCache.AddZestaw(zestaw);

			return PodlaczoneWydruki;
		}

		/// <summary>
		/// Funkcja odpowiedzialna za wczytanie dodatkowych informacji o podłączonym zestawie do kontekstu
		/// </summary>
		/// <param name="pz">Obiekt podłączenie zestawu</param>
		/// <param name="cache"></param>
		public void LadujDanePodlaczeniaZestawuWydrukow(PodlaczenieZestawuWydrukow pz, bool cache)
		{
			if (cache)
			{
				// Load ustawienia z cache
				bool? istnieje = printCache.CzyIstniejePodlaczenieZestawu(pz);
				// A null result means the cache knows nothing, so the database is read. A true or
				// false result means the cache decides, and the method returns without a database
				// read even if no cached attachment is found.
				if (istnieje != null)
				{
					// Załaduj ustawienia z cache
					PodlaczenieZestawuWydrukow cz = printCache.LoadPodlaczenieZestawuWydrukow(pz);
					if (cz != null)
					{
						pz.Warunek = cz.Warunek;
						pz.Edycja = cz.Edycja;
						pz.Lp = cz.Lp;
						return;
						// Koniec logiki, wszystkie dane zostały wczytane z cache
					}
					return;
				}
 				// nie ma ustawień w cache - ładujemy z bazy
			}

			// Ladujemy wszystkie wymagane informacje z bazy
			using (IDbConnection connection = OptimaContext.Instance.Data.CreateConfigConnection())
			{
				IDbCommand command = connection.CreateCommand();
				command.CommandText = OptimaContext.Instance.Data.Query
					.Select("WdPZ_Warunek = IsNull(WdPZ_Warunek, ''), WdPZ_Lp, WdPZ_Edycja = IsNull(WdPZ_Edycja, '')")
					.From("CDN.WdrPodlaczeniaZestawow")
					.Where("WdPZ_Standardowy = " + BoolToSqlFlag(pz.Standardowy) + " AND " +
						   "WdPZ_ProcID = " + pz.ProcID + " AND " +
						   "WdPZ_KontID = " + pz.KontID + " AND " +
						   "WdPZ_WdZID = " + pz.ZestawWydrukow.ID)
					.OrderBy("WdPZ_Lp")
					.ToString();

				IDataReader dr = command.ExecuteReader();

				// When several rows match, the values of the last row (the highest Lp) remain.
				// When none match, pz keeps its current values.
				while (dr.Read())
				{
					pz.Warunek = (string)dr["WdPZ_Warunek"];
					pz.Lp = Convert.ToInt32(dr["WdPZ_Lp"]);
					pz.Edycja = (string)dr["WdPZ_Edycja"];
				}
				connection.Close();
			}
		}

		/// <summary>
		/// Załadowania ścieżki podłączenia zestawu wydruku
		/// </summary>
		/// <returns></returns>
		[Localizable(false)]
		public IList<string> LadujSciezkiPodlaczenZestawuWydrukow(ZestawWydrukow zestaw)
		{
			IList<string> sciezki = new List<string>();
			using (IDbConnection connection = OptimaContext.Instance.Data.CreateConfigConnection())
			{
				IDbCommand command = connection.CreateCommand();
				command.CommandText = OptimaContext.Instance.Data.Query
					.Select("WdPZ_ProcID, WdPZ_KontID")
					.From("CDN.WdrPodlaczeniaZestawow")
					.Where("WdPZ_Standardowy = " + BoolToSqlFlag(zestaw.Standardowy) + " AND " +
						   "WdPZ_WdZID = " + zestaw.ID)
					.ToString();

				IDataReader dr = command.ExecuteReader();

				while (dr.Read())
				{
					string sciezka = string.Empty;
					int proceduraId = Convert.ToInt32(dr["WdPZ_ProcID"]);
					int kontekstId = Convert.ToInt32(dr["WdPZ_KontID"]);

					// A service instance is created for each attachment row to resolve the
					// procedure and context names.
					AnalizyWydrukiService service = new AnalizyWydrukiService(OptimaContext.Instance);
					string procedura = service.PobierzNazweProcedury(proceduraId);
					string kontekst = service.PobierzNazweKontekstu(proceduraId, kontekstId);

					// For procedure "A" and context "B" this gives "ROOT / PROC: [A] / KONT: [B]".
					sciezka = String.Concat("ROOT / PROC: [", procedura, "] / KONT: [", kontekst, "]");

					sciezki.Add(sciezka);
				}
			}

			return sciezki;
		}

		/// <summary>
		/// Załadowanie listy wydruków z filtrowaniem standardowych lub użytkowników
		/// </summary>
		/// <param name="rodzaj">
		/// Rodzaj wydruku. Wartość wyliczeniowa <see cref="RodzajeWydrukow"/>. Zapewnia filtrowanie
		/// wydruków po danym rodzaju w polu "Wdr_Rodzaj".
		/// </param>
		/// <param name="ProcId">
		/// Dotyczy <paramref name="ladujPodlaczone"/> Procedura dla której szukamy wydruków.
		/// Jeśli procedura i kontekst były 0 to zostaną załadowane wszystkie podłączenia wydruków do
		/// procedur i kontekstów.
		/// </param>
		/// <param name="KonId">
		/// Dotyczy <paramref name="ladujPodlaczone"/> Kontekst dla którego szukamy wydruków.
		/// Jeśli procedura i kontekst były 0 to zostaną załadowane wszystkie podłączenia wydruków do
		/// procedur i kontekstów.
		/// </param>
		/// <param name="ladujNiepodlaczone">
		/// Załaduj tylko niepodłączone do kontekstów/procedur wydruki.
		/// </param>
		/// <param name="ladujPodlaczone">
		/// Załaduj tylko podłączone do kontekstów/procedur wydruki.
		/// </param>
		/// <param name="standardowe"><i>true</i> - pobierz wydruki standardowe, <i>false</i> - odrzuć wydruki standardowe.</param>
		/// <param name="uzytkownika"><i>true</i> - pobierz wydruki użytkownika, <i>false</i> - odrzuć wydruki użytkownika.</param>
		[Localizable(false)]
		public List<ZestawWydrukow> LadujListeZestawuWydrukow(RodzajeWydrukow rodzaj, int ProcId, int KonId,
			bool ladujNiepodlaczone, bool ladujPodlaczone, bool standardowe, bool uzytkownika)
		{
			List<ZestawWydrukow> TmpLista = new List<ZestawWydrukow>();

			string tmpS = "";
			string tmpP = "";

			// When both kinds are requested, no filter on WdZ_Standardowy is added.
			if (!(standardowe && uzytkownika))
			{
				if (standardowe)
				{
					tmpS = " AND WdZ_Standardowy = 1";
				}
				if (uzytkownika)
				{
					tmpS = " AND WdZ_Standardowy = 0";
				}
				// With neither kind requested the result is always empty, and no query is run.
				if (!standardowe && !uzytkownika)
				{
					return new List<ZestawWydrukow>();
				}
			}

			string sql = "";

			// With neither attached nor unattached sets requested, the result is empty and no
			// query is run.
			if (!ladujNiepodlaczone && !ladujPodlaczone)
			{
				return new List<ZestawWydrukow>();
			}

			if (ladujPodlaczone && ladujNiepodlaczone) // ładujemy wszystkie
			{
				// The "all" case still joins the attachment table, so it lists only sets attached
				// to at least one context. DISTINCT collapses the repeats caused by multiple
				// attachments. ProcId and KonId are not used in this branch.
				sql = OptimaContext.Instance.Data.Query
					.Select("DISTINCT WdZ_ID, WdZ_Standardowy, WdZ_Nazwa, WdZ_Rodzaj")
					.From("CDN.WdrZestawy, CDN.WdrPodlaczeniaZestawow")
					.Where("WdZ_Rodzaj = " + (int)rodzaj + tmpS + " AND WdZ_ID = WdPZ_WdZID AND WdZ_Standardowy = WdPZ_Standardowy")
					.ToString();
			}
			else
			{
				if (ladujNiepodlaczone)
				{
					// Lists sets that are attached somewhere but not to this ProcId/KonId pair.
					// The NOT IN test is split by Standardowy because a standard set and a user
					// set can share an ID.
					sql = "SELECT WdZ_ID, WdZ_Standardowy, WdZ_Nazwa, WdZ_Rodzaj " +
							"FROM CDN.WdrZestawy , CDN.WdrPodlaczeniaZestawow " +
							"WHERE WdZ_Rodzaj = " + (int)rodzaj + " AND WdZ_ID = WdPZ_WdZID AND " +
							"WdZ_Standardowy = WdPZ_Standardowy " + tmpS + " AND (WdZ_Standardowy = 1 AND " +
							"WdZ_ID NOT IN (Select WdPZ_WdZID from CDN.WdrPodlaczeniaZestawow where WdPZ_ProcID = " + ProcId + " " +
							"AND WdPZ_KontID =" + KonId + " AND WdPZ_Standardowy =1) OR WdZ_Standardowy = 0 AND WdZ_ID NOT IN " +
							"(Select WdPZ_WdZID from CDN.WdrPodlaczeniaZestawow where WdPZ_ProcID = " + ProcId + " AND WdPZ_KontID =" + KonId + " " +
							"AND WdPZ_Standardowy =0) )";
				}

				if (ladujPodlaczone)
				{
					// Restricts the join to attachments of exactly this procedure and context.
					tmpP = " AND (WdPZ_ProcID = " + ProcId + " AND WdPZ_KontID =" + KonId + ")";

					sql = OptimaContext.Instance.Data.Query
						.Select("WdZ_ID, WdZ_Standardowy, WdZ_Nazwa, WdZ_Rodzaj")
						.From("CDN.WdrZestawy, CDN.WdrPodlaczeniaZestawow")
						.Where("WdZ_Rodzaj = " + (int)rodzaj + tmpS + " AND WdZ_ID = WdPZ_WdZID AND WdZ_Standardowy = WdPZ_Standardowy" + tmpP)
						.ToString();
				}
			}


			using (IDbConnection connection = OptimaContext.Instance.Data.CreateConfigConnection())
			{
				IDbCommand command = connection.CreateCommand();
				command.CommandText = sql;

				IDataReader dr = command.ExecuteReader();

				while (dr.Read())
				{
					// Columns are read by position: 0 ID, 1 Standardowy, 2 Nazwa, 3 Rodzaj. The
					// select lists above must keep that order.
					ZestawWydrukow t = new ZestawWydrukow((Convert.ToInt32(dr[1]) == 1) ? true : false, (int)dr[0], this);
					t.Nazwa = (string)dr[2];
					t.Rodzaj = (RodzajWydruku)Convert.ToInt32(dr[3]);
					TmpLista.Add(t);
				}
			}

			return TmpLista;
		}

		/// <summary>
		/// Załaduj listę niepodłączonych zestawów do konkretnego rodzaju wydruków
		/// </summary>
		/// <param name="rodzaj"></param>
		/// <param name="standardowe"></param>
		/// <param name="uzytkownika"></param>
		/// <returns></returns>
		public List<ZestawWydrukow> LadujListeNiepodlacoznychZW(RodzajeWydrukow rodzaj, bool standardowe, bool uzytkownika)
		{
			List<ZestawWydrukow> TmpLista = new List<ZestawWydrukow>();

			string SQLs = "";
			string SQLu = "";

			// Only sets attached to no context at all are listed. The attachment subquery is
			// filtered by the same Standardowy value.
			if (standardowe)
			{
				SQLs =	OptimaContext.Instance.Data.Query
							.Select("WdZ_ID, WdZ_Standardowy, WdZ_Nazwa, WdZ_Rodzaj")
							.From("CDN.WdrZestawy")
							.Where("WdZ_Rodzaj = " + (int)rodzaj + " AND WdZ_Standardowy = 1  AND WdZ_ID not in" + 
								" (select WdPZ_WdZID from CDN.WdrPodlaczeniaZestawow WHERE WdPZ_Standardowy = 1 )")
							.ToString();
			}
			if (uzytkownika)
			{
				SQLu =	OptimaContext.Instance.Data.Query
							.Select("WdZ_ID, WdZ_Standardowy, WdZ_Nazwa, WdZ_Rodzaj")
							.From("CDN.WdrZestawy")
							.Where("WdZ_Rodzaj = " + (int)rodzaj + " AND WdZ_Standardowy = 0  AND WdZ_ID not in" +
								" (select WdPZ_WdZID from CDN.WdrPodlaczeniaZestawow WHERE WdPZ_Standardowy = 0 )")
							.ToString();
			}

			if (!standardowe && !uzytkownika)
			{
				return new List<ZestawWydrukow>();
			}


			using (IDbConnection connection = OptimaContext.Instance.Data.CreateConfigConnection())
			{
				IDbCommand command = connection.CreateCommand();
				// UNION ALL requires both parts to have identical column lists, which they do
				// here.
				if (SQLu.Length > 0 && SQLs.Length > 0)
					command.CommandText = SQLs + " UNION ALL " + SQLu;
				else if (SQLs.Length > 0)
					command.CommandText = SQLs;
				else
					command.CommandText = SQLu;

				IDataReader dr = command.ExecuteReader();

				while (dr.Read())
				{
					// Same positional layout as the attached-set list: ID, Standardowy, Nazwa,
					// Rodzaj.
					ZestawWydrukow t = new ZestawWydrukow((Convert.ToInt32(dr[1]) == 1) ? true : false, (int)dr[0], this);
					t.Nazwa = (string)dr[2];
					t.Rodzaj = (RodzajWydruku)Convert.ToInt32(dr[3]);
					TmpLista.Add(t);
				}
			}

			return TmpLista;
		}

		/// <summary>
		/// Załaduj listę niepodłączonych wydruków do konkretnego rodzaju wydruków
		/// </summary>
		/// <param name="rodzaj"></param>
		/// <param name="standardowe"></param>
		/// <param name="uzytkownika"></param>
		/// <returns></returns>
		public List<Wydruk> LadujListeNiepodlacoznychW(RodzajeWydrukow rodzaj, bool standardowe, bool uzytkownika)
		{
			List<Wydruk> TmpLista = new List<Wydruk>();

			string SQLs = "";
			string SQLu = "";

			if (standardowe)
			{
				SQLs = OptimaContext.Instance.Data.Query
							.Select("Wdr_ID, Wdr_Standardowy, Wdr_Nazwa, Wdr_Rodzaj, Wdr_Typ")
							.From("CDN.Wydruki")
							.Where("Wdr_Rodzaj = " + (int)rodzaj + " AND Wdr_Standardowy = 1  AND Wdr_ID not in" + 
								" (select WdPW_WdrID from CDN.WdrPodlaczeniaWydrukow WHERE WdPW_Standardowy = 1 )")
							.ToString();
			}
			if (uzytkownika)
			{
				SQLu = OptimaContext.Instance.Data.Query
							.Select("Wdr_ID, Wdr_Standardowy, Wdr_Nazwa, Wdr_Rodzaj, Wdr_Typ")
							.From("CDN.Wydruki")
							.Where("Wdr_Rodzaj = " + (int)rodzaj + " AND Wdr_Standardowy = 0  AND Wdr_ID not in" +
								" (select WdPW_WdrID from CDN.WdrPodlaczeniaWydrukow WHERE WdPW_Standardowy = 0 )")
							.ToString();
			}

			if (!standardowe && !uzytkownika)
			{
				return new List<Wydruk>();
			}

			using (IDbConnection connection = OptimaContext.Instance.Data.CreateConfigConnection())
			{
				IDbCommand command = connection.CreateCommand();
				if (SQLu.Length > 0 && SQLs.Length > 0)
					command.CommandText = SQLs + " UNION ALL " + SQLu;
				else if (SQLs.Length > 0)
					command.CommandText = SQLs;
				else
					command.CommandText = SQLu;

				IDataReader dr = command.ExecuteReader();

				while (dr.Read())
				{
					// The fifth column, Typ, exists only in the print lists.
					Wydruk t = new Wydruk((Convert.ToInt32(dr[1]) == 1) ? true : false, (int)dr[0], this);
					t.Nazwa = (string)dr[2];
					t.Rodzaj = (RodzajWydruku)Convert.ToInt32(dr[3]);
					t.Typ = (TypWydruku)Convert.ToInt32(dr[4]);
					TmpLista.Add(t);
				}
			}

			return TmpLista;
		}

		/// <summary>
		/// Zapisz zestaw wydruków
		/// </summary>
		/// <param name="zestaw">Zestaw wydruków</param>
		public void ZapiszZestawWydrukow(ZestawWydrukow zestaw)
		{
			// An ID of 0 marks an unsaved set, which is inserted with -1 for both the procedure
			// and the context. Any other ID is updated in place.
			if (zestaw.ID == 0)
				AddPrintSet(zestaw, -1, -1);
			else
				UpdatePrintSet(zestaw);
		}

		/// <summary>
		/// Dodaj nowy zestaw wydruków i podłącz go od razu do wskazanego kontekstu
		/// </summary>
		/// <param name="zestaw">Zestaw wydruków</param>
		/// <param name="procID">Id procedury do której podłączamy zestaw</param>
		/// <param name="kontID">Id kontekstu do któgo podłączmy zestaw</param>
		public void ZapiszIPodlaczZestawWydrukow(ZestawWydrukow zestaw, int procID, int kontID)
		{
			// Unlike ZapiszZestawWydrukow, the real procedure and context are passed, so the set
			// is added and attached in one call.
			AddPrintSet(zestaw, procID, kontID);
		}

		/// <summary>
		/// Podłącz istniejący zestaw wydruków do wskazanego kontekstu
		/// </summary>
		/// <param name="zestaw">Istniejący zestaw wydruków</param>
		/// <param name="procID">Procedura do której podłączamy zestaw</param>
		/// <param name="kontID">Kontekst do którego podłączmy zestaw</param>
		public PodlaczenieZestawuWydrukow PodlaczZestawWydrukow(ZestawWydrukow zestaw, int procID, int kontID)
		{
			AttachPrintSet(zestaw, procID, kontID, null);

			// The returned attachment object is built from the arguments, with no read back from
			// the database.
			return new PodlaczenieZestawuWydrukow(procID, kontID, zestaw, this, true);
		}

		/// <summary>
		/// Odłącza wskazany zestaw od wskazanego kontekstu
		/// </summary>
		/// <param name="zestaw">Odłączany zestaw</param>
		/// <param name="procID">Procedura od której odłączany zestaw</param>
		/// <param name="kontID">Kontekst od którego odłączamy zestaw</param>
		public void OdlaczZestawWydrukow(ZestawWydrukow zestaw, int procID, int kontID)
		{
			DetachPrintSet(zestaw, procID, kontID, null);
		}

		/// <summary>
		/// Funkcja zmienia zestaw na inny
		/// </summary>
		/// <param name="podlaczenieZestawu">Obecny zestaw do którego podłączony jest do danego kontekstu/procedury</param>
		/// <param name="procID">Id procedury</param>
		/// <param name="kontID">Id kontekstu</param>
		/// <returns>Nowo utworzone podłączenie zestawu</returns>
		public PodlaczenieZestawuWydrukow PrzelaczZestawWydrukow(PodlaczenieZestawuWydrukow podlaczenieZestawu, int procID, int kontID)
		{
			return SwitchPrintSetAttachment(podlaczenieZestawu, procID, kontID);
		}

		/// <summary>
		/// Funkcja odpowiedzialna za przesunięcie zestawu wydruków w górę na liście podlączonych
		/// </summary>
		/// <param name="podlaczenieZestawu">Przesuwane podłączenie zestawu</param>
		public void PodniesZestawWydrukow(PodlaczenieZestawuWydrukow podlaczenieZestawu)
		{
			// A direction of 1 raises the attachment in the list and -1 lowers it.
			MoveAttachmentPriority(podlaczenieZestawu, 1);
		}

		/// <summary>
		/// Funkcja odpowiedzialna za przesunięcie zestawu wydruków w dół na liście podlączonych
		/// </summary>
		/// <param name="podlaczenieZestawu">Przesuwane podłączenie zestawu</param>
		public void ObnizZestawWydrukow(PodlaczenieZestawuWydrukow podlaczenieZestawu)
		{
			MoveAttachmentPriority(podlaczenieZestawu, -1);
		}

		/// <summary>
		/// Usuwa wskazany zestaw wydruków
		/// </summary>
		/// <param name="zestaw">Zestaw do usunięcia</param>
		public void UsunZestawWydrukow(ZestawWydrukow zestaw)
		{
			DeletePrintSet(zestaw);
		}

		/// <summary>
		/// Zablokowanie zestawu do edycji przez jednego operatora
		/// </summary>
		/// <param name="zw"></param>
		/// <param name="Oper"> Zwraca nazwe operatora blokującego zestaw lub wartość pustą.</param>
		/// <param name="zaakceptowane"> dotyczy blokowania zestawu przez Admina. true przejmuje blokadę zestawu.</param>
		/// <returns>stan zablokowania</returns>
		[Localizable(false)]
		public bool ZablokujDoEdycjiZestawu(ZestawWydrukow zw, out string Oper, bool zaakceptowane)
		{
			Oper = string.Empty;
			// The stored lock value identifies the current operator. Later comparisons use this
			// exact string.
			string OpeZal = GetUserString(OptimaContext.Instance.LoginData.OperatorId);
			using (IDbConnection connection = OptimaContext.Instance.Data.CreateConfigConnection())
			{
				IDbCommand command = connection.CreateCommand();
				// The update only succeeds when the set is unlocked (NULL or empty), so one
				// operator cannot overwrite another's lock. The select that follows shows who
				// actually holds it.
				command.CommandText = "UPDATE CDN.WdrZestawy SET wdZ_edycja = " + OpeZal.ToSql() + " " +
								string.Format("WHERE WdZ_Standardowy = {0} AND WdZ_ID = {1}", zw.Standardowy ? "1" : "0", zw.ID) +
								" AND (wdZ_edycja IS NULL OR wdZ_edycja = '')";
				command.ExecuteNonQuery();
				command = connection.CreateCommand();
				command.CommandText = "SELECT wdZ_edycja FROM CDN.WdrZestawy WHERE WdZ_Standardowy = " + (zw.Standardowy ? "1" : "0") + " AND WdZ_ID = " + zw.ID;
				command.ExecuteScalar();
				// The reader returns the lock holder after the conditional update: either this
				// operator or the one who locked first.
				IDataReader dr = command.ExecuteReader();
				if (dr.Read())
				{
					Oper = (string)dr["wdZ_edycja"];
				}
				dr.Close();

				// A lock held by someone else returns false. For an admin who accepts the
				// takeover, the lock is rewritten unconditionally, but the method still returns
				// false and Oper keeps the previous holder's value.
				if (Oper != OpeZal)
				{
					if (OptimaContext.Instance.LoginData.IsAdmin && zaakceptowane)
					{
						command = connection.CreateCommand();
						command.CommandText = "UPDATE CDN.WdrZestawy SET wdZ_edycja = " + OpeZal.ToSql() + " " +
										string.Format("WHERE WdZ_Standardowy = {0} AND WdZ_ID = {1}", zw.Standardowy ? "1" : "0", zw.ID);
						command.ExecuteNonQuery();
					}
					connection.Close();
					return false;
				}
				connection.Close();
			}
			// True only when the lock column matches this operator's value, either newly taken or
			// already held.
			return true;
		}
	}
}
