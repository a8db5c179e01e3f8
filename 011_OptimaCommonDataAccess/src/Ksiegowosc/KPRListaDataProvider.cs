/*
 * Defines the provider behind the KPR (revenue and expense book) list, plus shared lookups that
 * turn account and dictionary type codes into display texts. KPRListaDataProvider builds its query
 * from three parts. The constructor registers plain columns and SQL expressions, From supplies the
 * joined tables, and UpdateRequiredFields forces in the columns the list always needs.
 * NrKolumnySQL assembles the CASE expression that the constructor stores as NumerKolumny, so it is
 * evaluated once per instance. KsiegowoscOpisy holds static dictionaries that other providers read
 * while processing rows to fill text columns from integer type codes.
 */
namespace Optima.Common.DataAccess.Ksiegowosc
{
	#region using areas
	using System.Text;
	using Optima.Common.Helpers;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using Optima.Common.DataAccess.Properties;
	#endregion

	/// <summary>
	/// List provider over KPR entries keyed by KPR_KPRId; the base class combines the registered
	/// fields, expressions, From and SummaryFilter into the query.
	/// </summary>
	public class KPRListaDataProvider : ListDataProviderBase
	{
		#region Fields

		/// <summary>
		/// Built once in the constructor and handed out unchanged by the SummaryFilter override,
		/// from the condition KPR_Skreslony = 0 and the column name KPR_Skreslony.
		/// </summary>
		private readonly SummaryFilter summaryFilter;
		#endregion

		#region Constructors

