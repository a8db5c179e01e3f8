/*
 * Export description: tag, column names and aggregate fields as late-bound objects, a schema name,
 * and a call that reads a Stream.
 */
using System.Runtime.InteropServices;
using System.IO;

namespace Optima.Common.Logic.JPK
{
    [ComVisible(true)]
    [Guid("56547ABB-CAC7-4DF1-823C-49EA91D867CB")]
    public interface IJpkExportDictionary
    {
        object TagToExport { get; }
        object ColumnNames { get; }
        object AggregateFields { get; }
        string SchemaName { get; }

        void UstalWersjeJPK(Stream stream);
    }
}
