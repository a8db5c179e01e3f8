// Contracts of the Optima.Core services that OptimaServiceScope hands out (the Optima.Core library itself is not
// in this repository). Members are those the callers use.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Optima.Core.FixedAssets
{
    public interface IFixedAssetsService
    {
    }
}

namespace Optima.Core.IKsiegowosc24
{
    public interface IIKsiegowosc24Service
    {
        /// <summary>Sends the accounting office's clients to iKsiegowosc24.</summary>
        Task<Optima.Results.OptimaResult> SyncClientsAsync();
        /// <summary>Sends the office's operators to iKsiegowosc24 (the department they were in before given).</summary>
        Task<Optima.Results.OptimaResult> SyncOperatorsAsync(int previousOfficeDepartmentId);
    }
}

namespace Optima.Core.KSeF.Exports
{
    public interface IKSeFExportService
    {
        /// <summary>The KSeF receipts (UPO) of the sessions that sent the given documents, one answer per session.</summary>
        Task<IEnumerable<KSeFConnector.Entity.UpoSesji>> GetUpo(int[] documentIds);
        /// <summary>The invoice's e-invoice checked against the KSeF schema (013 KSeF2Sender.VerifySchema).</summary>
        Task<KsefSchemaValidationResult> ValidateInvoiceWithKsefSchema(CDNHlmn.DokumentHaMag invoice);
        /// <summary>Sends the invoices in one batch (013 KSeF2Sender.SendBatchInvoices).</summary>
        Task<BatchSendInvoicesResult> SendBatchInvoices(int[] invoiceIds);
    }

    public interface IHaMagExportService
    {
        /// <summary>Whether the document may be sent to KSeF, with the reasons when not (013 KSeF2Sender).</summary>
        Task<Optima.Results.Result> CanSendDocument(CDNHlmn.DokumentHaMag invoice, KsefCheckDocumentOptions options);
        Task<Optima.Results.Result> CanSendDocument(int invoiceId);
        /// <summary>Whether the document is of a kind that goes to KSeF at all (013 KSeF2Sender).</summary>
        Optima.Results.Result IsDocumentEligibleForKsef(CDNHlmn.DokumentHaMag invoice, KsefCheckDocumentOptions options);
    }
}

namespace Optima.Core.KSeF.Exports.Dto
{
    /// <summary>
    /// Answer of IKSeFService.CheckLicenseLimit (013 KSeFPackageThresholdChecker, KSeFPackageInfoRefresher read these
    /// members; the class name is not shown by the code).
    /// </summary>
    public class KSeFLicenseLimitDto
    {
        public Optima.Core.KSeF.Exports.Dto.Enums.KSeFLicenseStatus Status { get; set; }
        /// <summary>Documents the package allows; null when not known.</summary>
        public int? Limit { get; set; }
        /// <summary>Documents already sent; null when not known.</summary>
        public int? Used { get; set; }
        public string Message { get; set; }
        public string StatusMessage { get; set; }
    }
}

namespace Optima.Core.KSeF.Exports.Dto.Enums
{
    /// <summary>State of the KSeF document package (the members the callers compare with).</summary>
    public enum KSeFLicenseStatus
    {
        NotConfigured,
        Exceeded,
    }
}

namespace Optima.Core.KSeF.Imports.Abstractions
{
    public interface IKSeFMetadataService
    {
    }
}

namespace Optima.Core.KSeF.Imports.Service
{
    public interface IKSeFImportService
    {
        Task<IEnumerable<int>> GetAutoRangePurchaseInvoicesPackage(DateTime? fromDate, CancellationToken cancellationToken);
        Task<IEnumerable<int>> GetAutoRangeSalesInvoicesPackage(DateTime? fromDate, CancellationToken cancellationToken);
        Task<IEnumerable<int>> GetPurchaseInvoicesPackage(DateTime fromDate, DateTime toDate, CancellationToken cancellationToken);
        Task<IEnumerable<int>> GetSalesInvoicesPackage(DateTime fromDate, DateTime toDate, CancellationToken cancellationToken);
    }
}

namespace Optima.Core.KSeF.Services
{
    public interface IKSeFService
    {
        /// <summary>The state of the company's KSeF document package: its limit, how much is used, and the texts to show.</summary>
        Task<Optima.Core.KSeF.Exports.Dto.KSeFLicenseLimitDto> CheckLicenseLimit();

        /// <summary>The KSeF system's current availability (work mode, outage window) in the given environment.</summary>
        Task<Optima.Core.KSeF.Availability.KSeFAvailabilityInfo> GetAvailability(Optima.Core.KSeF.Availability.KSeFAvailabilityEnvironment environment);

        /// <summary>Sends one invoice to KSeF (013 KSeF2Sender.SendInvoice).</summary>
        Task<Optima.Core.KSeF.Exports.SendInvoiceResult> SendInvoice(int invoiceId);

        /// <summary>Makes the invoice's verification links (QR codes) for the offline work modes (013 KSeF2Sender).</summary>
        Task GenerateVerificationUrls(int invoiceId);
    }

    public interface IKSeFAuthenticationService
    {
        Task<Optima.Results.Result> IsAuthenticated();
        Task ResetClient();
        Task ClearRefreshTokens();
    }

    public interface IKSeFTokenService
    {
        Task<string> GetKSeFToken();
        Task AddOrUpdate(string ksefToken);
        Task DeleteAll();
    }
}

namespace Optima.Core.KSeF.Authentication
{
    /// <summary>Signs the KSeF authentication XML with the certificate of the given thumbprint (012 Asp/RdpKsefAuthorization).</summary>
    public interface IKsefAuthenticationXmlSigner
    {
        Task<string> SignXml(System.Xml.Linq.XDocument xmlAuthXml, string certificateThumbprint);
    }

    /// <summary>Gives the password of the KSeF certificate of the given thumbprint (012 KSeF/KSeFCertificatePasswordProvider).</summary>
    public interface IKSeFCertificatePasswordProvider
    {
        Task<string> GetKsefCertificatePassword(string thumbprint);
    }
}
