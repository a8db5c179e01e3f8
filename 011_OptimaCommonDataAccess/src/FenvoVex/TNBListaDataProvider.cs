/*
 * Lists names and the inactive flag from CDN.TypNieobec, keyed by TNB_TnbId.
 */
using Optima.Common.Helpers;
using System.Collections.Generic;

namespace Optima.Common.DataAccess.FenvoVex
{
  public class TNBListaDataProvider : ListDataProviderBase
  {
    public TNBListaDataProvider(IDataContext dataContext) : base(dataContext)
    {
      KeyField = "TNB_TnbId";

      AddFields("TNB_Nazwa", "TNB_Nieaktywny");
    }

    protected override string From => "CDN.TypNieobec A";
    protected override void UpdateRequiredFields(IList<string> fields)
    {
      base.UpdateRequiredFields(fields);

      // The inactive flag is added to the requested fields even when the caller's list leaves it
      // out.
      fields.AddIfNotContains("TNB_Nieaktywny");
    }

  }
}