		public KPRListaDataProvider(IDataContext dataContext)
			: base(dataContext)
		{					
			this.summaryFilter = new SummaryFilter("KPR_Skreslony = 0", "KPR_Skreslony");

			this.KeyField = "KPR_KPRId";

			// Kat_KodSzczegol and Zak_Symbol come from the left-joined Kategorie and Zaklady
			// tables in From, so they are NULL for entries with no category or no Zaklad row.
			this.AddFields("KPR_Lp",
						"KPR_DataOpe",
						"KPR_Dokument",
						"KPR_KntNazwa1",
						"KPR_Kategoria",
						"KPR_Bufor",
						"KPR_Skreslony",
						"KPR_Sprzedaz",
						"KPR_Pozostale",
						"KPR_Towary",
						"KPR_Uboczne",
						"KPR_Reklama",
						"KPR_Wynagrodz",
						"KPR_Inne",
						"KPR_Zaszlosci",
						"KPR_Uwagi",
						"KPR_RokMies",
						"KPR_PodID",
						"KPR_PodmiotTyp",
						"KPR_KatID",
						"Kat_KodSzczegol",
						"KPR_SpisZNatury",
						"KPR_DataGosp",
						"KPR_OpisKosztow",
						"KPR_Koszty_BiR",
						"KPR_ZakLp",
						"Zak_Symbol",
						"KPR_nrKSeF",
						"KPR_KntNipE",
						"KPR_KntNipKraj");

			// Bufor is tested before Skreslony, so a row with both flags set to 1 yields 'B'; a
			// row with neither yields 'Z'.
			this.AddExpression(@"
                            case
                              when kpr_bufor = 1 then 'B'
                              when kpr_skreslony = 1 then 'S'
                              else 'Z' 
                            end
                            ", "KPR_Stan");

			// Computed in SQL from the two revenue columns, e.g. KPR_Sprzedaz 100 and
			// KPR_Pozostale 20 give KPR_Przychod 120.
			this.AddExpression("KPR_Sprzedaz + KPR_Pozostale", "KPR_Przychod");
			// Adds exactly these five columns; KPR_Zaszlosci and KPR_Koszty_BiR are not part of
			// KPR_Rozchod.
			this.AddExpression("KPR_Towary + KPR_Uboczne + KPR_Reklama + KPR_Wynagrodz + KPR_Inne", "KPR_Rozchod");

            // The CASE text is built when the constructor runs and is stored as the NumerKolumny
            // expression.
            this.AddExpression(NrKolumnySQL, "NumerKolumny");
		}
		#endregion

		#region Overrides

		protected override string From
		{
			get
			{
				// Outer joins keep every ZapisyKPR row even when KPR_KatID or KPR_ZakID has no
				// matching Kategorie or Zaklady row.
				return "CDN.ZapisyKPR A LEFT OUTER JOIN CDN.Kategorie B ON B.Kat_KatID = A.KPR_KatID LEFT OUTER JOIN CDN.Zaklady C ON C.Zak_ZakID = A.KPR_ZakID ";
			}
		}

		/// <summary>
		/// After the base list is updated, these four columns are appended when missing, so they
		/// are always loaded whatever the caller selected; AddIfNotContains keeps the list free of
		/// duplicates.
		/// </summary>
		protected override void UpdateRequiredFields(IList<string> fields)
		{
			base.UpdateRequiredFields(fields);

			fields.AddIfNotContains("KPR_Bufor");
			fields.AddIfNotContains("KPR_Skreslony");
			fields.AddIfNotContains("KPR_SpisZNatury");
			fields.AddIfNotContains("KPR_DataOpe");
		}

		protected override SummaryFilter SummaryFilter
		{
			get
			{
				return this.summaryFilter;
			}
		}

        /// <summary>
        /// Returns an SQL CASE that labels a row by which single amount column it uses. Each WHEN
        /// branch requires exactly one of the nine amount columns to be non-zero and all the others
        /// to be zero. A row with two non-zero amounts, all amounts zero, or a NULL in any tested
        /// column matches no branch and yields '*'.
        /// </summary>
        [System.ComponentModel.Localizable(false)]
        private string NrKolumnySQL
        {
            get
            {
                // 1250 is only the initial buffer capacity; the StringBuilder grows if the text is
                // longer.
                StringBuilder sb = new StringBuilder(1250);
                sb.Append("CASE WHEN KPR_Sprzedaz <> 0 AND ");
                sb.Append("KPR_Pozostale = 0 AND ");
                sb.Append("KPR_Towary = 0 AND ");
                sb.Append("KPR_Uboczne = 0 AND ");
                sb.Append("KPR_Reklama = 0 AND ");
                sb.Append("KPR_Wynagrodz = 0 AND ");
                sb.Append("KPR_Inne = 0 AND ");
                sb.Append("KPR_Zaszlosci = 0 AND ");
                sb.Append("KPR_Koszty_BiR = 0 ");
                // Inside each branch, the label also depends on whether KPR_DataOpe falls before a
                // fixed date literal: for example, a row with only KPR_Sprzedaz non-zero gets '7'
                // before that date and '9' from it on.
                sb.Append("THEN CASE WHEN KPR_DataOpe < '20260101' THEN '7' ELSE '9' END ");

                sb.Append("WHEN KPR_Sprzedaz = 0 AND ");
                sb.Append("KPR_Pozostale <> 0 AND ");
                sb.Append("KPR_Towary = 0 AND ");
                sb.Append("KPR_Uboczne = 0 AND ");
                sb.Append("KPR_Reklama = 0 AND ");
                sb.Append("KPR_Wynagrodz = 0 AND ");
                sb.Append("KPR_Inne = 0 AND ");
                sb.Append("KPR_Zaszlosci = 0 AND ");
                sb.Append("KPR_Koszty_BiR = 0 ");
                sb.Append("THEN CASE WHEN KPR_DataOpe < '20260101' THEN '8' ELSE '10' END ");

                sb.Append("WHEN KPR_Sprzedaz = 0 AND ");
                sb.Append("KPR_Pozostale = 0 AND ");
                sb.Append("KPR_Towary <> 0 AND ");
                sb.Append("KPR_Uboczne = 0 AND ");
                sb.Append("KPR_Reklama = 0 AND ");
                sb.Append("KPR_Wynagrodz = 0 AND ");
                sb.Append("KPR_Inne = 0 AND ");
                sb.Append("KPR_Zaszlosci = 0 AND ");
                sb.Append("KPR_Koszty_BiR = 0 ");
                // Trace: with KPR_Towary = 50 and every other amount 0, the first two branches
                // fail on KPR_Sprzedaz and KPR_Pozostale, and this one matches, giving '10' or
                // '12' depending on KPR_DataOpe.
                sb.Append("THEN CASE WHEN KPR_DataOpe < '20260101' THEN '10' ELSE '12' END ");

                sb.Append("WHEN KPR_Sprzedaz = 0 AND ");
                sb.Append("KPR_Pozostale = 0 AND ");
                sb.Append("KPR_Towary = 0 AND ");
                sb.Append("KPR_Uboczne <> 0 AND ");
                sb.Append("KPR_Reklama = 0 AND ");
                sb.Append("KPR_Wynagrodz = 0 AND ");
                sb.Append("KPR_Inne = 0 AND ");
                sb.Append("KPR_Zaszlosci = 0 AND ");
                sb.Append("KPR_Koszty_BiR = 0 ");
                sb.Append("THEN CASE WHEN KPR_DataOpe < '20260101' THEN '11' ELSE '13' END ");

                sb.Append("WHEN KPR_Sprzedaz = 0 AND ");
                sb.Append("KPR_Pozostale = 0 AND ");
                sb.Append("KPR_Towary = 0 AND ");
                sb.Append("KPR_Uboczne = 0 AND ");
                sb.Append("KPR_Reklama = 0 AND ");
                sb.Append("KPR_Wynagrodz <> 0 AND ");
                sb.Append("KPR_Inne = 0 AND ");
                sb.Append("KPR_Zaszlosci = 0 AND ");
                sb.Append("KPR_Koszty_BiR = 0 ");
                sb.Append("THEN CASE WHEN KPR_DataOpe < '20260101' THEN '12' ELSE '14' END ");

                sb.Append("WHEN KPR_Sprzedaz = 0 AND ");
                sb.Append("KPR_Pozostale = 0 AND ");
                sb.Append("KPR_Towary = 0 AND ");
                sb.Append("KPR_Uboczne = 0 AND ");
                sb.Append("KPR_Reklama = 0 AND ");
                sb.Append("KPR_Wynagrodz = 0 AND ");
                sb.Append("KPR_Inne <> 0 AND ");
                sb.Append("KPR_Zaszlosci = 0 AND ");
                sb.Append("KPR_Koszty_BiR = 0 ");
                sb.Append("THEN CASE WHEN KPR_DataOpe < '20260101' THEN '13' ELSE '15' END ");

                sb.Append("WHEN KPR_Sprzedaz = 0 AND ");
                sb.Append("KPR_Pozostale = 0 AND ");
                sb.Append("KPR_Towary = 0 AND ");
                sb.Append("KPR_Uboczne = 0 AND ");
                sb.Append("KPR_Reklama = 0 AND ");
                sb.Append("KPR_Wynagrodz = 0 AND ");
                sb.Append("KPR_Inne = 0 AND ");
                sb.Append("KPR_Zaszlosci <> 0 AND ");
                sb.Append("KPR_Koszty_BiR = 0 ");
                sb.Append("THEN CASE WHEN KPR_DataOpe < '20260101' THEN '15' ELSE '17' END ");

                sb.Append("WHEN KPR_Sprzedaz = 0 AND ");
                sb.Append("KPR_Pozostale = 0 AND ");
                sb.Append("KPR_Towary = 0 AND ");
                sb.Append("KPR_Uboczne = 0 AND ");
                sb.Append("KPR_Reklama = 0 AND ");
                sb.Append("KPR_Wynagrodz = 0 AND ");
                sb.Append("KPR_Inne = 0 AND ");
                sb.Append("KPR_Zaszlosci = 0 AND ");
                sb.Append("KPR_Koszty_BiR <> 0 ");
                sb.Append("THEN CASE WHEN KPR_DataOpe < '20260101' THEN '16' ELSE '18' END ");

                // Reached when no single-column branch matches, for example KPR_Towary 10 together
                // with KPR_Inne 5.
                sb.Append("ELSE '*' ");
                sb.Append("END");

                return sb.ToString();
            }
        }
        #endregion
	}

