using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList;

namespace TreeListSummaries
{
    /// <summary>
    /// Zawiera wartości podsumowań obliczone dla danego węzła treelisty nawet wtedy, gdy tren węzeł lub jego węzły nadrzędne są składnięte (podsumowania nie są dostępne, gdy na którymś z węzłów cągu nadrzędnego jest wykorzystywany wbudowany stan składania)
    /// </summary>
    internal class SummaryCache
    {
        /// <summary>
        /// The tree list that computes summaries on a cache miss. All cached values come from its
        /// GetSummaryValue.
        /// </summary>
        private readonly Optima.Common.View.WinForms.Controls.TreeLists.OpTreeListBase _treeList;

        // Cache przechowująca obliczone podsumowania
        private readonly Dictionary<CacheKey, SummaryValue> _summaryCache;

        public SummaryCache(Optima.Common.View.WinForms.Controls.TreeLists.OpTreeListBase treeList)
        {
            _treeList = treeList;
            _summaryCache = new Dictionary<CacheKey, SummaryValue>(new KeyComparer());
        }

        /// <summary>
        /// Zwraca wartość podsumowania z cache, jeżeli tam jej nie ma, to zwraca wartość obliczoną, dodaje ją do cachce i zwraca wartość
        /// </summary>
        /// <param name="recurse">
        /// Określa, czy podsumowanie tymczasowe ma być liczone wyłącznie dla bieżącego węzła (recurse = false)
        /// lub dla bieżącego węzła i całej gałęzi  jego węzłów podrzędnych (recurse = true)
        /// </param>
        public object GetSummary(TreeListNodes nodes, TreeListColumn column, SummaryItemType type, bool recurse)
        {
            // Null nodes or column return null and nothing is cached.
            if (nodes == null || column == null) return null;

            // A null FieldName maps to the empty string, so all such columns share cache entries.
            CacheKey key = new CacheKey(nodes, column.FieldName ?? string.Empty, recurse);

            SummaryValue value;

            if (_summaryCache.TryGetValue(key, out value))
            {
                // The type does not match, so the value is recomputed. The matching entry is
                // overwritten below. Alternating two types on one key therefore recomputes every
                // time.
                if (value.Type == type)
                    return value.Value;
            }

            object obj = _treeList.GetSummaryValue(nodes, column, type, recurse);

            value = new SummaryValue(type, obj);
            // This uses the indexer rather than Add, because the key may already exist with
            // another summary type.
            _summaryCache[key] = value;

            return obj;
        }

        // Czyszczenie cache
        public void Clear()
        {
            _summaryCache.Clear();
        }

        /// <summary>
        /// This removes every entry for the column's field name, for all node collections and both
        /// recurse values.
        /// </summary>
        public void Clear(TreeListColumn column)
        {
            // The keys are copied with ToArray first, because a Dictionary cannot be changed while
            // its Keys are being enumerated.
            CacheKey[] list = _summaryCache.Keys.Where(k => k.GetFieldName() == (column.FieldName ?? string.Empty)).ToArray();

            foreach (var item in list)
            {
                _summaryCache.Remove(item);
            }
        }

        // struktura pozwalająca przechowywać klucz do podsumowania
        internal class CacheKey
        {
            private readonly TreeListNodes _nodes;
            private readonly string _fieldName;
            private readonly bool _recurse;

            internal CacheKey(TreeListNodes nodes, string fieldName, bool recurse)
            {
                // The nodes are part of the hash code, so null is rejected here instead of failing
                // later in GetHashCode.
                if (nodes == null) { throw new ArgumentNullException("nodes"); }
                _nodes = nodes;
                _fieldName = fieldName ?? string.Empty;
                _recurse = recurse;
            }

            /// <summary>
            /// Zawiera węzły, dla których jest liczone podsumowanie
            /// </summary>
            internal TreeListNodes GetNodes() { return _nodes; }

            /// <summary>
            /// Zawiera nazwę kolumny, dla której liczone jest podsumowanie
            /// </summary>
            internal string GetFieldName() { return _fieldName; }
            
            /// <summary>
            /// Określa, czy podsumowanie tymczasowe ma być liczone wyłącznie dla bieżącego węzła (recurse = false)
            /// lub dla bieżącego węzła i całej gałęzi  jego węzłów podrzędnych (recurse = true)
            /// </summary>
            internal bool GetIncludeHidden() { return _recurse; }

            public override bool Equals(object obj)
            {
                CacheKey item = obj as CacheKey;
                if (item != null)
                {
                    return (item.GetNodes() == this.GetNodes()) && (item.GetFieldName() == this.GetFieldName()) && (item.GetIncludeHidden() == this.GetIncludeHidden());
                }
                return false;
            }

            public override int GetHashCode()
            {
                // XOR of the parts. The 17 and 1 keep the two recurse variants of the same nodes
                // and field in different hashes.
                return _nodes.GetHashCode() ^ _fieldName.GetHashCode() ^ (_recurse ? 17 : 1);
            }
        }

        // Struktura pozwalająca przechowywać podsumowanie
        internal class SummaryValue
        {
            private readonly SummaryItemType _type;
            private readonly object _value;

            internal SummaryValue(SummaryItemType type, object value)
            {
                _type = type;
                _value = value;
            }

            internal SummaryItemType Type { get { return _type; } }
            internal object Value { get { return _value; } }


            public override bool Equals(object obj)
            {
                SummaryValue item = obj as SummaryValue;
                if (item != null)
                {
                    return (item.Type == this.Type) && Object.Equals(this.Value, item.Value);
                }
                return false;
            }

            public override int GetHashCode()
            {
                // A null value hashes by type alone. This stays consistent with Equals, which
                // treats two nulls of one type as equal.
                return _value == null ? _type.GetHashCode() : _value.GetHashCode() ^ _type.GetHashCode();
            }
        }

        /// <summary>
        /// Two null keys are never equal here. Dictionary keys are never null, so this only matters
        /// for direct calls.
        /// </summary>
        internal class KeyComparer : IEqualityComparer<CacheKey>
        {
            public bool Equals(CacheKey x, CacheKey y)
            {
                if (x != null && y != null)
                    return x.Equals(y);
                return false;
            }

            public int GetHashCode(CacheKey obj)
            {
                return obj.GetHashCode();
            }
        }
    }
    
}
