/*
 * Lists CDN.BnkDokNag headers with BDN_Typ 223. It uses the same join, key, sorting and
 * zero-to-null amount aliases as the list for type 222, but loads no decree or pre-decree columns.
 * UpdateRequiredFields adds only BDN_NumerPelny.
 */
using Optima.Common.Helpers;
using System.Collections.Generic;

namespace Optima.Common.DataAccess.KasaBank
{
  public class PSNListaDataProvider : ListDataProviderBase
  {
    private readonly string[] sorted;

    public PSNListaDataProvider(IDataContext dataContext)
      : base(dataContext)
    {
      this.sorted = new string[2]
      {
        "BDN_NumerString",
        "BDN_NumerNr"
      };
      this.KeyField = "BDN_BDNID";
      this.AddFields("BDN_NumerPelny", "BDN_NumerString", "BDN_NumerNr", "BDN_DataDok", "BDN_Kategoria", "BDN_Uwagi", "BDN_RazemKwota1", "BDN_RazemKwotaSys1", "BDN_RazemKwota2", "BDN_RazemKwotaSys2", "BDN_Waluta", "BDN_PodmiotID", "BDN_PodmiotTyp", "POD_Nazwa1");
      // Zero becomes null, so a BDN_RazemKwota1 of 0 shows as empty while 40 stays 40.
      this.AddExpression("CASE WHEN BDN_RazemKwota1<>0 THEN BDN_RazemKwota1 ELSE null END", "RazemKwota1");
      this.AddExpression("CASE WHEN BDN_RazemKwotaSys1<>0 THEN BDN_RazemKwotaSys1 ELSE null END", "RazemKwotaSys1");
      this.AddExpression("CASE WHEN BDN_RazemKwota2<>0 THEN BDN_RazemKwota2 ELSE null END", "RazemKwota2");
      this.AddExpression("CASE WHEN BDN_RazemKwotaSys2<>0 THEN BDN_RazemKwotaSys2 ELSE null END", "RazemKwotaSys2");
      // An empty BDN_Waluta falls back to the system currency symbol, which is converted with
      // ToSql at construction.
      this.AddExpression("CASE WHEN BDN_Waluta<>'' THEN BDN_Waluta ELSE " + ListDataProviderBase.Context.OptimaAccess.SystemCurrencySymbol.ToSql() + " END", "Waluta");
    }

    protected override string From
    {
      get
      {
        // The LEFT OUTER JOIN keeps documents with no matching subject, and POD_Nazwa1 is then
        // null.
        return "CDN.BnkDokNag A LEFT OUTER JOIN CDN.PodmiotyView B ON B.POD_PodmiotTyp = A.BDN_PodmiotTyp AND B.POD_PodID = A.BDN_PodmiotID";
      }
    }

    protected override string MandatoryFilter
    {
      get
      {
        // This produces "BDN_Typ = 223". Being the mandatory filter, it applies whatever fields or
        // sorting are chosen.
        return "BDN_Typ = " + 223.ToString();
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
    }
  }
}
