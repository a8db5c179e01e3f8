/*
 * Decides whether a sales document qualifies for factoring, debt collection or invoice transfer,
 * and drives the counterparty transfer and debt-collection calls to the Apfino service through
 * wrapper objects. Each remote operation builds a new wrapper from the shared flurlClient and
 * accessToken fields. In a finally block it copies the wrapper's client and token back, so later
 * calls reuse the same HTTP client and session. Public debt-collection methods can run their
 * private worker inside a wait window, capturing any exception and rethrowing it afterwards. The
 * debt-collection workers turn known service exceptions into an ApfinoInvoiceOperationStatus value
 * and record case outcomes on the documents, while other exceptions propagate.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using Optima.Common;
using ApfinoService;
using ApfinoService.Errors;
using ApfinoService.Model;
using ApfinoService.Wrapper.Counterparties;
using ApfinoService.Wrapper.Debtcollection;
using log4net;
using OP_KASBOLib;
using CDNHlmn;
using CDNHeal;
using ApfinoService.Wrapper.Model;
using Optima.Common.Exceptions;
using Optima.Common.Helpers;

namespace Optima.Common.Logic.Apfino
{
    public partial class ApfinoOptimaWrapper
    {
        /// <summary>
        /// Checks run in sequence and the first failing one returns false; the method returns true
        /// only when every check passes. Any ActionType other than the three handled ones is
        /// rejected immediately.
        /// </summary>
        public static bool IsInvoiceToAct(CDNHlmn.DokumentHaMag _dokumentHaMag, ActionType _actionType, OptimaContext _optimaContext)
        {
            // Per-action status gate: factoring and debt collection need their own status field to
            // be zero, while invoice transfer is blocked only when ApfinoStatSync is exactly 1, so
            // other non-zero sync values still pass.
            switch (_actionType)
            {
                case ActionType.Factoring:
                    if (_dokumentHaMag.ApfinoStatFakt != 0)
                        return false;
                    break;
                case ActionType.Debtcollection:
                    if (_dokumentHaMag.ApfinoStatWind != 0)
                        return false;
                    break;
                case ActionType.TransferInvoices:
                    if (_dokumentHaMag.ApfinoStatSync == 1)
                        return false;
                    break;
                default:
                    return false;
            }

            FactoringVendorType factoringVendorType = GetFactoringVendorType(_optimaContext);

            // A non-zero Korekta marks a correction. Corrections are rejected below for factoring
            // and debt collection but can still pass for invoice transfer, and they skip the
            // amount and date checks.
            bool isDocumentCorrection = _dokumentHaMag.Korekta != 0;

            // Only TypDokumentu 302 passes, FVMarza must be zero, and the listed Rodzaj values are
            // excluded.
            if (_dokumentHaMag.TypDokumentu != 302 || _dokumentHaMag.FVMarza != 0 ||
                Optima.Common.Helpers.CommonExtensions.In<int>(_dokumentHaMag.Rodzaj, new int[] { 302200, 302202, 302100, 302101, 302102, 302103 }))
            {
                return false;
            }

            // Documents with a non-zero Bufor are rejected.
            if (_dokumentHaMag.Bufor != 0)
            {
                return false;
            }

            if (isDocumentCorrection)
            {
                if (_actionType == ActionType.Factoring || _actionType == ActionType.Debtcollection)
                    return false;
            }

            // This flag also picks which amount field is summed from the payment events further
            // down.
            bool bIsSysCurrency = _dokumentHaMag.WalutaSymbol == _optimaContext.OptimaAccess.SystemCurrencySymbol;
            if (_actionType == ActionType.Factoring)
            {
                // Factoring accepts only the system currency or EUR.
                if (!bIsSysCurrency && _dokumentHaMag.WalutaSymbol != "EUR")
                    return false;
                // For one vendor type, non-correction documents need a minimum net amount: 500 in
                // RazemNetto for system-currency documents, 100 in RazemNettoWal otherwise. For
                // example, a EUR invoice with RazemNettoWal 99.99 is rejected and one with 100
                // passes; && binds tighter than ||, so the two halves are separate currency cases.
                if (!isDocumentCorrection && factoringVendorType == FactoringVendorType.DALNERIX_FINANCE_SERVICES)
                {
                    if (
                            bIsSysCurrency && _dokumentHaMag.RazemNetto < 500 ||
                            !bIsSysCurrency && _dokumentHaMag.RazemNettoWal < 100
                       )
                    {
                        return false;
                    }
                }
            }

            // Only payment forms whose Typ is 2 pass.
            if (_dokumentHaMag.FormaPlatnosci.Typ != 2)
            {
                return false;
            }

            // The payer must implement IKontrahent; any other payer kind ends the check here.
            if ((_dokumentHaMag.Platnik as IKontrahent) == null)
                return false;                   // platnikiem nie jest kontrahent

            // Export rule: the payer's Export code must be 0 or 5. The exceptions are factoring
            // with any vendor type but one, and invoice transfer with one particular vendor type;
            // in those cases any Export code is allowed.
            CDNHeal.IKontrahent platnik = _dokumentHaMag.Platnik as IKontrahent;

            // kontrahent, ktory nie jest zagraniczny
            if (!
                    (
                        _actionType == ActionType.Factoring && factoringVendorType != FactoringVendorType.DALNERIX_FINANCE_SERVICES || 
                        _actionType == ActionType.TransferInvoices && factoringVendorType == FactoringVendorType.ALIOR_BANK ||
                        IsExportCodeAllowed(platnik.Export)
                    )
                )
            {
                return false;
            }
            // Debt collection also needs a payer with Finalny zero and a non-empty street, postal
            // code and city.
            if (_actionType == ActionType.Debtcollection)
            {
                if (platnik.Finalny != 0)
                    return false;
                if (string.IsNullOrEmpty(platnik.Adres.Ulica) || string.IsNullOrEmpty(platnik.Adres.KodPocztowy) || string.IsNullOrEmpty(platnik.Adres.Miasto))
                {
                    return false;
                }
            }

            // Date checks apply only to factoring and debt collection, and only to non-correction
            // documents.
            bool dateChecks = (_actionType == ActionType.Factoring || _actionType == ActionType.Debtcollection);

            // checks on payment terms
            if (!isDocumentCorrection && dateChecks)
            {
                // Today comes from the database through the GETDATE query; utcNow holds just that
                // date with the time cut off.
                DateTime now = _optimaContext.Data.SqlUtils.GetSqlDateTime("SELECT GETDATE()", false), utcNow = now.Date;
                // Factoring rejects documents issued after today.
                if (_actionType == ActionType.Factoring)
                {
                    if (_dokumentHaMag.DataWys.Date > now.Date)
                    {
                        return false;
                    }
                }

                // maxDueDate tracks the latest Termin over all payment events. sumDue adds
                // KwotaPozSys for system-currency documents, or KwotaPoz otherwise, and only for
                // events whose Rozliczono is non-zero.
                decimal sumDue = decimal.Zero;
                DateTime maxDueDate = DateTime.MinValue;
                foreach (ZdarzenieKB zdarzenieKB in _dokumentHaMag.PlatnoscDokumentu.ZdarzeniaKB)
                {
                    if (zdarzenieKB.Termin > maxDueDate)
                        maxDueDate = zdarzenieKB.Termin;

                    if (zdarzenieKB.Rozliczono != 0)
                    {
                        sumDue += bIsSysCurrency ? zdarzenieKB.KwotaPozSys : zdarzenieKB.KwotaPoz;
                    }
                }

                // A zero sum rejects the document. This also ends the check when there are no
                // payment events, before maxDueDate, still DateTime.MinValue, reaches the day
                // arithmetic below.
                if (sumDue == decimal.Zero)
                {
                    return false;
                }

                if (_actionType == ActionType.Factoring)
                {
                    if (factoringVendorType == FactoringVendorType.DALNERIX_FINANCE_SERVICES)
                    {
                        // Both spans are whole days because both sides are dates. For example, an
                        // invoice issued on the 1st with its latest due date on the 31st of the
                        // same month gives 30 days, inside 7 to 90. If today is the 29th, the due
                        // date is only 2 days away, below 3, so the document is rejected.
                        int invoiceDueDateInDays = Convert.ToInt32(maxDueDate.Date.Subtract(_dokumentHaMag.DataWys.Date).TotalDays);
                        int invoiceDueBeforeApfinoCalculationInDays = Convert.ToInt32(maxDueDate.Date.Subtract(utcNow).TotalDays);
                        if (invoiceDueDateInDays < 7 || invoiceDueDateInDays > 90 || invoiceDueBeforeApfinoCalculationInDays < 3)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // Other vendor types only require a latest due date of today or later: 0
                        // days passes, -1 fails.
                        int invoiceDueBeforeApfinoCalculationInDays = Convert.ToInt32(maxDueDate.Date.Subtract(utcNow).TotalDays);
                        if (invoiceDueBeforeApfinoCalculationInDays < 0)
                        {
                            return false;
                        }
                    }
                }
                else if (_actionType == ActionType.Debtcollection)
                {
                    // Debt collection needs the latest due date to be at least one day past: due
                    // yesterday gives 1 and passes, due today gives 0 and fails.
                    int invoiceOverdueInDays = Convert.ToInt32(utcNow.Subtract(maxDueDate.Date).TotalDays);
                    if (invoiceOverdueInDays < 1)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Helper for the export rule: true only for Export codes 0 and 5.
        /// </summary>
        private static bool IsExportCodeAllowed(int _export)
        {
            return Optima.Common.Helpers.CommonExtensions.In<int>(_export, new int[] { 0, 5 });
        }

        /// <summary>
        /// Returns how many counterparties were prepared and transferred. It returns 0 when none
        /// qualified, when access was denied without a rethrow, or when the transfer call failed
        /// and HandleApfinoException returned.
        /// </summary>
        private int TransferCounterparties2(int[] _kontrahenciIDs, bool _showWaitWindow, out List<string> _sentCounterpartyNumbers, out bool _noAuth, out Exception _apfinoServiceWrapperException)
        {
            _noAuth = false;
            // The wait-window flag also works as the rethrow switch. With it set, access-denied is
            // rethrown and other wrapper errors go to HandleApfinoException with throwing enabled.
            bool _throwExceptionFromWrapper = _showWaitWindow;
            ApfinoServiceWrapperCounterparties wrapper = new ApfinoServiceWrapperCounterparties(ApfinoSecret, ApfinoClientID, CompanyNipOnlyWhenAccountingOfficeOnClientDbElseNull, flurlClient, accessToken, true, _showWaitWindow);
            _sentCounterpartyNumbers = new List<string>();
            _apfinoServiceWrapperException = null;
            try
            {
                logger.Debug(string.Format("TransferCounterpartiesPriv - START, _kontrahenciIDs.Length = {0}", _kontrahenciIDs.Length));
                // Each id is read from the database. Ids already synced, lacking a tax id or
                // failing the export filter are dropped, so the count below can be lower than the
                // input length.
                var counterpartiesWithAcronym = KontrahenciIDs2CounterpartiesWithAcronym(_kontrahenciIDs);

                if (counterpartiesWithAcronym == null || counterpartiesWithAcronym.Length == 0)
                {
                    return 0;
                }
                logger.Debug(string.Format("(po odfiltrowaniu) counterpartiesWithAcronym.Length = {0}", counterpartiesWithAcronym.Length));

                // Only the Counterparty objects go to the wrapper; the acronyms are kept to build
                // the sent-number list afterwards.
                var counterparties = counterpartiesWithAcronym.Select(c => c.Counterparty).ToArray();
                bool transferred = false;
                bool tryToLimitInCFC = false;
                List<List<string>> transferedPackages = null;
                try
                {
                    // transferred is set only if this call returns. tryToLimitInCFC is an out
                    // value from the wrapper, checked only after a successful transfer.
                    transferedPackages = wrapper.TransferCounterparties(counterparties, out tryToLimitInCFC);
                    transferred = true;
                }
                catch (AuthClientAccessDeniedException)
                {
                    // Access denied sets _noAuth. It is rethrown only in wait-window mode, where
                    // the outer catch also logs it.
                    _noAuth = true;
                    if (_throwExceptionFromWrapper)
                    {
                        throw;
                    }
                    return 0;
                }
                catch (Exception e)
                {
                    // Other wrapper errors are stored in the out parameter and passed to
                    // HandleApfinoException; if that returns, transferred stays false and the
                    // method returns 0.
                    _apfinoServiceWrapperException = e;
                    HandleApfinoException(e, optimaContext, _throwExceptionFromWrapper);
                }

                if (transferred)
                {
                    logger.Debug(string.Format("SaveCounterpartiesKntStatus, transferredPackages.Count = {0}", transferedPackages.Count));
                    // Saves the transferred packages to the database with status
                    // CZEKA_NA_WYSLANIE_POROZUMIENIE before the sent numbers are built.
                    SyncCounterpartiesToDatabase(transferedPackages, (int)KontrahentApfinoStatus.CZEKA_NA_WYSLANIE_POROZUMIENIE);
                    // Pairs each CounterpartyId with its acronym and lets FlattenMappedRowIds map
                    // them against the returned packages, producing the list handed back to the
                    // caller.
                    _sentCounterpartyNumbers = FlattenMappedRowIds(counterpartiesWithAcronym.Select(c => new IdentificableWihName(c.Counterparty.CounterpartyId, c.Acronym)).ToArray(), transferedPackages);
                    // The limit hint from the wrapper is raised through HandleApfinoException only
                    // after the status save, so the transfer is already recorded when that message
                    // appears.
                    if (tryToLimitInCFC)
                        HandleApfinoException(new OptimaMessageException(OptimaMessageId.ApfinoMsgTryToLimitInCFCOnWCF), optimaContext, _throwExceptionFromWrapper);
                    // The count covers all counterparties sent in the call, not the number of
                    // returned packages.
                    return counterpartiesWithAcronym.Length;
                }

                return 0;
            }
            catch (Exception e)
            {
                // Anything escaping the inner block is stored, logged and rethrown. That includes
                // a rethrown access-denied and an exception raised by HandleApfinoException.
                _apfinoServiceWrapperException = e;
                logger.Error("Wystąpił błąd przy przekazywaniu kontrahentów do platformy usług finansowych Dalnerix Apfino.", e);
                throw;
            }
            finally
            {
                // Copies the HTTP client and token back into the shared fields even on failure, so
                // the next wrapper starts from this session.
                flurlClient = wrapper?.flurlClientObject;
                accessToken = wrapper?.AccessToken;
            }
        }

        private bool IsCounterpartyEligible(CDNHeal.Kontrahent _kontrahent)
        {
            return true;
        }

        /// <summary>
        /// A row counts as pending when Knt_ApfinoStatSync does not hold a non-zero value according
        /// to HasNonZeroValue.
        /// </summary>
        private bool IsPendingApfinoSync(DataRow _dr)
        {
            return !HasNonZeroValue(_dr["Knt_ApfinoStatSync"]);
        }

        /// <summary>
        /// Returns null when the row is already synced or has no NipE. It also returns null when
        /// NipKraj is empty and the Export code is 1, 2, 6, 7 or 9; other codes, such as 0, still
        /// pass with an empty NipKraj.
        /// </summary>
        private CounterpartyWithAcronym LoadCounterpartyWithAcronym(int _kontrahentId)
        {
            // Rows[0] expects the id to exist; with no matching row the DataRowCollection indexer
            // throws. Email comes back as an empty string for NULL, and BazaBR is 1 when
            // Knt_BazaBR_GUID is set.
            DataRow dr = optimaContext.Data.SqlUtils.GetSqlDataTable(
                "SELECT Knt_ImportRowId, Knt_NipKraj, Knt_NipE, Knt_Kod, " +
                "Knt_Nazwa1, Knt_Nazwa2, Knt_Nazwa3, Email = IsNull(Knt_Email, ''), Knt_Nieaktywny, " +
                "BazaBR = CASE WHEN Knt_BazaBR_GUID IS NOT NULL THEN 1 ELSE 0 END, Knt_Export, Knt_ApfinoStatSync " +
                $"FROM cdn.Kontrahenci WHERE Knt_KntID = {_kontrahentId}", false).Rows[0];

            if (!IsPendingApfinoSync(dr))
                return null;

            string taxId = Convert.ToString(dr["Knt_NipE"]);
            if (string.IsNullOrEmpty(taxId))
                return null;

            if (string.IsNullOrEmpty(Convert.ToString(dr["Knt_NipKraj"])))
            {
                int eksport = Convert.ToInt32(dr["Knt_Export"]);
                if (eksport == 1 || eksport == 2 || eksport == 6 || eksport == 7 || eksport == 9)
                    return null;
            }

            var cp = new Counterparty();

            string _ImportRowId = Convert.ToString(dr["Knt_ImportRowId"]);
            cp.CounterpartyId = _ImportRowId;
            // The tax id is the country prefix followed by NipE, passed through NormalizeTaxId;
            // with an empty NipKraj it is NipE alone.
            cp.TaxId = NormalizeTaxId(Convert.ToString(dr["Knt_NipKraj"]) + taxId);
            cp.Active = Convert.ToInt32(dr["Knt_Nieaktywny"]) == 0;
            string email = Convert.ToString(dr["Email"]);
            // An empty email leaves cp.Email at the Counterparty default.
            if (!string.IsNullOrEmpty(email))
            {
                cp.Email = email;
            }
            cp.Client = Convert.ToInt32(dr["BazaBR"]) == 1;
            // The three name columns are combined by JoinNameParts.
            cp.Name = JoinNameParts(
                Convert.ToString(dr["Knt_Nazwa1"]),
                Convert.ToString(dr["Knt_Nazwa2"]),
                Convert.ToString(dr["Knt_Nazwa3"]));
            // UpdateDate is the local date with no time part.
            cp.UpdateDate = DateTime.Today;
            // Knt_Kod travels as the acronym next to the counterparty.
            return new CounterpartyWithAcronym(cp, Convert.ToString(dr["Knt_Kod"]));
        }

        /// <summary>
        /// Builds a Counterparty from a loaded Kontrahent object rather than a row, and does not
        /// check ApfinoStatSync or Export. The null check is on NipE, while TaxId is built from
        /// NumerNIP.NIPKraj and Nip.
        /// </summary>
        public Counterparty Kontrahent2Counterparty(Kontrahent _kontrahent)
        {
            if (!IsCounterpartyEligible(_kontrahent))
                return null;

            if (string.IsNullOrEmpty(_kontrahent.NipE))
                return null;

            var cp = new Counterparty();

            cp.CounterpartyId = _kontrahent.ImportWierszID;
            cp.TaxId = NormalizeTaxId(_kontrahent.NumerNIP.NIPKraj + _kontrahent.Nip);
            cp.Name = GetPodmiotFullName(_kontrahent);
            cp.Active = _kontrahent.Nieaktywny == 0;
            if (!string.IsNullOrEmpty(_kontrahent.Email))
            {
                cp.Email = _kontrahent.Email;
            }
            // Client is true when a BazaBR object is attached, matching the BazaBR column computed
            // in LoadCounterpartyWithAcronym.
            cp.Client = _kontrahent.BazaBR != null;
            cp.UpdateDate = DateTime.Today;

            return cp;
        }

        /// <summary>
        /// Issues one query per id, keeps input order, drops nulls and keeps duplicates. An empty
        /// input yields an empty array, never null.
        /// </summary>
        public CounterpartyWithAcronym[] KontrahenciIDs2CounterpartiesWithAcronym(int[] _kontrahenciIDs)
        {
            var kontrahenciLista = new List<CounterpartyWithAcronym>();
            foreach (var kontrahentId in _kontrahenciIDs)
            {
                var cp = LoadCounterpartyWithAcronym(kontrahentId);
                if (cp != null)
                {
                    kontrahenciLista.Add(cp);
                }
            }

            // Copies the list into an array of exactly the kept count. For example, ids {5, 7, 9}
            // where 7 is filtered out give a two-element array for 5 and 9.
            var kontrahenci = new CounterpartyWithAcronym[kontrahenciLista.Count];
            int i = 0;
            foreach (var cp in kontrahenciLista)
            {
                kontrahenci[i++] = cp;
            }

            return kontrahenci;
        }

        /// <summary>
        /// With the wait window, the private overload runs inside the delegate passed to
        /// StartOpenWait; without it, it is called directly.
        /// </summary>
        public ApfinoServiceState GetDebtcollectionServiceState(bool _showWaitWindow)
        {
            ApfinoServiceState result = null;
            if (_showWaitWindow)
            {
                Exception exc = null;
                // The delegate captures result and exc, and stores any exception instead of
                // throwing it inside the wait window.
                optimaContext.LogManager.StartOpenWait(Optima.Common.Logic.Resources.ApfinoResource.TrwaSprawdzanieKontaFaktoringuApfino, delegate ()
                {
                    try
                    {
                        result = GetDebtcollectionServiceState();
                    }
                    catch (Exception e)
                    {
                        exc = e;
                    }
                });
                // Rethrows the stored exception after StartOpenWait returns, so callers see a
                // failure in both modes.
                if (exc != null)
                {
                    throw exc;
                }
            }
            else
            {
                result = GetDebtcollectionServiceState();
            }

            return result;
        }

        /// <summary>
        /// No exception is mapped here: every wrapper error propagates after the session fields are
        /// copied back.
        /// </summary>
        private ApfinoServiceState GetDebtcollectionServiceState()
        {
            ApfinoServiceWrapperDebtcollection wrapper = new ApfinoServiceWrapperDebtcollection(ApfinoSecret, ApfinoClientID, CompanyNipOnlyWhenAccountingOfficeOnClientDbElseNull, flurlClient, accessToken, true, false);
            try
            {
                return wrapper.GetDebtcollectionServiceState();
            }
            finally
            {
                flurlClient = wrapper?.flurlClientObject;
                accessToken = wrapper?.AccessToken;
            }
        }

        /// <summary>
        /// Out parameters cannot be captured by an anonymous delegate. The worker therefore writes
        /// into locals, which are copied to the out parameters only after the wait window.
        /// </summary>
        public CaseConditionsResponse GetCaseConditions(DokumentHaMag _dokumentHaMag, out ApfinoDebtcollectionAdditionalData _apfinoDebtcollectionAdditionalData, out ApfinoInvoiceOperationStatus _apfinoInvoiceOperationStatus, bool _showWaitWindow)
        {
            CaseConditionsResponse result = null;
            ApfinoDebtcollectionAdditionalData apfinoDebtcollectionAdditionalData = null;
            ApfinoInvoiceOperationStatus apfinoInvoiceOperationStatus = ApfinoInvoiceOperationStatus.OK;

            if (_showWaitWindow)
            {
                Exception exc = null;
                optimaContext.LogManager.StartOpenWait(Optima.Common.Logic.Resources.ApfinoResource.TrwaPobieranieWarunkowWindykacjiFaktury, delegate ()
                {
                    try
                    {
                        result = FetchCaseConditions(_dokumentHaMag, out apfinoDebtcollectionAdditionalData, out apfinoInvoiceOperationStatus);
                    }
                    catch (Exception e)
                    {
                        exc = e;
                    }
                });
                if (exc != null)
                {
                    throw exc;
                }
            }
            else
            {
                result = FetchCaseConditions(_dokumentHaMag, out apfinoDebtcollectionAdditionalData, out apfinoInvoiceOperationStatus);
            }

            _apfinoDebtcollectionAdditionalData = apfinoDebtcollectionAdditionalData;
            _apfinoInvoiceOperationStatus = apfinoInvoiceOperationStatus;

            return result;
        }

        /// <summary>
        /// A document already marked CASE_REJECTED or CASE_DELIVERED in ApfinoStatWind returns
        /// null, with status Rejected or AlreadyDone, without contacting the service.
        /// </summary>
        private CaseConditionsResponse FetchCaseConditions(DokumentHaMag _dokumentHaMag, out ApfinoDebtcollectionAdditionalData _apfinoDebtcollectionAdditionalData, out ApfinoInvoiceOperationStatus _apfinoInvoiceOperationStatus)
        {
            _apfinoInvoiceOperationStatus = ApfinoInvoiceOperationStatus.OK;
            _apfinoDebtcollectionAdditionalData = null;
            if (_dokumentHaMag.ApfinoStatWind == (int)ApfinoProcessResult.CASE_REJECTED)
            {
                _apfinoInvoiceOperationStatus = ApfinoInvoiceOperationStatus.Rejected;
                return null;
            }
            if (_dokumentHaMag.ApfinoStatWind == (int)ApfinoProcessResult.CASE_DELIVERED)
            {
                _apfinoInvoiceOperationStatus = ApfinoInvoiceOperationStatus.AlreadyDone;
                return null;
            }

            ApfinoServiceWrapperDebtcollection wrapper = new ApfinoServiceWrapperDebtcollection(ApfinoSecret, ApfinoClientID, CompanyNipOnlyWhenAccountingOfficeOnClientDbElseNull, flurlClient, accessToken, true, false);
            try
            {
                string CFAUnitErr;
                string CFAPersonErr = "";
                // BuildInvoice also returns two error strings, which travel with the invoice in
                // the additional data returned to the caller.
                Invoice invoice = BuildInvoice(_dokumentHaMag, ActionType.Debtcollection, out CFAUnitErr, out CFAPersonErr);
                Invoice[] invoices = { invoice };
                _apfinoDebtcollectionAdditionalData = new ApfinoDebtcollectionAdditionalData(invoice, CFAUnitErr, CFAPersonErr);
                // Only the caught exception types below become statuses; any other exception
                // leaves this method after the finally block.
                return wrapper.GetCaseConditions(invoices);
            }
            catch (AuthClientAccessDeniedException)
            {
                _apfinoInvoiceOperationStatus = ApfinoInvoiceOperationStatus.NoAuth;
                return null;
            }
            catch (ApfinoTimeoutException)
            {
                _apfinoInvoiceOperationStatus = ApfinoInvoiceOperationStatus.Timeout;
                return null;
            }
            catch (CfcDebtcollectionCaseRejectedException)
            {
                _apfinoInvoiceOperationStatus = ApfinoInvoiceOperationStatus.Rejected;
                // Rejection and already-submitted outcomes set ApfinoStatWind, plus ApfinoStatSync
                // for the latter, on the in-memory document only. Nothing in this method saves the
                // document.
                _dokumentHaMag.ApfinoStatWind = (int)ApfinoProcessResult.CASE_REJECTED;
                return null;
            }
            catch (CfcDebtcollectionCaseSubmitedException)
            {
                _apfinoInvoiceOperationStatus = ApfinoInvoiceOperationStatus.AlreadyDone;
                _dokumentHaMag.ApfinoStatWind = (int)ApfinoProcessResult.CASE_DELIVERED;
                _dokumentHaMag.ApfinoStatSync = (int)ApfinoSynchronizationResult.SYNCHRONIZED;
                return null;
            }
            finally
            {
                flurlClient = wrapper?.flurlClientObject;
                accessToken = wrapper?.AccessToken;
            }
        }

        /// <summary>
        /// Returns true only when the case was submitted in this call. An already-submitted case
        /// returns false with status AlreadyDone, even though the document is marked delivered.
        /// </summary>
        public bool GoCase(DokumentHaMag _dokumentHaMag, string _terms, string[] _consents, string _comment, string _email, string _phone, out ApfinoInvoiceOperationStatus _apfinoInvoiceOperationStatus, bool _showWaitWindow)
        {
            var result = false;
            var apfinoInvoiceOperationStatus = ApfinoInvoiceOperationStatus.OK;
            if (_showWaitWindow)
            {
                Exception exc = null;

                optimaContext.LogManager.StartOpenWait(Optima.Common.Logic.Resources.ApfinoResource.TrwaPrzekazywanieFakturyDoWindykacji, delegate ()
                {
                    try
                    {
                        result = SubmitCase(_dokumentHaMag, _terms, _consents, _comment, _email, _phone, out apfinoInvoiceOperationStatus);
                    }
                    catch (Exception e)
                    {
                        exc = e;
                    }
                });
                if (exc != null)
                {
                    throw exc;
                }
            }
            else
            {
                result = SubmitCase(_dokumentHaMag, _terms, _consents, _comment, _email, _phone, out apfinoInvoiceOperationStatus);
            }

            _apfinoInvoiceOperationStatus = apfinoInvoiceOperationStatus;
            return result;
        }

        private bool SubmitCase(DokumentHaMag _dokumentHaMag, string _terms, string[] _consents, string _comment, string _email, string _phone, out ApfinoInvoiceOperationStatus _apfinoInvoiceOperationStatus)
        {
            _apfinoInvoiceOperationStatus = ApfinoInvoiceOperationStatus.OK;
            ApfinoServiceWrapperDebtcollection wrapper = new ApfinoServiceWrapperDebtcollection(ApfinoSecret, ApfinoClientID, CompanyNipOnlyWhenAccountingOfficeOnClientDbElseNull, flurlClient, accessToken, true, false);
            try
            {
                // The single document is mapped with MapInvoice here, while FetchCaseConditions
                // uses BuildInvoice.
                CaseRequest caseRequest = new CaseRequest(new Invoice[] { MapInvoice(_dokumentHaMag, ActionType.Debtcollection) });
                // Null terms or consents leave CaseRequest's own values in place, while comment
                // and email are assigned even when null.
                if (_terms != null)
                    caseRequest.Terms = _terms;
                if (_consents != null)
                    caseRequest.Consents = _consents;
                caseRequest.Comment = _comment;
                caseRequest.counterpartyContactData = new ContactData();
                caseRequest.counterpartyContactData.Email = _email;
                // The phone passes through NormalizePhone before sending.
                caseRequest.counterpartyContactData.Phone = NormalizePhone(_phone);

                wrapper.GoCase(caseRequest);
                // The status fields change only after GoCase returns without throwing.
                _dokumentHaMag.ApfinoStatWind = (int)ApfinoProcessResult.CASE_DELIVERED;
                _dokumentHaMag.ApfinoStatSync = (int)ApfinoSynchronizationResult.SYNCHRONIZED;
                return true;
            }
            catch (AuthClientAccessDeniedException)
            {
                _apfinoInvoiceOperationStatus = ApfinoInvoiceOperationStatus.NoAuth;
                return false;
            }
            catch (ApfinoTimeoutException)
            {
                _apfinoInvoiceOperationStatus = ApfinoInvoiceOperationStatus.Timeout;
                return false;
            }
            catch (CfcDebtcollectionCaseRejectedException)
            {
                _apfinoInvoiceOperationStatus = ApfinoInvoiceOperationStatus.Rejected;
                _dokumentHaMag.ApfinoStatWind = (int)ApfinoProcessResult.CASE_REJECTED;
                return false;
            }
            catch (CfcDebtcollectionCaseSubmitedException)
            {
                _apfinoInvoiceOperationStatus = ApfinoInvoiceOperationStatus.AlreadyDone;
                _dokumentHaMag.ApfinoStatWind = (int)ApfinoProcessResult.CASE_DELIVERED;
                _dokumentHaMag.ApfinoStatSync = (int)ApfinoSynchronizationResult.SYNCHRONIZED;
                return false;
            }
            finally
            {
                flurlClient = wrapper?.flurlClientObject;
                accessToken = wrapper?.AccessToken;
            }
        }

        /// <summary>
        /// Batch variant for documents passed by id; the invoices built from the database are also
        /// handed back through _invoices.
        /// </summary>
        public CaseConditionsResponse GetCaseConditions(int[] _dokumentyHaMagJednegoKontrahentaIDs, out Invoice[] _invoices, out ApfinoDebtcollectionAdditionalData _apfinoDebtcollectionAdditionalData, out ApfinoInvoiceOperationStatus _apfinoInvoiceOperationStatus, bool _showWaitWindow)
        {
            CaseConditionsResponse result = null;
            Invoice[] outInvoices = null;
            ApfinoDebtcollectionAdditionalData apfinoDebtcollectionAdditionalData = null;
            ApfinoInvoiceOperationStatus apfinoInvoiceOperationStatus = ApfinoInvoiceOperationStatus.OK;

            if (_showWaitWindow)
            {
                Exception exc = null;
                optimaContext.LogManager.StartOpenWait(Optima.Common.Logic.Resources.ApfinoResource.TrwaPobieranieWarunkowWindykacjiFaktur, delegate ()
                {
                    try
                    {
                        result = FetchCaseConditionsForInvoices(_dokumentyHaMagJednegoKontrahentaIDs, out outInvoices, out apfinoDebtcollectionAdditionalData, out apfinoInvoiceOperationStatus);
                    }
                    catch (Exception e)
                    {
                        exc = e;
                    }
                });
                if (exc != null)
                {
                    throw exc;
                }
            }
            else
            {
                result = FetchCaseConditionsForInvoices(_dokumentyHaMagJednegoKontrahentaIDs, out outInvoices, out apfinoDebtcollectionAdditionalData, out apfinoInvoiceOperationStatus);
            }

            _invoices = outInvoices;
            _apfinoDebtcollectionAdditionalData = apfinoDebtcollectionAdditionalData;
            _apfinoInvoiceOperationStatus = apfinoInvoiceOperationStatus;

            return result;
        }

        private CaseConditionsResponse FetchCaseConditionsForInvoices(int[] _dokumentyHaMagJednegoKontrahentaIDs, out Invoice[] _invoices, out ApfinoDebtcollectionAdditionalData _apfinoDebtcollectionAdditionalData, out ApfinoInvoiceOperationStatus _apfinoInvoiceOperationStatus)
        {
            _invoices = null;
            _apfinoDebtcollectionAdditionalData = null;
            _apfinoInvoiceOperationStatus = ApfinoInvoiceOperationStatus.OK;

            var wrapper = new ApfinoServiceWrapperDebtcollection(ApfinoSecret, ApfinoClientID, CompanyNipOnlyWhenAccountingOfficeOnClientDbElseNull, flurlClient, accessToken, true, false);
            string CFAUnitErr;
            string CFAPersonErr = "";

            // Invoices and the two error strings come from LoadInvoicesFromDatabase. A null or
            // empty result returns null with status still OK and never calls the service.
            _invoices = LoadInvoicesFromDatabase(_dokumentyHaMagJednegoKontrahentaIDs, ActionType.Debtcollection, out CFAUnitErr, out CFAPersonErr);

            if (_invoices == null || _invoices.Length == 0)
            {
                return null;
            }

            // The additional data is built from the first invoice only.
            _apfinoDebtcollectionAdditionalData = new ApfinoDebtcollectionAdditionalData(_invoices[0], CFAUnitErr, CFAPersonErr);

            try
            {
                return wrapper.GetCaseConditions(_invoices);
            }
            catch (AuthClientAccessDeniedException)
            {
                _apfinoInvoiceOperationStatus = ApfinoInvoiceOperationStatus.NoAuth;
                return null;
            }
            catch (ApfinoTimeoutException)
            {
                _apfinoInvoiceOperationStatus = ApfinoInvoiceOperationStatus.Timeout;
                return null;
            }
            catch (CfcDebtcollectionCaseRejectedException)
            {
                _apfinoInvoiceOperationStatus = ApfinoInvoiceOperationStatus.Rejected;
                // Rejection and already-submitted outcomes are written for the whole invoice set
                // through SaveInvoiceStatuses.
                SaveInvoiceStatuses(_invoices, ActionType.Debtcollection, (int)ApfinoProcessResult.CASE_REJECTED);
                return null;
            }
            catch (CfcDebtcollectionCaseSubmitedException)
            {
                _apfinoInvoiceOperationStatus = ApfinoInvoiceOperationStatus.AlreadyDone;
                SaveInvoiceStatuses(_invoices, ActionType.Debtcollection, (int)ApfinoProcessResult.CASE_DELIVERED);
                return null;
            }
            finally
            {
                flurlClient = wrapper?.flurlClientObject;
                accessToken = wrapper?.AccessToken;
            }
        }

        /// <summary>
        /// Batch submission returns nothing, so callers learn the outcome only from the status out
        /// parameter.
        /// </summary>
        public void GoCase(int[] _dokumentyHaMagJednegoKontrahentaIDs, string _terms, string[] _consents, string _comment, string _email, string _phone, out ApfinoInvoiceOperationStatus _apfinoInvoiceOperationStatus, bool _showWaitWindow)
        {
            var apfinoInvoiceOperationStatus = ApfinoInvoiceOperationStatus.OK;

            if (_showWaitWindow)
            {
                Exception exc = null;
                optimaContext.LogManager.StartOpenWait(Optima.Common.Logic.Resources.ApfinoResource.TrwaPrzekazywanieFakturDoWindykacji, delegate ()
                {
                    try
                    {
                        SubmitCases(_dokumentyHaMagJednegoKontrahentaIDs, _terms, _consents, _comment, _email, _phone, out apfinoInvoiceOperationStatus);
                    }
                    catch (Exception e)
                    {
                        exc = e;
                    }
                });
                if (exc != null)
                {
                    throw exc;
                }
            }
            else
            {
                SubmitCases(_dokumentyHaMagJednegoKontrahentaIDs, _terms, _consents, _comment, _email, _phone, out apfinoInvoiceOperationStatus);
            }

            _apfinoInvoiceOperationStatus = apfinoInvoiceOperationStatus;
        }

        private void SubmitCases(int[] _dokumentyHaMagJednegoKontrahentaIDs, string _terms, string[] _consents, string _comment, string _email, string _phone, out ApfinoInvoiceOperationStatus _apfinoInvoiceOperationStatus)
        {
            _apfinoInvoiceOperationStatus = ApfinoInvoiceOperationStatus.OK;

            ApfinoServiceWrapperDebtcollection wrapper = new ApfinoServiceWrapperDebtcollection(ApfinoSecret, ApfinoClientID, CompanyNipOnlyWhenAccountingOfficeOnClientDbElseNull, flurlClient, accessToken, true, false);
            // Invoices come from LoadInvoices, not LoadInvoicesFromDatabase. Loading happens
            // outside the try, so a loading failure propagates without a status being set.
            Invoice[] invoices = LoadInvoices(_dokumentyHaMagJednegoKontrahentaIDs, ActionType.Debtcollection);

            try
            {
                // Unlike SubmitCase, this assigns terms and consents even when they are null.
                CaseRequest caseRequest = new CaseRequest(invoices);
                caseRequest.Consents = _consents;
                caseRequest.Terms = _terms;
                caseRequest.Comment = _comment;
                caseRequest.counterpartyContactData = new ContactData();
                caseRequest.counterpartyContactData.Email = _email;
                caseRequest.counterpartyContactData.Phone = NormalizePhone(_phone);

                wrapper.GoCase(caseRequest);
                // CASE_DELIVERED is saved for every invoice only after GoCase returns.
                SaveInvoiceStatuses(invoices, ActionType.Debtcollection, (int)ApfinoProcessResult.CASE_DELIVERED);

                return;
            }
            catch (AuthClientAccessDeniedException)
            {
                _apfinoInvoiceOperationStatus = ApfinoInvoiceOperationStatus.NoAuth;
                return;
            }
            catch (ApfinoTimeoutException)
            {
                _apfinoInvoiceOperationStatus = ApfinoInvoiceOperationStatus.Timeout;
                return;
            }
            catch (CfcDebtcollectionCaseRejectedException)
            {
                _apfinoInvoiceOperationStatus = ApfinoInvoiceOperationStatus.Rejected;
                SaveInvoiceStatuses(invoices, ActionType.Debtcollection, (int)ApfinoProcessResult.CASE_REJECTED);
                return;
            }
            catch (CfcDebtcollectionCaseSubmitedException)
            {
                _apfinoInvoiceOperationStatus = ApfinoInvoiceOperationStatus.AlreadyDone;
                // An already-submitted case is saved as CASE_DELIVERED, like a successful one, but
                // the status reports AlreadyDone.
                SaveInvoiceStatuses(invoices, ActionType.Debtcollection, (int)ApfinoProcessResult.CASE_DELIVERED);
                return;
            }
            finally
            {
                flurlClient = wrapper?.flurlClientObject;
                accessToken = wrapper?.AccessToken;
            }
        }
    }
}
