// Stands in for Microsoft ActiveX Data Objects (ADODB): the Recordset (a client-side cursor) over System.Data.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;

namespace ADODB
{
    public abstract class _Recordset
    {
        internal Rowset _set;
        private List<DataRow> _rows = new List<DataRow>();
        private int _pos;
        private bool _open;
        private object _source;
        private _Connection _connection;
        private object _filter = (int)FilterGroupEnum.adFilterNone;
        private string _sort = string.Empty;
        private DataRow _editRow;
        private bool _adding;
        private int _posBeforeAdd;
        private Fields _fields;
        private Properties _properties;

        public CursorTypeEnum CursorType { get; set; } = CursorTypeEnum.adOpenForwardOnly;
        public LockTypeEnum LockType { get; set; } = LockTypeEnum.adLockReadOnly;
        public CursorLocationEnum CursorLocation { get; set; } = CursorLocationEnum.adUseServer;

        public Fields Fields
        {
            get { return _fields ?? (_fields = new Fields(this)); }
        }

        /// <summary>The client cursor's dynamic properties that describe how changes reach the database.</summary>
        public Properties Properties
        {
            get
            {
                // Only these two dynamic properties exist in this stub, and any other name raises
                // ErrItemNotFound. In ADO the collection holds the many properties the provider
                // and cursor service supply.
                return _properties ?? (_properties = new Properties(
                    new Property("Update Criteria", 0),     // rows are found by their key alone
                    new Property("Update Resync", 1)));     // an inserted row gets the identity the database gave it
            }
        }

        public int State
        {
            get { return _open ? (int)ObjectStateEnum.adStateOpen : (int)ObjectStateEnum.adStateClosed; }
        }

        /// <summary>The Connection the recordset reads and writes through; a connection string opens one.</summary>
        public object ActiveConnection
        {
            get { return _connection; }
            set
            {
                if (value is string text)
                {
                    var connection = new Connection();
                    connection.Open(text);
                    _connection = connection;
                }
                else
                    _connection = Ado.Given(value) ? (_Connection)value : null;
            }
        }

        public object Source
        {
            get { return _source is _Command command ? command.CommandText : _source; }
            set
            {
                if (_open) throw Ado.Error(Ado.ErrOpen);
                _source = value;
            }
        }

        public bool BOF
        {
            get { CheckOpen(); return _rows.Count == 0 || _pos < 0; }
        }

        public bool EOF
        {
            get { CheckOpen(); return _rows.Count == 0 || _pos >= _rows.Count; }
        }

        public int RecordCount
        {
            // The count is exact under every CursorType. ADO returns -1 for a forward-only cursor.
            get { CheckOpen(); return _rows.Count(row => !Gone(row)); }
        }

        public object Bookmark
        {
            get { return _set.BookmarkOf(Current); }
            set
            {
                CheckOpen();
                CommitEdit();
                int index = _rows.IndexOf(_set.RowOf(value));
                if (index < 0) throw Ado.Error(Ado.ErrArgument);
                _pos = index;
            }
        }

        /// <summary>The RecordStatusEnum of the current record.</summary>
        public int Status
        {
            get
            {
                switch (Current.RowState)
                {
                    case DataRowState.Added: return (int)RecordStatusEnum.adRecNew;
                    case DataRowState.Modified: return (int)RecordStatusEnum.adRecModified;
                    default: return (int)RecordStatusEnum.adRecUnmodified;
                }
            }
        }

        /// <summary>
        /// adEditAdd / adEditInProgress while a new or changed record awaits Update; in batch mode the pending (not yet
        /// UpdateBatch-ed) state of the current record.
        /// </summary>
        public EditModeEnum EditMode
        {
            get
            {
                CheckOpen();
                if (_editRow != null)
                    return _adding ? EditModeEnum.adEditAdd : EditModeEnum.adEditInProgress;
                if (LockType != LockTypeEnum.adLockBatchOptimistic || _pos < 0 || _pos >= _rows.Count)
                    return EditModeEnum.adEditNone;
                switch (_rows[_pos].RowState)
                {
                    case DataRowState.Added: return EditModeEnum.adEditAdd;
                    case DataRowState.Modified: return EditModeEnum.adEditInProgress;
                    case DataRowState.Deleted: return EditModeEnum.adEditDelete;
                    default: return EditModeEnum.adEditNone;
                }
            }
        }

        /// <summary>A criteria string (as in a WHERE clause), adFilterNone, adFilterPendingRecords or an array of bookmarks.</summary>
        public object Filter
        {
            get { return _filter; }
            set
            {
                _filter = !Ado.Given(value) ? (int)FilterGroupEnum.adFilterNone : value is Enum ? Convert.ToInt32(value) : value;
                if (_open) Rebuild();
            }
        }

