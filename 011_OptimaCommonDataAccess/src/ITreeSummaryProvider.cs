/*
 * Adds a summary overload scoped to a parent key within a tree.
 */
namespace Optima.Common.DataAccess
{
    public interface ITreeSummaryProvider : ISummaryProvider
    {
        object GetSummary(SummaryExpression summaryExpression, string filterExpression, object parentKey);
    }
}
