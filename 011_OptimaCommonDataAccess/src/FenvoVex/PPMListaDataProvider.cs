/*
 * Lists PPM_Rok and PPM_Miesiac from CDN.PracPitMies, using PPM_PraId as the key field.
 */
namespace Optima.Common.DataAccess.FenvoVex
{
  public class PPMListaDataProvider : ListDataProviderBase
  {
    public PPMListaDataProvider(IDataContext dataContext) : base(dataContext)
    {
      KeyField = "PPM_PraId";

      AddFields("PPM_Rok", "PPM_Miesiac");
    }

    protected override string From => "CDN.PracPitMies A";
  }
}
