/*
 * Checks VAT status for many customers by calling the late-bound checker object from the
 * dynamically loaded assembly. GetManyStatusesFromService first has the loader prepare the
 * assembly. It then drops customers without a NIP, splits the rest into batches and calls
 * FindManyBasedOnNip once per batch with today's date. Each batch becomes one response entry
 * holding either the raw service result or an error message.
 */
using log4net;
using Microsoft.CSharp.RuntimeBinder;
using Optima.Common.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Optima.Common.Logic.Helpers.Customer
{
    public class CustomerVatStatusCheckerFromServiceByAssembly: ICustomerVatStatusFromServiceChecker
    {
        private static readonly ILog _log;

        static CustomerVatStatusCheckerFromServiceByAssembly()
        {
            _log = LogManager.GetLogger(typeof(CustomerVatStatusCheckerFromServiceByAssembly));
        }

        private ICustomerVatStatusCheckerAssemblyLoader _customerVatStatusAssemblyLoader;
        private bool _startUpperCase;
        public bool StartUpperCase
        {
            get { return _startUpperCase; }
            set { _startUpperCase = value; }
        }

        public CustomerVatStatusCheckerFromServiceByAssembly(ICustomerVatStatusCheckerAssemblyLoader customerVatStatusAssemblyLoader, bool startUpperCase)
        {
            _customerVatStatusAssemblyLoader = customerVatStatusAssemblyLoader;
            _startUpperCase = startUpperCase;
        }

        public List<CustomerVatStatusCheckerOnePackageResponse> GetManyStatusesFromService(List<CustomerBasicData> customers)
        {
            _log.Debug("GetManyStatuses");
            string errorMessage;
            // If preparation fails, no service call is made. One entry covers every customer
            // passed in, including those without a NIP.
            if (!_customerVatStatusAssemblyLoader.PrepareLocalAssembly(out errorMessage, StartUpperCase))
                return new List<CustomerVatStatusCheckerOnePackageResponse>() { new CustomerVatStatusCheckerOnePackageResponse(customers, null, errorMessage) };

            List<CustomerVatStatusCheckerOnePackageResponse> resultPack = new List<CustomerVatStatusCheckerOnePackageResponse>();
            IEnumerable<List<CustomerBasicData>> packages = CustomerRequestDataBatchSplitter.SplitToBatches(customers.Where(data => !data.Nip.IsNullOrEmpty()).ToList());
            _log.Debug($"Number of packages: {packages.Count()}");
            int i = 1;
            foreach (List<CustomerBasicData> package in packages)
            {
                // Each batch has its own try, so a failing batch yields an error entry and the
                // loop moves on. i is incremented before the call, so the logged numbers stay one
                // per batch even after a failure.
                try
                {
                    var serviceResponse = BeforeCallFindManyBasedOnNip(package, i++);
                    resultPack.Add(new CustomerVatStatusCheckerOnePackageResponse(package, serviceResponse));
                }
                catch (Exception ex)
                {
                    resultPack.Add(new CustomerVatStatusCheckerOnePackageResponse(package, null, CustomerVatStatusCheckerErrorHelper.GetDedicatedErrorMessage(ex, startUpperCase:_startUpperCase)));
                }
            }
            return resultPack;
        }

        /// <summary>
        /// The call is bound at run time on the static instance the loader exposes. A missing or
        /// changed method raises an exception, which is caught per batch in
        /// GetManyStatusesFromService.
        /// </summary>
        private dynamic BeforeCallFindManyBasedOnNip(List<CustomerBasicData> package, int packageNumber)
        {
            _log.Debug($"Package #{packageNumber}. Before FindManyBasedOnNip(packageNips, DateTime.Today)");
            // Celowo nie jest użyty interfejs VatTaxpayers.FindManyBasedOnNip,
            // żeby mieć pełną kontrolę nad podmienianą dll po wersji spakowanej,
            // wtedy zmiany jakie ktoś w niej wprowadzi nie będą miały żadnego wpływu
            return _customerVatStatusAssemblyLoader.VatStatusCheckerMany.FindManyBasedOnNip(package.Select(data => data.Nip), DateTime.Today);
        }
    }
}
