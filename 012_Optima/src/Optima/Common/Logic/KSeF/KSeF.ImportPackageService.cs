/*
 * A static entry point that forwards KSeF invoice package requests to the import service. Each
 * call opens a fresh service scope, awaits the service and returns the result as a read-only list
 * of ints. Two methods pass an optional start date for an automatic range, and two pass an
 * explicit from/to range. All four pass the cancellation token through unchanged.
 */
using Optima.Common.Logic.ApiIntegration;
using Optima.Core.KSeF.Imports.Service;

namespace Optima.Common.Logic.KSeF
{
    public static class KSeFImportPackageService
    {
        public static async System.Threading.Tasks.Task<System.Collections.Generic.IReadOnlyList<int>> GetAutoRangePurchaseInvoicesPackage(
            System.DateTime? fromDate = null,
            System.Threading.CancellationToken cancellationToken = default)
        {
            // The scope is disposed only when the method exits, which is after the awaited call
            // finishes, so the import service stays alive for the whole request.
            using var services = OptimaContext.Instance.Services.CreateScope();
            // The explicit cast succeeds only if the service's result implements
            // IReadOnlyList<int>; otherwise it throws InvalidCastException at runtime. A null
            // fromDate is passed on as is.
            return (System.Collections.Generic.IReadOnlyList<int>)await services.KSeFImportService.GetAutoRangePurchaseInvoicesPackage(fromDate, cancellationToken);
        }

        public static async System.Threading.Tasks.Task<System.Collections.Generic.IReadOnlyList<int>> GetAutoRangeSalesInvoicesPackage(
            System.DateTime? fromDate = null,
            System.Threading.CancellationToken cancellationToken = default)
        {
            using var services = OptimaContext.Instance.Services.CreateScope();
            return (System.Collections.Generic.IReadOnlyList<int>)await services.KSeFImportService.GetAutoRangeSalesInvoicesPackage(fromDate, cancellationToken);
        }

        public static async System.Threading.Tasks.Task<System.Collections.Generic.IReadOnlyList<int>> GetPurchaseInvoicesPackage(
            System.DateTime fromDate,
            System.DateTime toDate,
            System.Threading.CancellationToken cancellationToken = default)
        {
            using var services = OptimaContext.Instance.Services.CreateScope();
            // The dates are not checked here; any rule about their order is left to the import
            // service.
            return (System.Collections.Generic.IReadOnlyList<int>)await services.KSeFImportService.GetPurchaseInvoicesPackage(fromDate, toDate, cancellationToken);
        }

        public static async System.Threading.Tasks.Task<System.Collections.Generic.IReadOnlyList<int>> GetSalesInvoicesPackage(
            System.DateTime fromDate,
            System.DateTime toDate,
            System.Threading.CancellationToken cancellationToken = default)
        {
            using var services = OptimaContext.Instance.Services.CreateScope();
            return (System.Collections.Generic.IReadOnlyList<int>)await services.KSeFImportService.GetSalesInvoicesPackage(fromDate, toDate, cancellationToken);
        }
    }
}
