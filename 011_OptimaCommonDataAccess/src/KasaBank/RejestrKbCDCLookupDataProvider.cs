/*
 * Supplies an AllItemDataProvider lookup over CDN.BnkRachunki rows with BRa_Nieaktywny = 0, sorted
 * by BRa_Symbol. It keeps only rows where the format or the split-payment format has
 * BFN_CDCWariant equal to 55. The inner join to cdn.BnkNazwy supplies both format ids, and each id
 * is resolved through a scalar subquery on cdn.BnkFormatyNag.
 */
using static Optima.Common.DataAccess.Helper.AllItem;
using System.Data;

namespace Optima.Common.DataAccess.KasaBank
{
  public class RejestrKbCDCLookupDataProvider : AllItemDataProvider
  {
    private readonly string[] sorted;

    public RejestrKbCDCLookupDataProvider(IDataContext dataContext)
      : base(dataContext)
    {
      this.sorted = new string[1]{ "BRa_Symbol" };
      this.KeyField = "BRa_BRaId";
      this.AddFields("BRa_Symbol", "BRa_Nazwa", "BRa_RachunekNr");
    }

    protected override string From
    {
      get
      {
        return "CDN.BnkRachunki A INNER JOIN cdn.BnkNazwy B ON B.BNa_BNaID = A.BRa_BNaID";
      }
    }

    protected override string MandatoryFilter
    {
      get
      {
        // The condition is built from two concatenated Format calls. The opening parenthesis of
        // the OR group is in the first call and the closing one in the second, so the two parts
        // must change together. A subquery that finds no row yields null, and that comparison then
        // fails.
        return string.Format("BRa_Nieaktywny = 0 AND ((SELECT BFN_CDCWariant FROM cdn.BnkFormatyNag WHERE BFN_BFNId = B.BNa_Format) = {0} ", (object) 55) + string.Format("OR (SELECT BFN_CDCWariant FROM cdn.BnkFormatyNag WHERE BFN_BFNId = B.BNa_FormatSplitPay) = {0})", (object) 55);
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
      // For the row whose key is -1, the MaxLength of the whole BRa_Symbol column is set to 11
      // before the base fills values. The cast throws if the key is not an int.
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
  }
}
