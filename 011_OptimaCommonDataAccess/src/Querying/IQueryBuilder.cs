/*
 * Declares a fluent query builder in which every method except ToStringWithParenthesis returns an
 * IQueryBuilder. Filters can be given as raw strings or as IFilterBuilder instances. Calling
 * Where(null) or AndWhere(null) is ambiguous to the compiler between these two overloads.
 */
using System.ComponentModel;

namespace Optima.Common.DataAccess.Querying
{
    [Localizable(false)]
    public interface IQueryBuilder
    {
        IQueryBuilder Select(string fields);
        IQueryBuilder SelectKeyPage(string fieldsExpression, int startIndex, int count);
        /// <summary>
        /// keyField defaults to an empty string when omitted.
        /// </summary>
        IQueryBuilder SelectExists(string keyField = "");
        IQueryBuilder Distinct();
        IQueryBuilder Distinct(bool useDistinct);
        /// <summary>
        /// top is a double, so a fractional amount such as 12.5 can be passed together with percent
        /// set to true.
        /// </summary>
        IQueryBuilder Top(double top, bool percent = false, bool withTies = false);
        IQueryBuilder AndAggregateExpression(string functionExpression);
        IQueryBuilder From(string fromClause);
        IQueryBuilder Where(string filter);
        IQueryBuilder Where(IFilterBuilder filterBuilder);
        IQueryBuilder AndWhere(string filter);
        IQueryBuilder AndWhere(IFilterBuilder filterBuilder);
        IQueryBuilder OrderBy(string sorting);
        IQueryBuilder GroupBy(string grouping);
        string ToStringWithParenthesis();
    }
}
