/*
 * Shared base for service order list queries over SrZ_ columns, keyed by SrZ_SrZId and sorted by
 * number string, then number. The constructor reads a company currency code once, registers plain
 * columns, and adds SQL expressions for currency, planned and actual time, principal and recipient
 * data, priority text, progress state text and the handling operator. Subclasses supply From,
 * which has to make SrU_Kod, Kat_KodSzczegol, Mag_Symbol and DeT_Kod resolvable because they are
 * selected here. Attribute filters are tied to orders through CreateAttributeExpressionWhere.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Optima.Common.DataAccess.Common;
using Optima.Common.DataAccess.Logistyka.Common;
using Optima.Common.DataAccess.Logistyka.Resources;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Logistyka
{
	public abstract class ZleceniaListaBaseDataProvider : Logistyka_ListDataProviderBaseWithAttributesExpressions
	{
        protected ZleceniaListaBaseDataProvider(IDataContext dataContext)
            : base(dataContext)
		{
		    var operatorHelper = new OperatorHelper(dataContext);
            // Reads the first three characters of Fir_Wartosc from the cdn.Firma row with
            // Fir_Numer = 3; the query runs on each construction and its result is fixed into the
            // Waluty expression below.
            string waluta = dataContext.SqlUtils.GetSqlString("SELECT SUBSTRING(Fir_Wartosc,1,3) FROM cdn.Firma WHERE Fir_Numer = 3", false);

			KeyField = "SrZ_SrZId";

			AddFields(
			    "SrZ_NumerString",
			    "SrZ_NumerNr",
                "SrZ_Bufor",
				"SrZ_NumerPelny",
				"SrZ_DokStatus",
				"SrZ_ZlecajacyNazwisko",
				"SrZ_WartoscNetto",
				"SrZ_WartoscBrutto",
				"SrZ_WartoscNettoDoFA",
				"SrZ_WartoscBruttoDoFA",
                "SrZ_WartoscNettoPLN",
                "SrZ_WartoscBruttoPLN",
                "SrZ_WartoscNettoDoFaPLN",
                "SrZ_WartoscBruttoDoFAPLN",
				"SrZ_PodmiotTyp",
				"SrZ_PodmiotId",
				"SrZ_PodMiasto",
				"SrZ_PodAdres2",
				"SrZ_Telefon",
				"SrZ_OdbiorcaTyp",
				"SrZ_OdbID",
				"SrZ_OdbMiasto",
				"SrZ_OdbAdres2",
                "SrZ_OdbTelefon",
                "SrZ_Priorytet",
                "SrZ_DataPrzyjecia",
                "SrZ_DataRealizacji",
                "SrZ_DataZamkniecia",
                "SrZ_Opis",
                "SrZ_ProwadzacyTyp",
                "SrZ_ProwadzacyId",
                "SrZ_Stan",
                "SrZ_CzasRealizacjiCzynnosci",
                "SrZ_DataDok",
                "SrZ_EtapId",
                "SrU_Kod",
                "Kat_KodSzczegol",
                "Mag_Symbol",
                "DeT_Kod"                               
				);

            AddExpression(Waluty(waluta), "SrZ_Waluta");
            AddExpression(PlanowanyCzasRealizacji, "PlanowanyCzasRealizacji");
            AddExpression(RzeczywistyCzasRealizacji, "RzeczywistyCzasRealizacji");
            AddExpression(KontrahentKod, "KontrahentKod");
            AddExpression(KontrahentNazwa, "Kontrahent");
            AddExpression(KontrahentUlica, "KontrahentUlica");
            AddExpression(OdbiorcaKod, "OdbiorcaKod");
            AddExpression(OdbiorcaNazwa, "Odbiorca");
            AddExpression(OdbiorcaUlica, "OdbiorcaUlica");            
            AddExpression(LogistykaOpisy.SqlPriorytet("SrZ_Priorytet"), "Priorytet");
            AddExpression(OpisStanu, "Realizacja");
            // The operator helper turns SrZ_ProwadzacyId into a SQL CASE that yields a per-row
            // operator value, with ItemsToShow.All passed as the selection.
            AddExpression(operatorHelper.SqlCaseForOpeId("SrZ_ProwadzacyId", ItemsToShow.All), "Prowadzacy");

		    EnableRowProcessing = true;	
		}

        protected override void UpdateRequiredFields(System.Collections.Generic.IList<string> fields)
        {
            base.UpdateRequiredFields(fields);

            // Added after the base class's own required fields; AddIfNotContains leaves existing
            // entries alone, so no name is duplicated. The two number parts are also the default
            // sort keys.
            fields.AddIfNotContains("SrZ_NumerString");
            fields.AddIfNotContains("SrZ_NumerNr");
            fields.AddIfNotContains("SrZ_Bufor");
            fields.AddIfNotContains("SrZ_PodmiotTyp");
            fields.AddIfNotContains("SrZ_PodmiotId");            
        }

        #region expressions

        [Localizable(false)]
        private static string OpisStanu
        {
            get
            {
                // Maps the three known SrZ_Stan values to localized resource text; the CASE has no
                // ELSE, so any other state yields NULL in the Realizacja column.
                return string.Format("CASE SrZ_Stan WHEN {0} THEN '{1}' WHEN {2} THEN '{3}' WHEN {4} THEN '{5}' END",
                            (int)ZlecenieStanRealizacji.Stan.Przyjete,
                            SerwisResources.StanPrzyjete,
                            (int)ZlecenieStanRealizacji.Stan.WRealizacji,
                            SerwisResources.StanWrealizacji,
                            (int)ZlecenieStanRealizacji.Stan.Zrealizowane,
                            SerwisResources.StanZrealizowane
                    );                         
            }
        }

        [Localizable(false)]
        private static string KontrahentKod
        {
            get { return "cdn.KodPodmiotu(SrZ_PodmiotTyp, SrZ_PodmiotId)"; }
        }

        [Localizable(false)]
        private static string KontrahentNazwa
        {
            // The three name parts are left-trimmed and joined with single spaces, so empty parts
            // still leave their separating spaces.
            get { return "LTRIM(SrZ_PodNazwa1) + SPACE(1) + LTRIM(SrZ_PodNazwa2) + SPACE(1) + LTRIM(SrZ_PodNazwa3)"; }
        }

        [Localizable(false)]
        private static string KontrahentUlica
        {
            // Street, a space, the house number, then '/' and the unit number only when the unit's
            // Len is non-zero; OdbiorcaUlica builds the recipient's street the same way.
            get { return "SrZ_PodUlica " + " + SPACE(1) + SrZ_PodNrDomu " + " + CASE Len(SrZ_PodNrLokalu) WHEN " + " 0 THEN '' ELSE " + "'/' + SrZ_PodNrLokalu END"; }
        }

        [Localizable(false)]
        private static string OdbiorcaKod
        {
            get { return "cdn.KodPodmiotu(SrZ_OdbiorcaTyp, SrZ_OdbId)"; }
        }

        [Localizable(false)]
        private static string OdbiorcaNazwa
        {
            get { return "LTRIM(SrZ_OdbNazwa1) + SPACE(1) + LTRIM(SrZ_OdbNazwa2) + SPACE(1) + LTRIM(SrZ_OdbNazwa3)"; }
        }

        [Localizable(false)]
        private static string OdbiorcaUlica
        {
            get { return "SrZ_OdbUlica " + " + SPACE(1) + SrZ_OdbNrDomu " + " + CASE Len(SrZ_OdbNrLokalu) WHEN " + " 0 THEN '' ELSE " + "'/' + SrZ_OdbNrLokalu END"; }
        }

        /// <summary>
        /// The actual time is the stored column as it is, while the planned time below is converted
        /// in SQL by cdn.TotalMinutes; both are public so other queries can reuse them.
        /// </summary>
        [Localizable(false)]
        public static string RzeczywistyCzasRealizacji
        {
            get { return "SrZ_CzasRealizacjiCzynnosci"; }
        }

        [Localizable(false)]
        public static string PlanowanyCzasRealizacji
        {
            get { return "cdn.TotalMinutes(SrZ_CzasRealizacji)"; }
        }

        [Localizable(false)]
        private static string Waluty(string waluta)
        {
            // Orders with an empty SrZ_Waluta show the currency code read in the constructor,
            // turned into a SQL literal by ToSql; any other value is shown unchanged.
            return "CASE SrZ_Waluta WHEN '' THEN " + waluta.ToSql() + " ELSE SrZ_Waluta END";
        }        
        
        #endregion

        protected override string[] DefaultSorting
        {
            get { return DefaultSortingFields; }
        }

        /// <summary>
        /// DefaultSorting returns this same array instance on every call.
        /// </summary>
        private readonly string[] DefaultSortingFields = new[] { "SrZ_NumerString", "SrZ_NumerNr" };

        protected override string CreateAttributeExpressionWhere(int attributeId)
        {
            // Correlates attribute rows to the current order by SrZ_SrZId and picks one attribute
            // definition; attributeId 7 gives 'DAt_SrZId = SrZ_SrZId AND DAt_DeAId = 7'.
            return string.Format("DAt_SrZId = SrZ_SrZId AND DAt_DeAId = {0}", attributeId);
        }
	}
}
