/*
 * Bank account numbers found on KB documents are checked against a web service, and each number
 * confirmed with Yes is added to the counterparty's payment schemes unless it is already there.
 * Documents either come ready-built or are built from ids by the TStrategy instance. They are then
 * grouped per counterparty into one request, made by a CustomersAccountNumbersChecker that is
 * created on the first call and reused. While that request runs, the checker's events are routed
 * into the log held in _log, and they are detached again afterwards. Results are indexed by
 * counterparty id and account number and matched back to each document, which gets a log line and,
 * on Yes, a save in its own session.
 */
using CDNBase;
using CDNHeal;
using Optima.Common.Helpers;
using Optima.Common.Logic.Helpers.CashAndBank;
using Optima.Common.Logic.Helpers.Customer.AccountNumbers.Documents.Abstractions;
using Optima.Common.Logic.Helpers.Customer.AccountNumbers.Documents.Model;
using Optima.Common.Logic.Log;
using Optima.Common.Logic.Properties;
using System.Collections.Generic;
using System.Linq;

namespace Optima.Common.Logic.Helpers.Customer.AccountNumbers.Documents
{
    public class KbDocumentsAccountNumbersChecker<TStrategy> where TStrategy : IKbDocumentsAccountNumbersCheckStrategy
    {
        private readonly OptimaContext _context;
        /// <summary>
        /// Built once in the constructor and used by the id-based overload to turn each KB id into
        /// a document to check.
        /// </summary>
        private readonly IKbDocumentsAccountNumbersCheckStrategy _strategy;

        /// <summary>
        /// Created on the first CheckAccountNumbers call and kept for later ones, so the login
        /// chosen by whichever overload runs first stays in use. Its events are attached only for
        /// the length of one check.
        /// </summary>
        private CustomersAccountNumbersChecker _customersChecker;
        /// <summary>
        /// Holds the log of the current call so that the checker's event handlers can reach it.
        /// Each call overwrites it.
        /// </summary>
        private ILog _log;
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(KbDocumentsAccountNumbersChecker<TStrategy>));

        public KbDocumentsAccountNumbersChecker(OptimaContext context)
        {
            _context = context;
            _strategy = (IKbDocumentsAccountNumbersCheckStrategy)CreateStrategy();
        }

        private TStrategy CreateStrategy()
        {
            // Activator passes the context as the single constructor argument, so TStrategy needs
            // a public constructor that accepts an OptimaContext, or construction of this class
            // throws.
            return (TStrategy)System.Activator.CreateInstance(typeof(TStrategy), _context);
        }

        /// <summary>Cech³uj¹cy proces weryfikacji w przypadku gdy dokumenty KB zosta³y ju¿ uprzednio pobrane z bazy danych</summary>
        /// <param name="kbDocuments">Dokumenty KB z zapisanymi do wyszukiwania numerami rachunków</param>
        public void CheckAccountNumbers(List<KbDocumentWithAccountNumberToCheck> kbDocuments,
            ILogin login, ILog log)
        {
            if (kbDocuments?.Count == 0)
            {
                return;
            }

            _log = log;

            if (_customersChecker == null)
            {
                // Uses the login given by the caller instead of the one in the context, but only
                // when no checker exists yet.
                _customersChecker = new CustomersAccountNumbersChecker(_context.Data, login, false);
            }

            List<CustomerWithAccountNumbersData> customersWithAccountNumbers
                = GetCustomerWithAccountNumbersData(kbDocuments.ToList());

            CheckAndSaveHistoryIfSuccessAndAssignNewAccountNumberToCounterpartyIfSuccess(
                kbDocuments.ToList(), customersWithAccountNumbers, log);
        }