        /// <summary>Field names, each optionally followed by ASC or DESC, separated by commas.</summary>
        public string Sort
        {
            get { return _sort; }
            set
            {
                _sort = value ?? string.Empty;
                if (_open) Rebuild();
            }
        }

        /// <summary>
        /// Opens the rows of a query (Source: SQL text, a table or procedure name per Options, or a Command) over a
        /// Connection or connection string; with neither, opens an empty recordset of the appended fields.
        /// </summary>
        public void Open(object Source = null, object ActiveConnection = null, CursorTypeEnum CursorType = CursorTypeEnum.adOpenUnspecified,
            LockTypeEnum LockType = LockTypeEnum.adLockUnspecified, int Options = -1)
        {
            if (_open) throw Ado.Error(Ado.ErrOpen);
            if (Ado.Given(Source)) _source = Source;
            if (Ado.Given(ActiveConnection)) this.ActiveConnection = ActiveConnection;
            if (CursorType != CursorTypeEnum.adOpenUnspecified) this.CursorType = CursorType;
            var command = _source as _Command;
            if (command == null && !(_source is string text && text.Length > 0))
            {
                if (_set == null || _set.Defs.Count == 0 || _set.Select != null) throw Ado.Error(Ado.ErrNoConnection);
                this.LockType = LockType != LockTypeEnum.adLockUnspecified ? LockType : LockTypeEnum.adLockBatchOptimistic;
                _set.Table.Clear();
            }
            else
            {
                this.LockType = LockType != LockTypeEnum.adLockUnspecified ? LockType : LockTypeEnum.adLockReadOnly;
                if (command != null)
                {
                    if (command.ActiveConnection == null) command.ActiveConnection = _connection as Connection;
                    _connection = command.ActiveConnection;
                    if (!Load(command.CreateCommand(Options), out _)) return;
                }
                else
                {
                    if (_connection == null) throw Ado.Error(Ado.ErrNoConnection);
                    int type = Options == -1 ? (int)CommandTypeEnum.adCmdText : Options & 0x30F;
                    if (!Load(Ado.CreateCommand(_connection, (string)_source, type, null, _connection.CommandTimeout), out _)) return;
                }
            }
            _open = true;
            _filter = (int)FilterGroupEnum.adFilterNone;
            _sort = string.Empty;
            Rebuild();
        }

        /// <summary>Reads a command's rows into this recordset; false (left closed) when it returns none.</summary>
        internal bool Load(DbCommand command, out int recordsAffected)
        {
            var set = new Rowset { Select = command };
            if (!set.Load(command, out recordsAffected))
                return false;
            _set = set;
            _fields = null;
            _open = true;
            Rebuild();
            return true;
        }

        internal void Connect(_Connection connection, object source)
        {
            _connection = connection;
            _source = source;
            CursorType = CursorTypeEnum.adOpenStatic;
            LockType = LockTypeEnum.adLockReadOnly;
            CursorLocation = CursorLocationEnum.adUseClient;
        }

        public void Close()
        {
            if (!_open) return;
            if (_editRow != null) CancelUpdate();
            _open = false;
            _rows.Clear();
            if (_set.Select == null)
                _set.Table.Clear();
            else
                _set = null;
        }

        /// <summary>Runs the query again (keeping the filter and sort).</summary>
        public void Requery(int Options = -1)
        {
            CheckOpen();
            if (_set.Select == null) return;
            CommitEdit();
            object filter = _filter;
            string sort = _sort;
            var set = new Rowset { Select = _set.Select };
            _set.Select.Connection = _connection?.DbConnection;
            _set.Select.Transaction = _connection?.Transaction;
            set.Load(_set.Select, out _);
            _set = set;
            _filter = filter;
            _sort = sort;
            Rebuild();
        }

        public void MoveFirst()
        {
            CheckOpen();
            CommitEdit();
            _rows.RemoveAll(Gone);
            // On an empty recordset this leaves BOF and EOF true without raising, as MoveLast does
            // too. ADO raises error 3021 when MoveFirst or MoveLast is called with both BOF and
            // EOF true.
            _pos = 0;
        }

        public void MoveLast()
        {
            CheckOpen();
            CommitEdit();
            _rows.RemoveAll(Gone);
            _pos = _rows.Count == 0 ? 0 : _rows.Count - 1;
        }

        public void MoveNext()
        {
            if (EOF) throw Ado.Error(Ado.ErrNoCurrentRecord);
            CommitEdit();
            do _pos++; while (_pos < _rows.Count && Gone(_rows[_pos]));
        }

