/*
 * Lists CDN.TraNag documents that meet all three MandatoryFilter conditions: type 301, TrN_Korekta
 * not 4 and TrN_Bufor not -1. Each document is joined to PodmiotyView for its subject code. The
 * constructor registers the TrN_ columns plus two computed columns. The overrides supply the
 * source, the summary filter on Trn_Anulowany = 0 and a sort by number string, number and
 * Trn_Anulowany. UpdateRequiredFields keeps the key document columns fetched whatever the caller
 * selects.
 */
using Optima.Common.Helpers;
using System.Collections.Generic;

namespace Optima.Common.DataAccess.Handel
{
    public class DuplikatyFZListaDataProvider : ListDataProviderBase
    {
        public string SystemCurrencySymbol = string.Empty;

        #region summaryFilter
        /// <summary>
        /// Created once per instance and returned unchanged by the override below.
        /// </summary>
        private readonly SummaryFilter summaryFilter = new SummaryFilter("Trn_Anulowany = 0", "Trn_Anulowany");
        protected override SummaryFilter SummaryFilter => summaryFilter;
        #endregion

        public DuplikatyFZListaDataProvider(IDataContext dataContext) : base(dataContext)
        {
            KeyField = "TrN_TrNId";
            AddFields("TrN_NumerPelny", "TrN_DataDok", "TrN_DataOpe", "TrN_Termin",
                "TrN_PodNazwa1", "TrN_PodNazwa2", "TrN_PodNazwa3", "TrN_OdbNazwa1", "TrN_OdbNazwa2", "TrN_OdbNazwa3", "TrN_PodMiasto", "TrN_Opis",
                "TrN_RazemNetto", "TrN_RazemBrutto", "TrN_RazemVAT", "TrN_RazemNettoWal", "TrN_RazemBruttoWal", "TrN_RazemVATWal",
                "TrN_Bufor", "TrN_Fiskalna", "TrN_FaId", "TrN_Rodzaj", "TrN_StatusString",
                "TrN_DabId", "TrN_FiskalnaErr", "TrN_TypNB",
                "TrN_OFFPrawoDoAnulowania", "TrN_OFFPrawoDoFAPA", "TrN_StatusInt",
                "TrN_TypDokumentu", "TrN_NumerString", "TrN_NumerObcy", "TrN_NumerNr", "TrN_Anulowany",
                "TrN_PodUlica", "TrN_PodAdres2", "TrN_DataWys", "TrN_DataOpe",
                "TrN_ZwrID", "TrN_MagZrdId", "TrN_PodmiotTyp",
                "TrN_KatID", "TrN_Fiskalna", "TrN_FiskalnaErr", "Trn_Korekta",
                "TrN_IsNId", "TrN_TS_Export", "TrN_DekId", "TrN_VaNId",
                "TrN_PodNIPKraj", "TrN_PodNIPe", "TrN_PreDekId"
                );
            // Pod is the alias of the joined view, so Knt_PodKod is null for documents with no
            // matching subject row.
            AddExpression("Pod.Pod_Kod", "Knt_PodKod");
            // SPACE(SIGN(LEN(x))) yields one space for a non-empty part and none for an empty one,
            // so the three parts join without stray spaces. For example, 'Alfa', '' and 'Beta'
            // give 'Alfa' + '' + '' + ' ' + 'Beta' = 'Alfa Beta'.
            AddExpression("Trn_PodNazwa1 + SPACE(SIGN(LEN(Trn_PodNazwa2))) + Trn_PodNazwa2 + SPACE(SIGN(LEN(Trn_PodNazwa3))) + Trn_PodNazwa3", "Trn_PodNazwa");
        }

        /// <summary>
        /// The join matches both the subject id and its type, so a view row is used only when both
        /// agree. Documents without a match still appear through the left outer join.
        /// </summary>
        protected override string From =>
            $@"CDN.TraNag A LEFT OUTER JOIN CDN.PodmiotyView Pod ON Pod.Pod_PodId = A.TrN_PodId AND A.Trn_PodmiotTyp = Pod.Pod_PodmiotTyp";

        protected override string MandatoryFilter =>
            "TrN_TypDokumentu = 301 and TrN_Korekta != 4 and TrN_Bufor != -1";

        /// <summary>
        /// Cached in a field, so the same array is returned on every read of DefaultSorting.
        /// </summary>
        private readonly string[] defaultSorting = { "TrN_NumerString", "TrN_NumerNr", "TrN_Anulowany" };

        protected override string[] DefaultSorting =>
            defaultSorting;

        /// <summary>
        /// The base fields go in first, and each name below is then added only when it is missing,
        /// so none of them appears twice.
        /// </summary>
        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);

            fields.AddIfNotContains("TrN_Rodzaj");
            fields.AddIfNotContains("TrN_Bufor");
            fields.AddIfNotContains("TrN_VaNId");
            fields.AddIfNotContains("TrN_DekId");
            fields.AddIfNotContains("TrN_Anulowany");
            fields.AddIfNotContains("TrN_NumerNr");
            fields.AddIfNotContains("TrN_NumerString");
            fields.AddIfNotContains("TrN_OFFPrawoDoAnulowania");
            fields.AddIfNotContains("TrN_NumerPelny");
            fields.AddIfNotContains("TrN_RazemNetto");
            fields.AddIfNotContains("TrN_RazemBrutto");
        }
    }
}
