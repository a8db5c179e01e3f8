/*
 * Printer proxy. It holds the report id, user id and encrypted report, and forwards to a backend
 * ISPrintDocumentPrinter created through TypeFactory. Query methods use the cached target, and
 * both print calls take the retry path. An exit during printing is therefore tried once more, and
 * a second exit comes back as a failed OperationResult. The target is reset after each print.
 */
using Dalnerix.BI.sPrint.Integration.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Dalnerix.BI.sPrint.Integration
{
    public class SPrintDocumentPrinter : ProxyBase<ISPrintDocumentPrinter>, ISPrintDocumentPrinter
    {
        private readonly byte[] _encryptedReport;
        private readonly string _reportId;
        private readonly string _userId;

        public SPrintDocumentPrinter(SPrintInstallation installation, ClientInfo clientInfo, string reportId, string userId, byte[] encryptedReport, ILogger logger = null, Options options = null, Dictionary<string, object> customData = null)
            : base(installation, clientInfo, logger, options, customData)
        {
            _reportId = reportId;
            _userId = userId;
            _encryptedReport = encryptedReport;
        }

        /// <summary>The same printer, with the licence server handed on to the backend in CustomData.</summary>
        public SPrintDocumentPrinter(SPrintInstallation installation, ClientInfo clientInfo, LicenseInfo licenseInfo, string reportId, string userId, byte[] encryptedReport, ILogger logger = null, Options options = null, Dictionary<string, object> customData = null)
            : this(installation, clientInfo, reportId, userId, encryptedReport, logger, options, WithLicense(customData, licenseInfo))
        {
        }

        public string GetSqlQuery()
        {
            return GetTarget().GetSqlQuery();
        }

        public IEnumerable<DocumentParameter> GetParameters()
        {
            return GetTarget().GetParameters();
        }

        public ICollection<DatabaseConnectionInfo> GetConnections()
        {
            return GetTarget().GetConnections();
        }

        public async Task<OperationResult> PrintToDevice(PrintingSettings printingSettings, PackageModification packageModification)
        {
            // Uses the retry path, unlike the editor and preview actions.
            return await PerformMainActionWithRetry(target => target.PrintToDevice(printingSettings, packageModification));
        }

        public async Task<OperationResult> PrintToFile(PackageModification packageModification, string outFilePath)
        {
            return await PerformMainActionWithRetry(target => target.PrintToFile(packageModification, outFilePath));
        }

        /// <summary>Prints to a file of the given format; the backend gets the format in CustomData under "FileFormat".</summary>
        public Task<OperationResult> PrintToFile(PackageModification packageModification, string outFilePath, FileFormat fileFormat)
        {
            // The format stays in CustomData for later calls on this proxy; with null CustomData
            // it is not stored and the plain PrintToFile runs.
            if (CustomData != null)
                CustomData["FileFormat"] = fileFormat;
            return PrintToFile(packageModification, outFilePath);
        }

        protected override ISPrintDocumentPrinter GetTargetCore()
        {
            // The backend constructor receives installation, client info, report id, user id,
            // report bytes, logger, options and custom data, in that order.
            return TypeFactory.Create<ISPrintDocumentPrinter>(Version, Installation, ClientInfo, _reportId, _userId, _encryptedReport, Logger, Options, CustomData);
        }
    }
}
