// Stands in for Microsoft ActiveX Data Objects (ADODB): the client-side rows of a recordset (and of its clones), held
// in a DataTable, read from a provider query or built from appended fields, and written back through that query.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;

namespace ADODB
{
    internal sealed class FieldDef
    {
        public string Name;
        public DataTypeEnum Type;
        public int DefinedSize;
        public int Attributes;
        public byte Precision;
        public byte NumericScale;
        public bool AutoIncrement;
        public DataColumn Column;
    }

    internal sealed class Rowset
    {
        internal readonly DataTable Table = new DataTable("Recordset");
        internal readonly List<FieldDef> Defs = new List<FieldDef>();
        private readonly Dictionary<DataRow, int> _bookmarks = new Dictionary<DataRow, int>();
        private readonly Dictionary<int, DataRow> _rowsByBookmark = new Dictionary<int, DataRow>();
        private int _lastBookmark;

        /// <summary>The query the rows came from; null for a recordset built from appended fields.</summary>
        internal DbCommand Select;
        private DbCommandBuilder _builder;
        private DbConnection _builtFor;
        private DbCommand _insert, _update, _delete;

        internal void AddField(FieldDef def, System.Type type)
        {
            string name = def.Name;
            if (name.Length == 0 || Table.Columns.Contains(name))
                name = (name.Length == 0 ? "Expr" : name + "_") + (Defs.Count + 1);
            def.Column = Table.Columns.Add(name, type);
            Defs.Add(def);
        }

        internal void Mark(DataRow row)
        {
            _bookmarks[row] = ++_lastBookmark;
            _rowsByBookmark[_lastBookmark] = row;
        }

        internal object BookmarkOf(DataRow row)
        {
            return _bookmarks[row];
        }

        internal DataRow RowOf(object bookmark)
        {
            return bookmark is IConvertible && _rowsByBookmark.TryGetValue(Convert.ToInt32(bookmark), out DataRow row) ? row : null;
        }

        /// <summary>Reads the first result set of a command; false when the command returns no rows at all.</summary>
        internal bool Load(DbCommand command, out int recordsAffected)
        {
            using (DbDataReader reader = Ado.Run(() => command.ExecuteReader()))
            {
                while (reader.FieldCount == 0 && Ado.Run(() => reader.NextResult()))
                {
                }
                if (reader.FieldCount == 0)
                {
                    reader.Close();
                    recordsAffected = reader.RecordsAffected;
                    return false;
                }
                DataTable schema = reader.GetSchemaTable();
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    DataRow info = schema != null && i < schema.Rows.Count ? schema.Rows[i] : null;
                    System.Type type = reader.GetFieldType(i);
                    var def = new FieldDef
                    {
                        Name = reader.GetName(i) ?? string.Empty,
                        Type = Ado.FromProvider(reader.GetDataTypeName(i), type),
                        DefinedSize = Convert.ToInt32(Info(info, "ColumnSize") ?? -1),
                        Precision = (byte)Math.Min(255, Convert.ToInt32(Info(info, "NumericPrecision") ?? 0)),
                        NumericScale = (byte)Math.Min(255, Convert.ToInt32(Info(info, "NumericScale") ?? 0)),
                        AutoIncrement = true.Equals(Info(info, "IsAutoIncrement"))
                    };
                    def.Attributes = (false.Equals(Info(info, "AllowDBNull")) ? 0 : (int)(FieldAttributeEnum.adFldIsNullable | FieldAttributeEnum.adFldMayBeNull))
                        | (true.Equals(Info(info, "IsReadOnly")) || def.AutoIncrement ? 0 : (int)FieldAttributeEnum.adFldUpdatable)
                        | (true.Equals(Info(info, "IsLong")) ? (int)FieldAttributeEnum.adFldLong : 0)
                        | (true.Equals(Info(info, "IsKey")) ? (int)FieldAttributeEnum.adFldKeyColumn : 0);
                    AddField(def, type);
                }
                var values = new object[reader.FieldCount];
                Table.BeginLoadData();
                while (Ado.Run(() => reader.Read()))
                {
                    reader.GetValues(values);
                    Mark(Table.LoadDataRow(values, true));
                }
                Table.EndLoadData();
                reader.Close();
                recordsAffected = reader.RecordsAffected;
                return true;
            }
        }

