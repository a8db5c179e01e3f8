/*
 * A keyed collection of MessageParameter items, looked up by their string key, whose indexers read
 * and write the stored Value rather than the item.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Optima.Common
{
    [Serializable]
    public class MessageParameterDictionary : KeyedCollection<string, MessageParameter>
    {
        protected override string GetKeyForItem(MessageParameter item)
        {
            return item.Key;
        }

        /// <summary>
        /// Hides the base indexer so callers get the value. An absent key throws
        /// KeyNotFoundException, and the setter only updates an existing item; it never adds one.
        /// </summary>
        public new object this[string key]
        {
            get { return base[key].Value; }
            set { base[key].Value = value; }
        }

        public new object this[int index]
        {
            get { return base[index].Value; }
            set { base[index].Value = value; }
        }

        /// <summary>
        /// Converts the enum through ToStringKey, so it finds items added either with the enum or
        /// with the matching string key.
        /// </summary>
        public object this[MessageParameters parameter]
        {
            get { return this[parameter.ToStringKey()]; }
            set { this[parameter.ToStringKey()] = value; }
        }

        /// <summary>
        /// Adding a key that is already present makes the base Add throw ArgumentException.
        /// </summary>
        public void Add(string key, object value)
        {
            Add(new MessageParameter(key, value));
        }

        public void Add(MessageParameters key, object value)
        {
            Add(new MessageParameter(key, value));
        }
        /// <summary>
        /// Klucze parametrów wiadomości.
        /// </summary>
        public IEnumerable<string> Keys => Dictionary == null ? Enumerable.Empty<string>() : Dictionary.Keys;
        
        /// <summary>
        /// Lista parametrów wiadomości 
        /// </summary>
        public IEnumerable<MessageParameters> Parameters
        {
            // Dictionary is the base class's lookup table and is null before the first item is
            // added, hence the empty fallback. Each key is parsed through Parameter, so an item
            // added under a non-enum string key throws during enumeration.
            get { return Dictionary == null ? Enumerable.Empty<MessageParameters>() : Dictionary.Values.Select(v => v.Parameter); }
        }

        public bool Contains(MessageParameters key)
        {
            return Contains(key.ToStringKey());
        }
    }
}
