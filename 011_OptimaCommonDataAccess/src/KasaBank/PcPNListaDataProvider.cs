/*
 * Lists CDN.PaczkiPrzelewowNag headers with the symbol of their cdn.BnkRachunki entry, keyed by
 * PcPN_PcPNID and sorted by PcPN_BRaID, name and id. Each row also carries exprElemsCount, a
 * correlated subquery that counts the cdn.PaczkiPrzelewowElem rows pointing to the header.
 */
using Optima.Common.Helpers;
using System.Collections.Generic;

namespace Optima.Common.DataAccess.KasaBank
{
  public class PcPNListaDataProvider : ListDataProviderBase
  {
    private readonly string[] sorted;

    public PcPNListaDataProvider(IDataContext dataContext)
      : base(dataContext)
    {
      this.sorted = new string[3]
      {
        "PcPN_BRaID",
        "PcPN_Nazwa",
        "PcPN_PcPNID"
      };
      this.KeyField = "PcPN_PcPNID";
      this.AddFields("PcPN_BRaID", "BRa_Symbol", "PcPN_Nazwa", "PcPN_Opis", "PcPN_BnkIdentyfikator", "PcPN_Status", "BRa_Symbol");
      // A header with no element rows gets 0, because COUNT(*) over no rows is 0.
      this.AddExpression("(SELECT COUNT(*) FROM cdn.PaczkiPrzelewowElem WHERE PcPE_PcPNID = A.PcPN_PcPNID)", "exprElemsCount");
      this.EnableRowProcessing = true;
    }

    protected override string From
    {
      get
      {
        // This is an inner JOIN, so headers whose PcPN_BRaID matches no BnkRachunki row are not
        // listed.
        return "CDN.PaczkiPrzelewowNag A JOIN cdn.BnkRachunki B ON B.BRa_BRaID = A.PcPN_BRaID";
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
      // PcPN_Status stays loaded even when the requested field list omits it.
      fields.AddIfNotContains<string>("PcPN_Status");
    }
  }
}
