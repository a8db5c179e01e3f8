// Stands in for the GoNet database access (GoNetCommon.DB), which the framework reaches over ODBC.
// Here the database is one DataSet XML file: one element per row, named after its table, with
// one child element per column. Entities are read by Id; changed rows are written back by Zapisz.
using System;
using System.Data;
using System.Globalization;
using System.Linq;

namespace GoNetCommon.DB
{
    public class GoNetDB
    {
        private readonly string path;
        private readonly DataSet data = new DataSet();

        public GoNetDB(string path)
        {
            this.path = path;
            data.ReadXml(path);
        }

        /// <summary>The table of that name; an empty one when the file holds no rows of it.</summary>
        public DataTable Tabela(string name)
        {
            if (!data.Tables.Contains(name))
                data.Tables.Add(name);
            return data.Tables[name];
        }

        /// <summary>The row of table T.Name whose Id is id, as a T; null when there is none.</summary>
        public T GetDbEntity<T>(int id) where T : class, new()
        {
            var table = Tabela(typeof(T).Name);
            if (!table.Columns.Contains("Id"))
                return null;
            var row = table.Rows.Cast<DataRow>().FirstOrDefault(r =>
                r["Id"] != DBNull.Value && Convert.ToInt32(r["Id"], CultureInfo.InvariantCulture) == id);
            if (row == null)
                return null;

            var entity = new T();
            foreach (var property in typeof(T).GetProperties())
            {
                if (!property.CanWrite || !table.Columns.Contains(property.Name) || row[property.Name] == DBNull.Value)
                    continue;
                property.SetValue(entity, Convert.ChangeType(row[property.Name], property.PropertyType, CultureInfo.InvariantCulture));
            }
            return entity;
        }

        public void Zapisz() => data.WriteXml(path);
    }
}
