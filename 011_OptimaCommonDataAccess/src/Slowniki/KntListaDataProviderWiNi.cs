/*
 * Builds the contractor list query. The constructor registers columns and SQL expressions, From
 * and GetFrom assemble the joined source, and the overrides add attribute subqueries, required
 * fields and sorting. The payment filter values drive two parts that must agree: the Knt_Kwota
 * expression and an inner join on a grouped subquery of bank events and entries. The operator id
 * and the licence check are written into the SQL text, and FiltrujOsoby and CzyWybranaWaluta are
 * read whenever From is built.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using Optima.Common.DataAccess.Common;
using Optima.Common.DataAccess.Logistyka;
using Optima.Common.DataAccess.Properties;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Slowniki
{
	/// <summary>
	/// Klasa pobierająca listę kontrahentów.
	/// </summary>
	public class KntListaDataProviderWiNi : ListDataProviderBaseWithAttributesExpressions
	{
		private bool filtrujOsoby;
		private PlatnosciNierozliczoneFilterValues platnosciFilterValues;
		 
		private readonly OperatorHelper _operatorHelper;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="dataContext"></param>
        /// <param name="filtrujOsoby"></param>
        /// <param name="platnosciNierozliczoneFilterValues">Filtry wartości dokumentów finansowych</param>
        /// <param name="statusyKontrahenta"></param>
        public KntListaDataProviderWiNi(IDataContext dataContext, bool filtrujOsoby, PlatnosciNierozliczoneFilterValues platnosciNierozliczoneFilterValues, IDictionary<int, string> statusyKontrahenta) : base(dataContext)
		{
			// Created first because the Opiekun expression below asks it for an operator CASE.
			_operatorHelper = new OperatorHelper(dataContext);

			FiltrujOsoby = filtrujOsoby;
		    // The setter registers Knt_Kwota and reads NierozliczonePlatnosciTakNie from the
		    // filter object, so a null argument throws a NullReferenceException here.
		    PlatnosciFilterValues = platnosciNierozliczoneFilterValues;

			KeyField = "Knt_KntId";

			AddFields(
				"Knt_Kod",
				"Knt_Nazwa1",
				"Knt_Nazwa2",
				"Knt_Nazwa3",
				"Knt_NipKraj",
				"Knt_NipE",
				"Knt_EAN",
				"Knt_Pesel",
				"Knt_Regon",
				"Knt_Email",
				"Knt_URL",
				"Knt_LimitKredytu",
				"Knt_RachunekNr",
				"Knt_GLN",
				"Knt_Poczta",
				"Knt_KodPocztowy",
				"Knt_Miasto",
				"Knt_Ulica",
				"Knt_Telefon1",
				"Knt_Opis",
				"Knt_Nieaktywny",
				"Knt_NadID",
				"Knt_Grupa",
				"Knt_Finalny",
				"Knt_Export",
				"Knt_Rodzaj",
				"Knt_NrDomu",
				"Knt_NrLokalu",
				"Knt_Telefon2",
				"Knt_TelefonSms",
				"Knt_Nip",
				"Knt_NipPelny",
				"Knt_TS_Mod",
				"Knt_TS_Export",
				"Knt_WindykacjaEMail",
				"Knt_WindykacjaTelefonSms",
				"Knt_Ranking",
				"Knt_LimitKredytuWykorzystany"
				);

            AddExpression(NierozliczoneNaleznosciExpression, "Knt_Kwota");
            AddExpression(UlicaExpression, "Knt_Ulica");
			AddExpression(NazwaExpression, "Knt_Nazwa");

			// Maps each Knt_Export value, with NULL counted as 0, to its status text: entries {1:
			// X, 2: Y} give CASE IsNull(Knt_Export, 0) WHEN 1 THEN X' WHEN 2 THEN Y' END, where X'
			// and Y' are the ToSql forms of the texts.
			var statusyKntCase = "CASE IsNull(Knt_Export, 0) ";
			
			foreach (var item in statusyKontrahenta)
			{
				statusyKntCase += string.Format("WHEN {0} THEN {1} ", item.Key, item.Value.ToSql());
			}

			statusyKntCase += "END";

			AddExpression(statusyKntCase, "Knt_StatusExpr");
			AddExpression(@"IsNull((SELECT SwN_Kod FROM cdn.SchematyWindykacji WHERE SwN_SwNId=Knt_WindykacjaSchematId), '')", "WindykacjaSchemat");
			// The inner alias cjb keeps this lookup of Knt_CJBId in the same table apart from the
			// outer alias A.
			AddExpression(@"IsNull((SELECT cjb.Knt_Kod FROM cdn.Kontrahenci cjb WHERE cjb.Knt_KntId=a.Knt_CJBId), '')", "CJB");
			AddExpression(LogistykaOpisy.SqlOpiekun(Prefix + "_OpiekunTyp", Prefix + "_OpiekunId", _operatorHelper.SqlCaseForOpeId(Prefix + "_OpiekunId", ItemsToShow.All)), "Opiekun");

			// The B, D and E prefixes refer to the category and KRD joins declared in From, so
			// these aliases must match the ones there.
			AddExpression("B.Kat_KodSzczegol", "Kat_KodSzczegolS");
			AddExpression("D.Kat_KodSzczegol", "Kat_KodSzczegolZ");
			AddExpression("B.Kat_Opis", "Kat_OpisS");
			AddExpression("D.Kat_Opis", "Kat_OpisZ");
			AddExpression("E.KRD_DataOdczytuStatusu", "KRD_DataOdczytuStatusu");
			AddExpression("IsNull(E.KRD_Status, 0)", "KRD_Status");
			AddExpression("CASE IsNull(E.KRD_Status, 0) WHEN 0 THEN '' ELSE 'notowany' END", "KRD_OpisStatusu");
			AddExpression("CASE IsNull(E.KRD_Monitoring, 0) WHEN 0 THEN 'Nie' ELSE 'Tak' END", "KRD_Monitoring");

			// Today's date is rendered once, at construction, so both overdue flags compare
			// BzD_DataReal with that fixed date.
			var currentDateSql = Context.OptimaAccess.GlobalVariables.Today.ToSql(DataContext.ServerType);
			// Yields 1 when any matching event with BzD_Kierunek=1 for this contractor has
			// BzD_DataReal before today, and NULL otherwise; the next expression makes the same
			// test for -1.
			AddExpression(string.Format(
					"(SELECT top 1 1 FROM cdn.BnkZdarzenia bnkzadl WHERE bnkzadl.BzD_Kierunek=1 AND bnkzadl.Bzd_Rozliczono=1 AND bnkzadl.BzD_DataReal <  {0} AND bnkzadl.BZd_PodmiotTyp = 1 AND bnkzadl.BZd_PodmiotID = Knt_Kntid)",
					currentDateSql), "JestPrzeterminowanaNaleznosc");

			AddExpression(string.Format(
				   "(SELECT top 1 1 FROM cdn.BnkZdarzenia bnknalez WHERE bnknalez.BzD_Kierunek=-1 AND bnknalez.Bzd_Rozliczono=1 AND bnknalez.BzD_DataReal <  {0} AND bnknalez.BZd_PodmiotTyp = 1 AND bnknalez.BZd_PodmiotID = Knt_Kntid)",
				   currentDateSql), "JestPrzeterminowaneZobowiazanie");

			// Sums BZd_KwotaSys minus bzd_kwotarozsys over the events of every contractor whose
			// Knt_GlID is the current row, giving 0 when none match. The {0} slot takes the ban
			// condition, which names the alias bnkzadl, so both templates must keep that alias.
			const string SqlSzablonBnkZdarzenia =
				"(SELECT IsNull(sum(BZd_KwotaSys -bzd_kwotarozsys), 0) FROM cdn.BnkZdarzenia bnkzadl WHERE bnkzadl.BzD_Kierunek=1 AND bnkzadl.Bzd_Rozliczono=1 " +
			    " AND bnkzadl.BZd_PodmiotTyp = 1 AND bnkzadl.BZd_PodmiotID IN (SELECT KGP.Knt_KntID FROM cdn.Kontrahenci KGP WHERE KGP.Knt_GlID = A.Knt_Kntid) AND {0})";
			const string SqlSzablonBnkZdarzeniaZobow =
				"(SELECT IsNull(sum(BZd_KwotaSys -bzd_kwotarozsys), 0) FROM cdn.BnkZdarzenia bnkzadl WHERE bnkzadl.BzD_Kierunek=-1 AND bnkzadl.Bzd_Rozliczono=1" +
				" AND bnkzadl.BZd_PodmiotTyp = 1 AND bnkzadl.BZd_PodmiotID IN (SELECT KGP.Knt_KntID FROM cdn.Kontrahenci KGP WHERE KGP.Knt_GlID = A.Knt_Kntid) AND {0})";

			string razemWarunekStart = "";
			// When SprawdzLicencje is true, an event is skipped only if the operator's ban row for
			// its account has every listed flag set to 1. Otherwise any ban row for that account
			// and operator skips it.
			if (SprawdzLicencje())
			    razemWarunekStart = string.Format(
					"NOT EXISTS (SELECT * FROM cdn.BnkRachZakazy WHERE BRZ_BRaID = bnkzadl.BZd_BRaID AND BRZ_OpeID = {0} AND BRZ_RachL = 1 AND BRZ_RachP = 1 AND BRZ_RachZ = 1 AND BRZ_RachR = 1 AND BRZ_RachU = 1 AND ",Context.LoginData.OperatorId) + 
					"BRZ_RapD = 1 AND BRZ_RapP = 1 AND BRZ_RapZ = 1 AND BRZ_RapU = 1 AND BRZ_ZdarzD = 1 AND BRZ_ZdarzP = 1 AND BRZ_ZdarzZ = 1 AND BRZ_ZdarzU = 1 AND BRZ_ZapD = 1 AND BRZ_ZapP = 1 AND BRZ_ZapZ = 1 AND BRZ_ZapU = 1" + ")";
			else
				razemWarunekStart = string.Format(
					"NOT EXISTS (SELECT * FROM cdn.BnkRachZakazy WHERE BRZ_BRaID = bnkzadl.BZd_BRaID AND BRZ_OpeID = {0})",Context.LoginData.OperatorId);
			
			AddExpression(string.Format(SqlSzablonBnkZdarzenia, razemWarunekStart), "Naleznosci");
			AddExpression(string.Format(SqlSzablonBnkZdarzeniaZobow, razemWarunekStart), "Zobowiazania");
			AddExpression(KodyJPKV7(), "KodyJPKV7");
		}

		[Localizable(false)]
		protected string Prefix
		{
			get { return "Knt"; }
		}

		/// <summary>
		/// Źródło danych dla wszystkich pól listy
		/// </summary>
		protected override string From
		{
			get
			{
				var sql = new StringBuilder("CDN.Kontrahenci A ");
				sql.Append(" LEFT OUTER JOIN CDN.Kategorie B ON B.Kat_KatID = A.Knt_KatID ");
				sql.Append(" LEFT OUTER JOIN CDN.Kategorie D ON D.Kat_KatID = A.Knt_KatZakID ");
				sql.Append(" LEFT OUTER JOIN CDN.KRD E ON E.KRD_KntID = A.Knt_KntId ");

				if (FiltrujOsoby)
				{
					// Keeps only contractors that have a KntOsoby row, and repeats a contractor
					// once for each matching person.
					sql.Append(" JOIN cdn.KntOsoby ON KnO_KntId = Knt_KntId ");
				}

				// The inner join drops contractors that are missing from the grouped subquery or
				// filtered out by its threshold, and it supplies BZx_Kwota for Knt_Kwota.
				if (PlatnosciNierozliczone)
				{
					// Platnosci nierozliczone
					sql.AppendFormat(" JOIN ({0}) As BnkPozycje ON Knt_KntId = BZx_KntId ", PlatnosciNierozliczoneTable);
				}

				return sql.ToString();
			}
		}

		protected override string GetFrom(IEnumerable<string> fieldNames, bool filtered, string filterExpression, out bool innerQueryUsed)
		{
			// Materialised once, since the list is passed to the base and then searched.
			var fields = fieldNames as IList<string> ?? fieldNames.ToList();
			string from = base.GetFrom(fields, filtered, filterExpression, out innerQueryUsed);
			// Ranks every contractor by its TraNag count for the logged-in operator, highest
			// first, so the join is added only when Knt_Ranking is requested. RANK leaves gaps on
			// ties, so counts 7, 7 and 3 give ranks 1, 1 and 3.
			if (fields.Contains("Knt_Ranking"))
			{
				string rankingJoin = $@"LEFT OUTER JOIN
(
    SELECT Knt_KntId AS Knt_RankId,
    RANK() OVER (ORDER BY (SELECT COUNT(*) FROM CDN.TraNag WHERE TrN_OpeZalID = {Context.LoginData.OperatorId} AND TrN_PodmiotTyp = 1 AND Knt_KntId = TrN_PodID) DESC) AS Knt_Ranking
    FROM CDN.Kontrahenci
) AS KntRank
ON KntRank.Knt_RankId = A.Knt_KntId";
				from = from + " " + rankingJoin;
			}
			return from;
		}

		#region Pola wyliczeniowe

		[Localizable(false)]
		private string NierozliczoneNaleznosciExpression
		{
			// Returns a decimal(15,2) zero when PlatnosciNierozliczone is false; otherwise returns
			// BZx_Kwota, which exists only through the join that From adds.
			get
			{
				// jeśli nie wybrano filtra nierozliczone naliczaj 0
				if (!PlatnosciNierozliczone)
					return "CAST(0 as decimal(15,2))";

				return "BZx_Kwota";
			}
		}

		[Localizable(false)]
		private string NazwaExpression
		{
			// SPACE(SIGN(LEN(x))) adds one space only before a non-empty part, so 'Alfa', '' and
			// 'Beta' give 'Alfa Beta'.
			get { return "Knt_Nazwa1 + SPACE(SIGN(LEN(Knt_Nazwa2))) + Knt_Nazwa2 + SPACE(SIGN(LEN(Knt_Nazwa3))) + Knt_Nazwa3"; }
		}

		[Localizable(false)]
		private string UlicaExpression
		{
			// A non-empty Knt_NrLokalu gives a result such as 'Polna 5/3'; otherwise the house
			// number follows a space only when it is present.
			get { return "case when Knt_NrLokalu <> '' then Knt_Ulica + ' ' + Knt_NrDomu + '/' + Knt_NrLokalu else Knt_Ulica + SPACE(SIGN(LEN(Knt_NrDomu))) + Knt_NrDomu end"; }
		}
	    #endregion

        [Localizable(false)]
        internal static string KodyJPKV7()
        {
            // FOR XML PATH joins the codes, each prefixed with '; ', and STUFF drops the first two
            // characters. Codes A and B give 'A; B', and no codes give NULL. Callers need
            // Knt_KntID in scope.
            return "(SELECT STUFF((SELECT '; ' + KV7_Kod FROM CDN.DokKodyJPKV7 JOIN CDN.KodyJPKV7 ON DKV7_KV7ID = KV7_KV7ID WHERE DKV7_ParentTyp = 0 " +
                   "AND DKV7_ParentID = Knt_KntID FOR XML PATH('')) , 1, 2, ''))";
        }

        protected override string CreateAttributeExpressionField(int attributeId)
        {
            return "KnA_WartoscTxt";
        }

        protected override string CreateAttributeExpressionFrom(int attributeId)
        {
            return "CDN.KntAtrybuty";
        }

        protected override string CreateAttributeExpressionWhere(int attributeId)
        {
            // Correlates the value to the outer contractor by id and PodmiotTyp, for the given
            // attribute definition id.
            return string.Format("KnA_PodmiotId = Knt_KntId AND KnA_PodmiotTyp = Knt_PodmiotTyp AND KnA_DeAId = {0}", attributeId);
        }

        public bool FiltrujOsoby
	    {
            get { return filtrujOsoby; }
            set { filtrujOsoby = value; }
	    }
		/// <summary>
		/// Read when From is built, so it must be set before the query is generated.
		/// </summary>
		private bool czyWybranaWaluta;
	    public bool CzyWybranaWaluta
	    {
            get { return czyWybranaWaluta; }
            set { czyWybranaWaluta = value; }
	    }

	    public PlatnosciNierozliczoneFilterValues PlatnosciFilterValues
	    {
	        get
	        {
	            return platnosciFilterValues;
	        }
            set
            {
                platnosciFilterValues = value;
                // Registers Knt_Kwota again so that it follows the new filter.
                AddExpression(NierozliczoneNaleznosciExpression, "Knt_Kwota", false);
            }
	    }

		public bool PlatnosciNierozliczone
		{
			get { return platnosciFilterValues.NierozliczonePlatnosciTakNie; }
		}

		[Localizable(false)]
		private string PlatnosciNierozliczoneTable
		{
			get
			{
				// An empty suffix sums BZd_Kwota and BZd_KwotaRoz; the suffix 'Sys' sums their Sys
				// variants.
				var PreKwota = CzyWybranaWaluta ? "" : "Sys";

				// The CASE stays open after THEN 0 and is closed by the ELSE branches below, so a
				// matching ban row zeroes that row's amount.
				var sqlPodstBnkZdarzenia = SprawdzLicencje()
					? string.Format("CASE WHEN EXISTS(SELECT * FROM cdn.BnkRachZakazy WHERE BRZ_OpeID = {0} AND BRZ_BRaID = BZx_BRaID AND BRZ_RachL = 1 AND BRZ_RachP = 1 AND BRZ_RachZ = 1 AND BRZ_RachR = 1 AND BRZ_RachU = 1 AND BRZ_RapD = 1 AND BRZ_RapP = 1 AND BRZ_RapZ = 1 AND BRZ_RapU = 1 AND BRZ_ZdarzD = 1 AND BRZ_ZdarzP = 1 AND BRZ_ZdarzZ = 1 AND BRZ_ZdarzU = 1 AND BRZ_ZapD = 1 AND BRZ_ZapP = 1 AND BRZ_ZapZ = 1 AND BRZ_ZapU = 1 ) THEN 0",Context.LoginData.OperatorId)
					: string.Format("CASE WHEN EXISTS(SELECT * FROM cdn.BnkRachZakazy WHERE BRZ_OpeID = {0} AND BRZ_BRaID = BZx_BRaID) THEN 0",Context.LoginData.OperatorId);
				// Replacing BZx_ lets one template serve both tables; for example, BZx_BRaID
				// becomes BZd_BRaID or BZp_BRaID.
				var warunekBnkZdarzenia = sqlPodstBnkZdarzenia.Replace("BZx_", "BZd_");
				var warunekBnkZapisy = sqlPodstBnkZdarzenia.Replace("BZx_", "BZp_");
				
				// Unions per-row amounts from BnkZdarzenia and BnkZapisy, each restricted by its
				// filter text from PlatnosciFilterValues, then sums them per contractor. An event
				// with Kwota 100 and KwotaRoz 40 plus an entry with 25 remaining gives BZx_Kwota
				// 85.
				var sqlwarunkitnzapisy = new StringBuilder(" SELECT BZx_KntId, SUM (Knt_Kwota2) as BZx_Kwota FROM ");

				sqlwarunkitnzapisy.Append(string.Format(" (SELECT BZd_PodmiotId As BZx_KntId, {0} ELSE (BZd_Kwota{1} - BZd_KwotaRoz{1}) END As Knt_Kwota2 FROM CDN.BnkZdarzenia ", warunekBnkZdarzenia, PreKwota));
				sqlwarunkitnzapisy.AppendFormat(" WHERE BZd_PodmiotTyp=1 AND BZd_Rozliczono=1 AND {0}", PlatnosciFilterValues.BnkZdarzeniaFilter);

				sqlwarunkitnzapisy.Append(" UNION ALL ");

				sqlwarunkitnzapisy.Append(string.Format(" SELECT BZp_PodmiotId As BZx_KntId, {0} ELSE (BZp_Kwota{1} - BZp_KwotaRoz{1}) END As Knt_Kwota2 FROM CDN.BnkZapisy", warunekBnkZapisy, PreKwota));
				sqlwarunkitnzapisy.AppendFormat(" WHERE BZp_PodmiotTyp=1 AND BZp_Rozliczono=1 AND {0}) As Kwoty", PlatnosciFilterValues.BnkZapisyFilter);
				sqlwarunkitnzapisy.Append(" GROUP BY BZx_KntId");

				// Only totals above NierozliczoneProgKwota remain, which narrows the join in From.
				if (platnosciFilterValues.NierozliczoneProgTakNie)
				{
					sqlwarunkitnzapisy.AppendFormat(" HAVING SUM (Knt_Kwota2) > {0}", platnosciFilterValues.NierozliczoneProgKwota.ToSQL());
				}

				return sqlwarunkitnzapisy.ToString();
			}
		}

		private bool SprawdzLicencje()
		{
		    // && binds tighter than ||, so this is true with the LcOferty licence, or in read-only
		    // mode with CRM in CurrentModules.
		    return Context.LicenseManager.HasLicense(Licensing.License.LcOferty) ||
		           Context.LoginData.ReadOnlyMode && Context.LoginData.CurrentModules.Contains(Module.CRM);
		}

		protected override void UpdateRequiredFields(IList<string> fields)
		{
			base.UpdateRequiredFields(fields);
			fields.AddIfNotContains("Knt_Kod");
			fields.AddIfNotContains("Knt_Nazwa1");
			fields.AddIfNotContains("Knt_Grupa");
			fields.AddIfNotContains("Knt_Nieaktywny");
			fields.AddIfNotContains("Knt_NadID");
			fields.AddIfNotContains("Knt_Nip");
			fields.AddIfNotContains("KRD_Status");
			fields.AddIfNotContains("KRD_Monitoring");
			fields.AddIfNotContains("JestPrzeterminowanaNaleznosc");
			fields.AddIfNotContains("JestPrzeterminowaneZobowiazanie");
		}
        
		protected override string[] DefaultSorting
		{
			get
			{
				return new[] { 
					"Knt_Kod" 
				}
				;
			}
		}
	}
}
