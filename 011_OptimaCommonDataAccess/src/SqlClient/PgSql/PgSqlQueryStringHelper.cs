/*
 * Supplies PostgreSQL string concatenation, joining two SQL expressions with the || operator; the
 * expressions are inserted as given, without quoting.
 */
using Optima.Common.DataAccess.Querying;
using System.ComponentModel;

namespace Optima.Common.DataAccess.SqlClient.PgSql
{
    [Localizable(false)]
    public class PgSqlQueryStringHelper : IQueryStringHelper
    {
        public string Concat(string string1, string string2)
        {
            return string1 + " || " + string2;
        }
    }
}
