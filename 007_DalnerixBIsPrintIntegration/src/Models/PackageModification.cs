/*
 * Carries the SQL query, the parameter values and the connection given to OpenPreviewReport,
 * PrintToDevice and PrintToFile. All three are stored as given, so any of them may be null.
 */
using System.Collections.Generic;
using Dalnerix.BI.sPrint.Integration.Models;

namespace Dalnerix.BI.sPrint.Integration.Models
{
    public class PackageModification
    {
        public PackageModification(string query, IEnumerable<DocumentParameter> parameters, DatabaseConnectionInfo connection)
        {
            Query = query;
            Parameters = parameters;
            Connection = connection;
        }

        public string Query { get; }
        public IEnumerable<DocumentParameter> Parameters { get; }
        public DatabaseConnectionInfo Connection { get; }
    }
}