	#region Local Classes

	[SuppressMessage("Microsoft.Reliability", "CA2002:DoNotLockOnObjectsWithWeakIdentity",
		Justification = "Exact object type is known -> no potential of deadlock")]
	[SuppressMessage("Microsoft.Reliability", "CA2003:DoNotLockOnObjectsWithWeakIdentity",
		Justification = "Exact object type is known -> no potential of deadlock")]
	public static class KsiegowoscOpisy
	{
		/// <summary>
		/// Integer codes 1 to 7; ProcessRow in the account providers casts Acc_TypKonta to this
		/// enum.
		/// </summary>
		public enum ListaKontTyp
		{
			Aktywa = 1,
			Pasywa = 2,
			AktywaPasywa = 3,
			Przychody = 4,
			Koszty = 5,
			Pozabilansowe = 6,
			PrzychodyKoszty = 7,
		};


		/// <summary>
		/// Short type names per account type; all seven enum values have an entry.
		/// </summary>
		public static Dictionary<ListaKontTyp, string> typKonta = new Dictionary<ListaKontTyp, string>
			{
					{ListaKontTyp.Aktywa, Resources.ListaKontResources.Aktywa},
					{ListaKontTyp.Pasywa, Resources.ListaKontResources.Pasywa},
					{ListaKontTyp.AktywaPasywa,  Resources.ListaKontResources.AktywaPasywa},
					{ListaKontTyp.Przychody,  Resources.ListaKontResources.Przychody},
					{ListaKontTyp.Koszty,  Resources.ListaKontResources.Koszty},
					{ListaKontTyp.PrzychodyKoszty,  Resources.ListaKontResources.PrzychodyKoszty},
					{ListaKontTyp.Pozabilansowe,  Resources.ListaKontResources.Pozabilansowe},
			};

