/*
 * Lists every CDN.Miasta row, repeated names included since nothing groups them. It adds an extra
 * all item whose value comes from MST_Nazwa, and sorts by name by default.
 */
using static Optima.Common.DataAccess.Helper.AllItem;

namespace Optima.Common.DataAccess.FenvoVex
{
  public class MiastoListaDataProvider : AllItemDataProvider
  {
    public MiastoListaDataProvider(IDataContext dataContext) : base(dataContext)
    {
      KeyField = "MST_MstId";
      AddField("MST_Nazwa");
    }

    protected override string From => "CDN.Miasta A";
 
    protected override AllItemGenders AllItemGender => AllItemGenders.NonMasculine;

    protected override string AllItemValueField => "MST_Nazwa";  

    protected override string[] DefaultSorting => new string[] { "MST_Nazwa" };
  }
}
