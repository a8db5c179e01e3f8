/*
 * Integer-keyed dictionary that also keeps a reverse map from each value to its key, and carries a
 * filter expression and a string key array alongside. Adding or removing entries does not update
 * the reverse map. Instead, TryGetKeyIndex checks the map on each lookup and rebuilds it from the
 * entries when it looks stale. Equality compares only the filter expression and the key array, not
 * the stored entries.
 */
using System;
using System.Collections.Generic;

namespace IndexedDictionaryTypes
{
    internal class IndexedDictionary<TValue> : Dictionary<int, TValue>, IEquatable<IndexedDictionary<TValue>>
    {
        private string filterExpression;
        private string[] keys;
        private Dictionary<TValue, int> indexByValue;

        internal IndexedDictionary()
        {
            filterExpression = string.Empty;
            keys = new string[0];
            indexByValue = new Dictionary<TValue, int>();
        }

        internal string FilterExpression
        {
            get { return filterExpression; }
            set { filterExpression = value; }
        }

        internal string[] GetKeys()
        {
            return keys;
        }

        internal void SetKeys(string[] value)
        {
            keys = value;
        }

        internal new void Clear()
        {
            base.Clear();
            indexByValue.Clear();
        }

        /// <summary>
        /// Returns the key holding value, or false with index int.MinValue for a null or absent
        /// value. Example: with {3:"a", 7:"b"}, asking for "b" gives 7. After entry 7 is set to
        /// "c", the count still matches but the check fails, so the map is rebuilt and "b" yields
        /// false.
        /// </summary>
        internal bool TryGetKeyIndex(TValue value, out int index)
        {
            bool found = false;
            index = int.MinValue;

            if (value != null)
            {
                // A differing count, or an index entry that no longer matches the stored value,
                // triggers a rebuild.
                if (indexByValue.Count != Count || !IsIndexCurrent(value))
                {
                    RebuildIndex();
                }

                found = indexByValue.TryGetValue(value, out index);
                if (!found)
                {
                    index = int.MinValue;
                }
            }

            return found;
        }

        public bool Equals(IndexedDictionary<TValue> other)
        {
            if (filterExpression != other.FilterExpression || keys.Length != other.GetKeys().Length)
            {
                return false;
            }

            for (int i = 0; i < keys.Length; i++)
            {
                if (keys[i] != other.GetKeys()[i])
                {
                    return false;
                }
            }

            return true;
        }

        private bool IsIndexCurrent(TValue value)
        {
            int key;
            TValue current;
            return indexByValue.TryGetValue(value, out key)
                && TryGetValue(key, out current)
                && EqualityComparer<TValue>.Default.Equals(current, value);
        }

        private void RebuildIndex()
        {
            indexByValue.Clear();
            foreach (KeyValuePair<int, TValue> pair in this)
            {
                // If two keys hold equal values, the key enumerated last overwrites the earlier
                // one.
                indexByValue[pair.Value] = pair.Key;
            }
        }
    }
}
