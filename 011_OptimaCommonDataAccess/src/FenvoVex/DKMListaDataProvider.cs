/*
 * Lists CDN.DaneKadMod rows, optionally narrowed to one DKM_Rodzaj.
 */
namespace Optima.Common.DataAccess.FenvoVex
{
  public class DKMListaDataProvider : ListDataProviderBase
  {
    int _rodzaj;
    /// <summary>
    /// A separate flag lets Rodzaj = 0 still filter, while a provider whose Rodzaj was never set
    /// returns an empty filter.
    /// </summary>
    bool _setRodzaj = false;

    public DKMListaDataProvider(IDataContext dataContext) : base(dataContext)
    {
      KeyField = "DKM_DkmId";

      AddFields("DKM_Nazwa", "DKM_Robotnicze");
    }

    protected override string From => "CDN.DaneKadMod A";

    /// <summary>
    /// For example, setting Rodzaj = 3 gives "DKM_Rodzaj = 3".
    /// </summary>
    protected override string MandatoryFilter => _setRodzaj ? "DKM_Rodzaj = " + _rodzaj : string.Empty;

    public int Rodzaj { set { _setRodzaj = true; _rodzaj = value; } }
  }

}