        private static object Info(DataRow info, string column)
        {
            return info != null && info.Table.Columns.Contains(column) && !(info[column] is DBNull) ? info[column] : null;
        }

        /// <summary>
        /// Writes added, changed and deleted rows to the table the query reads, through the provider's command builder
        /// (rows are found by their key), and fetches the identity the database gave an inserted row.
        /// </summary>
        internal void Write(_Connection connection, IEnumerable<DataRow> rows)
        {
            DbConnection db = connection?.DbConnection;
            if (db == null || db.State != ConnectionState.Open)
                throw Ado.Error(Ado.ErrNoConnection);
            Select.Connection = db;
            Select.Transaction = connection.Transaction;
            if (_builder == null || _builtFor != db)
            {
                DbProviderFactory factory = DbProviderFactories.GetFactory(db);
                DbDataAdapter adapter = factory.CreateDataAdapter();
                adapter.SelectCommand = Select;
                _builder = factory.CreateCommandBuilder();
                // The builder here finds changed and deleted rows by key alone, so a column that
                // another user changed since the read is overwritten without error; ADO's client
                // cursor by default also matches the updated columns' original values and then
                // reports a conflict.
                _builder.ConflictOption = ConflictOption.OverwriteChanges;
                _builder.DataAdapter = adapter;
                _builtFor = db;
                _insert = _update = _delete = null;
                var schema = new DataTable();
                Ado.Run(() => adapter.FillSchema(schema, SchemaType.Source));
                foreach (FieldDef def in Defs)
                    def.AutoIncrement |= schema.Columns.Contains(def.Column.ColumnName) && schema.Columns[def.Column.ColumnName].AutoIncrement;
            }
            FieldDef identity = Defs.FirstOrDefault(d => d.AutoIncrement);
            // Only SQL Server and Npgsql connections get the new identity value back; with any
            // other provider an inserted row keeps the value it had, whereas ADO's client cursor
            // by default re-reads autoincrement values after an insert.
            string lastIdentity = db is SqlConnection ? "SELECT @@IDENTITY" : db.GetType().FullName.StartsWith("Npgsql") ? "SELECT lastval()" : null;
            foreach (DataRow row in rows.ToList())
            {
                DbCommand command;
                switch (row.RowState)
                {
                    case DataRowState.Added:
                        command = _insert ?? (_insert = Ado.Run(() => _builder.GetInsertCommand()));
                        break;
                    case DataRowState.Modified:
                        command = _update ?? (_update = Ado.Run(() => _builder.GetUpdateCommand()));
                        break;
                    case DataRowState.Deleted:
                        command = _delete ?? (_delete = Ado.Run(() => _builder.GetDeleteCommand()));
                        break;
                    default:
                        continue;
                }
                command.Transaction = connection.Transaction;
                foreach (DbParameter parameter in command.Parameters)
                {
                    object value = row[parameter.SourceColumn, parameter.SourceVersion];
                    parameter.Value = parameter.SourceColumnNullMapping ? (object)(value is DBNull ? 1 : 0) : value;
                }
                int affected = Ado.Run(() => command.ExecuteNonQuery());
                if (affected == 0 && row.RowState != DataRowState.Added)
                    throw Ado.Error(Ado.ErrRowNotFound);
                if (row.RowState == DataRowState.Added && identity != null && lastIdentity != null)
                {
                    DbCommand last = db.CreateCommand();
                    last.Transaction = connection.Transaction;
                    last.CommandText = lastIdentity;
                    object id = Ado.Run(() => last.ExecuteScalar());
                    if (!(id is DBNull) && id != null)
                        row[identity.Column] = Convert.ChangeType(id, identity.Column.DataType);
                }
                row.AcceptChanges();
            }
        }
    }
}
