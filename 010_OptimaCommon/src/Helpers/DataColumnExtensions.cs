namespace Optima.Common.Helpers
{
    using System.Collections.Generic;
    using System.Data;

    public static class DataColumnExtensions
    {
        /// <summary>
        /// Reads every row, including Deleted ones, which throw when read. The cast is an unboxing,
        /// so DBNull or a different stored type throws.
        /// </summary>
        public static T[] ToArray<T>(this DataColumn column)
        {
            List<T> result = new List<T>();
            foreach (DataRow row in column.Table.Rows)
            {
                result.Add((T)row[column]);
            }
            return result.ToArray();
        }
    }
}
