// The program's own COM library CDNBase, written from its .NET callers: a collection the client fills from its SQL.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace CDNBase
{
    /// <summary>
    /// Rows of SQL read once through the session's connection; each row is an object of ItemClass (a ProgID), given
    /// its row through IInitializeRS. FieldID names the rows' key column.
    /// </summary>
    [Guid("0198EDC5-5632-4e00-A43D-D42E1F28570E")]
    [ProgId("CDNBase.ClientCollection")]
    public class ClientCollectionClass : ClientCollection, IInitializeSession
    {
        private ISession _session;
        private ADODB.Recordset _recordset;
        private readonly Dictionary<object, object> _items = new Dictionary<object, object>();

        public string SQL { get; set; } = string.Empty;
        public string FieldID { get; set; } = string.Empty;
        public string ItemClass { get; set; } = string.Empty;

        public void InitializeSession(ISession pSession)
        {
            _session = pSession;
        }

        public ISession Session
        {
            get { return _session; }
        }

        public ADODB.Recordset Recordset
        {
            get
            {
                if (_recordset == null)
                {
                    var recordset = new ADODB.Recordset { CursorLocation = ADODB.CursorLocationEnum.adUseClient };
                    recordset.Open(SQL, ((IAdoSession)_session).Connection, ADODB.CursorTypeEnum.adOpenStatic, ADODB.LockTypeEnum.adLockBatchOptimistic);
                    recordset.ActiveConnection = null;
                    _recordset = recordset;
                }
                return _recordset;
            }
        }

        /// <summary>The object of the current row (made once per row).</summary>
        private object Current(InitializeType reason)
        {
            object bookmark = _recordset.Bookmark;
            object item;
            if (!_items.TryGetValue(bookmark, out item))
            {
                if (string.IsNullOrEmpty(ItemClass))
                    throw Db.Error("Kolekcja nie ma określonej klasy elementów (ItemClass).");
                item = ComClassRegistry.Create(ItemClass);
                (item as IInitializeSession)?.InitializeSession(_session);
                (item as IInitializeRS)?.InitializeRS(_recordset, reason, string.Empty, this);
                _items[bookmark] = item;
            }
            return item;
        }

        private List<object> Bookmarks(string where)
        {
            ADODB.Recordset recordset = Recordset;
            recordset.Filter = where;
            var bookmarks = new List<object>();
            try
            {
                if (recordset.RecordCount > 0)
                    for (recordset.MoveFirst(); !recordset.EOF; recordset.MoveNext())
                        bookmarks.Add(recordset.Bookmark);
            }
            finally
            {
                recordset.Filter = null;
            }
            return bookmarks;
        }

        public IEnumerator GetEnumerator()
        {
            foreach (object bookmark in Bookmarks(null))
            {
                _recordset.Bookmark = bookmark;
                yield return Current(InitializeType.Read);
            }
        }

        public int Count
        {
            get { return Recordset.RecordCount; }
        }

        /// <summary>By position (from 0) or by a where clause.</summary>
        public object this[object Index]
        {
            get
            {
                List<object> bookmarks = Bookmarks(Index is string where ? where : null);
                int position = Index is string ? 0 : Convert.ToInt32(Index);
                if (position < 0 || position >= bookmarks.Count)
                    return null;
                _recordset.Bookmark = bookmarks[position];
                return Current(InitializeType.Read);
            }
        }

        public object AddNew(object vClone = null)
        {
            ADODB.Recordset recordset = Recordset;
            recordset.AddNew();
            recordset.Update();
            return Current(InitializeType.AddNew);
        }

        /// <summary>Deletes the rows a where clause selects, or the row of an item.</summary>
        public void Delete(object vWhere)
        {
            List<object> bookmarks = vWhere is string where ? Bookmarks(where) : _items.Where(i => i.Value == vWhere).Select(i => i.Key).ToList();
            foreach (object bookmark in bookmarks)
            {
                _recordset.Bookmark = bookmark;
                _recordset.Delete();
                _items.Remove(bookmark);
            }
        }

        /// <summary>Deletes every row.</summary>
        public void Clear()
        {
            ADODB.Recordset recordset = Recordset;
            if (recordset.RecordCount > 0)
                recordset.Delete(ADODB.AffectEnum.adAffectAll);
            _items.Clear();
        }

        /// <summary>Reads the rows again on next use (changes kept in memory are dropped).</summary>
        public void Resync(object vWhere = null)
        {
            _recordset = null;
            _items.Clear();
        }

        public void Reload()
        {
            Resync();
        }

        public object get_Bookmark(object vObject)
        {
            return _items.Where(i => i.Value == vObject).Select(i => i.Key).FirstOrDefault();
        }

        /// <summary>The rows' values (one array a row); setting it puts those rows back.</summary>
        public object State
        {
            get
            {
                var rows = new List<object[]>();
                foreach (object bookmark in Bookmarks(null))
                {
                    _recordset.Bookmark = bookmark;
                    rows.Add(Enumerable.Range(0, _recordset.Fields.Count).Select(i => _recordset.Fields[i].Value).ToArray());
                }
                return rows.ToArray();
            }
            set
            {
                foreach (object bookmark in Bookmarks(null))
                {
                    _recordset.Bookmark = bookmark;
                    _recordset.Delete();
                }
                _items.Clear();
                foreach (object[] row in (object[][])value)
                {
                    _recordset.AddNew();
                    for (int i = 0; i < row.Length; i++)
                        _recordset.Fields[i].Value = row[i];
                    _recordset.Update();
                }
            }
        }
    }
}
