/*
 * Signs outgoing bank payments with a certificate chosen from the certificate store and records
 * each signature on its payment in the database. The batch entry point reads payments from a
 * filter, and the single entry point takes one payment object. Both call Initialize, let
 * CheckEventCondition drop unsuitable payments, wrap the rest into ExtendedPaymentToSign entries,
 * send one signing request, then write the signatures back. Response entries are matched to local
 * payments by PaymentAppID. The certificate subject name captured while the request is built is
 * later stored by WriteSignature, so the request must be built before any signature is written.
 */
using ADODB;
using BnkService;
using CDNBase;
using CDNComm;
using CDNHeal;
using Optima.Common.Enums;
using Optima.Common.Exceptions;
using Optima.Common.Helpers;
using Optima.Common.Logic.Log;
using Optima.Common.Logic.Resources;
using Optima.Printing;
using OP_KASBOLib;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace Optima.Common.Logic.CashAndBank.BnkServices;

// Wrapper class for using with SignPayments method
public class ExtendedPaymentToSign
{
    public SignPaymentsWithCertificateRequestPaymentData PaymentRequestData;
    /// <summary>
    /// Keeps the local payment data next to its request entry, so a response entry found by
    /// PaymentAppID can be traced back to the payment description and database ID.
    /// </summary>
    public WrappedPayment WrappedPayment;

    public ExtendedPaymentToSign(SignPaymentsWithCertificateRequestPaymentData paymentRequestData, WrappedPayment wrappedPayment)
    {
        this.PaymentRequestData = paymentRequestData;
        this.WrappedPayment = wrappedPayment;
    }
}

/// <summary>
/// Each public signing method runs a whole cycle and disposes the instance in its finally block, so
/// an instance serves one signing run.
/// </summary>
public class SignPaymentsWithCertificate : BnkServicesBase
{
    /// <summary>
    /// In the batch path the caller must set this before SignPayments, because Initialize loads the
    /// exchange format and bank service from it; the single path derives it from the payment.
    /// </summary>
    public int formExchangeFormatIdtID;
    IBnkFormatWym _bnkFormatWym;
    bool _OneDocPerApi;
    /// <summary>
    /// Like the format ID, this must be set before Initialize in the batch path, which loads the
    /// register by this ID.
    /// </summary>
    public int RegisterId;
    IRachunek _register;
    /// <summary>
    /// SqlFilter, SqlOrder and SelectedPaymentsRecordset are handed unchanged to
    /// WczytajPrzelewyDoPodpisania to choose the batch payments; the single path does not use them.
    /// </summary>
    public string SqlFilter;
    public string SqlOrder;
    public ADODB.Recordset SelectedPaymentsRecordset;
    private PaymentsTransferDateType _paymentsTransferDateType;
    /// <summary>
    /// Set as a side effect of certificate selection in CreateSignPaymentsWithCertificateRequest
    /// and written into every signature record by WriteSignature.
    /// </summary>
    private string _certificateSubjectCn;

    #region private fiedls
    private string _bnkPrincipalName = string.Empty;    
    #endregion

    private static readonly log4net.ILog _logger = log4net.LogManager.GetLogger(typeof(SignPaymentsWithCertificate));

    public SignPaymentsWithCertificate(OptimaContext _context)
        : base(_context)
    {
        _bnkPrincipalName = string.Empty;
        // If BnkNazwaFirmy yields an empty name, construction still succeeds, but the first
        // Initialize throws, so no signing is attempted.
        _bnkPrincipalName = _bnkServicesCommonTools.BnkNazwaFirmy();
    }

    #region Menu

    #region Batch

    /// <summary>
    /// Batch run: collect the filtered payments, sign them in one request, then save the signatures
    /// one payment at a time. It returns quietly when nothing qualifies, no certificate is chosen,
    /// the request fails or no payment came back signed; those cases are already logged further
    /// down.
    /// </summary>
    public void SignPayments(ILog log, SelectCertificateThumbprintFromCertStoreDelegate selectCertHandler)
    {
        try
        {
            _log = log;

            // Must run after the log is set, because Initialize logs its own failure through it.
            Initialize();

            List<ExtendedPaymentToSign> PaymentsToSendList = DFNPaymentsToSignList();

            if (PaymentsToSendList == null || PaymentsToSendList.Count == 0)
                return;

            SignPaymentsWithCertificateResponse SignResponse = BnkSignPayments(PaymentsToSendList, selectCertHandler, out bool PaymentsSigned);

            // PaymentsSigned is true when at least one payment was signed, so a partly successful
            // response still goes on to the update step, where unsigned entries are skipped.
            if (SignResponse == null || !SignResponse.RequestSentOK || !PaymentsSigned)
            {
                return;
            }
            else
            {
                try
                {
                    // The signatures are only returned by the bank service, so this step is what
                    // persists them, each payment in its own session.
                    UpdatePaymentsSignature(PaymentsToSendList, SignResponse);
                }
                finally
                {
                    _log?.CloseLevel();
                }
            }
        }
        finally
        {
            // Runs even when Initialize or the signing throws, so the resources set up by the base
            // class are released on every path.
            Dispose();
        }
    }
    #endregion