        /// <summary>Cech³uj¹cy proces weryfikacji w przypadku gdy dokumenty KB wymaga³y uprzedniego pobrania danych z bazy danych</summary>
        /// <param name="kbDocIds">Identyfikatory dokumentów KB, które podlegaj¹ weryfikacji rachunków</param>
        public bool CheckAccountNumbers(List<int> kbDocIds, ILog log)
        {
            if (kbDocIds?.Count == 0)
            {
                return false;
            }

            _log = log;

            if (_customersChecker == null)
            {
                _customersChecker = new CustomersAccountNumbersChecker(_context.Data, _context.LoginData.Login, false);
            }

            // Ids the strategy rejects are dropped, with a warning where a message is given. If
            // none are left, the method returns false without calling the web service.
            List<KbDocumentWithAccountNumberToCheck> kbDocsToCheck = CollectDocumentsToCheck(kbDocIds, log, _strategy);
            if (kbDocsToCheck.Count == 0)
            {
                LogMessage(log, EventType.Info, CustomerResources.brakDokumentowSpelniajacychWarunkiWeryfikacjiNumerowRachunkow);
                return false;
            }

            List<CustomerWithAccountNumbersData> customersWithAccountNumbers
                = GetCustomerWithAccountNumbersData(kbDocsToCheck);

            // Returns true once the web service answered OK, even if no document got a Yes.
            return CheckAndSaveHistoryIfSuccessAndAssignNewAccountNumberToCounterpartyIfSuccess(
                kbDocsToCheck, customersWithAccountNumbers, log);
        }

        private List<KbDocumentWithAccountNumberToCheck> CollectDocumentsToCheck(List<int> kbDocIds,
            ILog log, IKbDocumentsAccountNumbersCheckStrategy strategy)
        {
            List<KbDocumentWithAccountNumberToCheck> kbDocsToCheck
                = new List<KbDocumentWithAccountNumberToCheck>();
            // All strategy warnings are nested under one log level, and the finally closes that
            // level even if the strategy throws.
            log?.OpenLevel(CustomerResources.pobieranieDanychDoWeryfikacjiNumerowRachunkow);
            try
            {
                foreach (int kbDocId in kbDocIds)
                {
                    if (strategy.TryBuildDocumentToCheck(kbDocId, log,
                        out KbDocumentWithAccountNumberToCheck kbDocCanBeChecked, out string kbDocCantBeCheckedMessage))
                    {
                        kbDocsToCheck.Add(kbDocCanBeChecked);
                    }
                    else
                    {
                        // A rejection that comes without a message is skipped silently.
                        if (!string.IsNullOrEmpty(kbDocCantBeCheckedMessage) && log != null)
                        {
                            log.Append(EventType.Warning, kbDocCantBeCheckedMessage);
                        }
                    }
                }
            }
            finally
            {
                log?.CloseLevel();
            }

            return kbDocsToCheck;
        }

