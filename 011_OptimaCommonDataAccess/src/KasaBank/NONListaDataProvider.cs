/*
 * Lists CDN.NotyOdsNag headers together with the subject name from CDN.PodmiotyView, keyed by
 * NON_NONID and sorted by number series and then number. Amount columns are exposed as computed
 * aliases that turn zero into null. The currency alias falls back to the system currency symbol.
 * The sum, count, max and min overrides replace the defaults for the four amount aliases with
 * expressions that ignore rows whose NON_Bufor is -1. Any other field falls through to the base
 * implementation.
 */
using Optima.Common.DataAccess.ProviderResources;
using Optima.Common.Helpers;
using System.Collections.Generic;

namespace Optima.Common.DataAccess.KasaBank
{
  public class NONListaDataProvider : ListDataProviderBase
  {
    private readonly string[] sorted;

    public NONListaDataProvider(IDataContext dataContext)
      : base(dataContext)
    {
      this.sorted = new string[2]
      {
        "NON_NumerString",
        "NON_NumerNr"
      };
      this.KeyField = "NON_NONID";
      this.AddFields("NON_NumerPelny", "NON_NumerString", "NON_NumerNr", "NON_DataDok", "NON_Bufor", "NON_DekID", "NON_Kategoria", "NON_Uwagi", "NON_RazemKwota", "NON_RazemOdsetki", "NON_RazemKwotaSys", "NON_RazemOdsetkiSys", "NON_Waluta", "NON_PodmiotID", "NON_PodmiotTyp", "POD_Nazwa1", "NON_PreDekId");
      // Zero becomes null, so NON_RazemKwota of 0 shows as empty while 12.50 stays 12.50. Null
      // also keeps the row out of MAX and MIN over this alias.
      this.AddExpression("CASE WHEN NON_RazemKwota<>0 THEN NON_RazemKwota ELSE null END", "RazemKwota");
      this.AddExpression("CASE WHEN NON_RazemKwotaSys<>0 THEN NON_RazemKwotaSys ELSE null END", "RazemKwotaSys");
      this.AddExpression("CASE WHEN NON_RazemOdsetki<>0 THEN NON_RazemOdsetki ELSE null END", "RazemOdsetki");
      this.AddExpression("CASE WHEN NON_RazemOdsetkiSys<>0 THEN NON_RazemOdsetkiSys ELSE null END", "RazemOdsetkiSys");
      // An empty NON_Waluta falls back to the system currency symbol. That symbol is read and
      // converted with ToSql once, when the provider is constructed.
      this.AddExpression("CASE WHEN NON_Waluta<>'' THEN NON_Waluta ELSE " + ListDataProviderBase.Context.OptimaAccess.SystemCurrencySymbol.ToSql() + " END", "Waluta");
      // NON_PRED is 'Tak' when NON_PreDekId is not null and an empty string otherwise.
      this.AddExpression("CASE WHEN NON_PreDekId IS NULL THEN '' ELSE 'Tak' END", "NON_PRED");
    }

    protected override string From
    {
      get
      {
        // The LEFT OUTER JOIN keeps notes with no matching subject, and POD_Nazwa1 is then null. A
        // match needs both the subject type and the id to be equal.
        return "CDN.NotyOdsNag A LEFT OUTER JOIN CDN.PodmiotyView B ON B.POD_PodmiotTyp = A.NON_PodmiotTyp AND B.POD_PodID = A.NON_PodmiotID";
      }
    }

    protected override string[] DefaultSorting
    {
      get
      {
        return this.sorted;
      }
    }

    protected override void UpdateRequiredFields(IList<string> fields)
    {
      base.UpdateRequiredFields(fields);
      fields.AddIfNotContains<string>("NON_DekID");
      fields.AddIfNotContains<string>("NON_Bufor");
      fields.AddIfNotContains<string>("NON_NumerPelny");
      fields.AddIfNotContains<string>("NON_PreDekId");
    }

