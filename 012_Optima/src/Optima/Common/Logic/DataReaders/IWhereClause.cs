/*
 * Step after Where: GroupBy moves on, or ordering or running can follow directly.
 */
using System;

namespace Optima.Common.Logic.DataReaders
{
    public interface IWhereClause : IGroupByClause, IOrderByClause, IDataReaderQueryResult
    {
        IGroupByClause GroupBy(String groupByClause);
    }
}