		/// <summary>
		/// Same keys as typKonta, but AktywaPasywa and PrzychodyKoszty map to different resource
		/// texts. The account providers use this dictionary for sTypKontaTxt.
		/// </summary>
		public static Dictionary<ListaKontTyp, string> opisKonta = new Dictionary<ListaKontTyp, string>
			{
				{ListaKontTyp.Aktywa, Resources.ListaKontResources.Aktywa},
				{ListaKontTyp.Pasywa, Resources.ListaKontResources.Pasywa},
				{ListaKontTyp.AktywaPasywa,  Resources.ListaKontResources.AktywnoPasywne},
				{ListaKontTyp.Przychody,  Resources.ListaKontResources.Przychody},
				{ListaKontTyp.Koszty,  Resources.ListaKontResources.Koszty},
				{ListaKontTyp.PrzychodyKoszty,  Resources.ListaKontResources.PrzychodowoKosztowe},
				{ListaKontTyp.Pozabilansowe, Resources.ListaKontResources.Pozabilansowe},
				};

		/// <summary>
		/// Keyed by plain int rather than an enum; there is no entry for 4, so looking up that key
		/// through the indexer throws KeyNotFoundException.
		/// </summary>
		public static Dictionary<int, string> typSlownika = new Dictionary<int, string>
        {
                {1, Resources.ListaSlownikowResource.Kontrahenci},
                {2, Resources.ListaSlownikowResource.Banki},
                {3, Resources.ListaSlownikowResource.PracownicyWspolnicy},
                {5, Resources.ListaSlownikowResource.Urzedy},
                {6, Resources.ListaSlownikowResource.SrodkiTrwale},
                {7, Resources.ListaSlownikowResource.Towary}
        };

	}
	#endregion
}
