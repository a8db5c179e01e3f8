/*
 * Builds SQL WHERE fragments over the trade document columns that pick sale invoices for
 * factoring, for debt collection, or for transfer to the external service. Enum values are
 * interpolated as integers, and each method returns a plain string for the caller to append to its
 * query. All three filters share core tests: sale type, excluded document kinds, TrN_Bufor = 0, a
 * bank payment form, and a payer tax number that is non-empty after dashes and spaces are
 * stripped. They differ in status column, date windows and contractor checks.
 */
using System;
using ApfinoService.Model;

namespace Optima.Common.DataAccess.Handel {
  public class ApfinoFilters {
    public static string GetFactoringFilter(int _factoringVendorType) {
      // The base factoring filter takes unprocessed, non-corrective PLN or EUR invoices that are
      // already issued, whose latest due date is today or later, and whose summed unsettled
      // bank-event amount is above zero. Local amounts are used for an empty currency and system
      // amounts otherwise. The final ")" closes the group opened before TrN_DataWys.
      string beforeVendorCompletion = "TrN_ApfinoStatFakt Is NULL " +
             $"AND TrN_TypDokumentu = {(Int32)DocTypeDescriptor.Types.Sale} AND IsNull(TrN_FVMarza, 0) = 0 AND " +
             $"TrN_Rodzaj NOT IN({(Int32)DocTypeDescriptor.Types.PurFvPrzed}, {(Int32)DocTypeDescriptor.Types.SaleFvPrzed}, " +
              $"{(Int32)DocTypeDescriptor.Types.Pur}, {(Int32)DocTypeDescriptor.Types.PurMe}, {(Int32)DocTypeDescriptor.Types.SalePar}, {(Int32)DocTypeDescriptor.Types.SaleEg}) " +
             $"AND TrN_Bufor = 0 AND TrN_Korekta = 0 AND TrN_Waluta IN ('', 'EUR') AND (TrN_Waluta = '' OR TrN_Waluta = 'EUR') " +
             $"AND (SELECT FPl_Typ FROM CDN.FormyPlatnosci WHERE FPl_FPlId = TrN_FPlId) = {(Int32)FormyPlatnosci.FormaPlatnosci.BANK} " +
             $"AND TrN_PlatnikTyp = {Convert.ToInt32(PodmiotType.Podmiot)} " +
             $"AND (TrN_PodId <> TrN_PlatnikID AND REPLACE(REPLACE((SELECT IsNull(Knt_Nip, '') FROM CDN.Kontrahenci WHERE Knt_KntId = TrN_PlatnikID), '-', ''), ' ', '') <> '' " +
             $"OR TrN_PodId = TrN_PlatnikID AND REPLACE(REPLACE(IsNull(TrN_PodNipE, ''), '-', ''), ' ', '') <> '') " +
             $"AND (TrN_DataWys <= CAST(GETDATE() AS DATE) " +
             $"AND DATEDIFF(d, GETDATE(), (SELECT MAX(BZd_Termin) FROM CDN.BnkZdarzenia WHERE BZd_DokumentTyp = 1 AND BZd_DokumentID = TrN_TrNID)) >= 0 " +
             $"AND (SELECT CASE WHEN TrN_Waluta = '' THEN SUM(BZd_Kwota - BZd_KwotaRoz) ELSE SUM(BZd_KwotaSys - BZd_KwotaRozSys) END FROM CDN.BnkZdarzenia WHERE BZd_DokumentTyp = 1 AND BZd_DokumentID = TrN_TrNID " + $"AND BZd_Rozliczono <> {(Int32)Rozliczono.Nie}) > 0" + ")";
      // The int is cast without validation, so any value matching no case, like MbankFaktoring,
      // gets the base filter.
      switch ((FactoringVendorType) _factoringVendorType) {
        case FactoringVendorType.FactoringSwissLifeSelect:
          // Adds a minimum net amount (500 for an empty currency, 100 for EUR) and the payer
          // export-flag check. It also requires a payment term of 7 to 90 days from issue and a
          // due date at least 3 days away. Example: issued on the 1st and due on the 31st gives 30
          // days, which is inside the window, but a due date 2 days from today fails the last
          // test.
          return "TrN_ApfinoStatFakt Is NULL " +
             $"AND TrN_TypDokumentu = {(Int32)DocTypeDescriptor.Types.Sale} AND IsNull(TrN_FVMarza, 0) = 0 AND " +
             $"TrN_Rodzaj NOT IN({(Int32)DocTypeDescriptor.Types.PurFvPrzed}, {(Int32)DocTypeDescriptor.Types.SaleFvPrzed}, " +
             $"{(Int32)DocTypeDescriptor.Types.Pur}, {(Int32)DocTypeDescriptor.Types.PurMe}, {(Int32)DocTypeDescriptor.Types.SalePar}, {(Int32)DocTypeDescriptor.Types.SaleEg}) " +
             $"AND TrN_Bufor = 0 AND TrN_Korekta = 0 AND TrN_Waluta IN ('', 'EUR') AND (TrN_Waluta = '' AND TrN_RazemNetto >= 500 OR TrN_Waluta = 'EUR' AND TrN_RazemNettoWal >= 100) " +
             $"AND (SELECT FPl_Typ FROM CDN.FormyPlatnosci WHERE FPl_FPlId = TrN_FPlId) = {(Int32)FormyPlatnosci.FormaPlatnosci.BANK} " +
             $"AND TrN_PlatnikTyp = {Convert.ToInt32(PodmiotType.Podmiot)} " +
             $"AND (TrN_PodId <> TrN_PlatnikID AND REPLACE(REPLACE((SELECT IsNull(Knt_Nip, '') FROM CDN.Kontrahenci WHERE Knt_KntId = TrN_PlatnikID), '-', ''), ' ', '') <> '' " +
             $"OR TrN_PodId = TrN_PlatnikID AND REPLACE(REPLACE(IsNull(TrN_PodNipE, ''), '-', ''), ' ', '') <> '') " +
             $"AND (SELECT Knt_Export FROM CDN.Kontrahenci WHERE Knt_KntId = TrN_PlatnikID) IN ({(int)KontrahenciExp.Checking.Unches}, {(int)KontrahenciExp.Checking.Checked}) " +
             $"AND (TrN_DataWys <= CAST(GETDATE() AS DATE) " +
             $"AND DATEDIFF(d, TrN_DataWys, (SELECT MAX(BZd_Termin) FROM CDN.BnkZdarzenia WHERE BZd_DokumentTyp = 1 AND BZd_DokumentID = TrN_TrNID)) >= 7 " +
             $"AND DATEDIFF(d, TrN_DataWys, (SELECT MAX(BZd_Termin) FROM CDN.BnkZdarzenia WHERE BZd_DokumentTyp = 1 AND BZd_DokumentID = TrN_TrNID)) <= 90 " +
             $"AND DATEDIFF(d, GETDATE(), (SELECT MAX(BZd_Termin) FROM CDN.BnkZdarzenia WHERE BZd_DokumentTyp = 1 AND BZd_DokumentID = TrN_TrNID)) >= 3 " +
             $"AND (SELECT CASE WHEN TrN_Waluta = '' THEN SUM(BZd_Kwota - BZd_KwotaRoz) ELSE SUM(BZd_KwotaSys - BZd_KwotaRozSys) END FROM CDN.BnkZdarzenia WHERE BZd_DokumentTyp = 1 AND BZd_DokumentID = TrN_TrNID " + $"AND BZd_Rozliczono <> {(Int32)Rozliczono.Nie}) > 0" + ")";
        case FactoringVendorType.MbankFaktoring:
          return beforeVendorCompletion;
        default:
          return beforeVendorCompletion;
      }
    }

