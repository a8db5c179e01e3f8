/*
 * Lists the CDN.BnkZdarzenia items that match one party, one currency and a document date. The
 * party, currency and date come from PodmiotTyp, PodmiotID, WalutaSymbol and DataDok, which
 * MandatoryFilter reads, so they must be set before loading. The constructor defines computed
 * columns: a display number, a due date that hides the 2100+ placeholder, days overdue and the
 * amount still open. FieldExpressions exposes the alias-to-expression map built by those
 * AddExpression calls.
 */
using Optima.Common.DataAccess.Querying;
using Optima.Common.Helpers;
using System;
using System.Collections.Generic;

namespace Optima.Common.DataAccess.KasaBank
{
  public class KandydaciDoGeneracjiNZDataProvider : ListDataProviderBase
  {
    private readonly string[] defaultSorting = new string[] { "BZd_Termin", "BZd_BZdID" };

    public int DokKKID { get; set; }

    public int PodmiotTyp { get; set; }

    public int PodmiotID { get; set; }

    public string WalutaSymbol { get; set; }

    public DateTime DataDok { get; set; }

    public KandydaciDoGeneracjiNZDataProvider(IDataContext dataContext) : base(dataContext) 
    {
      KeyField = "BZd_BZdID";
      AddFields(new string[] { "BZd_NumerObcy", "BZd_NumerPelny", "BZd_Opis", "BZd_Termin", "BZd_DataDok", "BZd_Kwota", "BZd_KwotaRoz", "BZd_Waluta", "BZd_NieNaliczajOdsetek" });
      // Today's date is captured when the provider is constructed, so PoTerminie counts days up to
      // that date, not the date the query runs.
      var today = Context.OptimaAccess.GlobalVariables.Today;
      // Takes the first non-empty value of the external number and the full number, and otherwise
      // the description cut to 30 characters.
      AddExpression("CASE WHEN BZd_NumerObcy<>'' THEN BZd_NumerObcy WHEN BZd_NumerPelny<>'' THEN BZd_NumerPelny ELSE CAST (BZd_Opis As VARCHAR(30)) END", "NumerDok");
      // Due dates in year 2100 or later become null, so they display as having no due date.
      AddExpression("CASE WHEN YEAR(BZd_Termin)<2100 THEN BZd_Termin ELSE null END", "Termin");
      // Counts days from the working day after the due date up to today, and shows the count only
      // when it is positive. For example, if that working day is the 10th and today is the 15th,
      // PoTerminie is 5; on the 10th it is null.
      AddExpression("CASE WHEN DATEDIFF(d, cdn.fn_GetWorkingDayAfter(BZd_Termin), " + today.ToSql(DataContext.ServerType) + ") > 0 THEN DATEDIFF(d, cdn.fn_GetWorkingDayAfter(BZd_Termin), " + today.ToSql(DataContext.ServerType) + ") ELSE null END", "PoTerminie");
      AddExpression("BZd_Kwota", "Kwota");
      // The amount not yet settled, for example 1000 - 400 = 600.
      AddExpression("BZd_Kwota - BZd_KwotaRoz", "KwotaPoz");
      AddExpression("CASE WHEN BZd_Waluta<>'' THEN BZd_Waluta ELSE " + Context.OptimaAccess.SystemCurrencySymbol.ToSql() + " END", "Waluta");
      // Dynamic filters on aliases such as KwotaPoz are rewritten to the underlying expressions,
      // because the aliases cannot be referenced in WHERE.
      ReplaceFieldNamesWithExpressionsWhenApplyingDynamicFilter = true;
    }

    protected override string From
    {
      get
      {
        return "CDN.BnkZdarzenia A";
      }
    }

