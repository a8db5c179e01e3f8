/*
 * Table-level helpers: row import, filtered copying with detached column clones, first-match
 * lookups, an emptiness test, and the names and columns for the collection index and bookmark that
 * DataRowExtensions reads. The two names are set once in the static constructor before any member
 * runs. The Add... methods give each column the default that its DataRowExtensions readers treat
 * as unset.
 */
namespace Optima.Common.Helpers
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    public static class DataTableExtensions
    {
        internal static readonly string CollectionIndexField;
        internal static readonly string BookmarkField;

        public static void ImportRows(this DataTable dataTable, IEnumerable<DataRow> dataRows)
        {
            foreach (DataRow dataRow in dataRows)
            {
                dataTable.ImportRow(dataRow);
            }
        }

        public static DataTable Copy(this DataTable dataTable, string filterExpression, string sortingExpression)
        {
          
            DataTable result = new DataTable();
            // Columns are cloned because a DataColumn that already belongs to a table can't be
            // added to another; the primary key and relations are not carried over.
            result.Columns.AddRange((from DataColumn dc in dataTable.Columns
                                     select dc.Clone()).ToArray<DataColumn>());
            // Select applies the filter and sort, and ImportRow keeps each row's values and
            // RowState in the new table in that sorted order.
            DataTableExtensions.ImportRows(result, dataTable.Select(filterExpression, sortingExpression));
            return result;                                          
        }

        //Clones DataColumn without link to parent collection
        public static DataColumn Clone(this DataColumn column)
        {

            DataColumn result = new DataColumn();            
            result.AllowDBNull = column.AllowDBNull;
            result.AutoIncrement = column.AutoIncrement;
            result.AutoIncrementSeed = column.AutoIncrementSeed;
            result.AutoIncrementStep = column.AutoIncrementStep;
            result.Caption = column.Caption;            
            result.ColumnMapping = column.ColumnMapping;
            result.ColumnName = column.ColumnName;
            result.DataType = column.DataType;
            result.DateTimeMode = column.DateTimeMode;
            // DefaultValue is set after DataType because its setter must convert the value to the
            // column's type.
            result.DefaultValue = column.DefaultValue;
            result.Expression = column.Expression;
            result.MaxLength = column.MaxLength;
            result.Namespace = column.Namespace;
            result.Prefix = column.Prefix;
            result.ReadOnly = column.ReadOnly;
            result.Unique = column.Unique;                        
            return result;
        }

        public static T GetFirstMatchingValue<T>(this DataTable table, string keyColumn, object keyValue, string returnColumn)
        {
            foreach (DataRow row in table.Rows)
            {
                // Equals on the boxed cell value needs matching types: an Int32 column never
                // matches a keyValue of 5L, and a DBNull cell never matches null.
                if (row[keyColumn].Equals(keyValue))
                {
                    // A direct cast, not a conversion: a DBNull cell or a cell of another type
                    // throws InvalidCastException, and with no match default(T) is returned.
                    return (T)row[returnColumn];
                }
            }
            return default(T);
        }

        public static string GetFirstMatchingValue(this DataTable table, string keyColumn, object keyValue, string returnColumn)
        {
            return DataTableExtensions.GetFirstMatchingValue<string>(table, keyColumn, keyValue, returnColumn);
        }

        public static DataRow GetFirstMatchingRow(this DataTable table, string keyColumn, object keyValue)
        {
            foreach (DataRow row in table.Rows)
            {
                if (row[keyColumn].Equals(keyValue))
                {
                    return row;
                }
            }
            return null;
        }

        public static DataRow GetFirstMatchingRow(this DataTable table, string keyColumn1, object keyValue1, string keyColumn2, object keyValue2)
        {
            foreach (DataRow row in table.Rows)
            {
                if (row[keyColumn1].Equals(keyValue1) && row[keyColumn2].Equals(keyValue2))
                {
                    return row;
                }
            }
            return null;
        }

        public static bool IsNullOrEmpty(this DataTable tab)
        {
            // True for a null table or one with no rows; deleted rows still count toward
            // Rows.Count.
            if (tab != null && tab.Rows != null && tab.Rows.Count > 0)            
                return false;
            
            return true;
        }

        public static void AddCollectionIndexColumn(this DataTable table)
        {
            DataColumn dc = table.Columns.AddIfNotContains(DataTableExtensions.CollectionIndexField, typeof(int));
            // -1 marks a row with no collection index, matching what GetCollectionIndex returns
            // when the column is absent.
            dc.DefaultValue = -1;
        }

        public static void AddBookmarkColumn(this DataTable table)
        {
            DataColumn dc = table.Columns.AddIfNotContains(DataTableExtensions.BookmarkField, typeof(object));
            dc.DefaultValue = DBNull.Value;
        }

        public static string CollectionIndexFieldName()
        {
            return DataTableExtensions.CollectionIndexField;
        }

        static DataTableExtensions() 
        {
            // Runs once before first use of the class, so the readonly names are set before any
            // member reads them.
            DataTableExtensions.CollectionIndexField = "CollectionIndex";
            DataTableExtensions.BookmarkField = "Bookmark";
        }
    }
}
