// Stands in for the KSeF export service of the Optima.Core library (not in this repository), which sends e-invoices
// to the KSeF server and fetches their receipts (UPO). No KSeF server is reached here: every call fails as an
// unreachable server does (HttpRequestException over a WebException with ConnectFailure), so the callers' error
// paths run. Registered by AddOptimaCore (OptimaCoreSignIn.cs).
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace Optima.Core.KSeF.Exports
{
    internal sealed class KSeFExportService : IKSeFExportService
    {
        public Task<IEnumerable<KSeFConnector.Entity.UpoSesji>> GetUpo(int[] documentIds) => Unreachable<IEnumerable<KSeFConnector.Entity.UpoSesji>>("UPO");

        public Task<KsefSchemaValidationResult> ValidateInvoiceWithKsefSchema(CDNHlmn.DokumentHaMag invoice) => Unreachable<KsefSchemaValidationResult>("schema check");

        public Task<BatchSendInvoicesResult> SendBatchInvoices(int[] invoiceIds) => Unreachable<BatchSendInvoicesResult>("batch send");

        private static Task<T> Unreachable<T>(string operation)
        {
            return Task.FromException<T>(new HttpRequestException("KSeF: the KSeF server is not available here (" + operation + ").",
                new WebException("Unable to connect to the KSeF server.", WebExceptionStatus.ConnectFailure)));
        }
    }
}
