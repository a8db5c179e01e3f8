using System;
using System.Collections.Generic;
using System.Linq;
using CDNBase;
using log4net;
using Optima.Common.DataAccess;
using Optima.Common.Helpers;

namespace Optima.Common.Logic.Helpers.Customer
{
    /// <summary>
    /// Checks customers' bank account numbers against the VAT payer register, using stored results
    /// for the date first and calling the service only for numbers not found there.
    /// </summary>
    public class CustomersAccountNumbersChecker
    {
        #region fields

        private static readonly ILog _log = LogManager.GetLogger(typeof(CustomersAccountNumbersChecker));
        private readonly ILogin _login;
        private IDataContext _dataContext;
        private ICustomersAccountNumbersCheckerAssemblyLoader _assemblyLoader;
        private ICustomersAccountNumbersFromServiceChecker _serviceChecker;
        private CustomersAccountNumbersCheckerOnePackageResponseProcessor _onePackageResponseProcessor;
        private Boolean _startUpperCase;

        #endregion

        #region event

        /// <summary>
        /// Service and per-item events forward straight to inner objects built in the constructor,
        /// so handlers can be attached only after construction.
        /// </summary>
        public event Action<string> OnBeforeSendPackageRequest
        {
            add { _serviceChecker.OnBeforeSendPackageRequest += value; }
            remove { _serviceChecker.OnBeforeSendPackageRequest -= value; }
        }


        public event Action<string> OnAfterReceivedPackageResponseSucceeded
        {
            add { _serviceChecker.OnAfterReceivedPackageResponseSucceeded += value; }
            remove { _serviceChecker.OnAfterReceivedPackageResponseSucceeded -= value; }
        }

        public event Action<string> OnAfterReceivedPackageResponseFailed
        {
            add { _serviceChecker.OnAfterReceivedPackageResponseFailed += value; }
            remove { _serviceChecker.OnAfterReceivedPackageResponseFailed -= value; }
        }

        public event Action<CustomerWithAccountNumbersData, string> OnPackageResponseItemSucceed
        {
            add { _onePackageResponseProcessor.OnPackageResponseItemSucceed += value; }
            remove { _onePackageResponseProcessor.OnPackageResponseItemSucceed -= value; }
        }

        public event Action<CustomerWithAccountNumbersData, string> OnPackageResponseItemFailed
        {
            add { _onePackageResponseProcessor.OnPackageResponseItemFailed += value; }
            remove { _onePackageResponseProcessor.OnPackageResponseItemFailed -= value; }
        }

        /// <summary>
        /// History events are raised only by SaveHistoryInternal, so the database-first path never
        /// fires them.
        /// </summary>
        public event Action OnBeforeSaveHistory;
        public event Action OnAfterSaveHistorySucceed;
        public event Action OnAfterSaveHistoryFailed;

        #endregion

        #region constructor