    public static string GetDebtcollectionFilter(int _debtcollectionVendorType) {
      // Takes invoices not yet sent to debt collection that are at least one day past their latest
      // due date and still have an unsettled amount. The payer must not be a final consumer, must
      // pass the export-flag check, and must have street, postal code and city filled. There is no
      // currency or issue-date test here.
      string _result = "TrN_ApfinoStatWind Is NULL " +
             $"AND TrN_TypDokumentu = {(Int32)DocTypeDescriptor.Types.Sale} AND TrN_Bufor = 0 AND TrN_Korekta = 0 AND IsNull(TrN_FVMarza, 0) = 0 " +
             $"AND TrN_Rodzaj NOT IN({(Int32)DocTypeDescriptor.Types.PurFvPrzed}, {(Int32)DocTypeDescriptor.Types.SaleFvPrzed}, " +
             $"{(Int32)DocTypeDescriptor.Types.Pur}, {(Int32)DocTypeDescriptor.Types.PurMe}, {(Int32)DocTypeDescriptor.Types.SalePar}, {(Int32)DocTypeDescriptor.Types.SaleEg}) " +
             $"AND (SELECT FPl_Typ FROM CDN.FormyPlatnosci WHERE FPl_FPlId = TrN_FPlId) = {(Int32)FormyPlatnosci.FormaPlatnosci.BANK} " +
             $"AND TrN_PlatnikTyp = {Convert.ToInt32(PodmiotType.Podmiot)} " +
             $"AND (TrN_PodId <> TrN_PlatnikID AND REPLACE(REPLACE((SELECT IsNull(Knt_Nip, '') FROM CDN.Kontrahenci WHERE Knt_KntId = TrN_PlatnikID), '-', ''), ' ', '') <> '' " +
             $"OR TrN_PodId = TrN_PlatnikID AND REPLACE(REPLACE(IsNull(TrN_PodNipE, ''), '-', ''), ' ', '') <> '') " +
             $"AND (SELECT Knt_Export FROM CDN.Kontrahenci WHERE Knt_KntId = TrN_PlatnikID) IN ({(int)KontrahenciExp.Checking.Unches}, {(int)KontrahenciExp.Checking.Checked}) " + $"AND ((SELECT Knt_Finalny FROM CDN.Kontrahenci WHERE Knt_KntId = TrN_PlatnikID) = 0) AND ((SELECT Knt_Ulica FROM CDN.Kontrahenci WHERE Knt_KntId = TrN_PlatnikID) <> '') AND ((SELECT Knt_KodPocztowy FROM CDN.Kontrahenci WHERE Knt_KntId = TrN_PlatnikID) <> '') AND ((SELECT Knt_Miasto FROM CDN.Kontrahenci WHERE Knt_KntId = TrN_PlatnikID) <> '') AND " + $"( DATEDIFF(d, (SELECT MAX(BZd_Termin) FROM CDN.BnkZdarzenia WHERE BZd_DokumentTyp = 1 AND BZd_DokumentID = TrN_TrNID), GETDATE()) >= 1 "
             + $" AND (SELECT CASE WHEN TrN_Waluta = '' THEN SUM(BZd_Kwota - BZd_KwotaRoz) ELSE SUM(BZd_KwotaSys - BZd_KwotaRozSys) END FROM CDN.BnkZdarzenia WHERE BZd_DokumentTyp = 1 AND BZd_DokumentID = TrN_TrNID " + $"AND BZd_Rozliczono <> {(Int32)Rozliczono.Nie}) > 0" + ")";
      return _result;
    }

