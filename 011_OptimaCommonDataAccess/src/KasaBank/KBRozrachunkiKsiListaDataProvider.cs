/*
 * Loads the rows of the cdn.RozliczeniaR2R() function that belong to one cash/bank document,
 * identified by typDokKB and idDokKB. The constructor maps source columns to display aliases.
 * MandatoryFilter reads both fields each time it builds the query, so they must be set before
 * loading. GetRowKey takes the key from the row's first column.
 */
using Optima.Common.DataAccess.Querying;
using Optima.Common.Enums;
using Optima.Common.Helpers;
using System.Data;

namespace Optima.Common.DataAccess.KasaBank
{
  public class KBRozrachunkiKsiListaDataProvider : ListDataProviderBase
  {
    /// <summary>
    /// Read by MandatoryFilter. It is cast to int, so the enum's numeric value is what goes into
    /// the SQL.
    /// </summary>
    public TypDokumentuKB typDokKB;
    public int idDokKB;

    public KBRozrachunkiKsiListaDataProvider(IDataContext dataContext) : base(dataContext)
    {
      KeyField = "ID";
      AddFields(new string[] { "PDokKhTyp", "PDokKhId", "PKRo_Dokument", "PKRo_NrDziennika", 
                               "PKRo_Dziennik", "PKRo_IdentKsieg", "PKRo_DataDokumentu", "PKRo_TerminPlatnosci", "PKRo_DataRoz",
                               "PKRo_KwotaDok", "PKRo_KwotaDokWal", "PKRo_Kwota", "PKRo_KwotaWal" });

      AddExpression("PDokKhTyp", "PDokKhTyp");
      AddExpression("PDokKhId", "PDokKhId");
      AddExpression("PKRo_Dokument", "NrDekretu");
      AddExpression("PKRo_NrDziennika", "NrDziennika");
      AddExpression("PKRo_Dziennik", "NrDziennikaCzastkowego");
      AddExpression("PKRo_IdentKsieg", "IDKsiegowy");
      AddExpression("PKRo_DataDokumentu", "Data");
      AddExpression("PKRo_TerminPlatnosci", "TerminPlatnosci");
      AddExpression("PKRo_DataRoz", "DataRozrachunku");
      AddExpression("PKRo_KwotaDok", "KwotaDekretuSys");
      // Yields null when PKRo_Waluta is null or empty, so rows without a currency code show no
      // foreign-currency amount instead of a stray value.
      AddExpression("CASE WHEN IsNull(PKRo_Waluta, '') = '' THEN null ELSE PKRo_KwotaDokWal END", "KwotaDekretuWal");
      AddExpression("PKRo_Kwota", "KwotaRozrachunkuSys");
      AddExpression("CASE WHEN IsNull(PKRo_Waluta, '') = '' THEN null ELSE PKRo_KwotaWal END", "KwotaRozrachunkuWal");
    }

    protected override string From
    {
      get
      {
        return "cdn.RozliczeniaR2R()";
      }
    }

    protected override string MandatoryFilter
    {
      get
      {
        var baseMandatoryFilter = base.MandatoryFilter;
        // For example, an enum value of 3 and idDokKB 15 produce "LDokKbTyp = 3 AND LDokKbId =
        // 15".
        var filter = string.Format("LDokKbTyp = {0} AND LDokKbId = {1}", (int)typDokKB, idDokKB);
        // The base filter is parenthesized so that any OR inside it cannot absorb the added
        // conditions.
        if (!string.IsNullOrEmpty(baseMandatoryFilter))
          baseMandatoryFilter = "(" + baseMandatoryFilter + ") AND " + filter;
        else
          baseMandatoryFilter = filter;

        return baseMandatoryFilter;
      }
    }

    protected override void UpdateRequiredFields(System.Collections.Generic.IList<string> fields)
    {
      base.UpdateRequiredFields(fields);
      // The counterpart document type and id are loaded whatever columns the caller requests.
      fields.AddIfNotContains("PDokKhTyp");
      fields.AddIfNotContains("PDokKhId");
    }

    public override object GetRowKey(DataRow row)
    {
      // Returns the first column's value, or null when there is no row.
      if (row != null)
        return row[0];

      return null;
    }
  }
}
