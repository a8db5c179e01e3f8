/*
 * Master side of a master-detail list: it holds detail providers, and relationIndex in LoadDetails
 * and HasDetails selects the relation for a master row.
 */
using System.Collections.Generic;
using System.Data;

namespace Optima.Common.DataAccess
{
    public interface IMasterListDataProvider
    {
        IList<IDetailListDataProvider> DetailProviders { get; }

        void LoadDetails(
            DataTable results,
            DataRow masterRow,
            int relationIndex,
            string[] fieldNames,
            string filterExpression,
            string[] sortExpressions);

        bool HasDetails(DataRow masterRow, int relationIndex);

        void AddDetailProviders(params IDetailListDataProvider[] providers);
    }
}
