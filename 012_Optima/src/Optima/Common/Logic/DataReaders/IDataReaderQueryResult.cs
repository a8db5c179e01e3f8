/*
 * Ends a query chain: GetQuery returns the built text, and each Get method takes SqlParameter
 * values and returns the result in a different shape.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace Optima.Common.Logic.DataReaders
{
    public interface IDataReaderQueryResult
    {
        string GetQuery();

        /// <summary>
        /// With params, callers may pass no parameters, and the method then receives an empty
        /// array, not null.
        /// </summary>
        object[] GetSqlValues(params SqlParameter[] sqlParameters);
        DataTable GetSqlDataTable(params SqlParameter[] sqlParameters);
        int GetSqlInt(params SqlParameter[] sqlParameters);
        object GetSqlScalar(params SqlParameter[] sqlParameters);
        List<object> GetSqlList(params SqlParameter[] sqlParameters);
    }
}
