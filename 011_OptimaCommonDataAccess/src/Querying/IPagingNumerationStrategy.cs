/*
 * Produces query text for a single page of rows and for row numbering, assembling it from clause
 * strings that are passed separately.
 */
namespace Optima.Common.DataAccess.Querying
{
    public interface IPagingNumerationStrategy
    {
            /// <summary>
            /// startRowIndex and rowCount select the page, and keyFields lists the key columns the
            /// query text is built around.
            /// </summary>
            string PageQuery(string functionExpression, string fields, string sorting, string fromClause, string filter,
                int startRowIndex, int rowCount, string[] keyFields, string SelectSupplement);

            string NumerationQuery(string sorting, string fromClause, string filter, string keyFilter, string[] keyFields, string SelectSupplement);
    }
}
