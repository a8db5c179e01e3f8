/*
 * Lists CDN.KFPIW codes and descriptions keyed by KFPIW_KFPIWID, and passes true as the base
 * constructor's second argument.
 */
namespace Optima.Common.DataAccess.FenvoVex
{
  public class KFPIWListaDataProvider : ListDataProviderBase
  {
    public KFPIWListaDataProvider(IDataContext dataContext)
      : base(dataContext, true)
    {
      KeyField = "KFPIW_KFPIWID";

      AddFields("KFPIW_Kod", "KFPIW_Opis");
    }

    protected override string From => "CDN.KFPIW A";
  }
}
