/*
 * One printout row from the declaration printout query, with the raw row kept for building
 * variables.
 */
using System.Data;
using SqlDataAccess;

namespace PrintoutRecords
{
    class PrintoutRecord
    {
        public int PrintoutId;
        public ConnectionTarget Kind;

        public string KindName;
        public string FileName;
        public string ObdTitle;

        public string AppFilter;

        public DataRow SourceRow;
    }
}
