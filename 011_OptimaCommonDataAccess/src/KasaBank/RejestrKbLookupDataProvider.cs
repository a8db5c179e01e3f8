/*
 * Supplies an AllItemDataProvider lookup over CDN.BnkRachunki rows with BRa_Nieaktywny = 0, keyed
 * by BRa_BRaId and sorted by BRa_Symbol. Unlike the CDC variant there is no join and no format
 * condition, and BRa_Akronim is both loaded and required.
 */
using static Optima.Common.DataAccess.Helper.AllItem;
using Optima.Common.Helpers;
using System.Collections.Generic;
using System.Data;

namespace Optima.Common.DataAccess.KasaBank
{
  public class RejestrKbLookupDataProvider : AllItemDataProvider
  {
    private readonly string[] sorted;

    public RejestrKbLookupDataProvider(IDataContext dataContext)
      : base(dataContext)
    {
      this.sorted = new string[1]{ "BRa_Symbol" };
      this.KeyField = "BRa_BRaId";
      this.AddFields("BRa_Symbol", "BRa_Nazwa", "BRa_RachunekNr", "BRa_Akronim");
    }

    protected override string From
    {
      get
      {
        return "CDN.BnkRachunki A";
      }
    }

    protected override string MandatoryFilter
    {
      get
      {
        // Rows with a nonzero BRa_Nieaktywny never appear in this lookup.
        return "BRa_Nieaktywny = 0";
      }
    }

    protected override string[] DefaultSorting
    {
      get
      {
        return this.sorted;
      }
    }

    protected override void FillCustomRowValues(DataRow row)
    {
      // For the row whose key is -1, the MaxLength of the whole BRa_Symbol column, not just that
      // row, is set to 11 before the base fills values. The cast throws if the key is not an int.
      if ((int) row[this.KeyField] == -1)
        row.Table.Columns["BRa_Symbol"].MaxLength = 11;
      base.FillCustomRowValues(row);
    }

    protected override AllItemGenders AllItemGender
    {
      get
      {
        return AllItemGenders.NonMasculine;
      }
    }

    protected override string AllItemValueField
    {
      get
      {
        return "BRa_Symbol";
      }
    }

    protected override void UpdateRequiredFields(IList<string> fields)
    {
      base.UpdateRequiredFields(fields);
      // BRa_Akronim stays loaded even when the requested field list omits it.
      fields.AddIfNotContains<string>("BRa_Akronim");
    }
  }
}
