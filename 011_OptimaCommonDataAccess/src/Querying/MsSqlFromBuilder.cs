/*
 * Assembles the text of a SQL Server FROM clause in one StringBuilder, so the text grows strictly
 * in call order. A constructor writes the starting table and an optional alias. Join and CrossJoin
 * then append more tables. On or OnEquals writes the condition that a Join leaves open. Join sets
 * a flag that On and OnEquals clear, and ToString throws while the flag is set, so each Join must
 * be followed by one of them before the text is read. For example, starting with "Orders o", then
 * Join("Lines", "l", JoinType.LeftOuter) and OnEquals("o", "Id", "l", "OrderId") gives "Orders o
 * LEFT OUTER JOIN Lines l ON o.Id = l.OrderId".
 */
using System;
using System.ComponentModel;
using System.Text;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Querying
{
    [Localizable(false)]
    public class MsSqlFromBuilder : IFromBuilder, IJoinBuilder
    {
        #region Private fields

        private readonly StringBuilder _sqlFromBuilder;
        /// <summary>
        /// Set by Join and cleared by On or OnEquals; while it is set, ToString refuses to return
        /// the text.
        /// </summary>
        private bool _joinExpresionOpen;

        #endregion Private fields

        #region Constructor(s)

        public MsSqlFromBuilder(string entityName)
        {
            _sqlFromBuilder = new StringBuilder();
            // The buffer is new and empty here, so the guard in From cannot fire when called from
            // a constructor.
            From(entityName);
        }

        public MsSqlFromBuilder(string entityName, string entityAlias)
        {
            _sqlFromBuilder = new StringBuilder();
            From(entityName, entityAlias);
        }

        #endregion Constructor(s)

        #region IFromBuilder members

        private IFromBuilder From(string entityName)
        {
            return From(entityName, string.Empty);
        }

        /// <summary>
        /// Reachable only from the constructors; writes the table name, then the alias after one
        /// space when the alias is not null or empty.
        /// </summary>
        private IFromBuilder From(string entityName, string entityAlias)
        {
            // Any text already written means the start of the FROM clause is taken.
            if (_sqlFromBuilder.Length > 0)
            {
                throw new ArgumentException("You can specify entity only when starting FROM");
            }

            _sqlFromBuilder.Append(entityName);
            if (!string.IsNullOrEmpty(entityAlias))
            {
                _sqlFromBuilder.Append(" ");
                _sqlFromBuilder.Append(entityAlias);
            }
            return this;
        }

        #endregion IFromBuilder members

        #region IJoinBuilder members

        public IJoinBuilder Join(string entityName)
        {
            return Join(entityName, string.Empty);
        }

        public IJoinBuilder Join(string entityName, string entityAlias)
        {
            return Join(entityName, entityAlias, JoinType.Inner);
        }

        /// <summary>
        /// Writes " &lt;TYPE&gt; JOIN name [alias] ON " and leaves the condition to On or OnEquals;
        /// the overloads without a join type pass JoinType.Inner.
        /// </summary>
        public IJoinBuilder Join(string entityName, string entityAlias, JoinType joinType)
        {
            // The buffer is empty only when the constructor got an empty name and no alias, since
            // nothing else has written yet.
            if (_sqlFromBuilder.Length == 0)
            {
                throw new ArgumentException("You can specify join without starting entity");
            }
            _sqlFromBuilder.Append(" ");
            _sqlFromBuilder.Append(GetJoinTypeString(joinType));
            _sqlFromBuilder.Append(" JOIN ");
            _sqlFromBuilder.Append(entityName);
            if (!string.IsNullOrEmpty(entityAlias))
            {
                _sqlFromBuilder.Append(" ");
                _sqlFromBuilder.Append(entityAlias);
            }
            _sqlFromBuilder.Append(" ON ");
            _joinExpresionOpen = true;
            return this;
        }

        public IJoinBuilder Join(string entityName, JoinType joinType)
        {
            return Join(entityName, string.Empty, joinType);
        }

        #endregion IJoinBuilder members

        #region Cross join

        public IFromBuilder CrossJoin(string entityName)
        {
            return CrossJoin(entityName, string.Empty);
        }

        /// <summary>
        /// Unlike Join, this writes no ON and leaves the open-join flag unchanged, because a cross
        /// join takes no condition; it returns IFromBuilder, not IJoinBuilder.
        /// </summary>
        public IFromBuilder CrossJoin(string entityName, string entityAlias)
        {
            if (_sqlFromBuilder.Length == 0)
            {
                throw new ArgumentException("You can specify join without starting entity");
            }
            _sqlFromBuilder.Append(" CROSS JOIN ");
            _sqlFromBuilder.Append(entityName);
            if (!string.IsNullOrEmpty(entityAlias))
            {
                _sqlFromBuilder.Append(" ");
                _sqlFromBuilder.Append(entityAlias);
            }
            return this;
        }

        #endregion Cross join
        #region GetJoinTypeString

        /// <summary>
        /// Any JoinType value without its own case falls back to "INNER".
        /// </summary>
        private string GetJoinTypeString(JoinType jt)
        {
            switch (jt)
            {
                case JoinType.Inner:
                    return "INNER";

                case JoinType.LeftOuter:
                    return "LEFT OUTER";

                case JoinType.RightOuter:
                    return "RIGHT OUTER";

                case JoinType.FullOuter:
                    return "FULL OUTER";

                default:
                    return "INNER";
            }
        }

        #endregion GetJoinTypeString
        #region On

        /// <summary>
        /// Appends the condition text as given, directly after the " ON " that Join wrote.
        /// </summary>
        public IFromBuilder On(string condition)
        {
            _sqlFromBuilder.Append(condition);
            _joinExpresionOpen = false;
            return this;
        }

        public IFromBuilder OnEquals(string expressionLeft, string expressionRight)
        {
            _sqlFromBuilder.Append(expressionLeft);
            _sqlFromBuilder.Append(" = ");
            _sqlFromBuilder.Append(expressionRight);
            _joinExpresionOpen = false;
            return this;
        }

        /// <summary>
        /// Each side gets its alias and a dot only when the alias is not null or empty: ("", "Id",
        /// "l", "OrderId") gives "Id = l.OrderId".
        /// </summary>
        public IFromBuilder OnEquals(string aliasLeft, string fieldLeft, string aliasRight, string fieldRight)
        {
            if (!string.IsNullOrEmpty(aliasLeft))
            {
                _sqlFromBuilder.Append(aliasLeft);
                _sqlFromBuilder.Append(".");
            }
            _sqlFromBuilder.Append(fieldLeft);
            _sqlFromBuilder.Append(" = ");
            if (!string.IsNullOrEmpty(aliasRight))
            {
                _sqlFromBuilder.Append(aliasRight);
                _sqlFromBuilder.Append(".");
            }
            _sqlFromBuilder.Append(fieldRight);
            _joinExpresionOpen = false;
            return this;
        }

        #endregion On

        #region ToString

        public override string ToString()
        {
            // Throws rather than return a clause that ends in " ON ".
            if (_joinExpresionOpen)
            {
                throw new ArgumentException("Join without On statement");
            }
            return _sqlFromBuilder.ToString();
        }

        #endregion ToString
    }
}
