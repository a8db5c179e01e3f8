using System.Collections.Generic;
using Optima.Common.DataAccess.DataBase;

namespace Optima.Common.Logic.Filters
{
    /// <summary>
    /// Tabele (i widoki), na których kolumnach budowany jest filtr listy, w kolejności podanej
    /// w FilterContext; kolumny tabel razem tworzą słownik kolumn filtra.
    /// </summary>
    public class DatabaseEntityInfoCollection
    {
        private readonly List<FilterDatabaseEntityInfo> tables = new List<FilterDatabaseEntityInfo>();

        public IList<FilterDatabaseEntityInfo> Tables
        {
            get { return tables; }
        }

        /// <summary>Kolumny wszystkich tabel, po kolei.</summary>
        public ColumnInfo[] GetAllColumnList()
        {
            List<ColumnInfo> columns = new List<ColumnInfo>();
            foreach (FilterDatabaseEntityInfo table in tables)
                columns.AddRange(table.Columns);
            return columns.ToArray();
        }

        /// <summary>Kolumna o podanej nazwie z pierwszej tabeli, która ją ma, albo null.</summary>
        public ColumnInfo FindColumn(string columnName)
        {
            foreach (FilterDatabaseEntityInfo table in tables)
            {
                ColumnInfo column = table.Entity.FindColumn(columnName);
                if (column != null)
                    return column;
            }
            return null;
        }
    }
}
