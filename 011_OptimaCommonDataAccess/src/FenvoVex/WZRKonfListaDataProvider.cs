/*
 * Lists CDN.Wzorce records with WZR_Nazwa, WZR_Typ and WZR_Wzor, keyed by WZR_WzrId.
 */
namespace Optima.Common.DataAccess.FenvoVex
{
  public class WZRKonfListaDataProvider : ListDataProviderBase
  {
    public WZRKonfListaDataProvider(IDataContext dataContext) : base(dataContext)
    {
      KeyField = "WZR_WzrId";

      AddFields("WZR_Nazwa", "WZR_Typ", "WZR_Wzor");
    }

    protected override string From => "CDN.Wzorce A";
  }
}
