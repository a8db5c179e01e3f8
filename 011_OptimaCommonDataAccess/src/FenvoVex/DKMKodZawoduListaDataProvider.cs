/*
 * Lists CDN.KZIS symbols and names keyed by KZIS_KZISID, and passes true as the base constructor's
 * second argument.
 */
namespace Optima.Common.DataAccess.FenvoVex
{
  public class DKMKodZawoduListaDataProvider : ListDataProviderBase
  {
    public DKMKodZawoduListaDataProvider(IDataContext dataContext)
      : base(dataContext, true)
    {
      KeyField = "KZIS_KZISID";

      AddFields("KZIS_Symbol", "KZIS_Nazwa");
    }

    protected override string From => "CDN.KZIS A";
  }
}
