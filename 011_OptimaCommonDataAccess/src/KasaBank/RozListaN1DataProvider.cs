/*
 * Lists documents from CDN.DokumentyKBView, left-joined to cdn.PodmiotyView for the subject's code
 * and name parts, sorted by DKB_Termin. Besides the raw DKB_ columns, it exposes the aliases
 * DokTyp, DokID, NumerDok, PodTyp, PodID, PodAkronim, PodGlID and Termin, which match the columns
 * RozLista1DataProvider uses. It also adds display and open-amount expressions that depend on
 * document type and direction. Rows are keyed by a TypAndId built in ProcessRow from
 * DKB_TypDokumentuKB and DKB_DKBID. GetRowKey returns that key, and CreateKeyFilter turns it back
 * into a two-column filter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Optima.Common.DataAccess;
using Optima.Common.DataAccess.Querying;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.KasaBank
{
    public class RozListaN1DataProvider : ListDataProviderBase
    {
        private readonly string[] _defaultSorting;
        public RozListaN1DataProvider(IDataContext dataContext) : base(dataContext)
        {
            _defaultSorting = new[] { "DKB_Termin" };

            KeyFields = new[] { "DKB_TypDokumentuKB", "DKB_DKBID" };

            AddFields("DKB_DKBID", "DKB_TypDokumentuKB", "DKB_Numer", "DKB_DataDok", "DKB_Kwota", "DKB_KwotaSys", "DKB_Opis",
                      "DKB_Waluta", "DKB_PodmiotTyp", "DKB_PodmiotID", "Pod_Kod", "DKB_Kierunek", "DKB_Termin", "DKB_Rozliczono", "DKB_KwotaRoz", "DKB_DataRoz", "DKB_Wynagrodzenie");

            // Due dates on or after this date appear as NULL in TerminWysw.
            var termMax = new DateTime(2100, 01, 01);

            var today = Context.OptimaAccess.GlobalVariables.Today;

            AddExpression("DKB_TypDokumentuKB", "DokTyp");
            AddExpression("DKB_DKBID", "DokID");
            AddExpression("DKB_Numer", "NumerDok");
            AddExpression("DKB_PodmiotTyp", "PodTyp");
            AddExpression("DKB_PodmiotID", "PodID");
            AddExpression("Pod_Kod", "PodAkronim");
            AddExpression("Pod_GlID", "PodGlID");
            AddExpression("DKB_Termin", "Termin");
            AddExpression("CASE WHEN DKB_Termin Is Not Null AND DKB_Termin < " + termMax.ToSql(DataContext.ServerType) + " THEN DKB_Termin ELSE null END", "TerminWysw"); 
            // Only type 1 documents get PoTerminie. It is the positive day count from the working
            // day after DKB_Termin up to today, which is embedded at construction; otherwise it is
            // NULL.
            AddExpression("CASE WHEN DKB_TypDokumentuKB = 1 AND DATEDIFF(d, cdn.fn_GetWorkingDayAfter(DKB_Termin), " + today.ToSql(DataContext.ServerType) + ") > 0 THEN DATEDIFF(d, cdn.fn_GetWorkingDayAfter(DKB_Termin), " + today.ToSql(DataContext.ServerType) + ") ELSE null END", "PoTerminie");
            // SPACE(SIGN(LEN(x))) inserts one space only before a non-empty part. For example,
            // Pod_Nazwa1 'Alfa', Pod_Nazwa2 '' and Pod_Nazwa3 'Beta' give 'Alfa Beta'.
            AddExpression("Pod_Nazwa1 + SPACE(SIGN(LEN(Pod_Nazwa2))) + Pod_Nazwa2 + SPACE(SIGN(LEN(Pod_Nazwa3))) + Pod_Nazwa3", "PodmiotNazwa");
            // Type 1 with DKB_Kierunek 1, or type 2 with -1, goes to the Nal display columns; the
            // opposite pairs go to the Zob columns. For example, DKB_Kwota 500 with DKB_KwotaRoz
            // 200 shows 300 on one side and NULL on the other.
            AddExpression("CASE WHEN (DKB_TypDokumentuKB=1 AND DKB_Kierunek=1) OR (DKB_TypDokumentuKB=2 AND DKB_Kierunek=-1) THEN DKB_Kwota - DKB_KwotaRoz ELSE null END", "KwotaNalWysw");
            AddExpression("CASE WHEN (DKB_TypDokumentuKB=1 AND DKB_Kierunek=1) OR (DKB_TypDokumentuKB=2 AND DKB_Kierunek=-1) THEN DKB_KwotaSys - DKB_KwotaRozSys ELSE null END", "KwotaNalSysWysw");
            AddExpression("CASE WHEN (DKB_TypDokumentuKB=1 AND DKB_Kierunek=-1) OR (DKB_TypDokumentuKB=2 AND DKB_Kierunek=1) THEN DKB_Kwota - DKB_KwotaRoz ELSE null END", "KwotaZobWysw");
            AddExpression("CASE WHEN (DKB_TypDokumentuKB=1 AND DKB_Kierunek=-1) OR (DKB_TypDokumentuKB=2 AND DKB_Kierunek=1) THEN DKB_KwotaSys - DKB_KwotaRozSys ELSE null END", "KwotaZobSysWysw");
            // These two columns use the sign of DKB_Kierunek*DKB_Kwota rather than the direction
            // alone, and give 0 rather than NULL. As a result, for types 1 and 2 with non-null
            // values, the open amount lands in exactly one of KwotaNal and KwotaZob. For example,
            // type 1 with direction -1 and amount -100 gives a product of 100, so it counts as
            // KwotaNal.
            AddExpression("CASE WHEN (DKB_TypDokumentuKB=1 AND DKB_Kierunek*DKB_Kwota>0) OR (DKB_TypDokumentuKB=2 AND DKB_Kierunek*DKB_Kwota<=0) THEN DKB_Kwota - DKB_KwotaRoz ELSE 0 END", "KwotaNal"); // potrzebnies do przeliczenia średniego kursu rozliczenia w dokumencie rozrachunków
            AddExpression("CASE WHEN (DKB_TypDokumentuKB=1 AND DKB_Kierunek*DKB_Kwota<=0) OR (DKB_TypDokumentuKB=2 AND DKB_Kierunek*DKB_Kwota>0) THEN DKB_Kwota - DKB_KwotaRoz ELSE 0 END", "KwotaZob");

            EnableRowProcessing = true;
        }

        protected override string From
        {
            // The left join keeps documents with no matching subject; their Pod_ columns are NULL.
            get { return @"CDN.DokumentyKBView A LEFT OUTER JOIN cdn.PodmiotyView B ON B.Pod_PodmiotTyp = A.DKB_PodmiotTyp AND B.Pod_PodID = A.DKB_PodmiotID"; }
        }

        protected override string[] DefaultSorting => _defaultSorting;

        protected override void AddCustomColumns(DataTable table, IEnumerable<string> requiredFields, DataLoadContext context)
        {
            base.AddCustomColumns(table, requiredFields, context);

            // TypAndId is always added so that ProcessRow can fill it for every row.
            table.Columns.AddIfNotContains("TypAndId", typeof (TypAndId));
        }

        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            fields.AddIfNotContains("DKB_DKBID");
            fields.AddIfNotContains("DKB_TypDokumentuKB");
            fields.AddIfNotContains("NumerDok");
            fields.AddIfNotContains("DokTyp");
            fields.AddIfNotContains("DokID");
            fields.AddIfNotContains("PodTyp");
            fields.AddIfNotContains("PodID");
            fields.AddIfNotContains("PodAkronim");
            fields.AddIfNotContains("PodGlID");
            fields.AddIfNotContains("KwotaZob");
            fields.AddIfNotContains("KwotaNal");
            fields.AddIfNotContains("Termin");
            fields.AddIfNotContains("DKB_Rozliczono");
            fields.AddIfNotContains("DKB_DataRoz");
            fields.AddIfNotContains("DKB_KwotaRoz");
            fields.AddIfNotContains("DKB_Kierunek");
        }

        protected override void ProcessRow(ProcessRowEventArgs args)
        {
            base.ProcessRow(args);

            // The key is read from the raw DKB_ columns, which UpdateRequiredFields always adds.
            // Both must hold non-null ints for the casts to succeed.
            var dokTyp = (int)args.Row["DKB_TypDokumentuKB"];
            var dokId = (int) args.Row["DKB_DKBID"];
            args.Row["TypAndId"] = new TypAndId(dokTyp, dokId);
        }

        public override object GetRowKey(DataRow row)
        {
            // A null row gives a null key instead of throwing.
            if (row == null)
                return null;
            return row["TypAndId"];
        }
				
        protected override IFilterBuilder CreateKeyFilter(object value)
        {
            // Expects a TypAndId such as GetRowKey returns. The filter matches both ID and type
            // because together they form the key.
            var typAndId = (TypAndId)value;
            return DataContext.Where.Equals("DKB_DKBID", typAndId.Id).And.Equals("DKB_TypDokumentuKB", typAndId.Typ);
        }
    }
}
