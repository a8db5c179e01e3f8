/*
 * Sends sales invoices to the remote finance service and keeps that service's credentials and
 * integration status in the program configuration. A single invoice is built from a DokumentHaMag
 * object by BuildInvoice. A batch is read straight from the cdn.TraNag, cdn.Kontrahenci and
 * cdn.BnkZdarzenia tables by LoadInvoiceFromDatabase. Both paths skip a document whose status for
 * the requested ActionType is already set. Every transfer builds an ApfinoServiceWrapperInvoices
 * from the shared flurlClient and accessToken fields and copies both back in a finally block, so
 * later calls reuse the same HTTP client and token. Credentials are stored as Base64 AES text, and
 * saving them can also switch on the SOA sync record and restart that service.
 */
using ApfinoService;
using ApfinoService.Errors;
using ApfinoService.Model;
using ApfinoService.Wrapper;
using ApfinoService.Wrapper.Factoring;
using ApfinoService.Wrapper.Model;
using CDNBase;
using CDNHeal;
using CDNHlmn;
using OP_KASBOLib;
using Optima.Common;
using Optima.Common.Exceptions;
using Optima.Common.Logic.ExternalApp;
using Optima.Common.Logic.Helpers;
using Optima.Common.Logic.Resources;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace Optima.Common.Logic.Apfino
{
  /// <summary>
  /// Klasa wiążąca framework 'Optima' z usługą obsługi dokumentów w Dalnerix Apfino
  /// </summary>
  public partial class ApfinoOptimaWrapper
  {
    /// <summary>
    /// AES key bytes used by EncryptSecret and DecryptSecret, taken as the UTF-8 bytes of a fixed
    /// string. Changing it leaves every value already stored with it undecryptable.
    /// </summary>
    private static readonly byte[] SHARED_SECRET = Encoding.UTF8.GetBytes("APFINO_AES_KEY_PLACEHOLDER");

    #region Metody prywatne

    /// <summary>
    /// Przekazuje pojedynczy dokument HaMag do Apfino.
    /// </summary>
    /// <param name="_dhm">Dokument HaMag do przekazania.</param>
    /// <returns>true jeżeli dokument HaMag został przekazany do Apfino, false - dokument HaMag nie został przekazany do Apfino.</returns>
    private bool TransferSingleInvoice(DokumentHaMag _dhm)
    {
      // Documents already marked with this status are not sent again. This guard also excludes the
      // only case in which MapInvoice would return null for the TransferInvoices action.
      if (_dhm.ApfinoStatSync == (short)ApfinoStatus.TransferToClosedeskPaidWithoutInvoice)
        return false;
      // The wrapper takes the current flurlClient and accessToken, so a connection or token
      // obtained by an earlier call is reused here.
      var apfinoServiceInvoices = new ApfinoServiceWrapperInvoices(ApfinoSecret, ApfinoClientID, CompanyNipOnlyWhenAccountingOfficeOnClientDbElseNull, flurlClient, accessToken, true, false);
      bool ret;
      try
      {
        ApfinoService.Model.Invoice[] invoices = { MapInvoice(_dhm, ActionType.TransferInvoices) };
        bool success = false;
        try
        {
          // The multipleHeaderFlags result is ignored on this single-invoice path, unlike in
          // TransferInvoicesInternal.
          apfinoServiceInvoices.TransferInvoices(invoices, out bool multipleHeaderFlags);
          success = true;
        }
        catch (Exception ex)
        {
          // Service errors are handed to HandleApfinoException and leave success false. Errors
          // raised while building the invoice fall through to the outer catch, which only logs
          // them.
          HandleApfinoException(ex, optimaContext, false);
        }
        if (success)
        {
          // Marking the document after a successful send makes a repeated call on the same object
          // return false at the guard above.
          _dhm.ApfinoStatSync = (short)ApfinoStatus.TransferToClosedeskPaidWithoutInvoice;
          ret = true;
        }
        else
          ret = false;
      }
      catch (Exception ex)
      {
        logger.Error("Wystąpił błąd przy przekazywaniu faktury " + _dhm.NumerPelny + " do platformy usług finansowych Dalnerix Apfino.", ex);
        ret = false;
      }
      finally
      {
        // This runs on every exit, including failures, so whatever client and token the wrapper
        // ended with become the shared state for the next transfer.
        flurlClient = apfinoServiceInvoices?.flurlClientObject;
        accessToken = apfinoServiceInvoices?.AccessToken;
      }
      return ret;
    }
    #endregion
    #region Metody publiczne

    /// <summary>
    /// Metoda przenosi faktury do Apfino
    /// </summary>
    /// <returns>Liczba przeniesionych dokumentów HaMag</returns>
    public int TransferInvoices(int[] _dokumentyHaMagIDs, out bool _noAuth)
    {
      int ret = 0;
      _noAuth = false;
      bool noAuth = false;
      Exception prevEx = null;

      // The work runs inside StartOpenWait's callback. Any exception is captured in prevEx and
      // rethrown only after StartOpenWait has returned.
      optimaContext.LogManager.StartOpenWait(ApfinoResource.TrwaPrzekazywanieFaktur,
        () =>
        {
          try
          {
            // An access-denied error does not reach the catch here, because
            // TransferInvoicesInternal catches it itself. It then returns 0 with noAuth set to
            // true.
            ret = TransferInvoicesInternal(_dokumentyHaMagIDs, true, out _, out noAuth, out _);
          }
          catch (Exception ex)
          {
            prevEx = ex;
          }
        }
      );
      if (prevEx != null)
        throw prevEx;

      // The out parameter is assigned only after a normal return, so a rethrown exception leaves
      // _noAuth false.
      _noAuth = noAuth;
      return ret;
    }

    /// <summary>
    /// Proces synchronizacji SOA. Wysłanie faktur do Dalnerix Apfino
    /// </summary>
    /// <param name="_dokumentyHaMagIDs">Lista dokumentów do wysłania</param>
    /// <param name="_ex">Ewentualny wyjątek występujący podczas działania metody</param>
    /// <returns>Ilość wysłanych faktur</returns>
    public int TransferInvoicesForSOA(int[] _dokumentyHaMagIDs, out List<string> _wyslaneFakturyNumery, out Exception _ex)
    {
      int ret = 0;
      _ex = null;
      _wyslaneFakturyNumery = null;

      try
      {
        // Errors inside TransferInvoicesInternal come back through _ex rather than as exceptions.
        // The catch below only covers anything that escapes it, and overwrites _ex with that
        // exception.
        ret = TransferInvoicesInternal(_dokumentyHaMagIDs, true, out _wyslaneFakturyNumery, out bool noAuth, out _ex);
      }
      catch (Exception ex)
      {
        _ex = ex;
        logger.Error("Synchronizacja SOA. Błąd wysłania faktur do Dalnerix Apfino.", ex);
      }

      return ret;
    }

    /// <summary>
    /// Loads the invoices from the database, sends them in one TransferInvoices call and returns
    /// how many were sent. The count is 0 when nothing is eligible or anything fails.
    /// _wyslaneFakturyNumery stays null unless the send succeeds.
    /// </summary>
    private int TransferInvoicesInternal(
      int[] _dokumentyIDs,
      bool _handleExceptionPriv,
      out List<string> _wyslaneFakturyNumery,
      out bool _noAuth,
      out Exception _exError
      )
    {
      _noAuth = false;
      bool prevHandleExceptionPriv = _handleExceptionPriv;
      // Both callers pass true, so access-denied errors are rethrown from the inner catch. That
      // rethrow is then caught by the outer catch of this method, which sets _exError, logs the
      // error and returns 0, while _noAuth remains true.
      bool throwAuthEx = _handleExceptionPriv;
      var apfinoServiceInvoices = new ApfinoServiceWrapperInvoices(ApfinoSecret, ApfinoClientID, CompanyNipOnlyWhenAccountingOfficeOnClientDbElseNull, flurlClient, accessToken, true, _handleExceptionPriv);
      _wyslaneFakturyNumery = null;
      _exError = null;

      try
      {
        logger.Debug($"TransferInvoicesPriv - START, _dokumentyHaMagIDs.Length = {_dokumentyIDs.Length}");

        // Ineligible documents are dropped here, so invoices.Length can be smaller than
        // _dokumentyIDs.Length. An empty ID array yields an empty array and a return of 0.
        ApfinoService.Model.Invoice[] invoices = LoadInvoices(_dokumentyIDs, ActionType.TransferInvoices);

        if (invoices == null || invoices.Length == 0)
          return 0;

        logger.Debug($"(po odfiltrowaniu) invoices.Length = {invoices.Length}");

        bool success = false;
        bool multipleHeaderFlags = false;
        List<List<string>> transferredPackages = null;
        try
        {
          // transferredPackages is used only when success is true. In every other case one of the
          // catches has already returned.
          transferredPackages = apfinoServiceInvoices.TransferInvoices(invoices, out multipleHeaderFlags);
          success = true;
        }
        catch (ApfinoService.Errors.AuthClientAccessDeniedException)
        {
          _noAuth = true;
          if (throwAuthEx) throw;
          return 0;
        }
        catch (Exception ex)
        {
          _exError = ex;
          HandleApfinoException(ex, optimaContext, prevHandleExceptionPriv);
          return 0;
        }

        if (success)
        {
          logger.Debug($"SaveCounterpartiesKntStatus, transferredPackages.Count = {transferredPackages.Count}");

          // The database is updated from the packages the service accepted, before the list of
          // sent numbers is built.
          SyncInvoicesToDatabase(transferredPackages);
          
          // The returned list of sent invoice numbers is built from each invoice's Number, wrapped
          // as a name, together with the accepted packages.
          _wyslaneFakturyNumery = FlattenMappedRowIds(invoices.Select(x => new IdentificableWihName { Name = x.Number }).ToArray(), transferredPackages);

          // Multiple header flags are reported as a message after the save and do not change the
          // result. The method still returns the full invoice count.
          if (multipleHeaderFlags)
            HandleApfinoException(new Optima.Common.Exceptions.OptimaMessageException(OptimaMessageId.APFINO_TRANSFER_MULTIPLE_HEADER_FLAGS_FAIL), optimaContext, prevHandleExceptionPriv);

          // The count returned is the number of invoices submitted, not a count derived from
          // transferredPackages.
          return invoices.Length;
        }

        return 0;
      }
      catch (Exception ex)
      {
        _exError = ex;
        logger.Error("Wystąpił błąd przy przekazywaniu faktur do platformy usług finansowych Dalnerix Apfino.", ex);
        return 0;
      }
      finally
      {
        // Runs on every return path, including the early return of 0, so the next wrapper starts
        // from this wrapper's client and token.
        flurlClient = apfinoServiceInvoices?.flurlClientObject;
        accessToken = apfinoServiceInvoices?.AccessToken;
      }
    }

    /// <summary>
    /// Object-based eligibility check. Factoring and Debtcollection are blocked by any non-zero
    /// status of their own kind. TransferInvoices is blocked only by the one sync status value.
    /// </summary>
    private bool IsInvoiceEligible(DokumentHaMag _dhm, ActionType _operation)
    {
      if (_operation == ActionType.Factoring && HasNonZeroValue(_dhm.ApfinoStatFakt))
        return false;
      if (_operation == ActionType.Debtcollection && HasNonZeroValue(_dhm.ApfinoStatWind))
        return false;
      if (_operation == ActionType.TransferInvoices && _dhm.ApfinoStatSync == (int)ApfinoStatus.TransferToClosedeskPaidWithoutInvoice)
        return false;
      return true;
    }

    /// <summary>
    /// Row-based twin of IsInvoiceEligible, reading the same three statuses from TraNag columns.
    /// </summary>
    private bool IsRowEligible(DataRow _dr, ActionType _operation)
    {
      if (_operation == ActionType.Factoring && HasNonZeroValue(_dr["TrN_ApfinoStatFakt"]))
        return false;
      if (_operation == ActionType.Debtcollection && HasNonZeroValue(_dr["TrN_ApfinoStatWind"]))
        return false;
      // The sync status is converted to an integer only after HasNonZeroValue has accepted the
      // column value.
      if (_operation == ActionType.TransferInvoices && HasNonZeroValue(_dr["TrN_ApfinoStatSync"]) && Convert.ToInt32(_dr["TrN_ApfinoStatSync"]) == (int)ApfinoStatus.TransferToClosedeskPaidWithoutInvoice)
        return false;
      return true;
    }

    /// <summary>
    /// Builds an invoice from the TraNag row and related tables, or returns null when the row is
    /// not eligible for _operation. If the document ID has no row, Rows[0] throws. The email and
    /// phone outputs always come from the cdn.Kontrahenci row chosen below.
    /// </summary>
    private ApfinoService.Model.Invoice LoadInvoiceFromDatabase(int _trN_TrNID, ActionType _operation, out string _email, out string _phoneNumber)
    {
      _email = _phoneNumber = "";

      DataRow dateRowTraNag = optimaContext.Data.SqlUtils.GetSqlDataTable($"SELECT * FROM cdn.TraNag WHERE TrN_TrNID = {_trN_TrNID}", false).Rows[0];

      if (!IsRowEligible(dateRowTraNag, _operation)) // ApfinoStatSync
        return null;

      var invoice = new ApfinoService.Model.Invoice();

      int _trnTrnId = Convert.ToInt32(dateRowTraNag["TrN_TrNID"]);
      invoice.InvoiceId = _trnTrnId.ToString();

      {
        // Podmiot
        int trN_PodId_NKatalogowy = Convert.ToInt32(dateRowTraNag["TrN_PodId"]);
        // Platnik
        int trN_Platnik_NKatalogowy = Convert.ToInt32(dateRowTraNag["TrN_PlatnikID"]);

        // The payer is used when its ID is set, otherwise the subject. For example, PlatnikID 7
        // with PodId 3 reads contractor 7, and PlatnikID 0 with PodId 3 reads contractor 3.
        int knt_KntID = trN_Platnik_NKatalogowy != 0 ? trN_Platnik_NKatalogowy : trN_PodId_NKatalogowy;
        // dane kontrahenta ''faktura'', jeśli TrN_PlatnikID = 0 -> TrN_PodID
        DataRow dateRowKontrahenci = optimaContext.Data.SqlUtils.GetSqlDataTable($"SELECT * FROM cdn.Kontrahenci WHERE Knt_KntID = {knt_KntID}", false).Rows[0];

        // jesli oba Id sie nie rowna i Id platnika nie jest rowne 0 to Platnik nie jest Podmiotem 'faktura'       
        if (trN_Platnik_NKatalogowy != trN_PodId_NKatalogowy)
        {
          string custNipAnonymization = NormalizeTaxId(Convert.ToString(dateRowKontrahenci["Knt_Nip"]));
          // A foreign country code is prefixed only for Factoring and TransferInvoices. For
          // example, NipKraj "DE" and a normalized NIP "123456789" give "DE123456789".
          // Debtcollection never gets the prefix.
          if (_operation == ActionType.Factoring || _operation == ActionType.TransferInvoices)
          {
            var zakupKrajNip = Convert.ToString(dateRowKontrahenci["Knt_NipKraj"]);
            if (!string.IsNullOrEmpty(zakupKrajNip) && zakupKrajNip != "PL")
              custNipAnonymization = zakupKrajNip + custNipAnonymization;
          }
          invoice.CounterpartyTaxId = custNipAnonymization;
          invoice.CounterpartyName =
            JoinNameParts(
            Convert.ToString(dateRowKontrahenci["Knt_Nazwa1"]),
            Convert.ToString(dateRowKontrahenci["Knt_Nazwa2"]),
            Convert.ToString(dateRowKontrahenci["Knt_Nazwa3"]));

          // The contractor's Finalny flag is inverted: 0 gives type 1, and any other value gives
          // type 0.
          invoice.CounterpartyType = Convert.ToInt32(dateRowKontrahenci["Knt_Finalny"]) == 0 ? 1 : 0;
          // The address is taken from the document's TrN_Pod* fields in both branches, not from
          // the contractor record.
          var address = new Address
          {
            Street = Convert.ToString(dateRowTraNag["TrN_PodUlica"]),
            ZipCode = Convert.ToString(dateRowTraNag["TrN_PodKodPocztowy"]),
            HouseNumber = Convert.ToString(dateRowTraNag["TrN_PodNrDomu"]),
            ApartmentNumber = Convert.ToString(dateRowTraNag["TrN_PodNrLokalu"]),
            City = Convert.ToString(dateRowTraNag["TrN_PodMiasto"]),
            RegionName = Convert.ToString(dateRowTraNag["TrN_PodWojewodztwo"]),
            Region = GetRegionFromName(Convert.ToString(dateRowTraNag["TrN_PodWojewodztwo"])),
            Country = GetCountryCode(Convert.ToString(dateRowTraNag["TrN_PodKraj"])),
            CountryName = Convert.ToString(dateRowTraNag["TrN_PodKraj"])
          };

          invoice.CounterpartyAddress = address;
        }
        else
        {
          // Payer and subject are the same here, so the tax ID, name and type come from the copy
          // stored on the document.
          string trnNipE = NormalizeTaxId(Convert.ToString(dateRowTraNag["TrN_PodNipE"]));
          if (_operation == ActionType.Factoring || _operation == ActionType.TransferInvoices)
          {
            var podNipKraj = Convert.ToString(dateRowTraNag["TrN_PodNipKraj"]);
            if (!string.IsNullOrEmpty(podNipKraj) && podNipKraj != "PL")
              trnNipE = podNipKraj + trnNipE;
          }
          invoice.CounterpartyTaxId = trnNipE;
          invoice.CounterpartyName = JoinNameParts(
           Convert.ToString(dateRowTraNag["TrN_PodNazwa1"]),
           Convert.ToString(dateRowTraNag["TrN_PodNazwa2"]),
           Convert.ToString(dateRowTraNag["TrN_PodNazwa3"]));

          invoice.CounterpartyType = Convert.ToInt32(dateRowTraNag["TrN_Finalny"]) == 0 ? 1 : 0;

          var address = new Address
          {
            Street = Convert.ToString(dateRowTraNag["TrN_PodUlica"]),
            ZipCode = Convert.ToString(dateRowTraNag["TrN_PodKodPocztowy"]),
            HouseNumber = Convert.ToString(dateRowTraNag["TrN_PodNrDomu"]),
            ApartmentNumber = Convert.ToString(dateRowTraNag["TrN_PodNrLokalu"]),
            City = Convert.ToString(dateRowTraNag["TrN_PodMiasto"]),
            RegionName = Convert.ToString(dateRowTraNag["TrN_PodWojewodztwo"]),
            Region = GetRegionFromName(Convert.ToString(dateRowTraNag["TrN_PodWojewodztwo"])),
            CountryName = Convert.ToString(dateRowTraNag["TrN_PodKraj"]),
            Country = GetCountryCode(Convert.ToString(dateRowTraNag["TrN_PodKraj"]))
          };
          invoice.CounterpartyAddress = address;
        }

        _email = Convert.ToString(dateRowKontrahenci["Knt_EMail"]);
        _phoneNumber = Convert.ToString(dateRowKontrahenci["Knt_Telefon1"]);
      }

      invoice.CompanyTaxId = CompanyNipProp;
      invoice.CompanyName = CompanyFullName;
      invoice.Number = Convert.ToString(dateRowTraNag["TrN_NumerPelny"]);
      invoice.NetAmount = Convert.ToDecimal(dateRowTraNag["TrN_RazemNettoWal"]);
      invoice.VatAmount = Convert.ToDecimal(dateRowTraNag["TrN_RazemVat"]);
      invoice.GrossAmount = Convert.ToDecimal(dateRowTraNag["TrN_RazemBruttoWal"]);

      // Unsettled payment events count with BZd_Kwota and settled ones with BZd_KwotaRoz. For
      // example, an unsettled 100 plus a settled event with KwotaRoz 40 gives 140.
      invoice.PaidAmount =
        optimaContext.Data.SqlUtils.GetSqlDecimal(
          $"SELECT SUM(CASE WHEN BZd_Rozliczono = {(int) (Bool.False)} THEN BZd_Kwota ELSE BZd_KwotaRoz END) " +
          $"FROM cdn.BnkZdarzenia WHERE BZd_DokumentTyp = 1 AND BZd_DokumentID = {_trN_TrNID}", false);

      invoice.SplitPayment = Convert.ToInt32(dateRowTraNag["TrN_SplitPay"]) != 0;
      // The rate is KursL divided by KursM. For example, 4.30 over 1, or 430 over 100, both give
      // 4.3.
      invoice.ExchangeRate =
          Convert.ToDecimal(Convert.ToDouble(dateRowTraNag["TrN_KursL"]) / Convert.ToDouble(dateRowTraNag["TrN_KursM"]));
      invoice.Currency = Convert.ToString(dateRowTraNag["TrN_Waluta"]);
      // An empty currency symbol is replaced by the system currency.
      if (string.IsNullOrEmpty(invoice.Currency))
        invoice.Currency = optimaContext.OptimaAccess.SystemCurrencySymbol;
      invoice.CreationDate = Convert.ToDateTime(dateRowTraNag["TrN_TS_Zal"]);
      invoice.IssueDate = Convert.ToDateTime(dateRowTraNag["TrN_DataWys"]);
      invoice.SellDate = Convert.ToDateTime(dateRowTraNag["TrN_DataOpe"]);
      // The due date is the latest BZd_Termin among the document's payment events, read by
      // GetDocumentDueDate.
      invoice.DueDate = GetDocumentDueDate(_trnTrnId);
      // The account number comes from the bank account linked to the document's payment form,
      // looked up through its TrN_FPlID.
      invoice.AccountNumber = NormalizeBankAccount(optimaContext.Data.SqlUtils.GetSqlString("SELECT TOP 1 BRa_RachunekNr FROM CDN.FormyPlatnosci JOIN CDN.BnkRachunki ON BRa_BRaID = FPl_BRaID " +
                                                                               $"WHERE FPl_FPlID = (SELECT TrN_FPlID FROM cdn.TraNag WHERE TrN_TrNID = {_trN_TrNID})", false)
                                             );
      bool isKorekta = Convert.ToInt32(dateRowTraNag["TrN_Korekta"]) != 0;
      // The corrected document's ID is sent only for a correction whose TrN_ZwrId is not null.
      if (isKorekta && dateRowTraNag["TrN_ZwrId"] != DBNull.Value) // korekta do dokumentu źródłowego
        invoice.CorrectedInvoiceId = Convert.ToInt32(dateRowTraNag["TrN_ZwrId"]).ToString();
      invoice.PaymentType = "przelew";
      invoice.InvoiceType = isKorekta ? "CorrectiveInvoice" : "Invoice";
      invoice.FileId = string.Empty;
      return invoice;
    }

    /// <summary>
    /// Buduje na podstawie DokumentyHaMag obiekt Invoice dostępny w usługach Apfino
    /// </summary>
    private ApfinoService.Model.Invoice MapInvoice(DokumentHaMag _dhm, ActionType _operation)
    {
      return BuildInvoice(_dhm, _operation, out _, out _);
    }
    /// <summary>
    /// Object-based counterpart of LoadInvoiceFromDatabase, with the same eligibility rule and the
    /// same payer-over-subject choice. Paid amount and due date are computed in memory from
    /// PlatnoscDokumentu.ZdarzeniaKB.
    /// </summary>
    private ApfinoService.Model.Invoice BuildInvoice(DokumentHaMag _dhm, ActionType _operation, out string _email, out string _phoneNumber)
    {
      _email = _phoneNumber = "";

      if (!IsInvoiceEligible(_dhm, _operation))
        return null;

      var invoice = new ApfinoService.Model.Invoice();

      invoice.InvoiceId = _dhm.ID.ToString();

      {
        Kontrahent k2 = _dhm.Podmiot as Kontrahent, k1_2 = _dhm.Platnik as Kontrahent;

        // jesli oba Id sie nie rowna i Id platnika nie jest rowne 0 to Platnik nie jest Podmiotem
        if (k1_2 != null && k1_2.ID != k2.ID)
        {
          var k = k1_2;

          string custNipAnonymization = NormalizeTaxId(k.Nip);
          if (_operation == ActionType.Factoring || _operation == ActionType.TransferInvoices)
          {
            if (!string.IsNullOrEmpty(k.NumerNIP.NIPKraj) && k.NumerNIP.NIPKraj != "PL")
              custNipAnonymization = k.NumerNIP.NIPKraj + custNipAnonymization;
          }
          invoice.CounterpartyTaxId = custNipAnonymization;

          invoice.CounterpartyName = k.NazwaPelna;
          invoice.CounterpartyType = k.Finalny == 0 ? 1 : 0;
          // On this path the address comes from the payer's own record, whereas
          // LoadInvoiceFromDatabase uses the document's address fields in both branches.
          invoice.CounterpartyAddress = CreateAddressFromPodmiot(k1_2);

          _email = k.Email;
          _phoneNumber = k.Telefon;
        }
        else
        {
          string trnNipE = NormalizeTaxId(_dhm.PodNipE);
          if (_operation == ActionType.Factoring || _operation == ActionType.TransferInvoices)
          {
            if (!string.IsNullOrEmpty(_dhm.PodNipKraj) && _dhm.PodNipKraj != "PL")
              trnNipE = _dhm.PodNipKraj + trnNipE;
          }
          invoice.CounterpartyTaxId = trnNipE;

          invoice.CounterpartyName =
            JoinNameParts(_dhm.PodNazwa1, _dhm.PodNazwa2, _dhm.PodNazwa3);
          invoice.CounterpartyType = _dhm.Finalny == 0 ? 1 : 0;
          invoice.CounterpartyAddress = CreateAddressFromAdres(_dhm.PodAdres);

          // The name and address come from the document, while the email and phone come from the
          // subject contractor.
          _email = k2.Email;
          _phoneNumber = k2.Telefon;
        }
      }

      invoice.CompanyTaxId = CompanyNipProp;
      invoice.CompanyName = CompanyFullName;
      invoice.Number = _dhm.NumerPelny;
      invoice.NetAmount = _dhm.RazemNettoWal;
      invoice.VatAmount = _dhm.RazemVAT;
      invoice.GrossAmount = _dhm.RazemBruttoWal;

      // Starts at zero and then sums the same values as the SQL in LoadInvoiceFromDatabase: Kwota
      // for unsettled events and KwotaRoz for settled ones.
      invoice.PaidAmount = 0m;

      foreach (ZdarzenieKB zkb in _dhm.PlatnoscDokumentu.ZdarzeniaKB)
      {
        if (zkb.Rozliczono == (int)Bool.False)
          invoice.PaidAmount += zkb.Kwota;
        else
          invoice.PaidAmount += zkb.KwotaRoz;
      }

      invoice.AccountNumber = NormalizeBankAccount(_dhm.FormaPlatnosci.Rachunek.RachunekNr);
      invoice.SplitPayment = _dhm.SplitPay != 0;
      invoice.ExchangeRate = Convert.ToDecimal(_dhm.KursL / Convert.ToDouble(_dhm.KursM));
      invoice.Currency = _dhm.WalutaSymbol;
      invoice.CreationDate = _dhm.DataDok;
      invoice.IssueDate = _dhm.DataWys;
      invoice.SellDate = _dhm.DataSprzedazy;
      // Uses the latest payment deadline, or DateTime.MinValue when the document has no payment
      // events.
      invoice.DueDate = GetLatestDueDate(_dhm);

      bool isKorekta = _dhm.Korekta != 0;
      if (isKorekta)
        invoice.CorrectedInvoiceId = _dhm.ZwrID.ToString();
      invoice.PaymentType = "przelew";
      invoice.InvoiceType = isKorekta ? "CorrectiveInvoice" : "Invoice";
      invoice.FileId = string.Empty;

      return invoice;
    }

    public string DokumentHaMagPodmiotAkronim(DokumentHaMag _dokumentHaMag)
    {
      return DokumentHaMagKontrahent(_dokumentHaMag).Akronim;
    }

    /// <summary>
    /// Returns the payer when it is a Kontrahent with a different ID from the subject, otherwise
    /// the subject.
    /// </summary>
    public Kontrahent DokumentHaMagKontrahent(DokumentHaMag _dokumentHaMag)
    {
      Kontrahent k1 = _dokumentHaMag.Podmiot as Kontrahent,
        k2 = _dokumentHaMag.Platnik as Kontrahent;
      if (k2 != null && k2.ID != k1.ID)
        return k2;
      return k1;
    }

    /// <summary>
    /// Eksportuje wszystkie dokumenty HaMag na podstawie ich nr TrnTrnIds
    /// </summary>
    /// <param name="_trN_TrNIDs"></param>
    ApfinoService.Model.Invoice[] LoadInvoices(int[] _trN_TrNIDs, ActionType _operation)
    {
      return LoadInvoicesFromDatabase(_trN_TrNIDs, _operation, out _, out _);
    }
    /// <summary>
    /// Eksportuje wszystkie dokumenty HaMag na podstawie ich nr TrnTrnIds
    /// </summary>
    /// <param name="_trN_TrNIDs"></param>
    ApfinoService.Model.Invoice[] LoadInvoicesFromDatabase(int[] _trN_TrNIDs, ActionType _operation, out string _email, out string _phoneNumber)
    {
      _email = _phoneNumber = "";

      var inv = new List<ApfinoService.Model.Invoice>();

      foreach (var _trN_TrNID in _trN_TrNIDs)
      {
        var i = LoadInvoiceFromDatabase(_trN_TrNID, _operation, out string email, out string phoneNumber);
        if (i != null)
        {
          _email = email;
          _phoneNumber = phoneNumber;
          inv.Add(i);
        }
      }

      // The list is copied into an array of exactly the eligible count, keeping the input order.
      var finalArray = new ApfinoService.Model.Invoice[inv.Count];
      int j = 0;
      foreach (var t in inv)
      {
        finalArray[j++] = t;
      }

      return finalArray;
    }

    /// <summary>
    /// Returns the latest Termin among the payment events. With no events the result stays
    /// DateTime.MinValue.
    /// </summary>
    private DateTime GetLatestDueDate(DokumentHaMag _dhm)
    {
      DateTime maxDate = DateTime.MinValue;
      foreach (ZdarzenieKB zkb in _dhm.PlatnoscDokumentu.ZdarzeniaKB)
      {
        if (zkb.Termin > maxDate)
          maxDate = zkb.Termin;
      }
      return maxDate;
    }

    private DateTime GetDocumentDueDate(int _trN_TrNID)
    {
      return optimaContext.Data.SqlUtils.GetSqlDateTime(
        $@"SELECT MAX(BZd_Termin) FROM cdn.BnkZdarzenia WHERE BZd_DokumentTyp = 1 AND BZd_DokumentID = {_trN_TrNID}", false
        );
    }

    /// <summary>
    /// A test switch forces the Faktoria vendor type. Otherwise the integer stored under
    /// ApfinoFaktTypDostawcy is cast to the enum.
    /// </summary>
    public ApfinoService.Model.FactoringVendorType FactoringVendorType 
    {
      get
      {
        if(Tester.test_factoringVendorFaktoria) 
          return ApfinoService.Model.FactoringVendorType.Faktoria;
        return (ApfinoService.Model.FactoringVendorType)optimaContext.ConfigAccess.GetIntValue("ApfinoFaktTypDostawcy");
      }
    }

    /// <summary>
    /// Static read of the same configuration value, without the test switch, for callers that have
    /// only an OptimaContext.
    /// </summary>
    public static ApfinoService.Model.FactoringVendorType GetFactoringVendorType(OptimaContext _context)
    {
      return (ApfinoService.Model.FactoringVendorType)_context.ConfigAccess.GetIntValue("ApfinoFaktTypDostawcy");
    }

    #endregion

    #region Credentials

    /// <summary>
    /// Trims surrounding whitespace, encrypts the text with AES under SHARED_SECRET and returns the
    /// result as Base64. DecryptSecret reverses these steps.
    /// </summary>
    private static string EncryptSecret(string _str)
    {
      //Trim removes whitespace around the string.
      _str = _str.Trim();
      byte[] EncryptedPass = new Optima.Common.Helpers.AesHelper(SHARED_SECRET).Encrypt(_str);
      return Convert.ToBase64String(EncryptedPass);
    }

    /// <summary>
    /// Blank or null input gives an empty string, so cleared config values decrypt to empty. Text
    /// that is not valid Base64 makes Convert.FromBase64String throw FormatException.
    /// </summary>
    private static string DecryptSecret(string _str)
    {
      //Check for empty string (Replacing null string with empty string if find null).
      if (string.IsNullOrWhiteSpace(_str))
        return string.Empty;
      byte[] decodedStr = Convert.FromBase64String(_str);
      string decryptedStr = new Optima.Common.Helpers.AesHelper(SHARED_SECRET).Decrypt(decodedStr);
      return decryptedStr;
    }

    private string DecryptConfigValue(string _apfinoSecret)
    {
      return DecryptSecret(_apfinoSecret);
    }

    private static string EncryptForStorage(string _apfinoSecret)
    {
      return EncryptSecret(_apfinoSecret);
    }

    /// <summary>
    /// Loads the client's own secret and ID first. Only when that secret is empty and
    /// IsAccountingOffice is set does it fall back to the Prog keys.
    /// </summary>
    private void LoadCurrentConnectionDetails()
    {
      ApfinoSecret = DecryptConfigValue(optimaContext.ConfigAccess.GetValue("ApfinoSecret"));
      ApfinoClientID = optimaContext.ConfigAccess.GetValue("ApfinoClientID");
      if (string.IsNullOrEmpty(ApfinoSecret) && IsAccountingOffice) // czytamy z czytanej bazy pole Prog
      {
        ApfinoSecret = DecryptConfigValue(optimaContext.ConfigAccess.GetValue("ApfinoSecretProg"));
        ApfinoClientID = optimaContext.ConfigAccess.GetValue("ApfinoClientIDProg");
      }
    }

    /// <summary>
    /// Służy do pobierania klucza wymiany i umieszczania go w kontrolce.
    /// </summary>
    public string GetExchangeKey()
    {
      string key = DecryptConfigValue(optimaContext.ConfigAccess.GetValue("ApfinoKluczWymiany"));
      return key;
    }

    /// <summary>
    /// Służy do pobrania z bazy danych 'Apfino_ClientIdProtected' oraz 'Apfino_Secret' 
    /// Na podstawie klucza wymiany
    /// </summary>
    public void GetSecretAndClientID(string _exchangeKey)
    {
      // VerifyExchangeKey writes straight into the ApfinoSecret and ApfinoClientID fields through
      // its out parameters.
      VerifyExchangeKey(_exchangeKey, optimaContext, out ApfinoSecret, out ApfinoClientID);
    }

    /// <summary>
    /// Zapisuje bieżący sekret i identyfikator klienta w bazie danych oraz włącza synchronizację Apfino.
    /// </summary>
    public void SaveCurrentSecretAndClientIDInDatabase()
    {
      // The secret is stored encrypted, while the client ID is stored as plain text.
      optimaContext.ConfigAccess.SetValue("ApfinoSecret", EncryptForStorage(ApfinoSecret));
      optimaContext.ConfigAccess.SetValue("ApfinoClientID", ApfinoClientID);
      // On the accounting office's database the same pair is mirrored into the Prog keys, which is
      // where LoadCurrentConnectionDetails looks as a fallback.
      if (IsAccountingOfficeOnAccountingDB) // gdy jestesmy uruchomieni na maszynie ksiegowego, to tosave do pola Prog
      {
        optimaContext.ConfigAccess.SetValue("ApfinoSecretProg", EncryptForStorage(ApfinoSecret));
        optimaContext.ConfigAccess.SetValue("ApfinoClientIDProg", ApfinoClientID);
      }

      // Sync is switched on only by this overload. The overload below stores the given values
      // without touching the sync record or the ApfinoSecret and ApfinoClientID fields.
      EnableApfinoSync();
    }

    public void SaveCurrentSecretAndClientIDInDatabase(string _apfinoClientID, string _apfinoSecret)
    {
      optimaContext.ConfigAccess.SetValue("ApfinoSecret", EncryptForStorage(_apfinoSecret));
      optimaContext.ConfigAccess.SetValue("ApfinoClientID", _apfinoClientID);
      if (IsAccountingOfficeOnAccountingDB) // gdy jestesmy uruchomieni na maszynie ksiegowego, to tosave do pola Prog
      {
        optimaContext.ConfigAccess.SetValue("ApfinoSecretProg", EncryptForStorage(_apfinoSecret));
        optimaContext.ConfigAccess.SetValue("ApfinoClientIDProg", _apfinoClientID);
      }
    }

    public void ClearSecretAndClientIDInDatabase()
    {
      // Empty strings are stored, and DecryptSecret turns them into empty credentials on the next
      // load.
      optimaContext.ConfigAccess.SetValue("ApfinoSecret", "");
      optimaContext.ConfigAccess.SetValue("ApfinoClientID", "");
      if (IsAccountingOfficeOnAccountingDB) // gdy jestesmy uruchomieni na maszynie ksiegowego, to tosave do pola Prog
      {
        optimaContext.ConfigAccess.SetValue("ApfinoSecretProg", "");
        optimaContext.ConfigAccess.SetValue("ApfinoClientIDProg", "");
      }
    }

    /// <summary>
    /// Włącza synchronizację Apfino w usłudze SOA i restartuje usługę
    /// </summary>
    private void EnableApfinoSync()
    {
      // The company ID is passed as a SQL parameter to find this database's sync record.
      SqlParameter[] parameters = { new SqlParameter("@bazID", optimaContext.LoginData.CompanyId) };

      DataTable dt = optimaContext.Data.SqlUtils.GetSqlDataTable("SELECT Snc_SncID, Snc_Apfino FROM cdn.Sync WHERE Snc_BazID = @bazID", true, parameters);

      // Nothing happens when the company has no sync record, or when Apfino sync is already on, so
      // the service is restarted only when the flag actually changes.
      if (dt.Rows.Count < 1)
        return;

      DataRow dr = dt.Rows[0];
      if (Convert.ToInt32(dr["Snc_Apfino"]) != 0)
        return;

      int snc_SncID = Convert.ToInt32(dr["Snc_SncID"]);

      IAdoSession adoSession = optimaContext.OptimaAccess.CreateSession();

      // The sync record is opened through an ADO session so that the change is saved by
      // adoSession.Save below.
      CDNHeal2.ISync obj = adoSession.CreateObject("CDN.SyncCol", $"Snc_SncID = {snc_SncID}") as CDNHeal2.ISync;

      obj.Apfino = (short)Bool.True;
      // Only the time parts of the start and end values are meaningful, from 06:00 to 23:00. The
      // fixed base day is the same one ToSyncTime produces.
      obj.ApfinoOd = new DateTime(1900, 1, 1, 6, 0, 0);
      obj.ApfinoDo = new DateTime(1900, 1, 1, 23, 0, 0);
      obj.ApfinoCo = 60;
      obj.ApfinoKnt = (short)Bool.True;
      obj.ApfinoFakt = (short)Bool.True;
      obj.ApfinoPlat = (short)Bool.True;

      // The logged-in operator and the server's current time are recorded as the operator and
      // start of this sync setup.
      obj.ApfinoOperator = (CDNHeal.Operator)optimaContext.LoginData.GetOperator(adoSession);
      obj.ApfinoStart = optimaContext.Data.SqlUtils.GetSqlNow();
      adoSession.Save();

      var soaAspHelper = new SoaAspHelper(optimaContext);
      // The ASP-mode configuration is written and the service restarted only after the record has
      // been saved.
      soaAspHelper.SaveConfigInAspMode(true);
      new SoaHelper(optimaContext).RestartService();
    }

    /// <summary>
    /// When the flag is set, keeps only the hour and minute on the fixed base day and drops the
    /// seconds. For example, 14:37:52 becomes 14:37:00 on that day. Otherwise the value is returned
    /// unchanged.
    /// </summary>
    private DateTime ToSyncTime(DateTime _time, bool _unsqlizeDataAsJustTime)
    {
      if (!_unsqlizeDataAsJustTime)
        return _time;
      return new DateTime(1900, 1, 1, _time.Hour, _time.Minute, 0);
    }
    #endregion
    #region Status uslug finansowania

    public ApfinoIntegrationStatus IntegrationStatus
    {
      // Reads only the factoring status key, ApfinoStatusFakt.
      get { return (ApfinoIntegrationStatus)optimaContext.ConfigAccess.GetIntValue("ApfinoStatusFakt"); }
    }

    /// <summary>
    /// Pobiera status wdrożenia funkcjonalności finansowania o Dalnerix Apfino i zapisuje go w bazie danych.
    /// </summary>
    public void ReceiveAndSaveIntegrationFactoringStatus()
    {
      // Fetches the factoring state from the service and stores it through SaveIntegrationStatus.
      ApfinoServiceState apfinoServiceState = GetFactoringServiceState(true);
      SaveIntegrationStatus(ApfinoServiceType.Factoring, apfinoServiceState);
    }

    /// <summary>
    /// Pobiera status wdrożenia funkcjonalności windykacji o Dalnerix Apfino i zapisuje go w bazie danych.
    /// </summary>
    public void ReceiveAndSaveIntegrationDebtcollectionStatus()
    {
      ApfinoServiceState apfinoServiceState = GetDebtcollectionServiceState(true);
      SaveIntegrationStatus(ApfinoServiceType.Debtcollection, apfinoServiceState);
    }

    /// <summary>
    /// Maps accountExists and contractExists to a status as follows. With no account the status is
    /// NoAccount; with an account but no contract it is AccountExistsButNoContract; with both it is
    /// AccountAndContractExists. Every type other than Factoring is written to the Wind keys.
    /// </summary>
    public void SaveIntegrationStatus(ApfinoServiceType _apfinoServiceType, ApfinoServiceState _apfinoServiceState)
    {
      var apfinoStatus = ApfinoIntegrationStatus.NoAccount;
      if (!_apfinoServiceState.accountExists)
        apfinoStatus = ApfinoIntegrationStatus.NoAccount;
      else if (_apfinoServiceState.accountExists && !_apfinoServiceState.contractExists)
        apfinoStatus = ApfinoIntegrationStatus.AccountExistsButNoContract;
      else if (_apfinoServiceState.accountExists && _apfinoServiceState.contractExists)
        apfinoStatus = ApfinoIntegrationStatus.AccountAndContractExists;

      // Zapisanie w bazie danych
      optimaContext.ConfigAccess.SetValue(_apfinoServiceType == ApfinoServiceType.Factoring ? "ApfinoStatusFakt" : "ApfinoStatusWind", (int)apfinoStatus);
      // The vendor type reported by the service is stored next to the status. FactoringVendorType
      // and GetFactoringVendorType later read it back from ApfinoFaktTypDostawcy.
      optimaContext.ConfigAccess.SetValue(_apfinoServiceType == ApfinoServiceType.Factoring ? "ApfinoFaktTypDostawcy" : "ApfinoWindTypDostawcy", (int)_apfinoServiceState.vendorType);
    }
    #endregion
  }
}
