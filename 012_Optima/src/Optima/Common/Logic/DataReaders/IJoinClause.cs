/*
 * Join step of the chain: each join call returns IJoinClause so joins repeat, Where moves on, and
 * grouping, ordering or running may follow directly.
 */
using System;

namespace Optima.Common.Logic.DataReaders
{
    public interface IJoinClause : IWhereClause, IGroupByClause, IOrderByClause, IDataReaderQueryResult
    {
        IJoinClause Join(String joinClause);
        IJoinClause LeftJoin(String joinClause);
        IJoinClause RightJoin(String joinClause);
        IJoinClause InnerJoin(String joinClause);

        IWhereClause Where(String condition);
    }
}
