using System.Collections.Generic;
using Optima.Common.DataAccess.DataBase;

namespace Optima.Common.Logic.Filters
{
    /// <summary>
    /// Tabela lub widok z opisu bazy danych widziany przez filtr: nazwa i kolumny, które wolno
    /// pokazać w konstruktorze filtra (ColumnInfo.FilterVisible).
    /// </summary>
    public class FilterDatabaseEntityInfo
    {
        private readonly DatabaseEntityInfo entity;
        private readonly ColumnInfo[] columns;

        public FilterDatabaseEntityInfo(DatabaseEntityInfo entity)
        {
            this.entity = entity;
            List<ColumnInfo> visible = new List<ColumnInfo>();
            foreach (ColumnInfo column in entity.Columns ?? new ColumnInfo[0])
            {
                if (column.FilterVisible)
                    visible.Add(column);
            }
            columns = visible.ToArray();
        }

        public DatabaseEntityInfo Entity
        {
            get { return entity; }
        }

        public string Name
        {
            get { return entity.Name; }
        }

        public ColumnInfo[] Columns
        {
            get { return columns; }
        }
    }
}
