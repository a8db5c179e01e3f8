/*
 * Step after grouping: OrderBy adds ordering, or the query can run as it is.
 */
using System;

namespace Optima.Common.Logic.DataReaders
{
    public interface IGroupByClause : IOrderByClause, IDataReaderQueryResult
    {
        IOrderByClause OrderBy(String orderByClause);
    }
}