        public void MovePrevious()
        {
            // Moving back works under every CursorType here. ADO refuses MovePrevious on a
            // forward-only cursor.
            if (BOF) throw Ado.Error(Ado.ErrNoCurrentRecord);
            CommitEdit();
            do _pos--; while (_pos >= 0 && Gone(_rows[_pos]));
        }

        /// <summary>Adds a record and makes it current; with FieldList and Values given, sets them and saves it at once.</summary>
        public void AddNew(object FieldList = null, object Values = null)
        {
            CheckWritable();
            CommitEdit();
            DataRow row = _set.Table.NewRow();
            _set.Table.Rows.Add(row);
            _set.Mark(row);
            _posBeforeAdd = _pos;
            _rows.Add(row);
            _pos = _rows.Count - 1;
            _editRow = row;
            _adding = true;
            if (Ado.Given(FieldList))
            {
                Assign(FieldList, Values);
                Update();
            }
        }

        /// <summary>Saves the current record's changes: at once to the database, or (batch lock) at UpdateBatch.</summary>
        public void Update(object Fields = null, object Values = null)
        {
            if (Ado.Given(Fields)) Assign(Fields, Values);
            if (_editRow == null) return;
            DataRow row = _editRow;
            if (row.HasVersion(DataRowVersion.Proposed)) row.EndEdit();
            _editRow = null;
            _adding = false;
            if (WritesThrough) _set.Write(_connection, new[] { row });
        }

        public void CancelUpdate()
        {
            if (_editRow == null) return;
            DataRow row = _editRow;
            _editRow = null;
            if (_adding)
            {
                _adding = false;
                _rows.Remove(row);
                row.Delete();
                _pos = _posBeforeAdd;
            }
            else
                row.CancelEdit();
        }

        /// <summary>Deletes the current record (or all records passing the filter); the position stays until a move.</summary>
        public void Delete(AffectEnum AffectRecords = AffectEnum.adAffectCurrent)
        {
            CheckWritable();
            if (_editRow != null)
            {
                bool added = _adding;
                CancelUpdate();
                if (added && AffectRecords == AffectEnum.adAffectCurrent) return;
            }
            List<DataRow> rows = AffectRecords == AffectEnum.adAffectCurrent ? new List<DataRow> { Current } : _rows.Where(row => !Gone(row)).ToList();
            foreach (DataRow row in rows)
                row.Delete();
            if (WritesThrough) _set.Write(_connection, rows.Where(row => row.RowState == DataRowState.Deleted));
        }

        /// <summary>Writes every pending change to the database (a recordset of appended fields keeps them as saved).</summary>
        public void UpdateBatch(AffectEnum AffectRecords = AffectEnum.adAffectAll)
        {
            CheckOpen();
            CommitEdit();
            // AffectRecords is ignored: every pending change is written or accepted. ADO limits
            // the write to the current record or the filtered group when asked.
            if (_set.Select == null || _connection == null)
                _set.Table.AcceptChanges();
            else
                _set.Write(_connection, _set.Table.Rows.Cast<DataRow>().Where(row => row.RowState != DataRowState.Unchanged));
        }

        public void CancelBatch(AffectEnum AffectRecords = AffectEnum.adAffectAll)
        {
            CheckOpen();
            CancelUpdate();
            // AffectRecords is ignored here too, so every pending change in the shared table is
            // undone. That includes changes made through a Clone.
            _set.Table.RejectChanges();
            Rebuild();
        }

        /// <summary>A second cursor over the same records.</summary>
        public Recordset Clone(LockTypeEnum LockType = LockTypeEnum.adLockUnspecified)
        {
            CheckOpen();
            var clone = new Recordset();
            _Recordset cursor = clone;
            cursor._set = _set;
            cursor._open = true;
            cursor._source = _source;
            cursor._connection = _connection;
            clone.CursorType = CursorType;
            clone.CursorLocation = CursorLocation;
            clone.LockType = LockType == LockTypeEnum.adLockUnspecified ? this.LockType : LockType;
            cursor.Rebuild();
            return clone;
        }

        /// <summary>Moves to the next record (from Start, after SkipRecords) meeting a criteria such as "Name = 'x'"; else to EOF/BOF.</summary>
        public void Find(string Criteria, int SkipRecords = 0, SearchDirectionEnum SearchDirection = SearchDirectionEnum.adSearchForward, object Start = null)
        {
            CheckOpen();
            CommitEdit();
            // The criteria go to DataTable.Select, so they follow DataColumn.Expression syntax and
            // accept compound AND/OR expressions. ADO's Find takes a single-column comparison.
            var matches = new HashSet<DataRow>(_set.Table.Select(Criteria));
            int step = SearchDirection == SearchDirectionEnum.adSearchBackward ? -1 : 1;
            int index = Ado.Given(Start) ? _rows.IndexOf(_set.RowOf(Start)) : _pos;
            for (index += step * SkipRecords; index >= 0 && index < _rows.Count; index += step)
            {
                if (!Gone(_rows[index]) && matches.Contains(_rows[index]))
                {
                    _pos = index;
                    return;
                }
            }
            _pos = step > 0 ? _rows.Count : -1;
        }

