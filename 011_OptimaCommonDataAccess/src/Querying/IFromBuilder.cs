/*
 * Declares the joins a FROM clause can take. Join returns an IJoinBuilder, whose only members are
 * On methods that return an IFromBuilder, so each Join must be completed with a condition before
 * the chain continues. CrossJoin returns an IFromBuilder directly and needs no condition.
 */
namespace Optima.Common.DataAccess.Querying
{
    public interface IFromBuilder
    {
        IJoinBuilder Join(string entityName);
        IJoinBuilder Join(string entityName, string entityAlias);
        IJoinBuilder Join(string entityName, string entityAlias, JoinType joinType);
        IJoinBuilder Join(string entityName, JoinType joinType);
        IFromBuilder CrossJoin(string entityName);
        IFromBuilder CrossJoin(string entityName, string entityAlias);
    }
}
