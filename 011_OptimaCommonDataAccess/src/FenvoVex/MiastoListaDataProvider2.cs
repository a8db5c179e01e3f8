/*
 * Lists CDN.Miasta names keyed by MST_MstId with name as the default sort, without an all item and
 * without grouping.
 */
namespace Optima.Common.DataAccess.FenvoVex
{
  public class MiastoListaDataProvider2 : ListDataProviderBase
  {
    public MiastoListaDataProvider2(IDataContext dataContext) : base(dataContext)
    {
      KeyField = "MST_MstId";
      AddField("MST_Nazwa");
    }

    protected override string From => "CDN.Miasta A";

    protected override string[] DefaultSorting => new string[] { "MST_Nazwa" };
  }
}