    public static string GetTransferInvoicesFilter(int _vendorType) {
      // Sync status must be null, 0 or 2, and unlike the other filters there is no correction,
      // currency, payer-type or balance test. The trailing space lets the export clause be
      // appended directly.
      string _result = "IsNull(TrN_ApfinoStatSync, 0) IN (0, 2) " +
             $"AND TrN_TypDokumentu = {(Int32)DocTypeDescriptor.Types.Sale} AND IsNull(TrN_FVMarza, 0) = 0 AND " +
             $"TrN_Rodzaj NOT IN({(Int32)DocTypeDescriptor.Types.PurFvPrzed}, {(Int32)DocTypeDescriptor.Types.SaleFvPrzed}, " +
               $"{(Int32)DocTypeDescriptor.Types.Pur}, {(Int32)DocTypeDescriptor.Types.PurMe}, {(Int32)DocTypeDescriptor.Types.SalePar}, {(Int32)DocTypeDescriptor.Types.SaleEg})  " +
             $"AND TrN_Bufor = 0 " + $"AND (SELECT FPl_Typ FROM CDN.FormyPlatnosci WHERE FPl_FPlId = TrN_FPlId) = {(Int32)FormyPlatnosci.FormaPlatnosci.BANK} " +
             $"AND (TrN_PodId <> TrN_PlatnikID AND REPLACE(REPLACE((SELECT IsNull(Knt_Nip, '') FROM CDN.Kontrahenci WHERE Knt_KntId = TrN_PlatnikID), '-', ''), ' ', '') <> '' " +
             $"OR TrN_PodId = TrN_PlatnikID AND REPLACE(REPLACE(IsNull(TrN_PodNipE, ''), '-', ''), ' ', '') <> '') ";
      // MbankFaktoring skips the payer export-flag condition, and every other vendor value adds
      // it.
      if (_vendorType == (Int32)FactoringVendorType.MbankFaktoring)
        return $"{_result}";
      return $"{_result}AND (SELECT Knt_Export FROM CDN.Kontrahenci WHERE Knt_KntId = TrN_PlatnikID) IN ({(int) KontrahenciExp.Checking.Unches}, {(int) KontrahenciExp.Checking.Checked})";
    }
  }
}
