// The program's own COM library CDNLib, written from its .NET callers: matrices (rows of named columns), an ordered
// dictionary, recordset state snapshots and the progress events of long operations.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace CDNLib
{
    /// <summary>Flags of a message sent to the progress of an operation.</summary>
    public enum ProgressMessageFlagsEnum
    {
        pmfWARNING = 1,
        pmfERROR = 2,
        MF_ERROR = 2,
        pmfPRZ_END = 4
    }

    /// <summary>The events a long operation sends to its progress sink.</summary>
    public interface _IProgressEvents
    {
        void WillAction(string wsActionName);
        void ActionCompleted(string wsActionName);
        void ActionFailed(string sWhyFailed);
        void SendMessage(ProgressMessageFlagsEnum eAction, string sMessage);
        void WillActionId(int MsgId, string param);
        void ActionCompletedId(int MsgId, string param);
        void ActionFailedId(int MsgId, string param);
        void SendMessageId(ProgressMessageFlagsEnum eAction, int MsgId, string param);
        int Progress(int iPercentage);
        void SetOption(int _lOption, string _sValue);
    }

    /// <summary>An enumerator of the program's collections.</summary>
    public interface IEnumerator
    {
    }

    /// <summary>A matrix: named columns whose rows become the items (of class ItemName) of a constant collection.</summary>
    public interface IMatrix
    {
        string ItemName { get; set; }

        /// <summary>The names of the columns, in order.</summary>
        IList<string> Columns { get; }

        void AddColumn(string Name, object Type = null);
    }

    public interface Matrix : IMatrix
    {
    }

    public class MatrixClass : Matrix
    {
        private readonly List<string> _columns = new List<string>();

        public string ItemName { get; set; }

        public IList<string> Columns
        {
            get { return _columns.AsReadOnly(); }
        }

        public void AddColumn(string Name, object Type = null)
        {
            if (_columns.Contains(Name, StringComparer.OrdinalIgnoreCase))
                throw new ArgumentException("Kolumna " + Name + " już istnieje.", nameof(Name));
            _columns.Add(Name);
        }
    }

    /// <summary>A row of a matrix: its values by column position or name.</summary>
    public interface IMatrixRow
    {
        /// <summary>The value of the first column.</summary>
        object ID { get; }

        object[] Value { get; }

        object get_Value(string Name);
    }

    /// <summary>An ordered dictionary: items by key, keys by position.</summary>
    public class Dictionary : IEnumerable
    {
        private readonly List<object> _keys = new List<object>();
        private readonly Dictionary<object, object> _items = new Dictionary<object, object>();

        public int Count
        {
            get { return _keys.Count; }
        }

        /// <summary>The item of a key (setting a new key adds it).</summary>
        public object this[object Key]
        {
            get { return _items.TryGetValue(Key, out object item) ? item : null; }
            set
            {
                if (!_items.ContainsKey(Key))
                    _keys.Add(Key);
                _items[Key] = value;
            }
        }

        /// <summary>The keys by position from 0 (Key[i]).</summary>
        public IList<object> Key
        {
            get { return _keys.AsReadOnly(); }
        }

        public void Add(object Key, object Item)
        {
            if (_items.ContainsKey(Key))
                throw new ArgumentException("Klucz " + Key + " już istnieje.", nameof(Key));
            _keys.Add(Key);
            _items[Key] = Item;
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return _keys.GetEnumerator();
        }
    }

    /// <summary>A snapshot of the values of a recordset's current row, to be put back later.</summary>
    public class RecordsetStateClass
    {
        private object _bookmark;
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public void Store(ADODB.Recordset Recordset)
        {
            _values.Clear();
            _bookmark = Recordset.Bookmark;
            foreach (ADODB.Field field in Recordset.Fields)
                _values[field.Name] = field.Value;
        }

        public void Restore(ADODB.Recordset Recordset)
        {
            if (_bookmark == null)
                return;
            Recordset.Bookmark = _bookmark;
            foreach (KeyValuePair<string, object> value in _values)
                Recordset.Fields[value.Key].Value = value.Value;
            Recordset.Update();
        }
    }
}