    #region Single
    /// <summary>
    /// Single run for one payment object the caller already holds. The signature is added to that
    /// object, but this method never calls Save, so persisting it is left to the session the object
    /// belongs to.
    /// </summary>
    public void SignPayment(IZdarzenieKB paymentCom, ILog log, SelectCertificateThumbprintFromCertStoreDelegate selectCertHandler)
    {
        try
        {
            _log = log;

            RegisterId = paymentCom.Rachunek.ID;
            // A payment with a non-zero SplitPay flag uses the bank's split-payment exchange
            // format; otherwise it uses the bank's regular format.
            formExchangeFormatIdtID = paymentCom.SplitPay == 0 ? paymentCom.Rachunek.Bank.Format : paymentCom.Rachunek.Bank.FormatSplitPay;

            Initialize();

            List<ExtendedPaymentToSign> PaymentsToSendList = PaymentToSignList(paymentCom);

            if (PaymentsToSendList == null || PaymentsToSendList.Count == 0)
                return;

            SignPaymentsWithCertificateResponse SignResponse = BnkSignPayments(PaymentsToSendList, selectCertHandler, out bool PaymentsSigned);

            if (SignResponse == null || !SignResponse.RequestSentOK || !PaymentsSigned)
            {
                return;
            }

            _log?.OpenLevel(CashAndBankResources.cdcBnkSignDodawaniePodpisow);
            // With one payment in the request, PaymentsSigned being true means its response entry
            // was signed, and this code takes that entry to be the first in Payments.
            WriteSignature(paymentCom, PaymentsToSendList[0].WrappedPayment, SignResponse.Payments[0]);
            _log?.CloseLevel();
        }
        finally
        {
            Dispose();
        }
    }
    #endregion
    #endregion

    /// <summary>
    /// Loads the exchange format and the register by the IDs set beforehand, then picks the bank
    /// service and its dedicated tools from the format. Any failure is logged and rethrown, so the
    /// caller's finally block still disposes the instance.
    /// </summary>
    protected override void Initialize()
    {
        // The principal name is sent with every signing request, so an empty name stops the run
        // before any session objects are created.
        if (String.IsNullOrEmpty(this._bnkPrincipalName))
        {
            throw new OptimaMessageException(OptimaMessageId.BnkSignBladInicjalizacji);
        }

        try
        {
            base.Initialize();

            _bnkFormatWym = (IBnkFormatWym)this._session.CreateObject("CDN.BnkFormatyWym", "BFN_BFNID=" + formExchangeFormatIdtID.ToString());
            _register = (IRachunek)this._session.CreateObject("CDN.Rachunki", "BRa_BRaID=" + RegisterId.ToString());

            _bnkService = _bnkServicesCommonTools.GetBnkService(_bnkFormatWym);
            _bnkServicesDedicatedTools = _bnkServicesCommonTools.GetSerwisBnkNarzedzia(_bnkFormatWym);

            // For one bank service ID, each document is handled on its own and payment dates come
            // from the due date. Every other service uses the other date type. That choice drives
            // how payments are read and how the event date is computed in CheckEventCondition.
            _OneDocPerApi = _bnkServicesDedicatedTools.BnkServiceID == BnkServiceID.CitiHandlowy;
            _paymentsTransferDateType = _OneDocPerApi ? PaymentsTransferDateType.DueDate : PaymentsTransferDateType.Other;
        }
        catch (Exception ex)
        {
            LogHelper.LogError(_logger, _log, string.Format(CashAndBankResources.cdcBnkSignBladInicjalizacji, ex.Message), ex);
            throw;
        }
    }

