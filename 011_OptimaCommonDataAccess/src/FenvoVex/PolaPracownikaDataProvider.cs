/*
 * Lists CDN.DanePlacMod rows whose DPM_Rodzaj is 2, with their name and tag.
 */
using System.Collections.Generic;


namespace Optima.Common.DataAccess.FenvoVex
{
  public class PolaPracownikaDataProvider : ListDataProviderBase
  {
    public PolaPracownikaDataProvider(IDataContext dataContext)
      : base(dataContext)
    {
      KeyField = "DPM_DPMId";

      AddFields("DPM_Nazwa", "DPM_Tag");
    }

    protected override string From => "CDN.DanePlacMod A";

    protected override string MandatoryFilter => "DPM_Rodzaj = 2";

    protected override void UpdateRequiredFields(IList<string> fields)
    {
      base.UpdateRequiredFields(fields);
      // This uses plain Add with no containment check, so DPM_Tag is appended after the base
      // fields on every call.
      fields.Add("DPM_Tag");
    }
  }
}
