/*
 * Wraps an Npgsql parameter collection behind IDataParameterCollection, translating each
 * SqlParameter into an NpgsqlParameter on every path that inserts or replaces an element: Add,
 * Insert and both indexer setters. Reads, lookups, removals and enumeration go straight to the
 * wrapped collection, so they see only the translated objects. The class holds no state beyond
 * that collection.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using Npgsql;

namespace Optima.Common.DataAccess.SqlClient.PgSql
{
    /// <summary>
    /// The parameters of a PostgreSQL command as the code adds them (SqlUtils and the code's own commands alike): a
    /// SqlClient parameter becomes an Npgsql parameter with the same name, type, direction and value; everything else
    /// is the Npgsql command's own collection.
    /// </summary>
    internal class PgSqlParameterCollection : IDataParameterCollection
    {
        /// <summary>
        /// Held as the non-generic interface, so every call is forwarded through IList-style
        /// members.
        /// </summary>
        private readonly IDataParameterCollection parameters;

        public PgSqlParameterCollection(NpgsqlParameterCollection parameters)
        {
            this.parameters = parameters;
        }

        private static object ToNpgsql(object value)
        {
            var sqlParameter = value as SqlParameter;
            if (sqlParameter == null)
            {
                return value;
            }
            return new NpgsqlParameter
            {
                ParameterName = sqlParameter.ParameterName,
                DbType = sqlParameter.DbType,
                Direction = sqlParameter.Direction,
                Value = sqlParameter.Value
            };
        }

        /// <summary>
        /// Returns the index the wrapped collection assigns. The stored object is the new
        /// parameter, so Contains, IndexOf and Remove with the original SqlParameter match nothing
        /// and output values land on the new object; name-based lookups still find it.
        /// </summary>
        public int Add(object value) => parameters.Add(ToNpgsql(value));
        public void Insert(int index, object value) => parameters.Insert(index, ToNpgsql(value));
        public object this[int index] { get => parameters[index]; set => parameters[index] = ToNpgsql(value); }
        public object this[string parameterName] { get => parameters[parameterName]; set => parameters[parameterName] = ToNpgsql(value); }
        public bool Contains(string parameterName) => parameters.Contains(parameterName);
        public int IndexOf(string parameterName) => parameters.IndexOf(parameterName);
        public void RemoveAt(string parameterName) => parameters.RemoveAt(parameterName);
        public bool IsFixedSize => parameters.IsFixedSize;
        public bool IsReadOnly => parameters.IsReadOnly;
        public void Clear() => parameters.Clear();
        /// <summary>
        /// These object overloads pass the argument through without translation.
        /// </summary>
        public bool Contains(object value) => parameters.Contains(value);
        public int IndexOf(object value) => parameters.IndexOf(value);
        public void Remove(object value) => parameters.Remove(value);
        public void RemoveAt(int index) => parameters.RemoveAt(index);
        public int Count => parameters.Count;
        public bool IsSynchronized => parameters.IsSynchronized;
        public object SyncRoot => parameters.SyncRoot;
        public void CopyTo(Array array, int index) => parameters.CopyTo(array, index);
        public IEnumerator GetEnumerator() => parameters.GetEnumerator();
    }
}