        /// <summary>
        /// With no session given, this opens its own session, saves it and disposes it. With a
        /// caller's session it only changes objects in that session and leaves saving and disposing
        /// to the caller, as ProcessCheckResults does.
        /// </summary>
        private void AssignNewAccountNumberToCounterpartyIfNotExists(KbDocumentWithAccountNumberToCheck kbDocToCheck,
            IAdoSession session = null)
        {
            bool useUid = session != null;
            bool needToSave = false;

            try
            {
                if (!useUid)
                {
                    session = _context.OptimaAccess.CreateSession();
                    needToSave = true;
                }

                IKontrahent knt
                    = (IKontrahent)session.CreateObject("CDN.Kontrahenci",
                    $"Knt_KntId = {kbDocToCheck.CounterpartyId}");

                bool accountExists = false;
                // Matching uses KasaBankUtils.PorownajNumeryRachunkow, not string equality. When
                // two documents of one counterparty carry the same confirmed number, the first
                // adds the scheme and saves it, so the second finds it here and adds nothing.
                foreach (SchematPlatnosci schPlat in knt.SchematyPlatnosci)
                {
                    if (KasaBankUtils.PorownajNumeryRachunkow(schPlat.RachunekNr, kbDocToCheck.AccountNumber))
                    {
                        accountExists = true;
                        break;
                    }
                }

                IBank bnkToKnt = null;
                if (kbDocToCheck.BankId != null)
                {
                    // When BankId is null, or the loaded object is not an IBank, the new scheme
                    // gets no bank.
                    bnkToKnt = session.CreateObject("CDN.Banki",
                        $"BNa_BNaID = {kbDocToCheck.BankId}") as IBank;
                }

                if (!accountExists)
                {
                    ISchematPlatnosci schatPlat = (ISchematPlatnosci)knt.SchematyPlatnosci.AddNew(System.Type.Missing);
                    schatPlat.Podmiot = (IPodmiot)knt;
                    schatPlat.Bank = bnkToKnt;
                    schatPlat.RachunekNr = kbDocToCheck.AccountNumber;
                    schatPlat.IBAN = kbDocToCheck.IBAN ? 1 : 0;
                    schatPlat.Opis = kbDocToCheck.AccountNumber;
                }

                if (needToSave)
                {
                    session.Save();
                }
            }
            finally
            {
                if (needToSave && session != null)
                {
                    session.Dispose();
                }
            }
        }

        private List<CustomerWithAccountNumbersData> GetCustomerWithAccountNumbersData(
            List<KbDocumentWithAccountNumberToCheck> kbDocsWithRachZm)
        {
            // Builds one request entry per counterparty. For docs A (5, X), B (5, X), C (5, Y) and
            // D (7, X) it gives 5 with [X, Y] and 7 with [X]. NIP and acronym come from the
            // group's first document. Distinct compares numbers as plain strings, so differently
            // formatted copies of one number stay separate.
            return kbDocsWithRachZm
                                .GroupBy(d => d.CounterpartyId)
                                .Select(g => new CustomerWithAccountNumbersData(
                                    g.Key,
                                    g.First().CounterpartyNip,
                                    g.First().CounterpartyAcronym,
                                    g.Select(d => d.AccountNumber).Distinct().ToList()
                                )).ToList();
        }

        private bool CheckAndSaveHistoryIfSuccessAndAssignNewAccountNumberToCounterpartyIfSuccess(
            List<KbDocumentWithAccountNumberToCheck> kbDocsToCheck, List<CustomerWithAccountNumbersData> customersWithAccountNumbers, ILog log)
        {
            // This is set before ProcessCheckResults runs, so if assigning accounts throws, the
            // exception is logged below and the method still returns true.
            bool resultsProcessed = false;
            log?.OpenLevel(CustomerResources.weryfikacjaRachunkowBankowych);
            try
            {
                // Handlers are attached only for this call and removed in finally. Because
                // _customersChecker outlives the call, handlers left attached would log each event
                // once more for every earlier call.
                SubscribeCustomersCheckerEvents();

                CustomersAccountNumbersCheckResult checkResult
                    = _customersChecker.GetStatusesFromWebserviceOnToday(
                        customersWithAccountNumbers, true, null, false);
                if (!checkResult.OK)
                {
                    LogMessage(log, EventType.Error, checkResult.ErrorMessage);
                }
                else
                {
                    resultsProcessed = true;
                    ProcessCheckResults(kbDocsToCheck, checkResult, log);
                }
            }
            catch (System.Exception ex)
            {
                string message = CustomerResources.nieoczekiwanyBladPodczasWeryfikacjiNumerowRachunkowBankowych;
                LogMessage(log, EventType.Error, message);
                // The exception itself goes only to log4net. The user's log gets the general
                // message.
                logger.Error(message, ex);
            }
            finally
            {
                UnsubscribeCustomersCheckerEvents();

                log?.CloseLevel();
            }

            return resultsProcessed;
        }

