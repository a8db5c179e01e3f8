/*
 * Lists CDN.TypWyplataGrupa names and the inactive flag, keyed by TWY_TwyId and sorted by name by
 * default.
 */
using Optima.Common.Helpers;
using System.Collections.Generic;

namespace Optima.Common.DataAccess.FenvoVex
{
  public class TWYListaDataProvider : ListDataProviderBase
  {
    public TWYListaDataProvider(IDataContext dataContext) : base(dataContext)
    {
      KeyField = "TWY_TwyId";

      AddFields("TWY_Nazwa", "TWY_Nieaktywna");
    }

    protected override string From => "CDN.TypWyplataGrupa A";

    /// <summary>
    /// Forces in the inactive flag and TWY_Nazwa, which is also the default sort column, when the
    /// caller's field list lacks them.
    /// </summary>
    protected override void UpdateRequiredFields(IList<string> fields)
    {
      base.UpdateRequiredFields(fields);
      fields.AddIfNotContains("TWY_Nieaktywna");
      fields.AddIfNotContains("TWY_Nazwa");
    }
    protected override string[] DefaultSorting => new string[] { "TWY_Nazwa" };
  }
}
