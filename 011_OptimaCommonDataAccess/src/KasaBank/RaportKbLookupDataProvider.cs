/*
 * Supplies an AllItemDataProvider lookup over CDN.BnkRaporty rows, keyed by BRp_BRpId. It declares
 * the all-item gender as NonMasculine and names BRp_NumerPelny as the all-item value field.
 * BRp_DataDok is kept among the required fields.
 */
using static Optima.Common.DataAccess.Helper.AllItem;
using Optima.Common.Helpers;
using System.Collections.Generic;

namespace Optima.Common.DataAccess.KasaBank
{
  public class RaportKbLookupDataProvider : AllItemDataProvider
  {
    public RaportKbLookupDataProvider(IDataContext dataContext)
      : base(dataContext)
    {
      this.KeyField = "BRp_BRpId";
      this.AddFields("BRp_BRaID", "BRp_NumerPelny", "BRp_NumerString", "BRp_NumerNr", "BRp_DataDok");
    }

    protected override string From
    {
      get
      {
        return "CDN.BnkRaporty A";
      }
    }

    protected override AllItemGenders AllItemGender
    {
      get
      {
        return AllItemGenders.NonMasculine;
      }
    }

    protected override string AllItemValueField
    {
      get
      {
        return "BRp_NumerPelny";
      }
    }

    protected override void UpdateRequiredFields(IList<string> fields)
    {
      base.UpdateRequiredFields(fields);
      // BRp_DataDok is loaded even when the requested field list leaves it out.
      fields.AddIfNotContains<string>("BRp_DataDok");
    }
  }
}
