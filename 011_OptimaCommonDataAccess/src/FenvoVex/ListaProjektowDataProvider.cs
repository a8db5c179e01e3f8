/*
 * Lists CDN.DefProjekty as a tree in which PRJ_ParentId links each project to its parent, and
 * hides the record whose key is 1.
 */
using System.Collections.Generic;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.FenvoVex
{
  public class ListaProjektowDataProvider : TreeDataProviderBase
  {
    public ListaProjektowDataProvider(IDataContext dataContext) : base(dataContext)
    {
      KeyField = "PRJ_PrjID";
      ParentKeyField = "PRJ_ParentId";

      AddFields("PRJ_Kod", "PRJ_Nazwa", "PRJ_Wezel", "PRJ_Poziom", "PRJ_ParentId", "PRJ_Nieaktywny");
    }

    protected override string From => "CDN.DefProjekty A";

    protected override string MandatoryFilter => KeyField + "<> 1";

    /// <summary>
    /// After the base list is built, each column declared in the constructor, key and parent
    /// included, is forced in again. This keeps the tree columns present whatever field subset a
    /// caller requests.
    /// </summary>
    protected override void UpdateRequiredFields(IList<string> fields)
    {
      base.UpdateRequiredFields(fields);
      fields.AddIfNotContains("PRJ_PrjID");
      fields.AddIfNotContains("PRJ_ParentId");
      fields.AddIfNotContains("PRJ_Kod");
      fields.AddIfNotContains("PRJ_Nazwa");
      fields.AddIfNotContains("PRJ_Wezel");
      fields.AddIfNotContains("PRJ_Poziom");
      fields.AddIfNotContains("PRJ_Nieaktywny");
    }
  }
}
