/*
 * Detail side of a master-detail list, identified by RelationKey and loaded or checked through a
 * filter expression.
 */
using System.Data;

namespace Optima.Common.DataAccess
{
    public interface IDetailListDataProvider
    {
        string RelationKey { get; }

        void LoadAllData(DataTable results, string[] fieldNames, string filterExpression, string[] sortExpressions);
        bool GetAnyExist(string filterExpression);
    }
}