        /// <summary>
        /// Inicjalizacja obiektu
        /// </summary>
        /// <param name="dataContext">Kontekst danych</param>
        /// <param name="login">Dane logowania</param>
        /// <param name="startUpperCase">czy ma się zaczynac od wielkiej litery</param>
        public CustomersAccountNumbersChecker(IDataContext dataContext, ILogin login, Boolean startUpperCase = false)
        {
            _dataContext = dataContext;
            _login = login;
            _startUpperCase = startUpperCase;
            // The loader must exist before the service checker is created, because that checker is
            // built around it.
            _assemblyLoader = new CustomersAccountNumbersCheckerAssemblyLoader(_dataContext, _login);
            // The choice between the terminal-client and local-assembly checkers is made once here
            // and fixed for this instance's lifetime.
            CreateServiceCheckerIfNotExist(startUpperCase);
            _onePackageResponseProcessor = new CustomersAccountNumbersCheckerOnePackageResponseProcessor();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Zwraca status numerów rachunków bankowych z wykorzystaniem danych w bazie danych tylko z dnia dzisiejszego. Gdy dla którejś relacji m. TwrKnt i numeru nie ma wiersza ze statusem weryfikacji wykonuje to weryfikacje.
        /// </summary>
        /// <param name="customersWithAccountNumbersData">Dane Kontrahentów i rachunków bankowych</param>
        /// <param name="saveInHistory">
        /// <c>true</c> to save history, otherwise false.
        /// </param>
        /// <param name="saveSession">Sesja używana do zapisu historii</param>
        /// <param name="startUpperCase">czy ma się zaczynac od wielkiej litery</param>
        public CustomersAccountNumbersCheckResult GetStatusesOnToday(
            List<CustomerWithAccountNumbersData> customersWithAccountNumbersData, Boolean saveInHistory,
            IAdoSession saveSession, Boolean startUpperCase = false)
        {
            // The date comes from the SQL server, not the local clock, so stored results and new
            // checks share one notion of today.
            var checkOnDate = CustomerWebservicesHelper.GetTodaySQL(_dataContext);
            return GetStatusesOnDate(customersWithAccountNumbersData, ref checkOnDate, saveInHistory, saveSession, startUpperCase);
        }

        /// <summary>
        /// Zwraca status numerów rachunków bankowych z wykorzystaniem danych w bazie danych dla wskazanego dnia. Gdy dla którejś relacji m. TwrKnt i numeru nie ma wiersza ze statusem weryfikacji wykonuje to weryfikacje.
        /// </summary>
        /// <param name="customersWithAccountNumbersData">Dane Kontrahentów i rachunków bankowych</param>
        /// <param name="saveInHistory">
        /// <c>true</c> to save history, otherwise false.
        /// </param>
        /// <param name="checkOnDate">Dzień weryfikacji</param>
        /// <param name="saveSession">Sesja używana do zapisu historii</param>
        /// <param name="startUpperCase">czy ma się zaczynac od wielkiej litery</param>
        public CustomersAccountNumbersCheckResult GetStatusesOnDate(
            List<CustomerWithAccountNumbersData> customersWithAccountNumbersData, ref DateTime checkOnDate,
            Boolean saveInHistory, IAdoSession saveSession, Boolean startUpperCase = false)
        {
            // An empty input returns success with no results and touches neither the database nor
            // the service.
            if (customersWithAccountNumbersData.Count == 0)
                return new CustomersAccountNumbersCheckResult { OK = true };
            // Splits the input: stored results for the date are returned, and the rest come out in
            // the out list for a service check.
            var checkResultFromDatabase = CustomersAccountNumbersCheckerFromDatabase.GetCheckResultFromDatabase(_dataContext, customersWithAccountNumbersData, checkOnDate, out var needCheckWithServiceCustomerWithAccountNumbersData);
            // When every number already has a stored result, no service call and no history write
            // happen.
            if (needCheckWithServiceCustomerWithAccountNumbersData.Count == 0)
                return checkResultFromDatabase;
            var checkResultFromService = GetStatusesFromService(needCheckWithServiceCustomerWithAccountNumbersData, checkOnDate, startUpperCase);
            // History holds only the fresh service results, so stored results are never written
            // again. Save errors here reach the caller, unlike the webservice-only path.
            if (saveInHistory)
                CustomersAccountNumbersCheckerHistorySaver.SaveCheckResultToHistory(checkResultFromService, saveSession, _login, _dataContext);
            // The caller gets one result merging stored and fresh data.
            return CustomersAccountNumbersCheckerResultsJoiner.JoinFinalCheckResults(checkResultFromDatabase, checkResultFromService);
        }

        /// <summary>
        /// Zwraca status numerów rachunków bankowych z bezpośrednim wykorzystaniem webservice bez wykorzystywania danych w bazie danych tylko z dnia dzisiejszego weryfikuje dla wszystkich wskazanych numerów.
        /// </summary>
        /// <param name="customersWithAccountNumbersData">Dane Kontrahentów i rachunków bankowych</param>
        /// <param name="saveInHistory">
        /// <c>true</c> to save history, otherwise false.
        /// </param>
        /// <param name="saveSession">Sesja używana do zapisu historii</param>
        /// <param name="startUpperCase">czy ma się zaczynac od wielkiej litery</param>
        public CustomersAccountNumbersCheckResult GetStatusesFromWebserviceOnToday(
            List<CustomerWithAccountNumbersData> customersWithAccountNumbersData,
            Boolean saveInHistory, IAdoSession saveSession, Boolean startUpperCase = false)
        {
            var checkOnDate = CustomerWebservicesHelper.GetTodaySQL(_dataContext);
            return GetStatusesFromWebserviceOnDate(customersWithAccountNumbersData, ref checkOnDate, saveInHistory, saveSession, startUpperCase);
        }

        /// <summary>
        /// Zwraca status numerów rachunków bankowych z bezpośrednim wykorzystaniem webservice bez wykorzystywania danych w bazie danych dla wskazanego dnia weryfikuje dla wszystkich wskazanych numerów.
        /// </summary>
        /// <param name="customersWithAccountNumbersData">Dane Kontrahentów i rachunków bankowych</param>
        /// <param name="checkOnDate">Dzień weryfikacji</param>
        /// <param name="saveInHistory">
        /// <c>true</c> to save history, otherwise false.
        /// </param>
        /// <param name="saveSession">Sesja używana do zapisu historii</param>
        /// <param name="startUpperCase">czy ma się zaczynac od wielkiej litery</param>
        public CustomersAccountNumbersCheckResult GetStatusesFromWebserviceOnDate(
            List<CustomerWithAccountNumbersData> customersWithAccountNumbersData, ref DateTime checkOnDate,
            Boolean saveInHistory, IAdoSession saveSession, Boolean startUpperCase = false)
        {
            if (customersWithAccountNumbersData.Count == 0)
                return new CustomersAccountNumbersCheckResult { OK = true };
            var checkResultFromService = GetStatusesFromService(customersWithAccountNumbersData, checkOnDate, startUpperCase);
            // History is saved only for a successful result with at least one customer holding
            // account results, so an empty or failed check leaves no record.
            if (saveInHistory && checkResultFromService != null && checkResultFromService.OK && checkResultFromService.PerCustomersResults != null && checkResultFromService.PerCustomersResults.Count > 0)
            {
                var anyCheckSucceed = checkResultFromService.PerCustomersResults.Exists(r => r.AccountNumbersCheckResults != null && r.AccountNumbersCheckResults.Count > 0);
                if (anyCheckSucceed)
                    SaveHistoryInternal(saveSession, checkResultFromService);
            }
            return checkResultFromService;
        }

        #endregion

        #region private methods

        private CustomersAccountNumbersCheckResult GetStatusesFromService(List<CustomerWithAccountNumbersData> customersWithAccountNumbersData, DateTime checkOnDate, Boolean startUpperCase)
        {
            // Overwrites the instance flag on every call, so the last call's case setting carries
            // over to the next package processing.
            _startUpperCase = startUpperCase;
            var resultFromServiceCheck = new CustomersAccountNumbersCheckResult { OK = true };
            if (customersWithAccountNumbersData.Count == 0)
                return resultFromServiceCheck;
            // The service splits the input into packages; packages that are not OK are skipped
            // silently and add nothing to the results.
            var listOfOnePackageResponse = _serviceChecker.GetManyStatusesFromService(customersWithAccountNumbersData, checkOnDate);
            // Package numbers start at 1 and count only OK packages, so they can skip over failed
            // ones.
            var packageNumber = 1;
            foreach (var onePackageResponse in listOfOnePackageResponse.Where(onePackageResponse => onePackageResponse.IsOK))
            {
                // The full input list goes with every package so the processor can match the
                // package's numbers back to their customers.
                CustomersAccountNumbersCheckResult resultOfOnePackage = _onePackageResponseProcessor.ProcessOnePackageResponse(customersWithAccountNumbersData, onePackageResponse.AccountNumbers, onePackageResponse.ServiceResponse, checkOnDate, packageNumber++, _startUpperCase);
                resultFromServiceCheck.PerCustomersResults.AddRange(resultOfOnePackage.PerCustomersResults);
            }
            return resultFromServiceCheck;
        }

        /// <summary>
        /// A save error is logged and reported through OnAfterSaveHistoryFailed instead of being
        /// thrown, so the check result still reaches the caller.
        /// </summary>
        private void SaveHistoryInternal(IAdoSession saveSession,
            CustomersAccountNumbersCheckResult checkResultFromService)
        {
            // Each handler call has its own try block, so a failing subscriber cannot stop the
            // save or hide its outcome.
            try
            {
                //propagacja zdarzenia
                if (OnBeforeSaveHistory != null)
                    OnBeforeSaveHistory();
            }
            catch (Exception exc)
            {
                _log.Error("Błąd obsługi zdarzenia OnBeforeSaveHistory", exc);
            }
            try
            {
                CustomersAccountNumbersCheckerHistorySaver.SaveCheckResultToHistory(checkResultFromService,
                    saveSession, _login, _dataContext);
                // Lies inside the outer try but catches its own errors, so a failing success
                // handler is never mistaken for a failed save.
                try
                {
                    //propagacja zdarzenia
                    if (OnAfterSaveHistorySucceed != null)
                        OnAfterSaveHistorySucceed();
                }
                catch (Exception exc)
                {
                    _log.Error("Błąd obsługi zdarzenia OnAfterSaveHistorySucceed", exc);
                }
            }
            catch (Exception exc)
            {
                _log.Error("Błąd zapisu historii weryfikacji numerów rachunków kontrahentów", exc);
                try
                {
                    //propagacja zdarzenia
                    if (OnAfterSaveHistoryFailed != null)
                        OnAfterSaveHistoryFailed();
                }
                catch (Exception e2)
                {
                    _log.Error("Błąd obsługi zdarzenia OnAfterSaveHistoryFailed", e2);
                }
            }
        }

        private void CreateServiceCheckerIfNotExist(Boolean startUpperCase)
        {
            if(_serviceChecker == null)
            {
                // A terminal-client session runs the check over RDP; otherwise the locally loaded
                // assembly is used.
                if (OptimaContext.Instance.OptimaAccess.UseDataFromTerminalClient)
                {
                    _serviceChecker = new CustomersAccountNumbersCheckerFromServiceByRdp(_assemblyLoader, startUpperCase);
                }
                else
                {
                    _serviceChecker = new CustomersAccountNumbersCheckerFromServiceByAssembly(_assemblyLoader, startUpperCase);
                }
            }
            else
            {
                // Not reached from the constructor, since the checker is always null there; it
                // would copy the instance flag, not the argument.
                _serviceChecker.StartUpperCase = _startUpperCase;
            }
        }
        #endregion
    }
}
