/*
 * Checks bank account numbers through the checker object supplied by the assembly loader, sending
 * them in separate packages. GetManyStatusesFromService gathers the distinct, non-blank numbers of
 * all customers and prepares the library. It then calls SendRequestPackage for each batch and
 * records one response entry per batch, holding either the raw result or an error message, so one
 * failing batch does not stop the rest. If preparation fails, nothing is sent and a single entry
 * carrying all the numbers and the error is returned. The events report per-package progress to
 * subscribers.
 */
using log4net;
using Optima.Common.Logic.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Optima.Common.Logic.Helpers.Customer
{
    public class CustomersAccountNumbersCheckerFromServiceByAssembly : ICustomersAccountNumbersFromServiceChecker
    {
        public event Action<string> OnBeforeSendPackageRequest;
        public event Action<string> OnAfterReceivedPackageResponseSucceeded;
        public event Action<string> OnAfterReceivedPackageResponseFailed;

        private static readonly ILog _log = LogManager.GetLogger(typeof(CustomersAccountNumbersCheckerFromServiceByAssembly));

        /// <summary>
        /// Passed on to the loader and to the error helper wherever messages are built.
        /// </summary>
        public bool StartUpperCase { get; set; }

        private ICustomersAccountNumbersCheckerAssemblyLoader _vatStatusCheckerAssembly = null;

        public CustomersAccountNumbersCheckerFromServiceByAssembly(ICustomersAccountNumbersCheckerAssemblyLoader assemblyLoader, bool startUpperCase)
        {
            this._vatStatusCheckerAssembly = assemblyLoader;
            StartUpperCase = startUpperCase;
        }

        public List<CustomersAccountNumbersCheckerOnePackageResponse> GetManyStatusesFromService(List<CustomerWithAccountNumbersData> customersWithAccountNumbers, DateTime checkOnDate)
        {
            _log.Debug("GetManyStatuses");

            // Example: customers with ["A","B"] and ["B"," "] give ["A","B"], so a number shared
            // by several customers is sent only once and blank entries are dropped.
            List<string> accountNumbersToCheck = customersWithAccountNumbers.SelectMany(c => c.AccountNumbers).Where(acc => !string.IsNullOrWhiteSpace(acc)).Distinct().ToList();

            string errorMessage;
            // Must run before Checker is read, and it recreates the checker instance on each call.
            if (!this._vatStatusCheckerAssembly.PrepareLocalAssembly(out errorMessage, StartUpperCase))
            {
                return new List<CustomersAccountNumbersCheckerOnePackageResponse> { new CustomersAccountNumbersCheckerOnePackageResponse(accountNumbersToCheck, errorMessage, null) };
            }

            List<CustomersAccountNumbersCheckerOnePackageResponse> result = new List<CustomersAccountNumbersCheckerOnePackageResponse>();

            var accountNumbersPackages = CustomerRequestDataBatchSplitter.SplitToBatches(accountNumbersToCheck).ToList();
            _log.Debug($"Number of packages: {accountNumbersPackages.Count()}");

            // Post-incremented per batch, so progress messages and logs number packages 1, 2, 3 in
            // batch order.
            int packageNo = 1;
            foreach (var accountNumberPackage in accountNumbersPackages)
            {
                try
                {
                    // SendRequestPackage has already logged the failure and raised its failure
                    // event before rethrowing, so the catch below only records the error for this
                    // batch.
                    dynamic response = SendRequestPackage(accountNumberPackage, checkOnDate, packageNo++);

                    result.Add(new CustomersAccountNumbersCheckerOnePackageResponse(accountNumberPackage, response));
                }
                catch (Exception ex)
                {
                    // Every failure, whatever its cause, is described as one after the library was loaded.
                    result.Add(new CustomersAccountNumbersCheckerOnePackageResponse(accountNumberPackage, null, CustomerVatStatusCheckerErrorHelper.GetDedicatedErrorMessage(ex, true, StartUpperCase)));
                }
            }

            return result;
        }

        private object SendRequestPackage(List<string> accountNumberPackage, DateTime checkOnDate, int packageNo)
        {
            _log.Debug($"Package #{packageNo}. Before FindManyBasedOnBanAccount(packageNips, checkOnDate)");

            // Raised before the call, so subscribers see the package number even when the call
            // then throws.
            OnBeforeSendPackageRequest?.Invoke(string.Format(CustomerResources.kntWeryfNrRach_wysylaniePaczki, packageNo));

            try
            {
                object response = _vatStatusCheckerAssembly.Checker.FindManyBasedOnBankAccount(accountNumberPackage, checkOnDate);

                OnAfterReceivedPackageResponseSucceeded?.Invoke(string.Format(CustomerResources.kntWeryfNrRach_odebranoPaczke_Sukces));
                _log.Debug($"Package #{packageNo} response retrieved OK");
                return response;
            }
            catch (Exception ex)
            {
                _log.Error($"Package #{packageNo} response error", ex);
                OnAfterReceivedPackageResponseFailed?.Invoke(string.Format(CustomerResources.kntWeryfNrRach_odebranoPaczke_Blad));
                // A bare throw keeps the original exception and stack trace for the catch in
                // GetManyStatusesFromService.
                throw;
            }
        }
    }
}
