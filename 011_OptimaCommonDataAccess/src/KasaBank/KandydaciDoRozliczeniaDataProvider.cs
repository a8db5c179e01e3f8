/*
 * Lists unsettled records from CDN.DokumentyKBView. Left joins bring in the party, bank account
 * and category, so records missing any of these still appear. Each row is keyed by a TypAndId
 * built from the document type and id. AddCustomColumns creates that column, ProcessRow fills it,
 * GetRowKey returns it and CreateKeyFilter turns it back into SQL. When KwotaDoRozl is among the
 * requested fields, ProcessRow also passes each row to the delegate set through
 * ProcessRowDelegateProp, so that delegate must be set before such a load.
 */
using Optima.Common.DataAccess.Querying;
using Optima.Common.Enums;
using Optima.Common.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Optima.Common.DataAccess.KasaBank
{
  public class KandydaciDoRozliczeniaDataProvider : ListDataProviderBase
  {
    public delegate void ProcessRowDelegate(DataRow row);

    private readonly string[] defaultSorting = new string[] { "DKB_Termin", "DKB_DKBID" };

    private ProcessRowDelegate processRowDelegate;

    /// <summary>
    /// Set-only. ProcessRow calls the delegate without a null check whenever KwotaDoRozl is
    /// requested.
    /// </summary>
    public ProcessRowDelegate ProcessRowDelegateProp { set { processRowDelegate = value; } }

    public KandydaciDoRozliczeniaDataProvider(IDataContext dataContext) : base(dataContext)
    {
      // Today's date is turned into an SQL literal once, here in the constructor, and PoTerminie
      // reuses it.
      var toSql = Context.OptimaAccess.GlobalVariables.Today.ToSql(DataContext.ServerType);
      KeyFields = new string[] { "DKB_TypDokumentuKB", "DKB_DKBID" };
      AddFields(new string[] { "DKB_TypDokumentuKB", "DKB_DKBID", "DKB_Numer", "DKB_NumerPelny", "DKB_Termin", "DKB_DataDok", "DKB_Kwota", "DKB_Kierunek", "DKB_KwotaRoz", "DKB_DataRoz", "DKB_Rozliczono", "DKB_Stan", "DKB_Waluta", "DKB_Wynagrodzenie", "DKB_Opis", "BRa_Symbol", "DKB_PodmiotTyp", "DKB_PodmiotID", "Pod_Kod", "Kat_KodSzczegol" });

      // 2100-01-01 acts as the placeholder for a missing due date, so TerminWysw is null for that
      // date and anything later.
      var nullDate = new DateTime(2100, 1, 1);
      AddExpression("DKB_TypDokumentuKB", "DokTyp");
      AddExpression("DKB_DKBID", "DokID");
      AddExpression("DKB_Termin", "Termin");
      AddExpression("CASE WHEN DKB_Termin Is Not Null AND DKB_Termin < " + nullDate.ToSql(DataContext.ServerType) + " THEN DKB_Termin ELSE null END", "TerminWysw");
      // Days overdue are computed only for KPBlankoWplata documents. Other types always get null.
      AddExpression("CASE WHEN DKB_TypDokumentuKB = " + (int)TypDokumentuKB.KPBlankoWplata + " AND DATEDIFF(d, cdn.fn_GetWorkingDayAfter(DKB_Termin), " + toSql + ") > 0 THEN DATEDIFF(d, cdn.fn_GetWorkingDayAfter(DKB_Termin), " + toSql + ") ELSE null END", "PoTerminie");
      AddExpression("DKB_Kwota - DKB_KwotaRoz", "KwotaDoRozl");
      AddExpression("DKB_PodmiotTyp", "PodTyp");
      AddExpression("DKB_PodmiotID", "PodID");
      AddExpression("Pod_GlID", "PodGlID");
      AddExpression("Pod_Kod", "PodAkronim");
      // SIGN(LEN(x)) is 1 for a non-empty part and 0 for an empty one, so a space is added only
      // before a part that has text. For example, 'Abc', 'Def' and '' give 'Abc Def'.
      AddExpression("Pod_Nazwa1 + SPACE(SIGN(LEN(Pod_Nazwa2))) + Pod_Nazwa2 + SPACE(SIGN(LEN(Pod_Nazwa3))) + Pod_Nazwa3", "PodNazwa");
      // Without this, ProcessRow is not called, and TypAndId and the delegate call are skipped.
      EnableRowProcessing = true;
      ReplaceFieldNamesWithExpressionsWhenApplyingDynamicFilter = true;
    }

    protected override string From
    {
      get
      {
        return "CDN.DokumentyKBView A LEFT OUTER JOIN cdn.PodmiotyView B ON B.Pod_PodmiotTyp = A.DKB_PodmiotTyp AND B.Pod_PodID = A.DKB_PodmiotID LEFT OUTER JOIN cdn.BnkRachunki C ON C.BRa_BRaID = A.DKB_BRaID LEFT OUTER JOIN cdn.Kategorie D ON D.Kat_KatID = A.DKB_KatID";
      }
    }

    protected override string MandatoryFilter
    {
      get
      {
        var baseMandatoryFilter = base.MandatoryFilter;
        // Only records with the NieRozliczono status are listed.
        var filter = "DKB_Rozliczono = " + (int)StatusRozliczenia.NieRozliczono;
        if (baseMandatoryFilter.IsNullOrDBNullOrStringEmpty())
          baseMandatoryFilter = filter;
        else
          baseMandatoryFilter = "(" + baseMandatoryFilter + ") AND (" + filter + ")";

        return baseMandatoryFilter;
      }
    }

    protected override string[] DefaultSorting
    {
      get
      {
        return defaultSorting;
      }
    }

    protected override void AddCustomColumns(DataTable table, IEnumerable<string> requiredFields, DataLoadContext context)
    {
      base.AddCustomColumns(table, requiredFields, context);
      // The column is created here so that ProcessRow has somewhere to store the composite key.
      table.Columns.AddIfNotContains("TypAndId", typeof(TypAndId));
    }

    protected override void UpdateRequiredFields(IList<string> fields)
    {
      base.UpdateRequiredFields(fields);
      // Type and id are always loaded because ProcessRow casts both, and the key relies on them.
      fields.AddIfNotContains("DKB_DKBID");
      fields.AddIfNotContains("DKB_TypDokumentuKB");
      fields.AddIfNotContains("DKB_Numer");
      fields.AddIfNotContains("DKB_NumerPelny");
      fields.AddIfNotContains("DKB_Opis");

      fields.AddIfNotContains("DokTyp");
      fields.AddIfNotContains("DokID");
      fields.AddIfNotContains("PodAkronim");
      fields.AddIfNotContains("PodNazwa");
      fields.AddIfNotContains("PodTyp");
      fields.AddIfNotContains("PodID");
      fields.AddIfNotContains("PodGlID");
      fields.AddIfNotContains("BRa_Symbol");
      fields.AddIfNotContains("Termin");

      fields.AddIfNotContains("DKB_DataDok");
      fields.AddIfNotContains("DKB_Kwota");
      fields.AddIfNotContains("DKB_KwotaRoz");
      fields.AddIfNotContains("DKB_DataRoz");
      fields.AddIfNotContains("DKB_Rozliczono");
      fields.AddIfNotContains("DKB_Stan");
      fields.AddIfNotContains("DKB_Kierunek");
    }

    protected override void ProcessRow(ProcessRowEventArgs args)
    {
      base.ProcessRow(args);
      // The direct int casts need both columns present and non-null, which UpdateRequiredFields
      // guarantees for presence.
      var typ = (int)args.Row["DKB_TypDokumentuKB"];
      var id = (int)args.Row["DKB_DKBID"];
      args.Row["TypAndId"] = new TypAndId(typ, id);

      // The delegate runs only when the open amount was requested, so loads that do not need it
      // skip the extra per-row work.
      if (args.RequiredFields.Contains("KwotaDoRozl"))
        processRowDelegate(args.Row);
    }

    public override Object GetRowKey(DataRow row)
    {
      // Returns the TypAndId value that ProcessRow stored, which is the composite key.
      return row["TypAndId"];
    }

    protected override IFilterBuilder CreateKeyFilter(object value)
    {
      var key = (TypAndId)value;
      // Reverses GetRowKey by matching on both id and type, because an id alone can repeat across
      // document types.
      return DataContext.Where.Equals("DKB_DKBID", key.Id).And.Equals("DKB_TypDokumentuKB", key.Typ);
    }
  }
}