    public override SummaryExpression GetCustomSumExpression(string fieldName)
    {
      // Rows with NON_Bufor = -1 add 0 to the total. For example, rows of 100 (Bufor 0) and 50
      // (Bufor -1) sum to 100.
      if (fieldName == "RazemKwota")
        return new SummaryExpression("SUM(CASE WHEN NON_Bufor = -1 THEN 0 ELSE RazemKwota END)", new string[1]
        {
          "RazemKwota"
        });
      if (fieldName == "RazemKwotaSys")
        return new SummaryExpression("SUM(CASE WHEN NON_Bufor = -1 THEN 0 ELSE RazemKwotaSys END)", new string[1]
        {
          "RazemKwotaSys"
        });
      if (fieldName == "RazemOdsetki")
        return new SummaryExpression("SUM(CASE WHEN NON_Bufor = -1 THEN 0 ELSE RazemOdsetki END)", new string[1]
        {
          "RazemOdsetki"
        });
      if (fieldName == "RazemOdsetkiSys")
        return new SummaryExpression("SUM(CASE WHEN NON_Bufor = -1 THEN 0 ELSE RazemOdsetkiSys END)", new string[1]
        {
          "RazemOdsetkiSys"
        });
      // Any other field gets the base summary.
      return base.GetCustomSumExpression(fieldName);
    }

    public override SummaryExpression GetCustomCountExpression(string fieldName)
    {
      // The CASE gives null for rows with NON_Bufor = -1, and COUNT skips nulls, so those rows are
      // not counted.
      if (fieldName == "RazemKwota")
        return new SummaryExpression("COUNT(CASE WHEN NON_Bufor <> -1 THEN RazemKwota END)", new string[1]
        {
          "RazemKwota"
        });
      if (fieldName == "RazemKwotaSys")
        return new SummaryExpression("COUNT(CASE WHEN NON_Bufor <> -1 THEN RazemKwota END)", new string[1]
        {
          "RazemKwotaSys"
        });
      if (fieldName == "RazemOdsetki")
        return new SummaryExpression("COUNT(CASE WHEN NON_Bufor <> -1 THEN RazemKwota END)", new string[1]
        {
          "RazemOdsetki"
        });
      if (fieldName == "RazemOdsetkiSys")
        return new SummaryExpression("COUNT(CASE WHEN NON_Bufor <> -1 THEN RazemKwota END)", new string[1]
        {
          "RazemOdsetkiSys"
        });
      return base.GetCustomCountExpression(fieldName);
    }

    public override SummaryExpression GetCustomMaxExpression(string fieldName)
    {
      // The CASE has no ELSE, so it yields null when NON_Bufor is -1. MAX ignores nulls, so those
      // rows cannot set the maximum.
      if (fieldName == "RazemKwota")
        return new SummaryExpression("MAX(CASE WHEN NON_Bufor <> -1 THEN RazemKwota END)", new string[1]
        {
          "RazemKwota"
        });
      if (fieldName == "RazemKwotaSys")
        return new SummaryExpression("MAX(CASE WHEN NON_Bufor <> -1 THEN RazemKwotaSys END)", new string[1]
        {
          "RazemKwotaSys"
        });
      if (fieldName == "RazemOdsetki")
        return new SummaryExpression("MAX(CASE WHEN NON_Bufor <> -1 THEN RazemOdsetki END)", new string[1]
        {
          "RazemOdsetki"
        });
      if (fieldName == "RazemOdsetkiSys")
        return new SummaryExpression("MAX(CASE WHEN NON_Bufor <> -1 THEN RazemOdsetkiSys END)", new string[1]
        {
          "RazemOdsetkiSys"
        });
      return base.GetCustomMaxExpression(fieldName);
    }

    public override SummaryExpression GetCustomMinExpression(string fieldName)
    {
      // This uses the same exclusion as MAX. If every row has NON_Bufor = -1, the result is null.
      if (fieldName == "RazemKwota")
        return new SummaryExpression("MIN(CASE WHEN NON_Bufor <> -1 THEN RazemKwota END)", new string[1]
        {
          "RazemKwota"
        });
      if (fieldName == "RazemKwotaSys")
        return new SummaryExpression("MIN(CASE WHEN NON_Bufor <> -1 THEN RazemKwotaSys END)", new string[1]
        {
          "RazemKwotaSys"
        });
      if (fieldName == "RazemOdsetki")
        return new SummaryExpression("MIN(CASE WHEN NON_Bufor <> -1 THEN RazemOdsetki END)", new string[1]
        {
          "RazemOdsetki"
        });
      if (fieldName == "RazemOdsetkiSys")
        return new SummaryExpression("MIN(CASE WHEN NON_Bufor <> -1 THEN RazemOdsetkiSys END)", new string[1]
        {
          "RazemOdsetkiSys"
        });
      return base.GetCustomMinExpression(fieldName);
    }
  }
}
