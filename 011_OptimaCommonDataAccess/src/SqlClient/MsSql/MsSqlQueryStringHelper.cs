/*
 * Builds SQL Server string concatenation by joining two expressions with +; for example, a and b
 * give a + b.
 */
using Optima.Common.DataAccess.Querying;

namespace Optima.Common.DataAccess.SqlClient.MsSql
{
    [System.ComponentModel.Localizable(false)]
    public class MsSqlQueryStringHelper : IQueryStringHelper
    {
        public string Concat(string string1, string string2)
        {
            return string1 + @" + " + string2;
        }
    }
}