        /// <summary>Index seeks need a server-side table cursor, which this client cursor is not (Supports(adSeek) is false).</summary>
        public void Seek(object KeyValues, SeekEnum SeekOption = SeekEnum.adSeekFirstEQ)
        {
            throw Ado.Error(Ado.ErrNotUpdatable);
        }

        public bool Supports(CursorOptionEnum CursorOptions)
        {
            switch (CursorOptions)
            {
                case CursorOptionEnum.adSeek:
                case CursorOptionEnum.adIndex:
                case CursorOptionEnum.adNotify:
                case CursorOptionEnum.adResync:
                    return false;
                case CursorOptionEnum.adAddNew:
                case CursorOptionEnum.adDelete:
                case CursorOptionEnum.adUpdate:
                case CursorOptionEnum.adUpdateBatch:
                    return _open && Writable;
                // Options not listed above, such as adMovePrevious and adBookmark, report true
                // under every CursorType. An ADO forward-only cursor reports false for them.
                default:
                    return true;
            }
        }

        internal object GetValue(FieldDef def)
        {
            return Current[def.Column];
        }

        internal void SetValue(FieldDef def, object value)
        {
            CheckWritable();
            DataRow row = Current;
            if (_editRow != row)
            {
                CommitEdit();
                _editRow = row;
                row.BeginEdit();
            }
            row[def.Column] = value ?? DBNull.Value;
        }

        private void Assign(object names, object values)
        {
            if (names is Array list)
            {
                var array = (Array)values;
                for (int i = 0; i < list.Length; i++)
                    SetValue(Fields.Def(list.GetValue(i)), array.GetValue(i));
            }
            else
                SetValue(Fields.Def(names), values);
        }

        private DataRow Current
        {
            get
            {
                CheckOpen();
                if (_pos < 0 || _pos >= _rows.Count || Gone(_rows[_pos])) throw Ado.Error(Ado.ErrNoCurrentRecord);
                return _rows[_pos];
            }
        }

        /// <summary>Appended-field recordsets change in memory; read rows only under a lock other than read-only.</summary>
        private bool Writable
        {
            get { return _set.Select == null || LockType != LockTypeEnum.adLockReadOnly; }
        }

        private bool WritesThrough
        {
            get { return _set.Select != null && _connection != null && LockType != LockTypeEnum.adLockBatchOptimistic; }
        }

        private void CheckOpen()
        {
            if (!_open) throw Ado.Error(Ado.ErrClosed);
        }

        private void CheckWritable()
        {
            CheckOpen();
            if (!Writable) throw Ado.Error(Ado.ErrNotUpdatable);
        }

        /// <summary>A pending change is saved when the cursor moves on, as ADO does.</summary>
        private void CommitEdit()
        {
            if (_editRow != null) Update();
        }

        private static bool Gone(DataRow row)
        {
            return row.RowState == DataRowState.Deleted || row.RowState == DataRowState.Detached;
        }

        /// <summary>Lists the records passing the filter, in sort order, and moves to the first.</summary>
        private void Rebuild()
        {
            CommitEdit();
            IEnumerable<DataRow> rows;
            if (_filter is Array bookmarks)
                rows = bookmarks.Cast<object>().Select(_set.RowOf).Where(row => row != null && !Gone(row));
            else
            {
                string criteria = _filter as string ?? string.Empty;
                // A string filter is evaluated by DataTable.Select with DataColumn.Expression
                // syntax rather than ADO's Filter grammar. The two differ in which AND/OR
                // groupings and wildcards they accept.
                rows = _set.Table.Select(criteria, _sort, DataViewRowState.CurrentRows);
                if (_sort.Length == 0)
                {
                    // unsorted records keep the order they were read or added in
                    var passing = new HashSet<DataRow>(rows);
                    rows = _set.Table.Rows.Cast<DataRow>().Where(passing.Contains);
                }
                if (_filter is int group && group == (int)FilterGroupEnum.adFilterPendingRecords)
                    rows = rows.Where(row => row.RowState != DataRowState.Unchanged);
            }
            _rows = rows.ToList();
            _pos = 0;
        }
    }

    public class Recordset : _Recordset
    {
    }

    public class RecordsetClass : Recordset
    {
    }
}