    /// <summary>
    /// Reads the candidate payments as a table, checks each row, loads each accepted payment in its
    /// own short session and wraps it for the request. It returns null when the table is empty,
    /// when no row passes or when reading fails. A failure on one row is logged, and the loop goes
    /// on to the next row.
    /// </summary>
    private List<ExtendedPaymentToSign> DFNPaymentsToSignList()
    {
        List<ExtendedPaymentToSign> PaymentsToSendList = new List<ExtendedPaymentToSign>();

        _log?.OpenLevel(CashAndBankResources.cdcBnkSignPrzygotowaniePrzelewow);

        DataTable selectCDNPayments = null;
        try
        {
            selectCDNPayments = BnkServicesCommonTools.WczytajPrzelewyDoPodpisania(
                SelectedPaymentsRecordset,
                SqlFilter,
                SqlOrder,
                _paymentsTransferDateType,
                Context,
                _log);

            if (selectCDNPayments == null || selectCDNPayments.Rows.Count == 0)
            {
                _log?.Append(EventType.Info, CashAndBankResources.cdcBnkSignBrakPrzelewowDoPodpisu);
                _log?.CloseLevel();
                return null;
            }

            int PaymentsCount = selectCDNPayments.Rows.Count;
            string paymentAltNumber = string.Empty;
            // The index starts at -1 and is advanced at the top of the try block, so a row skipped
            // by continue still moves the loop forward. For example, with 3 rows the loop breaks
            // when i reaches 3.
            int i = -1;
            while (true)
            {
                IAdoSession opBaseSession = null;
                try
                {
                    i++;
                    if (i >= PaymentsCount)
                        break;

                    DataRow paymentDataRow = selectCDNPayments.Rows[i];
                    int BZdID = Convert.ToInt32(paymentDataRow["BZd_BZdID"]);
                    string NumerOpis = Convert.ToString(paymentDataRow["NumerOpis"]);

                    if (!string.IsNullOrEmpty(NumerOpis))
                        paymentAltNumber = string.Format(CashAndBankResources.cdcPrzelewNrBra, NumerOpis);
                    else
                        paymentAltNumber = CashAndBankResources.cdcPrzelew;

                    // jesli wystapi blad to nie pobiera sie zdarzenia i idziemy do nastepnego wpisu
                    bool PodmiotUS = false;
                    bool PodmiotZUS = false;
                    bool TypPodmiotuToZUS = false;
                    bool PodmiotIC = false;
                    bool PodmiotUC = false;
                    // A continue here leaves the iteration before the stop-request check below,
                    // but the finally block still disposes the session.
                    if (!CheckEventCondition(paymentDataRow, paymentAltNumber, out PodmiotUS, out PodmiotZUS, out PodmiotIC, out PodmiotUC))
                        continue;

                    // startujemy opakowane ZdarzenieKB
                    opBaseSession = Context.OptimaAccess.CreateSession();
                    IZdarzenieKB paymentCom;
                    // The object lives only in this per-row session, which is disposed without
                    // Save, so edits made here are not stored at this point.
                    paymentCom = (IZdarzenieKB)opBaseSession.CreateObject("CDN.ZdarzeniaKB", "BZd_BZdID=" + BZdID.ToString());
                    // Response entries are later matched against the wrapped payment's ExpImpID,
                    // so an ID is generated when the payment has none. WriteSignature later writes
                    // the wrapped ExpImpID back to the reloaded payment, and that write is saved.
                    if (String.IsNullOrEmpty(paymentCom.ExpImpID))
                        paymentCom.ExpImpID = paymentCom.GenerujExpImpID();

                    AddPaymentToSend(paymentCom, PodmiotUS, PodmiotZUS, TypPodmiotuToZUS, PodmiotIC, PodmiotUC, paymentAltNumber, PaymentsToSendList);
                }
                catch (Exception ex)
                {
                    // paymentAltNumber still holds the description of the row that failed, because
                    // it is set before any step that can throw.
                    LogHelper.LogError(_logger, _log,
                        string.Format(CashAndBankResources.cdcBnkSignBladPodpisywaniaPrzelewu, paymentAltNumber, ex.Message), ex);
                }
                finally
                {
                    (opBaseSession as IDisposable).DisposeIfNotNull();
                }

                // The stop request is honoured between rows, so the row in progress always
                // finishes first.
                if (_log != null && _log.StopRequested)
                    break;
            }

            // A non-empty table can still produce an empty list when every row fails the checks or
            // throws; null then tells the caller to stop.
            if (PaymentsToSendList.Count == 0)
            {
                _log?.Append(EventType.Warning, CashAndBankResources.cdcBnkSignBrakPrzelewowDoPodpisu);
                _log?.CloseLevel();
                return null;
            }

            return PaymentsToSendList;
        }
        catch (Exception ex)
        {
            LogHelper.LogError(_logger, _log,
                string.Format(CashAndBankResources.cdcBnkSignBladPodpisywaniaPrzelewow, ex.Message), ex);
            // A failure of the whole read is logged and turned into null, which SignPayments
            // treats the same as having nothing to sign.
            return null;
        }
        finally
        {
            _log?.CloseLevel();
        }
    }

