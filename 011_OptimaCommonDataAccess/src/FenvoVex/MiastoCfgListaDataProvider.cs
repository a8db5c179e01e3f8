/*
 * Lists city names with an extra all item. By default the source collapses CDN.Miasta to one row
 * per Mst_Nazwa. SetDataSourceQuery(true) switches to the raw table, and false restores the
 * grouped form.
 */
using static Optima.Common.DataAccess.Helper.AllItem;
using System;

namespace Optima.Common.DataAccess.FenvoVex
{

  public class MiastoCfgListaDataProvider : AllItemDataProvider
  {
    private string _from;

    public MiastoCfgListaDataProvider(IDataContext dataContext) : base(dataContext, true)
    {
      // MIN is applied per column. Two rows named X with ids 5 and 9 give key 5, yet Mst_Powiat
      // may come from the row with id 9.
      _from = "(SELECT Mst_MstID = MIN(Mst_MstID), Mst_Nazwa, Mst_Wojewodztwo = MIN(Mst_Wojewodztwo), Mst_Powiat = MIN(Mst_Powiat), Mst_Gmina = MIN(Mst_Gmina) FROM CDN.Miasta GROUP BY Mst_Nazwa) A";

      KeyField = "MST_MstId";
      AddField("MST_Nazwa");
    }

    public void SetDataSourceQuery(Boolean _withFilter)
    {
      _from = _withFilter ? "CDN.Miasta A" : "(SELECT Mst_MstID = MIN(Mst_MstID), Mst_Nazwa, Mst_Wojewodztwo = MIN(Mst_Wojewodztwo), Mst_Powiat = MIN(Mst_Powiat), Mst_Gmina = MIN(Mst_Gmina) FROM CDN.Miasta GROUP BY Mst_Nazwa) A";
    }

    protected override string From { get { return _from; } }

    protected override AllItemGenders AllItemGender => AllItemGenders.NonMasculine;

    protected override string AllItemValueField => "MST_Nazwa";

    protected override string[] DefaultSorting => new string[] { "MST_Nazwa" };
  }
}
