// GridSortInfoComparer: declared nowhere; ServerModeRowSource (and ServerModeGridData.ServerModeDataSource) compare the
// grouping/sorting levels of the server-mode grid with it to tell whether the query must be rebuilt.
using DevExpress.Data;

namespace GridServerMode
{
    internal static class GridSortInfoComparer
    {
        /// <summary>
        /// Two sort levels are equal when they hold the same sort expressions in the same order and directions.
        /// </summary>
        public static bool Equals(ServerModeOrderDescriptor[] x, ServerModeOrderDescriptor[] y)
        {
            if (ReferenceEquals(x, y)) return true;
            if (x == null || y == null || x.Length != y.Length) return false;
            for (int i = 0; i < x.Length; i++)
            {
                if (ReferenceEquals(x[i], y[i])) continue;
                if (x[i] == null || y[i] == null) return false;
                if (x[i].IsDesc != y[i].IsDesc || !object.Equals(x[i].SortExpression, y[i].SortExpression)) return false;
            }
            return true;
        }
    }
}
