// The program's own COM library CDNHeal, written from its .NET callers: a collection of the program's objects over
// the rows of one table.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using CDNBase;

namespace CDNHeal
{
    /// <summary>
    /// The rows of a table read through the session's connection, each given to an object of the collection's class.
    /// An item by a where clause is read with that clause; AddNew adds a row (under the owner's key for the collection of
    /// an object's details). The rows are written when the session saves (ISaveable.OnSave).
    /// </summary>
    public abstract class KolekcjaBazy : IAdoCollection, IInitializeSession, ISaveable
    {
        private readonly string _table;
        private readonly string _key;
        private ISession _session;
        private string _ownerColumn;
        private object _ownerId;
        private ADODB.Recordset _recordset;
        private readonly List<ADODB.Recordset> _read = new List<ADODB.Recordset>();
        private readonly Dictionary<ADODB.Recordset, Dictionary<object, ObiektBazy>> _items = new Dictionary<ADODB.Recordset, Dictionary<object, ObiektBazy>>();
        private readonly List<KolekcjaBazy> _details = new List<KolekcjaBazy>();

        protected KolekcjaBazy(string table, string key)
        {
            _table = table;
            _key = key;
        }

        /// <summary>A new object of the collection's class (given its row afterwards).</summary>
        protected abstract ObiektBazy NowyObiekt();

        /// <summary>True when the table is in the configuration database (operators, companies).</summary>
        protected virtual bool Konfiguracyjna
        {
            get { return false; }
        }

        internal string Klucz
        {
            get { return _key; }
        }

        public void InitializeSession(ISession pSession)
        {
            _session = pSession;
        }

        public ISession Session
        {
            get { return _session; }
        }

        public int ROSaveMode { get; set; }

        /// <summary>Makes this the collection of an owner object's details (rows whose column holds the owner's key).</summary>
        internal T Szczegoly<T>(ObiektBazy owner, string ownerColumn) where T : KolekcjaBazy
        {
            _session = owner.Session;
            _ownerColumn = ownerColumn;
            _ownerId = owner.ID;
            owner.Kolekcja?._details.Add(this);
            return (T)this;
        }

        internal ADODB.Connection Connection
        {
            get
            {
                var session = _session as IAdoSession;
                if (session == null)
                    throw new COMException("Kolekcja " + _table + " nie ma sesji.", unchecked((int)0x80004005));
                return Konfiguracyjna ? session.ConfigConnection : session.Connection;
            }
        }

        /// <summary>
        /// Opens the rows of the table (of the owner) that the where clause selects, in the order given; each '?' of the
        /// clause takes the next value.
        /// </summary>
        private ADODB.Recordset Open(string where, string orderBy = null, params object[] values)
        {
            var command = new ADODB.Command { ActiveConnection = Connection };
            var conditions = new List<string>();
            if (_ownerColumn != null)
            {
                conditions.Add(_ownerColumn + " = ?");
                Parametr(command, _ownerId);
            }
            if (!string.IsNullOrEmpty(where))
                conditions.Add("(" + where + ")");
            foreach (object value in values)
                Parametr(command, value);
            command.CommandText = "SELECT * FROM " + _table + (conditions.Count > 0 ? " WHERE " + string.Join(" AND ", conditions) : string.Empty)
                + (string.IsNullOrEmpty(orderBy) ? string.Empty : " ORDER BY " + orderBy);
            var recordset = new ADODB.Recordset { CursorLocation = ADODB.CursorLocationEnum.adUseClient };
            recordset.Open(command, Type.Missing, ADODB.CursorTypeEnum.adOpenStatic, ADODB.LockTypeEnum.adLockBatchOptimistic);
            _read.Add(recordset);
            _items[recordset] = new Dictionary<object, ObiektBazy>();
            return recordset;
        }

        private static void Parametr(ADODB.Command command, object value)
        {
            ADODB.DataTypeEnum type = value is int ? ADODB.DataTypeEnum.adInteger
                : value is DateTime ? ADODB.DataTypeEnum.adDBTimeStamp
                : value is double ? ADODB.DataTypeEnum.adDouble
                : value is decimal ? ADODB.DataTypeEnum.adCurrency
                : ADODB.DataTypeEnum.adVarWChar;
            command.Parameters.Append(command.CreateParameter(string.Empty, type, ADODB.ParameterDirectionEnum.adParamInput, 0, value));
        }

        /// <summary>The object of the first row the where clause (with its values for '?') selects in that order; null when none.</summary>
        internal ObiektBazy Pierwszy(string where, string orderBy, params object[] values)
        {
            ADODB.Recordset recordset = Open(where, orderBy, values);
            if (recordset.RecordCount == 0)
                return null;
            recordset.MoveFirst();
            return ObiektWiersza(recordset, InitializeType.Read);
        }

