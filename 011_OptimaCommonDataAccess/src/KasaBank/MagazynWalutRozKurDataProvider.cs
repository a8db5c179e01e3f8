/*
 * Lists rows of CDN.BnkRozKwotyMW, joined to CDN.Zaklady, that have a nonzero
 * BRKMW_RoznicaKursowaSys, keyed by BRKMW_BRKMWID. The constructor reads the logged-in operator's
 * parameters once and writes them as literals into two SQL CASE expressions, which replace the
 * right-side and left-side numbers with '---'. Because the flags are fixed at construction, an
 * instance keeps the operator settings it was created with.
 */
using CDNBase;
using Optima.Common.Helpers;
using System.Collections.Generic;

namespace Optima.Common.DataAccess.KasaBank
{
  public class MagazynWalutRozKurDataProvider : ListDataProviderBase
  {
    private readonly string[] sorted;

    public MagazynWalutRozKurDataProvider(IDataContext dataContext)
      : base(dataContext)
    {
      this.sorted = new string[3]
      {
        "BRKMW_BRaID",
        "BRKMW_DataDok",
        "BRKMW_BRKMWID"
      };
      // num1 is 1 when BlokadaPlac or BlokadaDanychPlacowych is nonzero. num2 is 1 when
      // BlokadaTylkoWynagrodzen is nonzero.
      bool flag = ListDataProviderBase.Context.OptimaAccess.LoginInfo.OperatorParam.BlokadaPlac != 0;
      if (!flag)
        flag = ListDataProviderBase.Context.OptimaAccess.LoginInfo.OperatorParam.BlokadaDanychPlacowych != 0;
      int num1 = flag ? 1 : 0;
      int num2 = ListDataProviderBase.Context.OptimaAccess.LoginInfo.OperatorParam.BlokadaTylkoWynagrodzen != 0 ? 1 : 0;
      this.KeyField = "BRKMW_BRKMWID";
      this.AddFields("BRKMW_BRaID", "BRKMW_NumerPelny", "BRKMW_NumerString", "BRKMW_NumerNr", "BRKMW_DataDok", "BRKMW_LNumer", "BRKMW_PNumer", "BRKMW_RoznicaKursowaSys", "BRKMW_LPodTyp", "BRKMW_PPodTyp", "BRKMW_LWynagrodzenie", "BRKMW_PWynagrodzenie", "BRKMW_DekID", "BRKMW_Dek2ID", "BRKMW_KPRID", "BRKMW_PreDekId", "BRKMW_RycID", "Zak_Symbol");
      // With num1=1 and BRKMW_PPodTyp of 3 or 4, or with num2=1 and BRKMW_PWynagrodzenie=1, the
      // column shows '---' instead of BRKMW_PNumer. With both flags at 0, each test reduces to 1=0
      // and the number is always shown. AND binds tighter than OR, so the num2 branch does not
      // depend on PodTyp.
      this.AddExpression("CASE WHEN (1=" + num1.ToString() + " AND (BRKMW_PPodTyp=" + 3.ToString() + " OR BRKMW_PPodTyp=" + 4.ToString() + ")) OR 1=" + num2.ToString() + " AND BRKMW_PWynagrodzenie=1 THEN '---' ELSE BRKMW_PNumer END", "DokumentRozliczany");
      // This applies the same masking to the left-side number, BRKMW_LNumer.
      this.AddExpression("CASE WHEN (1=" + num1.ToString() + " AND (BRKMW_LPodTyp=" + 3.ToString() + " OR BRKMW_LPodTyp=" + 4.ToString() + ")) OR 1=" + num2.ToString() + " AND BRKMW_LWynagrodzenie=1 THEN '---' ELSE BRKMW_LNumer END", "DokumentRozliczajacy");
      // BRKMW_PRED is 'Tak' when BRKMW_PreDekId is set and an empty string otherwise.
      this.AddExpression("CASE WHEN BRKMW_PreDekId IS NULL THEN '' ELSE 'Tak' END", "BRKMW_PRED");
    }

    protected override string From
    {
      get
      {
        // The LEFT OUTER JOIN keeps rows with no matching Zaklady entry; Zak_Symbol is then null.
        return "CDN.BnkRozKwotyMW A LEFT OUTER JOIN CDN.Zaklady B ON A.BRKMW_ZakID = B.Zak_ZakID ";
      }
    }

    protected override string MandatoryFilter
    {
      get
      {
        // Rows with a zero BRKMW_RoznicaKursowaSys never appear, whatever other filters are
        // applied.
        return "BRKMW_RoznicaKursowaSys<>0";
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
      fields.AddIfNotContains<string>("BRKMW_DekID");
      fields.AddIfNotContains<string>("BRKMW_Dek2ID");
      fields.AddIfNotContains<string>("BRKMW_KPRID");
      fields.AddIfNotContains<string>("BRKMW_PreDekId");
      fields.AddIfNotContains<string>("BRKMW_RycID");
      fields.AddIfNotContains<string>("BRKMW_NumerPelny");
    }
  }
}
