/*
 * Turns an IDataReader into a lazy sequence, yielding the projection of each record that Read
 * advances to.
 */
namespace Optima.Common.Helpers
{
    using System;
    using System.Collections.Generic;
    using System.Data;

    public static class DataReaderExtensions
    {
        public static IEnumerable<T> Select<T>(this IDataReader reader, Func<IDataReader, T> projection)
        {
            while (reader.Read())
            {
                yield return projection(reader);
            }
        }
    }
}
