/*
 * Checks the VAT status of bank account numbers through an RDP connection, sending them in
 * packages and collecting one response object per package. The class first gathers unique
 * non-blank account numbers from all customers and has the assembly loader prepare the local
 * assembly. It then tests the RDP connection once and sends each package through
 * VatStatusFindSingle, which deserializes the returned XML into a type that the loader resolves.
 * Failures are turned into error responses, and for some failures the remaining packages are not
 * sent.
 */
using log4net;
using RDPFileLib;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace Optima.Common.Logic.Helpers.Customer
{
    /// <summary>
    /// Weryfikuje status VAT dla kontrahentów (rachunków bankowych) poprzez połączenie RDP (RDPFileLib.RDPFile).
    /// </summary>
    public class CustomersAccountNumbersCheckerFromServiceByRdp : ICustomersAccountNumbersFromServiceChecker
    {
        /// <summary>
        /// Raised before each package is sent, with a resource message formatted with the 1-based
        /// package number.
        /// </summary>
        public event Action<string> OnBeforeSendPackageRequest;
        public event Action<string> OnAfterReceivedPackageResponseSucceeded;
        public event Action<string> OnAfterReceivedPackageResponseFailed;

        private static readonly ILog logger = LogManager.GetLogger(typeof(CustomersAccountNumbersCheckerFromServiceByRdp));

        private ICustomersAccountNumbersCheckerAssemblyLoader _assemblyLoader;
        /// <summary>
        /// Passed both to the assembly loader and to every error-message helper call, so it affects
        /// all message text this class produces.
        /// </summary>
        private bool _startUpperCase;
        public bool StartUpperCase
        {
            get { return _startUpperCase; }
            set { _startUpperCase = value; }
        }

        public CustomersAccountNumbersCheckerFromServiceByRdp(ICustomersAccountNumbersCheckerAssemblyLoader assemblyLoader, bool startUpperCase)
        {
            _assemblyLoader = assemblyLoader;
            _startUpperCase = startUpperCase;
        }

        /// <summary>
        /// Returns one response per package that was attempted. If assembly preparation fails, it
        /// returns a single response that covers all unique numbers and carries the preparation
        /// error.
        /// </summary>
        public List<CustomersAccountNumbersCheckerOnePackageResponse> GetManyStatusesFromService(List<CustomerWithAccountNumbersData> customersWithAccountNumbers, DateTime checkOnDate)
        {
            logger.Debug("GetManyStatuses");

            // If two customers share account "123" and one entry is blank, this list holds just
            // "123". Whitespace-only entries are dropped before splitting into packages.
            var accountNumbersUnique = customersWithAccountNumbers
                .SelectMany(c => c.AccountNumbers)
                .Where(acc => !String.IsNullOrWhiteSpace(acc))
                .Distinct()
                .ToList();

            string errorMessagePrepareLocalAssembly;
            // This must run before any package request, because deserialization later relies on
            // the loader finding the result type.
            bool prepareResult = _assemblyLoader.PrepareLocalAssembly(out errorMessagePrepareLocalAssembly, StartUpperCase);
            if (prepareResult == false)
            {
                var response = new List<CustomersAccountNumbersCheckerOnePackageResponse>();
                response.Add(new CustomersAccountNumbersCheckerOnePackageResponse(accountNumbersUnique, errorMessagePrepareLocalAssembly, null));
                return response;
            }

            var result = new List<CustomersAccountNumbersCheckerOnePackageResponse>();

            logger.Debug("RDP Mode, checking RDP connection...");
            RDPFile rdpFile = new RDPFile();
            // The connection is tested once for the whole run. When the test fails, the method
            // throws instead of returning error responses.
            if (CustomerWebservicesHelper.TestRDPConnection(rdpFile))
            {
                logger.Debug(@"TestRDPConnection OK");

                var packages = CustomerRequestDataBatchSplitter.SplitToBatches(accountNumbersUnique).ToList();
                logger.Debug($"Number of packages: {packages.Count()}");

                // Because of the post-increment in the call below, the first package is reported
                // as #1 and later packages count up from there.
                int counter = 1;
                foreach (var package in packages)
                {
                    try
                    {
                        dynamic packageResult = VatStatusFindSingle(rdpFile, package, checkOnDate, counter++);
                        result.Add(new CustomersAccountNumbersCheckerOnePackageResponse(package, packageResult));
                    }
                    catch (Exception ex)
                    {
                        logger.Error("rdp.KontrahentGetStatusVat FAILED", ex);
                        bool stopPackages = false;
                        string errorMessage = String.Empty;
                        // Matching is done on the exact exception message text. Both this branch
                        // and the connection-error branch set the stop flag, so any later packages
                        // get no entry in the result.
                        if (ex.Message == "load assembly failed: VATSTATUS.dll"
                            || ex.Message == "create instance failed: VATStatus.VATStatusChecker")
                        {
                            stopPackages = true;
                            errorMessage = CustomerVatStatusCheckerErrorHelper.ComputeResultMessage(ActiveVATPayerCheckResult.DllNotLoadedError, "", "", ex.Message, StartUpperCase);
                        }
                        else if (CustomerWebservicesHelper.IsDVCConnectionError(ex))
                        {
                            stopPackages = true;
                            errorMessage = CustomerVatStatusCheckerErrorHelper.ComputeResultMessage(ActiveVATPayerCheckResult.DVCCommunicationError, "", "", ex.Message, StartUpperCase);
                        }
                        else
                        {
                            // For any other error, only this package is marked failed and the loop
                            // continues with the next package.
                            errorMessage = CustomerVatStatusCheckerErrorHelper.GetDedicatedErrorMessage(ex, true, StartUpperCase);
                        }

                        var vatCheckFail = new VatCheckMultiResult()
                        {
                            OK = false,
                            ErrorMessage = errorMessage,
                        };
                        // A failed package is still added to the result, with OK false and the
                        // computed message, so callers can see which numbers were not checked.
                        result.Add(new CustomersAccountNumbersCheckerOnePackageResponse(package, vatCheckFail, null));

                        if (stopPackages)
                            break;
                    }
                }
            }
            else
            {
                logger.Debug("TestRDPConnection FAILED");
                // The caller must handle this exception; no partial result is returned on this
                // path.
                throw new Exception(CustomerVatStatusCheckerErrorHelper.ComputeResultMessage(ActiveVATPayerCheckResult.RDPConnectionFail, null, null, null, StartUpperCase));
            }

            return result;
        }

        /// <summary>
        /// Sends the whole package in one RDP call and returns the deserialized response object.
        /// Any exception, including a deserialization error, raises the failed event and is then
        /// rethrown with `throw;` so the stack trace is kept for the caller's catch.
        /// </summary>
        private object VatStatusFindSingle(RDPFile rdp, List<string> packageAccountNumbers, DateTime checkOnDate, int packageNumber)
        {
            logger.Debug($"Package #{packageNumber}. Before rdp.vatStatusFindOneBasedOnBankAccount(packageAccountNumbers, checkOnDate)");
            if (OnBeforeSendPackageRequest != null)
            {
                OnBeforeSendPackageRequest(String.Format(Optima.Common.Logic.Properties.CustomerResources.kntWeryfNrRach_wysylaniePaczki, packageNumber));
            }

            // wywołanie funkcji rdp
            string xmlSerializedResult;

            try
            {
                rdp.VatStatusFindManyBasedOnBankAccount(packageAccountNumbers, checkOnDate, out xmlSerializedResult);
                logger.Debug($"After rdp.VatStatusFindManyBasedOnBankAccount(packageAccountNumbers, checkOnDateout xmlSerializedResult), xmlSerializedResult.Length = {xmlSerializedResult?.Length}");

                // The RDP call returns only XML text, so the matching type must be found by name
                // through the loader.
                return DeserializeXmlSerializedString(xmlSerializedResult, "EntryListResponse");
            }
            catch (Exception ex)
            {
                logger.Error($"Package #{packageNumber} response error", ex);
                if (OnAfterReceivedPackageResponseFailed != null)
                {
                    // This event message carries no package number, unlike the one sent before the
                    // request.
                    OnAfterReceivedPackageResponseFailed(String.Format(Optima.Common.Logic.Properties.CustomerResources.kntWeryfNrRach_odebranoPaczke_Blad));
                }
                throw;
            }
        }

        /// <summary>
        /// Deserializuje xmlSerializedResult - sam xml, stworzony poprzednio przez XmlSerializer, na obiekt typu typeName. 
        /// Current AppDomain musi znać ten typ. Załadowanie odpowiedniego assembly jest wykonywane wcześniej.
        /// </summary>
        /// <param name="typeName">klucz szukany w AppDomain</param>
        private object DeserializeXmlSerializedString(string xmlSerializedResult, string typeName)
        {
            logger.Debug("Deserializing xmlSerializedResult...");

            // If the type is not found, resultType is null and the XmlSerializer constructor
            // throws. That exception reaches the catch in VatStatusFindSingle.
            Type resultType = _assemblyLoader.FindTypeInAssembly(typeName);
            logger.Debug("type = " + resultType?.Name);

            XmlSerializer serializer = new XmlSerializer(resultType);
            // A null xmlSerializedResult makes the StringReader constructor throw, and that also
            // surfaces as a package failure.
            using (TextReader reader = new StringReader(xmlSerializedResult))
            {
                logger.Debug("returning serializer.Deserialize(reader)...");
                return serializer.Deserialize(reader);
            }
        }

    }
}
