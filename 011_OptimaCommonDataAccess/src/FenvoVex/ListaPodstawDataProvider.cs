/*
 * Flat list over CDN.WypElementyPodstawa keyed by WEP_WepId. It returns WEP_PraId with names,
 * amounts, a coefficient and period bounds, and overrides neither the filter nor the required
 * fields.
 */
namespace Optima.Common.DataAccess.FenvoVex
{

  public class ListaPodstawDataProvider : ListDataProviderBase
  {
    public ListaPodstawDataProvider(IDataContext dataContext) : base(dataContext)
    {
      KeyField = "WEP_WepId";

      AddFields("WEP_PraId", "WEP_Nazwa", "WEP_NumerPelny", "WEP_Wlicz", "WEP_WliczMetoda", "WEP_RodzajElem", "WEP_Kwota1", "WEP_Kwota2",
        "WEP_Kwota3", "WEP_Wspolczynnik", "WEP_GodzDni", "WEP_OkresOd", "WEP_OkresDo");
    }

    protected override string From => "CDN.WypElementyPodstawa A";
  }

}
