/*
 * Null-tolerant typed readers for DataRow cells, copying of cells into object properties, lookup
 * of a row's position and view, and handling of the optional collection-index and bookmark columns
 * that DataTableExtensions names and adds. The ...OrDefault readers turn a DBNull cell into a
 * fixed default and otherwise rely on Convert. The index and bookmark accessors do nothing or
 * return a marker value when the table lacks those columns.
 */
namespace Optima.Common.Helpers
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using ADODB;

    public static class DataRowExtensions
    {
        /// <summary>
        /// Every column of the row's table is passed by name with its raw cell value, DBNull
        /// included, to ReflectionHelper.SetProperty, in table column order.
        /// </summary>
        public static void CopyInto(this DataRow row, object item)
        {
            foreach (DataColumn column in row.Table.Columns)
            {
                ReflectionHelper.SetProperty(item, column.ColumnName, row[column]);
            }
        }

        public static void CopyInto(this DataRow row, object item, Except except)
        {
            foreach (DataColumn column in row.Table.Columns)
            {
                // Columns whose names the Except value contains are left out of the copy.
                if (!except.Contains(column.ColumnName))
                {
                    ReflectionHelper.SetProperty(item, column.ColumnName, row[column]);
                }
            }
        }

        public static string GetStringOrDefault(this DataRow row, string columnName)
        {
            // Only the string readers accept a null row; the other readers call IsNull on it
            // directly and need a row.
            if (row == null) return string.Empty;
            if (!row.IsNull(columnName)) return Convert.ToString(row[columnName]);
            return string.Empty;
        }
        public static string GetStringOrDefault(this DataRow row, int columnIndex)
        {
            if (row == null) return string.Empty;
            if (!row.IsNull(columnIndex)) return Convert.ToString(row[columnIndex]);
            return string.Empty;
        }

        public static int GetIntOrDefault(this DataRow row, string columnName)
        {
            // DBNull gives 0; other cells go through Convert.ToInt32, so a string "12" gives 12
            // and a non-numeric string throws FormatException.
            return (row.IsNull(columnName)) ? 0 : Convert.ToInt32(row[columnName]);
        }

        public static int GetIntOrDefault(this DataRow row, int columnIndex)
        {
            if (row.IsNull(columnIndex)) return 0;
            return Convert.ToInt32(row[columnIndex]);
        }

        public static bool GetBoolOrDefault(this DataRow row, string columnName)
        {
            // DBNull gives false; otherwise Convert.ToBoolean decides, so a nonzero number gives
            // true.
            return !row.IsNull(columnName) && Convert.ToBoolean(row[columnName]);
        }

        public static bool GetBoolOrDefault(this DataRow row, int columnIndex)
        {
            return !row.IsNull(columnIndex) && Convert.ToBoolean(row[columnIndex]);
        }

        public static double GetDoubleOrDefault(this DataRow row, string columnName)
        {
            return (row.IsNull(columnName)) ? 0 : Convert.ToDouble(row[columnName]);
        }

        public static double GetDoubleOrDefault(this DataRow row, int columnIndex)
        {
            if (row.IsNull(columnIndex)) return 0;
            return Convert.ToDouble(row[columnIndex]);
        }

        public static decimal GetDecimalOrDefault(this DataRow row, string columnName)
        {
            return (row.IsNull(columnName)) ? 0.00m : Convert.ToDecimal(row[columnName]);
        }

        public static decimal GetDecimalOrDefault(this DataRow row, int columnIndex)
        {
            if (row.IsNull(columnIndex)) return 0.00m;
            return Convert.ToDecimal(row[columnIndex]);
        }

        public static DateTime GetDateOrDefault(this DataRow row, string columnName)
        {
            // A DBNull cell yields this fixed date, equal to DateTime.FromOADate(0), rather than
            // DateTime.MinValue.
            return row.IsNull(columnName) ? new DateTime(1899, 12, 30, 0, 0, 0) : Convert.ToDateTime(row[columnName]);
        }

        public static DateTime GetDateOrDefault(this DataRow row, int columnIndex)
        {
            if (!row.IsNull(columnIndex)) return Convert.ToDateTime(row[columnIndex]);
            else
                return new DateTime(1899, 12, 30, 0, 0, 0);
        }

        public static int GetRowIndex(this DataRow row)
        {
            // IndexOf is -1 for a row that is not in the table's Rows, such as one created by
            // NewRow but not added.
            int result = row.Table.Rows.IndexOf(row);
            DataView view = row.Table.DefaultView;

            if (result == -1)
            {
                // Reads DataView's non-public rowViewCache field through reflection; the indexer
                // throws KeyNotFoundException when the default view's cache has no view for the
                // row.
                Dictionary<DataRow, DataRowView> viewCache = ReflectionHelper.GetFieldInfo(typeof(DataView), "rowViewCache").GetValue(view) as Dictionary<DataRow, DataRowView>;
                DataRowView v = viewCache[row];
                result = viewCache.Keys.IndexOf(row);
            }
            return result;
        }

        public static DataRowView GetRowView(this DataRow row)
        {
            int i = row.Table.Rows.IndexOf(row);
            DataView view = row.Table.DefaultView;            

            if (i == -1)
            {
                Dictionary<DataRow, DataRowView> viewCache = ReflectionHelper.GetFieldInfo(typeof(DataView), "rowViewCache").GetValue(view) as Dictionary<DataRow, DataRowView>;
                // Same fallback as GetRowIndex: a row outside Rows is looked up in the default
                // view's private cache.
                return viewCache[row];
            }
            else                
                return row.Table.DefaultView[i];
        }
        public static void SetRowState(this DataRow row, EditModeEnum editMode)
        {
            // ADODB edit modes map to DataRow states, and adEditNone or any other mode leaves the
            // row as it is. SetModified and SetAdded throw InvalidOperationException unless the
            // row is Unchanged.
            switch (editMode)
            {
                default:
                    return;
                case EditModeEnum.adEditInProgress:
                    row.SetModified();
                    return;
                case EditModeEnum.adEditAdd:
                    row.SetAdded();
                    return;

                case EditModeEnum.adEditDelete:
                    // Delete removes an Added row from the table outright and marks other rows
                    // Deleted.
                    row.Delete();
                    return;
            }
        }

        public static int GetCollectionIndex(this DataRow row)
        {
            // Returns -1 when the table has no collection-index column, the same value the column
            // defaults to when added by AddCollectionIndexColumn.
            if (row.Table.Columns.Contains(DataTableExtensions.CollectionIndexFieldName()))
            {
                return Convert.ToInt32(row[DataTableExtensions.CollectionIndexFieldName()]);
            }            
            return -1;
        }

        public static void SetCollectionIndex(this DataRow row, int index)
        {
            if (row.Table.Columns.Contains(DataTableExtensions.CollectionIndexFieldName()))
            {
                row[DataTableExtensions.CollectionIndexFieldName()] = index;
            }
        }

        public static bool EqualsCollectionIndex(this DataRow row, DataRow row2)
        {
            // Two rows from tables lacking the column both give -1 and so count as equal.
            return row.GetCollectionIndex() == row2.GetCollectionIndex();
        }

        public static int GetCollectionIndex(this DataRowView rowView)
        {
            return rowView.Row.GetCollectionIndex();
        }

        public static void SetCollectionIndex(this DataRowView rowView, int index)
        {
            rowView.Row.SetCollectionIndex(index);
        }

        public static object GetBookmark(this DataRow row)
        {
            // DBNull comes back both when the column is missing and when the stored bookmark cell
            // is DBNull.
            if (row.Table.Columns.Contains(DataTableExtensions.BookmarkField))
            {
                return  row[DataTableExtensions.BookmarkField];
            }            
            return DBNull.Value;
        }

        public static void SetBookmark(this DataRow row, object value)
        {
            if (row.Table.Columns.Contains(DataTableExtensions.BookmarkField))
            {
                row[DataTableExtensions.BookmarkField] = value;
            }
        }

        public static object GetBookmark(this DataRowView rowView)
        {
            return rowView.Row.GetBookmark();
        }

        public static void SetBookmark(this DataRowView rowView, object value)
        {
            rowView.Row.SetBookmark(value);
        }
    }
}