        /// <summary>
        /// Every document with a result is logged, but only a definite Yes leads to an
        /// account being assigned; other results are just logged.
        /// </summary>
        private void ProcessCheckResults(List<KbDocumentWithAccountNumberToCheck> kbDocsToCheck,
            CustomersAccountNumbersCheckResult checkResult, ILog log)
        {
            // Keys pair the counterparty id with the account number string exactly as the
            // documents hold it. A document whose pair is missing from the results is skipped with
            // no log entry.
            Dictionary<(int customerId, string accountNumber), AccountNumberCheckResult>
            resultsIndex = BuildResultsIndex(checkResult);

            foreach (KbDocumentWithAccountNumberToCheck kbDoc in kbDocsToCheck)
            {
                (int customerId, string accountNumber) key = (kbDoc.CounterpartyId, kbDoc.AccountNumber);
                if (!resultsIndex.TryGetValue(key, out AccountNumberCheckResult accountResult))
                {
                    continue;
                }

                bool isPositive = accountResult.CheckResult == CustomerAccountNumberCheckResult.Yes;
                bool isNegative = accountResult.CheckResult == CustomerAccountNumberCheckResult.No;
                string defaultMessage = CustomerResources.weryfikacjaRachunkowBankowych_wynikBrak;
                if (isPositive)
                {
                    defaultMessage = CustomerResources.weryfikacjaRachunkowBankowych_wynikPozytywny;
                }
                else if (isNegative)
                {
                    defaultMessage = CustomerResources.weryfikacjaRachunkowBankowych_wynikNegatywny;
                }

                // The service's own message is used when present, and the default text only fills
                // in when it is empty. Yes is logged as Info and every other result as Warning.
                string logMessage = !string.IsNullOrEmpty(accountResult.Message)
                    ? $"{kbDoc.DocNumber} - {accountResult.Message}"
                    : $"{kbDoc.DocNumber} - {defaultMessage}";
                LogMessage(log, isPositive ? EventType.Info : EventType.Warning, logMessage);
                // Only a positive (Yes) result reaches the account assignment below.
                if (!isPositive)
                {
                    continue;
                }

                // Each confirmed document gets its own session, saved and disposed before the next
                // one, so earlier assignments stay saved if a later one throws.
                IAdoSession ado = _context.OptimaAccess.CreateSession();
                try
                {
                    AssignNewAccountNumberToCounterpartyIfNotExists(kbDoc, ado);

                    ado?.Save();
                }
                finally
                {
                    (ado as System.IDisposable)?.Dispose();
                    ado = null;
                }
            }
        }

        private Dictionary<(int customerId, string accountNumber), AccountNumberCheckResult>
            BuildResultsIndex(CustomersAccountNumbersCheckResult checkResult)
        {
            Dictionary<(int customerId, string accountNumber), AccountNumberCheckResult> resultsIndex
                        = new Dictionary<(int, string), AccountNumberCheckResult>();

            if (checkResult.PerCustomersResults == null)
            {
                return resultsIndex;
            }

            foreach (CustomerAccountNumbersCheckResult customerResult in checkResult.PerCustomersResults)
            {
                if (customerResult.AccountNumbersCheckResults == null)
                {
                    continue;
                }

                foreach (AccountNumberCheckResult accountResult in customerResult.AccountNumbersCheckResults)
                {
                    (int customerId, string accountNumber) key = (customerResult.CustomerId, accountResult.AccountNumber);
                    // The indexer is used instead of Add, so a repeated customer and number pair
                    // keeps the last result instead of throwing.
                    resultsIndex[key] = accountResult;
                }
            }

            return resultsIndex;
        }

        /// <summary>
        /// The handlers below write only to _log, so with no log their messages are dropped.
        /// LogMessage, by contrast, falls back to a message box.
        /// </summary>
        private void OnCheckerBeforeSendPackageRequest(string message)
        {
            _log?.Append(EventType.Info, message);
        }

