/*
 * Editor proxy. It keeps the report id, user id, save callback and optional encrypted report
 * bytes, and passes them with the shared proxy state to a backend ISPrintDocumentEditor built by
 * TypeFactory. GetConnections goes straight to the cached target, while both open calls run as
 * main actions, so the target is dropped after each one. These calls do not use the retry path, so
 * a BackendExitedException reaches the caller.
 */
using Dalnerix.BI.sPrint.Integration.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Dalnerix.BI.sPrint.Integration
{
    public class SPrintDocumentEditor : ProxyBase<ISPrintDocumentEditor>, ISPrintDocumentEditor
    {
        /// <summary>
        /// Optional; null when the caller supplies no stored report.
        /// </summary>
        private readonly byte[] _encryptedReport;
        private readonly string _reportId;
        /// <summary>
        /// Takes bytes and returns a success flag; this class only passes it to the backend and
        /// never calls it itself.
        /// </summary>
        private readonly Func<byte[], Task<bool>> _reportSaveCallback;
        private readonly string _userId;

        public SPrintDocumentEditor(SPrintInstallation installation, ClientInfo clientInfo, string reportId, string userId, Func<byte[], Task<bool>> reportSaveCallback, byte[] encryptedReport = null, ILogger logger = null, Options options = null, Dictionary<string, object> customData = null)
            : base(installation, clientInfo, logger, options, customData)
        {
            _reportId = reportId;
            _userId = userId;
            _reportSaveCallback = reportSaveCallback;
            _encryptedReport = encryptedReport;
        }

        /// <summary>The same editor, with the licence server handed on to the backend in CustomData.</summary>
        public SPrintDocumentEditor(SPrintInstallation installation, ClientInfo clientInfo, LicenseInfo licenseInfo, string reportId, string userId, Func<byte[], Task<bool>> reportSaveCallback, byte[] encryptedReport = null, ILogger logger = null, Options options = null, Dictionary<string, object> customData = null)
            : this(installation, clientInfo, reportId, userId, reportSaveCallback, encryptedReport, logger, options, WithLicense(customData, licenseInfo))
        {
        }

        public ICollection<DatabaseConnectionInfo> GetConnections()
        {
            // Builds the target on first use and leaves it cached, so a later open call reuses the
            // same backend object.
            return GetTarget().GetConnections();
        }

        public async Task<OperationResult> OpenEditorNewReport(DatabaseConnectionInfo databaseConnectionInfo)
        {
            // The target is dropped after the editor call completes, whatever the result.
            return await PerformMainAction(target => target.OpenEditorNewReport(databaseConnectionInfo));
        }

        public async Task<OperationResult> OpenEditorExistingReport(DatabaseConnectionInfo databaseConnectionInfo)
        {
            return await PerformMainAction(target => target.OpenEditorExistingReport(databaseConnectionInfo));
        }

        protected override ISPrintDocumentEditor GetTargetCore()
        {
            // Arguments go in the order the backend constructor expects after the installation,
            // which TypeFactory puts first; Version only selects the assembly and is not passed
            // on.
            return TypeFactory.Create<ISPrintDocumentEditor>(Version, Installation, ClientInfo, _reportId, _userId, _reportSaveCallback, _encryptedReport, Logger, Options, CustomData);
        }
    }
}
