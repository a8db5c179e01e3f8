/*
 * Lists CDN.Dzialy as a tree on DZL_ParentId. It left-joins CDN.Lokalizacje, so a department
 * without a location still appears, with Lok_LokId NULL.
 */
using Optima.Common.Helpers;
using System;
using System.Collections.Generic;

namespace Optima.Common.DataAccess.FenvoVex
{
  public class DZLListaDataProvider : TreeDataProviderBase
  {
    public DZLListaDataProvider(IDataContext dataContext) : base(dataContext)
    {
      KeyField = "DZL_DzlId";
      ParentKeyField = "DZL_ParentId";
      AddFields("DZL_Kod", "DZL_Nazwa", "DZL_Symbol", "DZL_AdresWezla", "DZL_ParentId", "DZL_Poziom", "DZL_LokId", "Lok_LokId", "DZL_Nieaktywny");
    }

    protected override void UpdateRequiredFields(IList<string> fields)
    {
      base.UpdateRequiredFields(fields);

      // The Contains check keeps DZL_LokId from being listed twice when the caller already
      // requested it.
      if (!fields.Contains("DZL_LokId"))
        fields.Add("DZL_LokId");

      fields.AddIfNotContains("DZL_Nieaktywny");
    }

    protected override string From => "CDN.Dzialy A LEFT OUTER JOIN CDN.Lokalizacje B ON B.Lok_LokId = A.DZL_LokId";

    /// <summary>
    /// Excludes the department whose key is 1.
    /// </summary>
    protected override string MandatoryFilter => KeyField + "<> 1";
  }
}
