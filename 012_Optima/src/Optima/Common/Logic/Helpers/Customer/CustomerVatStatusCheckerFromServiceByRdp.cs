/*
 * Checks VAT status for many customers through an RDP connection object instead of calling the
 * loaded assembly directly. The assembly is still prepared first, because each batch's XML reply
 * is deserialized into the EntryListResponse type found in it. After a connection test, customers
 * with a NIP are split into batches and sent one at a time. Any exception stops the loop, and the
 * customers of the batches not yet completed get one error entry. A failed connection test yields
 * a single error entry.
 */
using log4net;
using Microsoft.CSharp.RuntimeBinder;
using Optima.Common.Helpers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Optima.Common.Logic.Helpers.Customer
{
    public class CustomerVatStatusCheckerFromServiceByRdp: ICustomerVatStatusFromServiceChecker
    {
        private static readonly ILog _log;

        static CustomerVatStatusCheckerFromServiceByRdp()
        {
            _log = LogManager.GetLogger(typeof(CustomerVatStatusCheckerFromServiceByRdp));
        }

        private ICustomerVatStatusCheckerAssemblyLoader _customerVatStatusAssemblyLoader;
        private bool _startUpperCase;
        public bool StartUpperCase
        {
            get { return _startUpperCase; }
            set { _startUpperCase = value; }
        }

        public CustomerVatStatusCheckerFromServiceByRdp(ICustomerVatStatusCheckerAssemblyLoader customerVatStatusAssemblyLoader, bool startUpperCase)
        {
            _customerVatStatusAssemblyLoader = customerVatStatusAssemblyLoader;
            _startUpperCase = startUpperCase;
        }

        public List<CustomerVatStatusCheckerOnePackageResponse> GetManyStatusesFromService(List<CustomerBasicData> customers)
        {
            string errorMessage;
            // Fails fast, as the assembly-based checker does, before any RDP work starts.
            if (!_customerVatStatusAssemblyLoader.PrepareLocalAssembly(out errorMessage, StartUpperCase))
                return new List<CustomerVatStatusCheckerOnePackageResponse>() { new CustomerVatStatusCheckerOnePackageResponse(customers, null, errorMessage) };

            List<CustomerVatStatusCheckerOnePackageResponse> resultPack = new List<CustomerVatStatusCheckerOnePackageResponse>();
            _log.Debug("RDP Mode, checking RDP connection...");
            RDPFileLib.RDPFile rdp = new RDPFileLib.RDPFile();
            // The same RDPFile instance that is tested here is used for every batch.
            if (CustomerWebservicesHelper.TestRDPConnection(rdp))
            {
                _log.Debug("TestRDPConnection OK");
                IEnumerable<List<CustomerBasicData>> packages = CustomerRequestDataBatchSplitter.SplitToBatches(customers.Where(data => !data.Nip.IsNullOrEmpty()).ToList());
                _log.Debug($"Number of packages: {packages.Count()}");
                // One try wraps the whole loop, so unlike the assembly-based checker, the first
                // failing batch ends all further processing.
                try
                {
                    int i = 1;
                    foreach (List<CustomerBasicData> package in packages)
                    {
                        var serviceResponse = BeforeRdpFindManyBasedOnNip(rdp, package, i++);
                        resultPack.Add(new CustomerVatStatusCheckerOnePackageResponse(package, serviceResponse));
                    }
                }
                catch (Exception ex)
                {
                    _log.Error("rdp.KontrahentGetStatusVat FAILED", ex);
                    string message = string.Empty;
                    // Exact message text selects DllNotLoadedError. Otherwise, DVC connection
                    // errors map to DVCCommunicationError and anything else to the dedicated
                    // message for the exception.
                    if (ex.Message == "load assembly failed: VATSTATUS.dll" || ex.Message == "create instance failed: VATStatus.VATStatusChecker")
                        message = CustomerVatStatusCheckerErrorHelper.ComputeResultMessage(ActiveVATPayerCheckResult.DllNotLoadedError, "", "", ex.Message, _startUpperCase);
                    else if (CustomerWebservicesHelper.IsDVCConnectionError(ex))
                    {
                        message = CustomerVatStatusCheckerErrorHelper.ComputeResultMessage(ActiveVATPayerCheckResult.DVCCommunicationError, "", "", ex.Message, _startUpperCase);
                    }
                    else
                        message = CustomerVatStatusCheckerErrorHelper.GetDedicatedErrorMessage(ex, startUpperCase: _startUpperCase);
                    // The computed message is returned as an entry for the customers of the
                    // packages not completed before the failure.
                    VatCheckMultiResult resultVatCheck = new VatCheckMultiResult();
                    resultVatCheck.OK = false;
                    resultVatCheck.ErrorMessage = message;
                    // resultPack holds one entry per finished batch, so skipping that many batches
                    // leaves the failed one and those after it. Example: with 3 batches and a
                    // failure in the second, batches 2 and 3 are flattened into one entry.
                    resultPack.Add(new CustomerVatStatusCheckerOnePackageResponse(packages.Skip(resultPack.Count).SelectMany(p => p).ToList(), null, message));
                }
            }
            else
            {
                _log.Debug("TestRDPConnection FAILED");
                // When the connection test fails, the returned list carries one error entry for
                // all customers.
                VatCheckMultiResult resultVatCheck = new VatCheckMultiResult();
                resultVatCheck.OK = false;
                resultVatCheck.ErrorMessage = CustomerVatStatusCheckerErrorHelper.ComputeResultMessage(ActiveVATPayerCheckResult.RDPConnectionFail, null, null, null, _startUpperCase);
                // customers is the unfiltered list, so customers without a NIP are included in
                // this entry too.
                resultPack.Add(new CustomerVatStatusCheckerOnePackageResponse(customers, null, resultVatCheck.ErrorMessage));
            }

            return resultPack;
        }

        private dynamic BeforeRdpFindManyBasedOnNip(RDPFileLib.RDPFile rdp, List<CustomerBasicData> package, int packageNumber)
        {
            _log.Debug($"Package #{packageNumber}. Before rdp.VatStatusFindManyBasedOnNip(packageNips, DateTime.Today)");
            string xmlSerializedResult;
            // The result comes back only as an XML string in the out parameter. Its length is
            // logged null-safely before deserializing.
            rdp.VatStatusFindManyBasedOnNip(package.Select(data => data.Nip), DateTime.Today, out xmlSerializedResult);
            _log.Debug($"After rdp.VatStatusFindManyBasedOnNip(packageNips, DateTime.Today), xmlSerializedResult.Length = {xmlSerializedResult?.Length}");
            // Tutaj jeszcze nie mamy deklaracji VATStatus.dll (dlatego dynamic),
            // bo to jest wymagane do jej wstępnego załadowania w CustomerVatStatusCheckerAssemblyLoader
            return Deserialize(xmlSerializedResult, "EntryListResponse");
        }

        /// <summary>
        /// Looks up the type by name in the loaded assembly, trying FullName first and then the
        /// short name, and builds an XmlSerializer for it. The XML root must therefore match that
        /// type. A failed lookup throws TypeLoadException or AmbiguousMatchException.
        /// </summary>
        private object Deserialize(string serialized, string type)
        {
            _log.Debug($"Deserializing xmlSerializedResult...");
            var t = _customerVatStatusAssemblyLoader.FindTypeInVatStatusAssembly(type);
            _log.Debug("type = " + t?.Name);
            var serializer = new System.Xml.Serialization.XmlSerializer(t);
            using (System.IO.TextReader reader = new StringReader(serialized))
            {
                _log.Debug("returning serializer.Deserialize(reader)...");
                return serializer.Deserialize(reader);
            }
        }
    }
}
