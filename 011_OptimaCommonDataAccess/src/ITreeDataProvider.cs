/*
 * List provider for tree data: LoadHierarchy fills a TreeListHierarchy under a filter and sort,
 * and GetAllMatchingKeys returns keys as objects.
 */
using SystemGenericList = System.Collections.Generic.IList<object>;

namespace Optima.Common.DataAccess
{
    public interface ITreeDataProvider : IListDataProvider
    {
        void LoadHierarchy(TreeListHierarchy hierarchy, string filterExpression, string[] sortExpressions);

        SystemGenericList GetAllMatchingKeys(string filterExpression, string[] sortExpressions);

        bool RequiresDataExpressionSyntax { get; }
    }
}
