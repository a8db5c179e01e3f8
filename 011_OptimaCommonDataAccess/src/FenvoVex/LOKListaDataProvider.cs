/*
 * Lists CDN.Lokalizacje through AllItemDataProvider. It declares the gender form NonMasculine and
 * names Lok_Kod as the field the base class uses for the value of its extra all item.
 */
using System.Collections.Generic;
using Optima.Common.Helpers;
using static Optima.Common.DataAccess.Helper.AllItem;

namespace Optima.Common.DataAccess.FenvoVex
{
  public class LOKListaDataProvider : AllItemDataProvider
  {
    public LOKListaDataProvider(IDataContext dataContext) : base(dataContext)
    {
      KeyField = "Lok_LokId";

      AddFields("Lok_Kod", "Lok_Nazwa", "LOK_Nieaktywny");
    }

    protected override string From => "CDN.Lokalizacje A";

    protected override AllItemGenders AllItemGender => AllItemGenders.NonMasculine;

    protected override string AllItemValueField => "Lok_Kod";

    protected override void UpdateRequiredFields(IList<string> fields)
    {
      base.UpdateRequiredFields(fields);
      // The inactive flag is added to the requested fields even when the caller's list leaves it
      // out.
      fields.AddIfNotContains("LOK_Nieaktywny");
    }
  }
}
