/*
 * Lists the headers in CDN.KompensatyNag. A left outer join to CDN.PodmiotyView adds the party
 * name, so headers without a matching party still appear with a null POD_Nazwa1. The list is
 * sorted by number string and then number, and it adds computed currency, export and flag columns.
 */
using Optima.Common.Helpers;
using System.Collections.Generic;

namespace Optima.Common.DataAccess.KasaBank
{
  public class KPNListaDataProvider : ListDataProviderBase
  {
    /// <summary>
    /// Sorting on the string part and then the numeric part orders documents within each numbering
    /// series.
    /// </summary>
    private readonly string[] defaultSorting = new string[] { "KPN_NumerString", "KPN_NumerNr" };

    public KPNListaDataProvider(IDataContext dataContext) : base(dataContext)
    {
      KeyField = "KPN_KPNID";
      AddFields(new string[] { "KPN_NumerPelny", "KPN_NumerString", "KPN_NumerNr", "KPN_DataDok",
                                "KPN_Kategoria", "KPN_Waluta", "KPN_PodmiotID", "KPN_PodmiotTyp", "POD_Nazwa1",
                                "KPN_DekID", "KPN_PreDekId", "KPN_Opis", "KPN_RazemKwotaRoz" });
      // An empty KPN_Waluta falls back to the system currency symbol. That symbol is read once,
      // here in the constructor.
      AddExpression("CASE WHEN KPN_Waluta<>'' THEN KPN_Waluta ELSE " + Context.OptimaAccess.SystemCurrencySymbol.ToSql() + " END", "Waluta");
      // Yields 'E' when an export timestamp exists and an empty string otherwise.
      AddExpression("CASE WHEN KPN_TS_Export Is Not NULL THEN 'E' ELSE '' END", "exprE");
      // Yields 'Tak' when KPN_PreDekId is set and an empty string when it is null.
      AddExpression("CASE WHEN KPN_PreDekId IS NULL THEN '' ELSE 'Tak' END", "KPN_PRED");
    }

    protected override string From
    {
      get
      {
        return "CDN.KompensatyNag A LEFT OUTER JOIN CDN.PodmiotyView B ON B.POD_PodmiotTyp = A.KPN_PodmiotTyp AND B.POD_PodID = A.KPN_PodmiotID";
      }
    }

    protected override string[] DefaultSorting
    {
      get
      {
        return defaultSorting;
      }
    }

    protected override void UpdateRequiredFields(IList<string> fields)
    {
      base.UpdateRequiredFields(fields);
      // These columns are always loaded, even when the caller's column list omits them.
      fields.AddIfNotContains("KPN_DekID");
      fields.AddIfNotContains("KPN_NumerPelny");
      fields.AddIfNotContains("KPN_PreDekId");
    }
  }
}
