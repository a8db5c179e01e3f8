/*
 * Preview operations: read the report's SQL, parameters and connections, then open a preview with
 * a PackageModification applied.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dalnerix.BI.sPrint.Integration.Models;

namespace Dalnerix.BI.sPrint.Integration
{
    public interface ISPrintDocumentPreview
    {
        string GetSqlQuery();
        IEnumerable<DocumentParameter> GetParameters();
        ICollection<DatabaseConnectionInfo> GetConnections();
        Task<OperationResult> OpenPreviewReport(PackageModification packageModification);
    }
}
