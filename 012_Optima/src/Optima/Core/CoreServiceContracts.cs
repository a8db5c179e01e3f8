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
    }
}

namespace Optima.Core.KSeF.Exports
{
    public interface IKSeFExportService
    {
    }

    public interface IHaMagExportService
    {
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
        /// <summary>The KSeF system's current availability (work mode, outage window) in the given environment.</summary>
        Task<Optima.Core.KSeF.Availability.KSeFAvailabilityInfo> GetAvailability(Optima.Core.KSeF.Availability.KSeFAvailabilityEnvironment environment);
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
