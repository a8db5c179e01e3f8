/*
 * Lists CDN.BnkDokNag headers with BDN_Typ 222, joined to the subject name, keyed by BDN_BDNID and
 * sorted by number series and then number. Two pairs of amount columns are exposed as aliases that
 * turn zero into null. The currency falls back to the system currency symbol. BDN_PRED shows the
 * yesU resource text when BDN_PreDekID is set. No summary overrides are defined here, so totals
 * come from the base class.
 */
using Optima.Common.DataAccess.ProviderResources;
using Optima.Common.Helpers;
using System.Collections.Generic;

namespace Optima.Common.DataAccess.KasaBank
{
  public class NZNListaDataProvider : ListDataProviderBase
  {
    private readonly string[] sorted;

    public NZNListaDataProvider(IDataContext dataContext)
      : base(dataContext)
    {
      this.sorted = new string[2]
      {
        "BDN_NumerString",
        "BDN_NumerNr"
      };
      this.KeyField = "BDN_BDNID";
      this.AddFields("BDN_NumerPelny", "BDN_NumerString", "BDN_NumerNr", "BDN_DataDok", "BDN_Kategoria", "BDN_Uwagi", "BDN_RazemKwota1", "BDN_RazemKwotaSys1", "BDN_RazemKwota2", "BDN_RazemKwotaSys2", "BDN_Waluta", "BDN_KosztyDodatkowe", "BDN_PodmiotID", "BDN_PodmiotTyp", "POD_Nazwa1", "BDN_DekID", "BDN_PreDekID");
      // For example, a BDN_RazemKwota1 of 0 shows as empty, while 75 stays 75.
      this.AddExpression("CASE WHEN BDN_RazemKwota1<>0 THEN BDN_RazemKwota1 ELSE null END", "RazemKwota1");
      this.AddExpression("CASE WHEN BDN_RazemKwotaSys1<>0 THEN BDN_RazemKwotaSys1 ELSE null END", "RazemKwotaSys1");
      this.AddExpression("CASE WHEN BDN_RazemKwota2<>0 THEN BDN_RazemKwota2 ELSE null END", "RazemKwota2");
      this.AddExpression("CASE WHEN BDN_RazemKwotaSys2<>0 THEN BDN_RazemKwotaSys2 ELSE null END", "RazemKwotaSys2");
      // The system currency symbol is read and converted with ToSql once, at construction.
      this.AddExpression("CASE WHEN BDN_Waluta<>'' THEN BDN_Waluta ELSE " + ListDataProviderBase.Context.OptimaAccess.SystemCurrencySymbol.ToSql() + " END", "Waluta");
      // The text comes from the yesU resource converted with ToSql, not from a fixed literal.
      this.AddExpression("CASE WHEN BDN_PreDekId IS NULL THEN '' ELSE " + AllItemDataProviderResources.yesU.ToSql() + " END", "BDN_PRED");
    }

    protected override string From
    {
      get
      {
        return "CDN.BnkDokNag A LEFT OUTER JOIN CDN.PodmiotyView B ON B.POD_PodmiotTyp = A.BDN_PodmiotTyp AND B.POD_PodID = A.BDN_PodmiotID";
      }
    }

    protected override string MandatoryFilter
    {
      get
      {
        // This produces the condition "BDN_Typ = 222", so only headers of that type are listed.
        return "BDN_Typ = " + 222.ToString();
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
      fields.AddIfNotContains<string>("BDN_NumerPelny");
      // Both decree id columns stay loaded even when the requested field list leaves them out.
      fields.AddIfNotContains<string>("BDN_DekID");
      fields.AddIfNotContains<string>("BDN_PreDekID");
    }
  }
}
