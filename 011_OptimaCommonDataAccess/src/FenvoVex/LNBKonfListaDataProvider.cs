/*
 * Lists CDN.LimitNieobec entries with their name, abbreviation, day count and inactive flag.
 */
using Optima.Common.Helpers;
using System.Collections.Generic;

namespace Optima.Common.DataAccess.FenvoVex
{
  public class LNBKonfListaDataProvider : ListDataProviderBase
  {
    public LNBKonfListaDataProvider(IDataContext dataContext) : base(dataContext)
    {
      KeyField = "LNB_LnbId";

      AddFields("LNB_Nazwa", "LNB_Skrot", "LNB_LiczbaDni", "LNB_Nieaktywny");
    }

    protected override string From => "CDN.LimitNieobec A";

    protected override void UpdateRequiredFields(IList<string> fields)
    {
      base.UpdateRequiredFields(fields);

      // The inactive flag is forced into the field list, so it is fetched even when the caller's
      // selection omits it.
      fields.AddIfNotContains("LNB_Nieaktywny");
    }


  }
}
