using Optima.Common.DataAccess.DataBase;

namespace Optima.Common.Logic.Filters
{
    /// <summary>
    /// Czyta kolumny tabel podanych po przecinku (np. "PracKod,PracEtaty") z opisu bazy danych;
    /// tabel, których opis nie zna, nie ma w wyniku.
    /// </summary>
    public class FilterColumnDatabaseInfoReader : IFilterColumnReader
    {
        private readonly string tables;
        private readonly DatabaseInfo databaseInfo;

        public FilterColumnDatabaseInfoReader(string tables, DatabaseInfo databaseInfo)
        {
            this.tables = tables;
            this.databaseInfo = databaseInfo;
        }

        public DatabaseEntityInfoCollection GetTableInfoCollection()
        {
            DatabaseEntityInfoCollection collection = new DatabaseEntityInfoCollection();
            if (databaseInfo == null || string.IsNullOrEmpty(tables))
                return collection;

            foreach (string name in tables.Split(','))
            {
                DatabaseEntityInfo entity = databaseInfo.GetEntityByName(name.Trim());
                if (entity != null)
                    collection.Tables.Add(new FilterDatabaseEntityInfo(entity));
            }
            return collection;
        }
    }
}
