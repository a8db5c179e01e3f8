/*
 * Lists PKR_Numer with its PKR_OkresOd and PKR_OkresDo bounds from CDN.PracKartyRcp, keyed by
 * PKR_PkrId.
 */
namespace Optima.Common.DataAccess.FenvoVex
{
  public class PracListaKartRcpDataProvider : ListDataProviderBase
  {
    public PracListaKartRcpDataProvider(IDataContext dataContext)
      : base(dataContext)
    {
      KeyField = "PKR_PkrId";
      AddFields("PKR_Numer", "PKR_OkresOd", "PKR_OkresDo");
    }

    protected override string From => "CDN.PracKartyRcp A";
  }
}