        /// <summary>Every row of the collection.</summary>
        public ADODB.Recordset Recordset
        {
            get { return _recordset ?? (_recordset = Open(null)); }
        }

        /// <summary>The object of the recordset's current row (one object a row).</summary>
        private ObiektBazy ObiektWiersza(ADODB.Recordset recordset, InitializeType reason)
        {
            object bookmark = recordset.Bookmark;
            Dictionary<object, ObiektBazy> items = _items[recordset];
            ObiektBazy item;
            if (!items.TryGetValue(bookmark, out item))
            {
                item = NowyObiekt();
                item.InitializeSession(_session);
                item.InitializeRS(recordset, reason, string.Empty, this);
                items[bookmark] = item;
            }
            return item;
        }

        private IEnumerable<ObiektBazy> Items(ADODB.Recordset recordset)
        {
            var bookmarks = new List<object>();
            if (recordset.RecordCount > 0)
                for (recordset.MoveFirst(); !recordset.EOF; recordset.MoveNext())
                    bookmarks.Add(recordset.Bookmark);
            foreach (object bookmark in bookmarks)
            {
                recordset.Bookmark = bookmark;
                yield return ObiektWiersza(recordset, InitializeType.Read);
            }
        }

        public IEnumerator GetEnumerator()
        {
            return Items(Recordset).ToList().GetEnumerator();
        }

        public int Count
        {
            get { return Recordset.RecordCount; }
        }

        /// <summary>By a where clause (the first row it selects; null when none) or by position from 0.</summary>
        public virtual object this[object Index]
        {
            get
            {
                if (Index is string where)
                {
                    ADODB.Recordset recordset = Open(where);
                    if (recordset.RecordCount == 0)
                        return null;
                    recordset.MoveFirst();
                    return ObiektWiersza(recordset, InitializeType.Read);
                }
                int position = Convert.ToInt32(Index);
                ADODB.Recordset all = Recordset;
                if (position < 0 || position >= all.RecordCount)
                    return null;
                all.MoveFirst();
                for (int i = 0; i < position; i++)
                    all.MoveNext();
                return ObiektWiersza(all, InitializeType.Read);
            }
        }

        /// <summary>A new row (the owner's detail when the collection has an owner), a copy of vClone's row when given.</summary>
        public object AddNew(object vClone = null)
        {
            var wzor = vClone as ObiektBazy;
            ADODB.Recordset recordset = Recordset;
            var kopia = new Dictionary<string, object>();
            if (wzor != null)
                foreach (ADODB.Field field in wzor.Recordset.Fields)
                    if (!string.Equals(field.Name, _key, StringComparison.OrdinalIgnoreCase))
                        kopia[field.Name] = wzor.Pole<object>(field.Name);
            recordset.AddNew();
            foreach (KeyValuePair<string, object> pole in kopia)
                recordset.Fields[pole.Key].Value = pole.Value ?? DBNull.Value;
            if (_ownerColumn != null)
                recordset.Fields[_ownerColumn].Value = _ownerId;
            recordset.Update();
            return ObiektWiersza(recordset, InitializeType.AddNew);
        }

        /// <summary>Deletes the rows a where clause selects, or the row of an item.</summary>
        public void Delete(object vWhere)
        {
            if (vWhere is ObiektBazy item)
            {
                item.UsunWiersz();
                return;
            }
            ADODB.Recordset recordset = Open(Convert.ToString(vWhere));
            if (recordset.RecordCount > 0)
                for (recordset.MoveFirst(); !recordset.EOF; recordset.MoveNext())
                    recordset.Delete();
        }

        /// <summary>Deletes every row of the collection (of its owner); the deletions are written when the session saves.</summary>
        public void Clear()
        {
            ADODB.Recordset recordset = Recordset;
            if (recordset.RecordCount > 0)
                recordset.Delete(ADODB.AffectEnum.adAffectAll);
        }

        /// <summary>Drops the rows read so far (and their unsaved changes); they are read again on next use.</summary>
        public void Resync(object vWhere = null)
        {
            _recordset = null;
            _read.Clear();
            _items.Clear();
            _details.Clear();
        }

        public void Reload()
        {
            Resync();
        }

        public object get_Bookmark(object vObject)
        {
            return (vObject as ObiektBazy)?.Bookmark;
        }

        /// <summary>Writes the changed rows (and those of the details of its objects) to the database.</summary>
        public void OnSave(SaveType _iAction)
        {
            foreach (ADODB.Recordset recordset in _read)
                if (recordset.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                    recordset.UpdateBatch();
            foreach (KolekcjaBazy details in _details.ToList())
                details.OnSave(_iAction);
        }
    }
}