        private void OnCheckerAfterReceivedPackageResponseSucceeded(string message)
        {
            _log?.Append(EventType.Info, message);
        }

        private void OnCheckerAfterReceivedPackageResponseFailed(string message)
        {
            _log?.Append(EventType.Error, message);
        }

        private void OnCheckerPackageResponseItemSucceed(CustomerWithAccountNumbersData customer, string message)
        {
            _log?.Append(EventType.Info, $"{customer.Acronym} - {message}");
        }

        private void OnCheckerPackageResponseItemFailed(CustomerWithAccountNumbersData customer, string message)
        {
            _log?.Append(EventType.Error, $"{customer.Acronym} - {message}");
        }

        /// <summary>
        /// Opens a level that both the success and the failure handler below close, so saving
        /// history leaves the log nesting balanced either way.
        /// </summary>
        private void OnCheckerBeforeSaveHistory()
        {
            _log?.OpenLevel(CustomerResources.weryfikacjaZapisywanieWynikowDoHistorii);
        }

        private void CheckReultsStoredSuccessfully()
        {
            _log?.CloseLevel();
        }

        private void OnCheckerAfterSaveHistoryFailed()
        {
            _log?.Append(EventType.Error, CustomerResources.weryfikacjaZapisywanieWynikowDoHistorii_Blad);
            _log?.CloseLevel();
        }

        private void SubscribeCustomersCheckerEvents()
        {
            _customersChecker.OnBeforeSendPackageRequest += OnCheckerBeforeSendPackageRequest;
            _customersChecker.OnAfterReceivedPackageResponseSucceeded += OnCheckerAfterReceivedPackageResponseSucceeded;
            _customersChecker.OnAfterReceivedPackageResponseFailed += OnCheckerAfterReceivedPackageResponseFailed;
            _customersChecker.OnPackageResponseItemSucceed += OnCheckerPackageResponseItemSucceed;
            _customersChecker.OnPackageResponseItemFailed += OnCheckerPackageResponseItemFailed;
            _customersChecker.OnBeforeSaveHistory += OnCheckerBeforeSaveHistory;
            _customersChecker.OnAfterSaveHistorySucceed += CheckReultsStoredSuccessfully;
            _customersChecker.OnAfterSaveHistoryFailed += OnCheckerAfterSaveHistoryFailed;
        }

        private void UnsubscribeCustomersCheckerEvents()
        {
            _customersChecker.OnBeforeSendPackageRequest -= OnCheckerBeforeSendPackageRequest;
            _customersChecker.OnAfterReceivedPackageResponseSucceeded -= OnCheckerAfterReceivedPackageResponseSucceeded;
            _customersChecker.OnAfterReceivedPackageResponseFailed -= OnCheckerAfterReceivedPackageResponseFailed;
            _customersChecker.OnPackageResponseItemSucceed -= OnCheckerPackageResponseItemSucceed;
            _customersChecker.OnPackageResponseItemFailed -= OnCheckerPackageResponseItemFailed;
            _customersChecker.OnBeforeSaveHistory -= OnCheckerBeforeSaveHistory;
            _customersChecker.OnAfterSaveHistorySucceed -= CheckReultsStoredSuccessfully;
            _customersChecker.OnAfterSaveHistoryFailed -= OnCheckerAfterSaveHistoryFailed;
        }

        /// <summary>
        /// A message box is used only when no log is given. Warning and Error keep their kind, and
        /// every other event type shows as Information.
        /// </summary>
        private void LogMessage(ILog log, EventType eventType, string message)
        {
            if (log != null)
            {
                log.Append(eventType, message);
                return;
            }

            _context.MessageShower.ShowMessage(
                eventType switch
                {
                    EventType.Warning => Optima.Common.Messages.MessageType.Warning,
                    EventType.Error => Optima.Common.Messages.MessageType.Error,
                    _ => Optima.Common.Messages.MessageType.Information,
                },
                message);
        }
    }
}