    /// <summary>
    /// Single-payment version of the list builder. A failed check returns null. An exception is
    /// logged and yields an empty list, which the caller also treats as nothing to sign.
    /// </summary>
    private List<ExtendedPaymentToSign> PaymentToSignList(IZdarzenieKB paymentCom)
    {
        List<ExtendedPaymentToSign> PaymentsToSendList = new List<ExtendedPaymentToSign>();

        _log?.OpenLevel(CashAndBankResources.cdcBnkSignPrzygotowaniePrzelewu);

        string paymentAltNumber = string.Empty;
        try
        {
            string NumerOpis = Convert.ToString(paymentCom.NumerOpis);

            if (!string.IsNullOrEmpty(NumerOpis))
                paymentAltNumber = string.Format(CashAndBankResources.cdcPrzelewNrBra, NumerOpis);
            else
                paymentAltNumber = CashAndBankResources.cdcPrzelew;

            // jesli wystapi blad to nie pobiera sie dokumentu i kończymy proces
            bool PodmiotUS = false;
            bool PodmiotZUS = false;
            bool TypPodmiotuToZUS = false;
            bool PodmiotIC = false;
            bool PodmiotUC = false;
            // Failed checks are already logged inside CheckEventCondition, so this branch only
            // closes the log level.
            if (!CheckEventCondition(paymentCom, paymentAltNumber, out PodmiotUS, out PodmiotZUS, out PodmiotIC, out PodmiotUC))
            {
                _log?.CloseLevel();
                return null;
            }

            // startujemy opakowane ZdarzenieKB
            if (String.IsNullOrEmpty(paymentCom.ExpImpID))
                paymentCom.ExpImpID = paymentCom.GenerujExpImpID();

            AddPaymentToSend(paymentCom, PodmiotUS, PodmiotZUS, TypPodmiotuToZUS, PodmiotIC, PodmiotUC, paymentAltNumber, PaymentsToSendList);
        }
        catch (Exception ex)
        {
            LogHelper.LogError(_logger, _log,
                string.Format(CashAndBankResources.cdcBnkSignBladPodpisywaniaPrzelewu, paymentAltNumber, ex.Message), ex);
            // jesli wystapi blad to wychodzimy z tej funkcji
        }
        finally
        {
            _log?.CloseLevel();
        }

        // On success the list holds exactly one entry, and SignPayment relies on it being at index
        // 0.
        return PaymentsToSendList;
    }

