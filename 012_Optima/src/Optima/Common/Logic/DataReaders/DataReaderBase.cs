/*
 * Builds one SELECT statement per Select call in a private Query object. The same Query instance
 * is returned as each clause interface, so the fluent chain fills a single set of fields. Joins
 * accumulate in call order, while a repeated Where, GroupBy or OrderBy replaces the earlier value.
 * Nothing reaches the database until a Get* call. That call assembles the text from those fields
 * plus the reader's From and Filter, then passes it and the caller's parameters to SqlUtils.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;

namespace Optima.Common.Logic.DataReaders
{
    /// <summary>
    /// Base of the simple table readers (CdnDefPricesDataReader, CdnPaymentFormDataReader, ...):
    /// Select(columns).FromDefaultSource()[.Join(..)].Where(..)[.GroupBy(..)][.OrderBy(..)] builds
    /// "SELECT .. FROM From [joins] WHERE (Filter) AND (condition) ..", and the Get* calls run it
    /// with its parameters through the context's SqlUtils on the company or configuration database.
    /// Written from its subclasses and the IDataReader clause interfaces.
    /// </summary>
    public abstract class DataReaderBase : IDataReader
    {
        protected DataReaderBase(OptimaContext context)
        {
            Context = context;
        }

        /// <summary>
        /// Queries read SqlUtils from this context only when a Get* call runs, not when the query
        /// is built.
        /// </summary>
        protected OptimaContext Context { get; }

        /// <summary>Source of the rows (table, view or joined tables).</summary>
        protected abstract string From { get; }

        /// <summary>Condition every query of this reader gets; empty for none.</summary>
        protected abstract string Filter { get; }

        /// <summary>True reads the configuration database, false the company database.</summary>
        protected abstract bool UseConfigurationDatabase { get; }

        public ISelectClause Select(string text)
        {
            return new Query(this, text);
        }

        /// <summary>
        /// The columns are joined with a comma and a space, so Select("A", "B") gives "SELECT A, B
        /// FROM ...".
        /// </summary>
        public ISelectClause Select(params string[] columns)
        {
            return new Query(this, string.Join(", ", columns));
        }

        /// <summary>
        /// Holds the clause state for one query. Each Select call creates a new instance, so one
        /// query's clauses never leak into another.
        /// </summary>
        private sealed class Query : ISelectClause, IFromClause
        {
            private readonly DataReaderBase reader;
            private readonly string columns;
            /// <summary>
            /// Every join is appended with a leading space, so the builder can be added directly
            /// after From with no separator.
            /// </summary>
            private readonly StringBuilder joins = new StringBuilder();
            private string condition = string.Empty;
            private string groupBy = string.Empty;
            private string orderBy = string.Empty;

            public Query(DataReaderBase reader, string columns)
            {
                this.reader = reader;
                this.columns = columns;
            }

            public IFromClause FromDefaultSource()
            {
                return this;
            }

            public IJoinClause Join(string joinClause) { return AddJoin("JOIN", joinClause); }
            public IJoinClause LeftJoin(string joinClause) { return AddJoin("LEFT JOIN", joinClause); }
            public IJoinClause RightJoin(string joinClause) { return AddJoin("RIGHT JOIN", joinClause); }
            public IJoinClause InnerJoin(string joinClause) { return AddJoin("INNER JOIN", joinClause); }

            private IJoinClause AddJoin(string kind, string joinClause)
            {
                // For example, LeftJoin("T ON T.Id = X.Id") appends " LEFT JOIN T ON T.Id = X.Id".
                joins.Append(' ').Append(kind).Append(' ').Append(joinClause);
                return this;
            }

            public IWhereClause Where(string condition)
            {
                // Null is stored as empty, which GetQuery treats the same as never calling Where.
                this.condition = condition ?? string.Empty;
                return this;
            }

            public IGroupByClause GroupBy(string groupByClause)
            {
                groupBy = groupByClause ?? string.Empty;
                return this;
            }

            public IOrderByClause OrderBy(string orderByClause)
            {
                orderBy = orderByClause ?? string.Empty;
                return this;
            }

            public string GetQuery()
            {
                StringBuilder sql = new StringBuilder("SELECT ").Append(columns).Append(" FROM ").Append(reader.From).Append(joins);
                string filter = reader.Filter;
                // When both are present, each is wrapped in parentheses so an OR inside one cannot
                // widen the other. For example, Filter "A = 1" and condition "B = 2 OR C = 3" give
                // " WHERE (A = 1) AND (B = 2 OR C = 3)". When only one is present, it is appended
                // without parentheses.
                if (!string.IsNullOrEmpty(filter) && !string.IsNullOrEmpty(condition))
                    sql.Append(" WHERE (").Append(filter).Append(") AND (").Append(condition).Append(')');
                else if (!string.IsNullOrEmpty(filter) || !string.IsNullOrEmpty(condition))
                    sql.Append(" WHERE ").Append(string.IsNullOrEmpty(filter) ? condition : filter);
                // GROUP BY is always written before ORDER BY, whatever order the clause methods
                // were called in.
                if (!string.IsNullOrEmpty(groupBy))
                    sql.Append(" GROUP BY ").Append(groupBy);
                if (!string.IsNullOrEmpty(orderBy))
                    sql.Append(" ORDER BY ").Append(orderBy);
                return sql.ToString();
            }

            /// <summary>
            /// Each Get* call rebuilds the text and rereads From, Filter and
            /// UseConfigurationDatabase. The parameters are passed through as given, so their names
            /// must match those used in the column, join and condition strings.
            /// </summary>
            public object[] GetSqlValues(params SqlParameter[] sqlParameters)
            {
                return reader.Context.Data.SqlUtils.GetSqlValues(GetQuery(), reader.UseConfigurationDatabase, sqlParameters);
            }

            public DataTable GetSqlDataTable(params SqlParameter[] sqlParameters)
            {
                return reader.Context.Data.SqlUtils.GetSqlDataTable(GetQuery(), reader.UseConfigurationDatabase, sqlParameters);
            }

            public int GetSqlInt(params SqlParameter[] sqlParameters)
            {
                return reader.Context.Data.SqlUtils.GetSqlInt(GetQuery(), reader.UseConfigurationDatabase, sqlParameters);
            }

            public object GetSqlScalar(params SqlParameter[] sqlParameters)
            {
                return reader.Context.Data.SqlUtils.GetSqlScalar(GetQuery(), reader.UseConfigurationDatabase, sqlParameters);
            }

            public List<object> GetSqlList(params SqlParameter[] sqlParameters)
            {
                return reader.Context.Data.SqlUtils.GetSqlList(GetQuery(), reader.UseConfigurationDatabase, sqlParameters);
            }
        }
    }
}
