/*
 * Editor operations: list the connections and open the report editor on a new or an existing
 * report. SPrintDocumentEditor implements it, as does the backend type TypeFactory loads.
 */
using Dalnerix.BI.sPrint.Integration.Models;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace Dalnerix.BI.sPrint.Integration
{
    public interface ISPrintDocumentEditor
    {
        ICollection<DatabaseConnectionInfo> GetConnections();
        Task<OperationResult> OpenEditorNewReport(DatabaseConnectionInfo databaseConnectionInfo);
        Task<OperationResult> OpenEditorExistingReport(DatabaseConnectionInfo databaseConnectionInfo);
    }
}