    /// <summary>
    /// Checks a table row before it is signed and, for subject type 5, sets the office flags from
    /// the CDN.Urzedy row. A rejection logs the reason and returns false. The flags are set before
    /// the state checks, so they are filled in even when the payment is rejected.
    /// </summary>
    private bool CheckEventCondition(DataRow paymentDR, string paymentAltNumber, out bool PodmiotUS, out bool PodmiotZUS, out bool PodmiotIC, out bool PodmiotUC)
    {
        int BZdPodmiotTyp = Convert.ToInt32(paymentDR["BZd_PodmiotTyp"]);
        int BZdPodmiotID = Convert.ToInt32(paymentDR["BZd_PodmiotID"]);

        PodmiotUS = false;
        PodmiotZUS = false;
        PodmiotIC = false;
        PodmiotUC = false;

        // Only subject type 5 has an office looked up; for any other type all four flags stay
        // false.
        if (BZdPodmiotTyp == 5)
        {
            // pobieramy informacje o typie placówki
            DataRow urzad = this.Context.Data.SqlUtils.GetSqlDataTable(String.Format("SELECT Urz_TypUrzedu, Urz_Standardowy FROM CDN.Urzedy WHERE Urz_UrzID = {0}", BZdPodmiotID), false).Rows[0];
            // Rows[0] assumes the office row exists; a missing row throws, and the batch loop logs
            // that against this payment.
            int TypUrzedu = Convert.ToInt32(urzad["Urz_TypUrzedu"]);
            int Standardowy = Convert.ToInt32(urzad["Urz_Standardowy"]);

            PodmiotUS = TypUrzedu == 1;
            // The ZUS flag needs office type 2 and an event date, computed from the row with the
            // chosen transfer date type and today as the fallback, that is earlier than 1 January
            // 2018.
            PodmiotZUS = TypUrzedu == 2 && BnkServicesCommonTools.ObliczDateZdarzenia(paymentDR, _paymentsTransferDateType, DateTime.Today) < new DateTime(2018, 1, 1);
            PodmiotIC = TypUrzedu == 4;
            PodmiotUC = TypUrzedu == 3;
        }

        // State 0 is rejected, and so is any state of 2 or more below, so only state 1 reaches the
        // later checks.
        int BZdStan = Convert.ToInt32(paymentDR["BZd_Stan"]);
        if (BZdStan == 0)
        {
            LogHelper.LogError(_logger, _log,
                string.Format(CashAndBankResources.cdcBnkSignNiepoprawnyPrzelew_Bufor, paymentAltNumber), null);
            return false;
        }

        if (BZdStan >= 2)// wyslany, wyslany reczne, check tylko dla przelewow wychodzacych
        {
            LogHelper.LogError(_logger, _log,
                string.Format(CashAndBankResources.cdcBnkSignNiepoprawnyPrzelew_JuzWyslany, paymentAltNumber), null);
            return false;
        }

        int BZdKierunek = Convert.ToInt32(paymentDR["BZd_Kierunek"]);
        if (BZdKierunek != -1) // dodatkowe, check tylko dla przelewow wychodzacych
        {
            LogHelper.LogError(_logger, _log,
                string.Format(CashAndBankResources.cdcBnkSignNiepoprawnyPrzelew_NieodpowiedniKierunek, paymentAltNumber), null);
            return false;
        }

        decimal BZdKwota = Convert.ToDecimal(paymentDR["BZd_Kwota"]);
        decimal BZdKwotaRoz = Convert.ToDecimal(paymentDR["BZd_KwotaRoz"]);
        // The unsettled remainder must be positive. For example, amount 100 with 100 settled gives
        // 0 and is rejected, while 100 with 40 settled leaves 60 and passes.
        if (BZdKwota - BZdKwotaRoz <= 0) // rozliczone
        {
            LogHelper.LogError(_logger, _log,
                string.Format(CashAndBankResources.cdcBnkSignNiepoprawnyPrzelew_Rozliczony, paymentAltNumber), null);
            return false;
        }

        int BZdID = Convert.ToInt32(paymentDR["BZd_BZdID"]);
        // The query returns 1 when the logged-in operator already has a signature row for this
        // payment, so each operator signs a payment at most once.
        string queryText = String.Format("IF EXISTS(SELECT * FROM cdn.BnkZdarzeniaPodpisy WHERE BZdP_BZdID = {0} AND BZdP_OpeID = {1}) SELECT 1 ELSE SELECT 0", BZdID, Context.LoginData.OperatorId);
        int bZdExist = Context.Data.SqlUtils.GetSqlInt(queryText);
        if (bZdExist == 1) // check czy juz zapodpisane przez operatora 
        {
            LogHelper.LogError(_logger, _log,
                String.Format(CashAndBankResources.cdcBnkSignNiepoprawnyPrzelew_JuzPodpisany, paymentAltNumber), null);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Same rules as the row version, read from the payment object. Two differences: the ZUS date
    /// test compares today, not the computed event date, and existing signatures are read from the
    /// object's signature collection instead of by SQL.
    /// </summary>
    private bool CheckEventCondition(IZdarzenieKB paymentCom, string paymentAltNumber, out bool PodmiotUS, out bool PodmiotZUS, out bool PodmiotIC, out bool PodmiotUC)
    {
        int BZdPodmiotTyp = paymentCom.Podmiot.PodmiotTyp;
        int BZdPodmiotID = paymentCom.Podmiot.ID;

        PodmiotUS = false;
        PodmiotZUS = false;
        PodmiotIC = false;
        PodmiotUC = false;

        if (BZdPodmiotTyp == 5)
        {
            // pobieramy informacje o typie placówki
            DataRow urzad = this.Context.Data.SqlUtils.GetSqlDataTable(String.Format("SELECT Urz_TypUrzedu, Urz_Standardowy FROM CDN.Urzedy WHERE Urz_UrzID = {0}", BZdPodmiotID), false).Rows[0];
            int TypUrzedu = Convert.ToInt32(urzad["Urz_TypUrzedu"]);
            int Standardowy = Convert.ToInt32(urzad["Urz_Standardowy"]);

            PodmiotUS = TypUrzedu == 1;
            PodmiotZUS = TypUrzedu == 2 && DateTime.Today < new DateTime(2018, 1, 1);
            PodmiotIC = TypUrzedu == 4;
            PodmiotUC = TypUrzedu == 3;
        }

        int BZdStan = paymentCom.Stan;
        if (BZdStan == 0)
        {
            LogHelper.LogError(_logger, _log,
                String.Format(CashAndBankResources.cdcBnkSignNiepoprawnyPrzelew_Bufor, paymentAltNumber), null);
            return false;
        }

        if (BZdStan >= 2)// wyslany, wyslany reczne, check tylko dla przelewow wychodzacych
        {
            LogHelper.LogError(_logger, _log,
                String.Format(CashAndBankResources.cdcBnkSignNiepoprawnyPrzelew_JuzWyslany, paymentAltNumber), null);
            return false;
        }

        int BZdKierunek = paymentCom.Kierunek;
        if (BZdKierunek != -1) // dodatkowe, check tylko dla przelewow wychodzacych
        {
            LogHelper.LogError(_logger, _log,
                String.Format(CashAndBankResources.cdcBnkSignNiepoprawnyPrzelew_NieodpowiedniKierunek, paymentAltNumber), null);
            return false;
        }

        decimal BZdKwota = paymentCom.Kwota;
        decimal BZdKwotaRoz = paymentCom.KwotaRoz;
        if (BZdKwota - BZdKwotaRoz <= 0) // rozliczone
        {
            LogHelper.LogError(_logger, _log,
                String.Format(CashAndBankResources.cdcBnkSignNiepoprawnyPrzelew_Rozliczony, paymentAltNumber), null);
            return false;
        }

        // Any signature by the current operator rejects the payment, matching the batch path's SQL
        // check.
        foreach (var elem in paymentCom.PodpisyPrzelewu)
        {
            if (((IOperator)((IPodpisPrzelewu)elem).Operator).ID == Context.LoginData.OperatorId) // check czy juz zapodpisane przez operatora 
            {
                LogHelper.LogError(_logger, _log,
                    String.Format(CashAndBankResources.cdcBnkSignNiepoprawnyPrzelew_JuzPodpisany, paymentAltNumber), null);
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Wraps one accepted payment with its office flags and description, builds the send-style
    /// payment data with a throwaway SendPayments configured with the same format and register, and
    /// nests that data in a signing entry. The wrapped payment is kept beside the entry so the
    /// response can be tied back to it.
    /// </summary>
    private void AddPaymentToSend(IZdarzenieKB paymentCom, bool PodmiotUS, bool PodmiotZUS, bool TypPodmiotuToZUS, bool PodmiotIC, bool PodmiotUC, string paymentAltNumber, List<ExtendedPaymentToSign> PaymentsToSendList)
    {
        WrappedPayment wPayment = new WrappedPayment();
        // The wrapped payment is filled from the payment object, using the transfer date type from
        // Initialize and today as the reference date.
        _bnkServicesCommonTools.UstawZdarzenieOpakowane(ref wPayment, 0, "", "", "", paymentCom, false, _paymentsTransferDateType, DateTime.Today, false);
        wPayment.podmiotToUS = PodmiotUS;
        wPayment.podmiotToZUS = PodmiotZUS;
        wPayment.typPodmiotuToZUS = TypPodmiotuToZUS;
        wPayment.podmiotToIC = PodmiotIC;
        wPayment.podmiotToUC = PodmiotUC;
        wPayment.opisPrzelewuBiezacego = paymentAltNumber;

        // The four Elixir text parts are joined and passed through TruncStr with a limit of 140.
        // For example, four 35-character parts total exactly 140.
        SendPaymentsRequestPaymentData paymentRequestData = new SendPayments(Context)
        {
            ExchangeFormatId = formExchangeFormatIdtID,
            RegisterId = RegisterId
        }.SetBnkRequestPaymentData(null, ref wPayment, BnkServicesCommonTools.TruncStr(paymentCom.ElixirO1 + paymentCom.ElixirO2 + paymentCom.ElixirO3 + paymentCom.ElixirO4, 140));

        ExtendedPaymentToSign _extendedPayment = new ExtendedPaymentToSign(new SignPaymentsWithCertificateRequestPaymentData()
        {
            PaymentData = paymentRequestData
        }, wPayment);

        PaymentsToSendList.Add(_extendedPayment);
        _log?.Append(EventType.Info, string.Format(CashAndBankResources.cdcBnkSignPrzygotowanoPrzelew, paymentAltNumber));
    }

    /// <summary>
    /// Sends one request covering every listed payment and logs the result of each one. It returns
    /// null when no certificate is chosen or the request was not sent. PaymentsSigned is set when
    /// any matched entry came back signed. On an exception, the response received so far, possibly
    /// null, is returned.
    /// </summary>
    private SignPaymentsWithCertificateResponse BnkSignPayments(List<ExtendedPaymentToSign> PaymentsToSendList, SelectCertificateThumbprintFromCertStoreDelegate selectCertHandler, out bool PaymentsSigned)
    {
        _log?.OpenLevel(CashAndBankResources.cdcBnkSignPodpisywanieCertyfikatem);

        string errorFormat1 = CashAndBankResources.cdcBnkSignBladPodpisywaniaPrzelewowBnk;
        string errorFormat2 = CashAndBankResources.cdcBnkSignBladPodpisywaniaPrzelewuBnk;

        PaymentsSigned = false;

        SignPaymentsWithCertificateResponse SignResponse = null;
        try
        {
            SignPaymentsWithCertificateRequest request = CreateSignPaymentsWithCertificateRequest(PaymentsToSendList, selectCertHandler);

            // An empty thumbprint means no certificate was chosen;
            // CreateSignPaymentsWithCertificateRequest then returns before adding any payments, so
            // nothing is sent.
            if (String.IsNullOrEmpty(request.SigningCertificateThumbprint))
            {
                LogHelper.LogError(_logger, _log, CashAndBankResources.cdcBnkSignBladPodpisywaniaPrzelewowNieWybranoCertyfikatu, null);
                return null;
            }

            SignResponse = SendSignPaymentsRequest(request);

            if (!SignResponse.RequestSentOK)
            {
                LogHelper.LogError(_logger, _log, String.Format(errorFormat1, SignResponse.ErrorMessageDescription), null);
                return null;
            }

            // Each response entry is looked up in the local list by PaymentAppID only to log it
            // under the payment's description.
            foreach (SignPaymentsWithCertificateResponsePaymentData SignedPayment in SignResponse.Payments)
            {
                bool signedPayment = SignedPayment.PaymentSignedOK;
                bool paymentFound = false;
                string paymentAltNumber = string.Empty;
                foreach (var ExPayment in PaymentsToSendList) // search for specific payment
                {
                    if (ExPayment.PaymentRequestData.PaymentData.PaymentAppID == SignedPayment.PaymentAppID)
                    {
                        paymentFound = true;
                        paymentAltNumber = ExPayment.WrappedPayment.opisPrzelewuBiezacego;
                        break;
                    }
                }

                // Response entries with no local match are neither logged nor counted here; the
                // update step reports local payments whose entry is missing.
                if (paymentFound)
                {
                    if (signedPayment)
                    {
                        _log?.Append(EventType.Info, paymentAltNumber);
                        // One signed entry is enough to set the flag, so a mixed response still
                        // counts as signed.
                        PaymentsSigned = true;
                    }
                    else
                    {
                        LogHelper.LogError(_logger, _log, String.Format(errorFormat2, paymentAltNumber, _bnkServicesCommonTools.GetTotalErrorMessage(SignedPayment.ErrorsMessageDescriptions)), null);
                    }
                }
            }

            return SignResponse;
        }
        catch (System.Exception ex)
        {
            LogHelper.LogError(_logger, _log, String.Format(CashAndBankResources.cdcBnkSignBladPodpisywaniaPrzelewow, ex.Message), ex);

            return SignResponse;
        }
        finally
        {
            _log?.CloseLevel();
        }
    }

    /// <summary>
    /// Selecting the certificate also stores its subject name in _certificateSubjectCn. Exchange
    /// and log files use one folder for both.
    /// </summary>
    private SignPaymentsWithCertificateRequest CreateSignPaymentsWithCertificateRequest(List<ExtendedPaymentToSign> PaymentsToSendList, SelectCertificateThumbprintFromCertStoreDelegate selectCertHandler)
    {
        SignPaymentsWithCertificateRequest request = new SignPaymentsWithCertificateRequest();
       
        request.BnkServiceID = _bnkServicesCommonTools.GetBnkServiceID(_bnkFormatWym);

        // When this is empty, the request is returned with no payments and no options set;
        // BnkSignPayments checks for that case first.
        request.SigningCertificateThumbprint = SelectSigningCertificate(selectCertHandler, out _certificateSubjectCn);
        if (string.IsNullOrEmpty(request.SigningCertificateThumbprint))
        {
            return request;
        }

        // Each payment goes in its own message, and the service is asked to check whether payment
        // data changed since the last signing.
        request.OnePaymentInOneMessage = true;
        request.CheckIfPaymentDataChangedSinceLastSigning = true;
        request.PrincipalName = _bnkPrincipalName;

        request.SaveExchangeFiles = _saveExchangeFilesMode;
        request.ExchangeFilesFolder = _sxchangeAndLogFilesFolderPath;
        request.SaveLogFiles = _saveLogFilesMode;
        request.LogFilesFolder = _sxchangeAndLogFilesFolderPath;

        request.Payments = new List<SignPaymentsWithCertificateRequestPaymentData>();
        foreach (var ePayment in PaymentsToSendList)
        {
            request.Payments.Add(ePayment.PaymentRequestData);
        }

        return request;
    }

    /// <summary>
    /// RunOnRDPClient is passed through, so the base class decides where the service call runs.
    /// </summary>
    private SignPaymentsWithCertificateResponse SendSignPaymentsRequest(SignPaymentsWithCertificateRequest request)
    {
        return _bnkService.SignPaymentsWithCertificate(request, RunOnRDPClient);
    }

    /// <summary>
    /// Saves each payment separately. UpdatePaymentSignature catches and logs its own errors, so
    /// one failure does not stop the rest.
    /// </summary>
    private void UpdatePaymentsSignature(List<ExtendedPaymentToSign> paymentsToSendList, SignPaymentsWithCertificateResponse SignResponse)
    {
        _log?.OpenLevel(CashAndBankResources.cdcBnkSignZapisywaniePodpisowWBazie);

        try
        {
            foreach (var ExPayment in paymentsToSendList) // search for specific payment
            {
                UpdatePaymentSignature(SignResponse, ExPayment.WrappedPayment);
            }
        }
        finally
        {
            _log?.CloseLevel();
        }
    }

    /// <summary>
    /// Finds the response entry whose PaymentAppID equals the wrapped payment's ExpImpID, reloads
    /// the payment in a new session, adds the signature and saves. A missing entry is logged as an
    /// error. An entry that came back unsigned is skipped without a message, because
    /// BnkSignPayments already logged it.
    /// </summary>
    private void UpdatePaymentSignature(SignPaymentsWithCertificateResponse SignResponse, WrappedPayment ZdarzenieOpakowane)
    {
        bool paymentFound = false;
        try
        {
            // nalezy wyszukac element na liscie response odpowiadajacy zdarzeniu opakowanemu
            foreach (SignPaymentsWithCertificateResponsePaymentData SignedPayment in SignResponse.Payments)
            {
                if (SignedPayment.PaymentAppID == ZdarzenieOpakowane.ExpImpID)
                {
                    paymentFound = true;

                    bool signedPayment = SignedPayment.PaymentSignedOK;
                    // The entry counts as found, so the not-found error is not logged for an
                    // unsigned payment.
                    if (!signedPayment)
                        break;

                    // A fresh session per payment means a failed Save affects only this payment.
                    IAdoSession session = Context.OptimaAccess.CreateSession();
                    IZdarzenieKB paymentCom = (IZdarzenieKB)session.CreateObject("CDN.ZdarzeniaKB", "BZd_BZdID=" + ZdarzenieOpakowane.BZdID.ToString());
                    // The signature record is added only when PaymentSignedOK is true.
                    WriteSignature(paymentCom, ZdarzenieOpakowane, SignedPayment);

                    try
                    {
                        // Save stores the new signature record together with the ExpImpID, message
                        // ID and XML request set by WriteSignature.
                        session.Save();

                        if (signedPayment)
                        {
                            _log?.Append(EventType.Info, ZdarzenieOpakowane.opisPrzelewuBiezacego);
                        }
                    }
                    catch (System.Exception ex)
                    {
                        if (signedPayment)
                        {
                            LogHelper.LogError(_logger, _log,
                                String.Format(CashAndBankResources.cdcBnkSignBladDodawaniaPodpisu, ZdarzenieOpakowane.opisPrzelewuBiezacego, ex.Message), ex);
                        }
                    }

                    (session as IDisposable).Dispose();

                    break;
                }
            }

            // Reached when no response entry carries this payment's ExpImpID.
            if (!paymentFound)
            {
                LogHelper.LogError(_logger, _log, String.Format(CashAndBankResources.cdcBnkSignWOdpowiedziNieZnalezionoPrzelewuOTakimID, ZdarzenieOpakowane.ExpImpID), null);
            }
        }
        catch (System.Exception ex)
        {
            LogHelper.LogError(_logger, _log, ex.Message, ex);
        }
    }

    /// <summary>
    /// Adds a signature record with the current operator from the payment's own session, today's
    /// date, the returned signature and the chosen certificate's subject name. It also stamps the
    /// payment with the ExpImpID used in the request, the response message ID and the XML request.
    /// Nothing is saved here.
    /// </summary>
    private void WriteSignature(IZdarzenieKB paymentCom, WrappedPayment ZdarzenieOpakowane, SignPaymentsWithCertificateResponsePaymentData SignedPayment)
    {
        IPodpisPrzelewu podpisPrzelewu = paymentCom.PodpisyPrzelewu.AddNew(null) as IPodpisPrzelewu;
        podpisPrzelewu.Operator = Context.LoginData.GetOperator(paymentCom.Session as IAdoSession) as CDNHeal.Operator;
        podpisPrzelewu.Data = DateTime.Today;
        podpisPrzelewu.Podpis = SignedPayment.Signature;
        podpisPrzelewu.CertyfikatNazwa = _certificateSubjectCn;

        // Writing the wrapped ExpImpID back makes the stored payment carry the same ID the bank
        // request was matched by, even when it was generated in a per-row session that was never
        // saved.
        paymentCom.ExpImpID = ZdarzenieOpakowane.ExpImpID;
        paymentCom.CDCIdent = SignedPayment.MsgID;
        paymentCom.CDCSendPaymentsXMLRequest = SignedPayment.BnkSendXmlRequest;
    }

    /// <summary>
    /// The returned thumbprint is empty when no certificate is chosen; the subject name comes back
    /// through the out parameter.
    /// </summary>
    private string SelectSigningCertificate(SelectCertificateThumbprintFromCertStoreDelegate selectCertHandler, out string certificateSubjectCn)
    {
        return ComponentsCommonTools.WybierzCertyfikatZMagazynu(Context, CashAndBankResources.cdcBnkSendWybierzCertDoPodpisywania, selectCertHandler, out certificateSubjectCn);
    }
}