    protected override void UpdateRequiredFields(IList<string> fields)
    {
      base.UpdateRequiredFields(fields);
      fields.AddIfNotContains("BZd_BZdID");
      fields.AddIfNotContains("BZd_NumerObcy");
      fields.AddIfNotContains("BZd_NumerPelny");
      fields.AddIfNotContains("BZd_Opis");
      // NumerDok needs all three source columns above it, and Termin and KwotaPoz likewise need
      // their raw columns.
      fields.AddIfNotContains("NumerDok");

      fields.AddIfNotContains("BZd_DataDok");
      fields.AddIfNotContains("BZd_Termin");
      fields.AddIfNotContains("Termin");
      fields.AddIfNotContains("BZd_Kwota");
      fields.AddIfNotContains("Kwota");
      fields.AddIfNotContains("BZd_KwotaRoz");
      fields.AddIfNotContains("KwotaPoz");
      fields.AddIfNotContains("BZd_Waluta");
      fields.AddIfNotContains("Waluta");

      fields.AddIfNotContains("BZd_NieNaliczajOdsetek");
    }

    protected override string MandatoryFilter
    {
      get
      {
        var baseMandatoryFilter = base.MandatoryFilter;
        var today = Context.OptimaAccess.GlobalVariables.Today;
        // Keeps items whose direction is Rachunek and whose state is numerically above Pominiete.
        var filter = "BZd_Kierunek = " + (int)CommonEnums.KierunekZdarzenia.Rachunek + " AND BZd_Stan > " + ((int)CommonEnums.StanZdarzenia.Pominiete).ToString();
        // Matches two cases. In the first, the item's party type differs from OdbiorcaDostawca and
        // both type and id match directly. In the second, the type is OdbiorcaDostawca and the
        // item's party is any Kontrahenci row whose Knt_GlID equals PodmiotID. AND binds tighter
        // than OR, so the two branches split correctly.
        filter += String.Format(" AND (BZd_PodmiotTyp <> {1} AND BZd_PodmiotTyp = {0} AND BZd_PodmiotID = {2} OR BZd_PodmiotTyp = {1} AND BZd_PodmiotTyp = {0} AND BZd_PodmiotID IN (SELECT Knt_KntID FROM CDN.Kontrahenci WHERE Knt_GlID = {2}))", PodmiotTyp, (int)CommonEnums.KpKtTyp.OdbiorcaDostawca, PodmiotID);
        filter += " AND BZd_Waluta = " + WalutaSymbol.ToSql();
        filter += " AND BZd_Rozliczono <> " + ((int)CommonEnums.StanRozliczenia.Rozliczony).ToString();
        // Keeps only items whose working day after the due date falls strictly before DataDok.
        filter += " AND cdn.fn_GetWorkingDayAfter(BZd_Termin) < " + DataDok.ToSql(DataContext.ServerType);
        // The WarehouseFinance license decides which database function checks the operator's
        // access to the item's account. Either way, the item stays only when that function returns
        // 0.
        if (Context.LicenseManager.HasLicense(Licensing.License.WarehouseFinance))
          filter += " AND CDN.ZakazDoRachunkuPlus(BZd_BRaID, " + Context.LoginData.OperatorId.ToString() + ", " + ((int)CommonEnums.TypRachunku.DokumentyKasyBanku).ToString() + ", " + ((int)CommonEnums.RodzajRachunku.Firmowy).ToString() + ")=0";
        else
          filter += " AND CDN.ZakazDoRachunku(BZd_BRaID, " + Context.LoginData.OperatorId.ToString() + ")=0";

        // Both sides are parenthesized, so neither filter's OR changes the other's meaning.
        if (!String.IsNullOrEmpty(baseMandatoryFilter))
          baseMandatoryFilter = "(" + baseMandatoryFilter + ") AND (" + filter + ")";
        else
          baseMandatoryFilter = filter;

        return baseMandatoryFilter;
      }
    }

    protected override string[] DefaultSorting
    {
      get
      {
        return defaultSorting;
      }
    }

    /// <summary>
    /// Callers can reuse the same alias expressions, for example to build their own filters.
    /// </summary>
    public IDictionary<string, string> FieldExpressions
    {
      get
      {
        return fieldExpressions;
      }
    }
  }
}
