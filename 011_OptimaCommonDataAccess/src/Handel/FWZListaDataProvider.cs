/*
 * Defines one list of documents from CDN.TraNag, limited by a fixed document-type filter. The
 * constructor registers the key, the plain columns and the computed SQL columns. The overrides
 * supply the joined FROM text, the fixed filter, the default sort, the summary filter and the
 * columns that must always load. Computed columns use the aliases A, B, C and Pod declared in
 * From, so the joins and the expressions must change together.
 */
using System.Collections.Generic;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Handel
{
    public class FWZListaDataProvider : HaMagListaDataProvider
    {
        /// <summary>
        /// The default sort goes by number prefix, then numeric part, then cancellation flag. The
        /// same array instance is returned on every call.
        /// </summary>
        private readonly string[] defaultSortFields = { "TrN_NumerString", "TrN_NumerNr", "TrN_Anulowany" };

        /// <summary>
        /// Pairs the condition Trn_Anulowany = 0 with the Trn_Anulowany column. One instance is
        /// built per provider and returned by the SummaryFilter override.
        /// </summary>
        private readonly SummaryFilter summaryFilter = new SummaryFilter("Trn_Anulowany = 0", "Trn_Anulowany");

        #region Constructors

        public FWZListaDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
            KeyField = "TRN_Trnid";
            // KAT_Kodszczegol and MAG_Symbol are not TraNag columns. They resolve through the B
            // and C joins in From, so removing a join breaks these fields.
            AddFields(
                "TRN_Numerpelny",
                "TRN_Numerobcy",
                "TRN_Datadok",
                "TRN_Datawys",
                "TRN_Podnazwa1",
                "TRN_Podnazwa2",
                "TRN_Podnazwa3",
                "TRN_Podmiasto",
                "TRN_Opis",
                "TRN_Razemnetto",
                "TRN_Razembrutto",
                "TRN_Razemvat",
                "TrN_StatusInt",
                "TRN_Bufor",
                "TRN_Vanid",
                "TRN_Rodzaj",
                "TRN_Dekid",
                "TRN_TS_Export",
                "TrN_PodAdres2",
                "TrN_PodUlica",
                "TRN_Korekta",
                "TRN_Typdokumentu",
                "TRN_Numerstring",
                "TRN_Numernr",
                "TRN_Anulowany",
                "TrN_ZwrID",
                "TRN_Podid",
                "TRN_Podmiottyp",
                "TRN_Katid",
                "TRN_Magzrdid",
                "KAT_Kodszczegol",
                "MAG_Symbol",
                "TrN_PreDekId",
                "TrN_TS_Wydr",
                "TrN_TS_Zatw",
                "TrN_PodNipE",
                "TrN_PodNipKraj",
                "TrN_RycID",
                "TrN_KPRID"
                );

            AddExpression("Pod.Pod_Kod", "Knt_PodKod");
            // SIGN(LEN(x)) is 1 for a non-empty part and 0 for an empty one, so a space is
            // inserted only before parts that have text. For example, 'Alfa', 'Beta', '' gives
            // 'Alfa Beta' with no trailing space.
            AddExpression("Trn_PodNazwa1 + SPACE(SIGN(LEN(Trn_PodNazwa2))) + Trn_PodNazwa2 + SPACE(SIGN(LEN(Trn_PodNazwa3))) + Trn_PodNazwa3", "Trn_PodNazwa");
            // Falls back to the operator code when the stored surname is an empty string.
            AddExpression("case when TrN_OpeWydrNazwisko = '' then TrN_OpeWydrKod else TrN_OpeWydrNazwisko end", "TrN_OpeWydrNazwisko");
            AddExpression("case when TrN_OpeZatwNazwisko = '' then TrN_OpeZatwKod else TrN_OpeZatwNazwisko end", "TrN_OpeZatwNazwisko");
            AddExpression(KodyJPKV7(), "KodyJPKV7");
            // Strips hyphens, so '12-34' becomes '1234'. The result is exposed as TrN_PodNip,
            // while the raw TrN_PodNipE stays in the field list.
            AddExpression("REPLACE(TrN_PodNipE, '-', '')", "TrN_PodNip");
        }
        #endregion Constructors
        #region Methods

        #region Overrides

        protected override string From
        {
            get
            {
                // LEFT OUTER joins keep documents that have no category, warehouse or subject. The
                // subject join matches id and type together, so an equal id of another subject
                // type is not joined.
                return @"CDN.TraNag A
                    LEFT OUTER JOIN CDN.Kategorie B ON B.KAT_Katid = A.TRN_Katid 
                    LEFT OUTER JOIN CDN.Magazyny C ON C.MAG_Magid = A.TRN_Magzrdid
                    LEFT OUTER JOIN CDN.PodmiotyView Pod ON Pod.Pod_PodId = A.TrN_PodId AND A.Trn_PodmiotTyp = Pod.Pod_PodmiotTyp";
            }
        }

        protected override string MandatoryFilter
        {
            get
            {
                return "TrN_TypDokumentu = 321";
            }
        }

        protected override string[] DefaultSorting
        {
            get
            {
                return defaultSortFields;
            }
        }

        protected override SummaryFilter SummaryFilter
        {
            get
            {
                return summaryFilter;
            }
        }

        protected override void UpdateRequiredFields(IList<string> fields)
        {
            // The base adds its fields first, and these columns are then appended to the caller's
            // list so they load with every query.
            base.UpdateRequiredFields(fields);
            #region pola edytory

            fields.AddIfNotContains("TrN_ZwrID");
            fields.AddIfNotContains("TrN_Rodzaj");
            fields.AddIfNotContains("TrN_Bufor");
            fields.AddIfNotContains("TrN_VaNId");
            fields.AddIfNotContains("TrN_DekId");
            fields.AddIfNotContains("TrN_TS_Export");
            fields.AddIfNotContains("TrN_RazemNetto");
            fields.AddIfNotContains("TrN_Anulowany");

            #endregion

            fields.AddIfNotContains("TrN_NumerNr");
            fields.AddIfNotContains("TrN_NumerString");
            fields.AddIfNotContains("TrN_StatusInt");
            fields.AddIfNotContains("TrN_Korekta");
            fields.AddIfNotContains("TrN_MagZrdId");
            fields.AddIfNotContains("TrN_PreDekId");
            fields.AddIfNotContains("TrN_RycID");
            fields.AddIfNotContains("TrN_KPRID");
        }

        /// <summary>
        /// FOR XML PATH('') concatenates '; ' + code over every linked code, and STUFF(…, 1, 2, '')
        /// removes the first two characters. Codes A and B give '; A; B' and then 'A; B'. The
        /// subquery correlates on the outer TrN_TrNID and yields NULL when no code is linked.
        /// </summary>
        internal static string KodyJPKV7()
        {
            return
                "(SELECT STUFF((SELECT '; ' + KV7_Kod FROM CDN.DokKodyJPKV7 JOIN CDN.KodyJPKV7 ON DKV7_KV7ID = KV7_KV7ID WHERE DKV7_ParentTyp = 1 AND DKV7_ParentID = TrN_TrNID FOR XML PATH('')) , 1, 2, ''))";
        }
        #endregion Overrides
        #endregion Methods
    }
}
