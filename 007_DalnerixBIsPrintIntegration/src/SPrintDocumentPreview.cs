/*
 * Preview proxy. It holds the encrypted report bytes and creates a backend ISPrintDocumentPreview
 * through TypeFactory. The query methods share the cached target, and OpenPreviewReport runs as a
 * main action without retry, so the target is dropped afterwards.
 */
using Dalnerix.BI.sPrint.Integration.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Dalnerix.BI.sPrint.Integration
{
    public class SPrintDocumentPreview : ProxyBase<ISPrintDocumentPreview>, ISPrintDocumentPreview
    {
        /// <summary>
        /// Passed unchanged to the backend; this class never reads it.
        /// </summary>
        private readonly byte[] _encryptedReport;

        public SPrintDocumentPreview(SPrintInstallation installation, ClientInfo clientInfo, byte[] encryptedReport, ILogger logger = null, Options options = null, Dictionary<string, object> customData = null) : base(installation, clientInfo, logger, options, customData)
        {
            _encryptedReport = encryptedReport;
        }

        /// <summary>The same preview, with the licence server handed on to the backend in CustomData.</summary>
        public SPrintDocumentPreview(SPrintInstallation installation, ClientInfo clientInfo, LicenseInfo licenseInfo, byte[] encryptedReport, ILogger logger = null, Options options = null, Dictionary<string, object> customData = null)
            : this(installation, clientInfo, encryptedReport, logger, options, WithLicense(customData, licenseInfo))
        {
        }

        public string GetSqlQuery()
        {
            return GetTarget().GetSqlQuery();
        }

        public IEnumerable<DocumentParameter> GetParameters()
        {
            // Query calls made before OpenPreviewReport create the target once, and the preview
            // then runs on that same object.
            return GetTarget().GetParameters();
        }

        public ICollection<DatabaseConnectionInfo> GetConnections()
        {
            return GetTarget().GetConnections();
        }

        public async Task<OperationResult> OpenPreviewReport(PackageModification packageModification)
        {
            return await PerformMainAction(target => target.OpenPreviewReport(packageModification));
        }

        protected override ISPrintDocumentPreview GetTargetCore()
        {
            // The backend constructor receives installation, client info, report bytes, logger,
            // options and custom data, in that order.
            return TypeFactory.Create<ISPrintDocumentPreview>(Version, Installation, ClientInfo, _encryptedReport, Logger, Options, CustomData);
        }
    }
}
