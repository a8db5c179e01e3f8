/*
 * Lists CDN.TypWyplata entries with name, abbreviation, flags and indicator, sorted by TWP_Nazwa
 * by default.
 */
using Optima.Common.Helpers;
using System.Collections.Generic;

namespace Optima.Common.DataAccess.FenvoVex
{
  public class TWPListaDataProvider : ListDataProviderBase
  {
    public TWPListaDataProvider(IDataContext dataContext) : base(dataContext)
    {
      KeyField = "TWP_TwpId";

      AddFields("TWP_Nazwa", "TWP_Skrot", "TWP_Nieaktywny", "TWP_Standardowy", "TWP_Umowa", "TWP_Wskaznik");
    }

    protected override string From => "CDN.TypWyplata A";

    /// <summary>
    /// The inactive flag, the standard flag and the name are forced into the field list. This
    /// covers the default sort column even when the caller omits it.
    /// </summary>
    protected override void UpdateRequiredFields(IList<string> fields)
    {
      base.UpdateRequiredFields(fields);
      fields.AddIfNotContains("TWP_Nieaktywny");
      fields.AddIfNotContains("TWP_Standardowy");
      fields.AddIfNotContains("TWP_Nazwa");
    }

    protected override string[] DefaultSorting => new string[] { "TWP_Nazwa" };
  }
}
