/*
 * Printing operations: read the report's SQL, parameters and connections, then print with a
 * PackageModification applied, either to a device using PrintingSettings or to an output file
 * path.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dalnerix.BI.sPrint.Integration.Models;

namespace Dalnerix.BI.sPrint.Integration
{
    public interface ISPrintDocumentPrinter
    {
        string GetSqlQuery();
        IEnumerable<DocumentParameter> GetParameters();
        ICollection<DatabaseConnectionInfo> GetConnections();
        Task<OperationResult> PrintToDevice(PrintingSettings printingSettings, PackageModification packageModification);
        Task<OperationResult> PrintToFile(PackageModification packageModification, string outFilePath);
    }
}
