/*
 * Lists CDN.Centra rows as a tree, where CNT_ParentId links each row to its parent, and declares a
 * custom sKierownik column alongside the table fields.
 */
using Optima.Common.Helpers;
using System.Collections.Generic;

namespace Optima.Common.DataAccess.FenvoVex
{
  public class CNTListaDataProvider : TreeDataProviderBase
  {
    public CNTListaDataProvider(IDataContext dataContext) : base(dataContext)
    {
      KeyField = "CNT_CntId";
      ParentKeyField = "CNT_ParentId";
      AddFields("CNT_Kod", "CNT_Nazwa", "CNT_AdresWezla", "CNT_ParentId", "CNT_Poziom", "CNT_Nieaktywny");

      DeclareCustomFields("sKierownik");
    }

    protected override void UpdateRequiredFields(IList<string> fields)
    {
      base.UpdateRequiredFields(fields);
      fields.AddIfNotContains("CNT_Nieaktywny");
    }

    protected override string From => "CDN.Centra A ";

    /// <summary>
    /// This yields "CNT_CntId&lt;&gt; 1", so only the record whose key is 1 is dropped from the
    /// list.
    /// </summary>
    protected override string MandatoryFilter => KeyField + "<> 1";
  }
}
