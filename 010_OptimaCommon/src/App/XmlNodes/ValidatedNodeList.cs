/*
 * Holds XML nodes in an ArrayList behind the XmlNodeList API and adds IList so callers can build
 * the list up and edit it. Every write path (Add, Insert and the IList indexer setter) rejects any
 * value that is not an XmlNode with an ArgumentException. Reads, searches and removals pass
 * straight to the ArrayList.
 */
using System;
using System.Xml;
using System.Collections;

namespace App.XmlNodes
{
    class ValidatedNodeList : XmlNodeList, IList, ICollection, IEnumerable
    {
        /// <summary>
        /// Sole store behind every member, so nodes stay in insertion order and duplicates are
        /// kept.
        /// </summary>
        ArrayList nodes;

        internal ValidatedNodeList() : base()
        { nodes = new ArrayList(); }

        /// <summary>
        /// An index out of range throws ArgumentOutOfRangeException from the ArrayList instead of
        /// returning null.
        /// </summary>
        public override XmlNode Item(int index)
        {
            return (XmlNode)nodes[index];
        }

        public override IEnumerator GetEnumerator()
        {
            return nodes.GetEnumerator();
        }

        public override int Count
        { get { return nodes.Count; } }

        public int Add(Object value)
        {
            // Null also fails this type test, so null can never be stored.
            if (!(value is XmlNode)) { throw new ArgumentException(); }
            return nodes.Add(value);
        }

        public void Clear()
        {
            nodes.Clear();
        }

        public bool Contains(Object value)
        {
            return nodes.Contains(value);
        }

        public int IndexOf(Object value)
        {
            return nodes.IndexOf(value);
        }

        public void Insert(int index, Object value)
        {
            if (!(value is XmlNode)) { throw new ArgumentException(); }
            nodes.Insert(index, value);
        }

        /// <summary>
        /// Only the first equal entry is removed, and a value that is not in the list is ignored.
        /// </summary>
        public void Remove(Object value)
        {
            nodes.Remove(value);
        }

        public void RemoveAt(int index)
        {
            nodes.RemoveAt(index);
        }

        public bool IsFixedSize
        { get { return nodes.IsFixedSize; } }

        public bool IsReadOnly
        { get { return nodes.IsReadOnly; } }

        /// <summary>
        /// Explicit, so the public indexer is still the get-only one inherited from XmlNodeList,
        /// and setting needs an IList reference.
        /// </summary>
        Object IList.this[int index]
        {
            get { return nodes[index]; }
            set
            {
                if (!(value is XmlNode)) { throw new ArgumentException(); }
                nodes[index] = value;
            }
        }

        public void CopyTo(Array array, int index)
        {
            nodes.CopyTo(array, index);
        }

        public Object SyncRoot
        { get { return nodes.SyncRoot; } }

        public bool IsSynchronized
        { get { return nodes.IsSynchronized; } }
    }
}
