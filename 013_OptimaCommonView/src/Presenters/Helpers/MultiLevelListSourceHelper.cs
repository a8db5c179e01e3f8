/*
 * Turns a flat, ordered sequence of items with level numbers into proxies that hold their parent's
 * key in Tag and, optionally, a key of their own in Tag2. A stack keeps the keys of the current
 * ancestor chain. A level-1 item clears it, a deeper item takes the top as its parent, and going
 * back to a shallower level pops down to the right ancestor. Items without a positive int key get
 * generated keys that count down from -1.
 */
using Optima.Common.Logic;
using Optima.Common.Proxy;
using System;
using System.Collections;
using System.Collections.Generic;
using Optima.Common.Helpers;

namespace Optima.Common.View.Presenters.Helpers
{
    /// <summary>
    /// Helper wyliczania hierarchii dla wyświetlania w ośrodkach wielopoziomowych
    /// </summary>
    public class MultiLevelListSourceHelper
    {
        private OptimaContext context;

        public MultiLevelListSourceHelper(OptimaContext context)
        {
            this.context = context;
        }

        public MultiLevelListSource CreateMultiLevelListSource(IEnumerable source, string keyProperty,
            string levelProperty)
        {
            return CreateMultiLevelListSource(source, keyProperty, levelProperty, false);
        }

        public MultiLevelListSource CreateMultiLevelListSource(IEnumerable source,
            string keyProperty,
            string levelProperty, bool generateKeys)
        {
            MultiLevelListSource result = new MultiLevelListSource(generateKeys);
            Stack<object> unparsed = new Stack<object>();
            int prevLevel = 1;
            int keyCounter = 0;
            foreach (object o in source)
            {
                var proxyItem = (IProxy)context.ProxyProvider.NewProxy(o);
                object key = o.GetProperty(keyProperty);
                // The level property must hold a boxed int, or the cast throws
                // InvalidCastException.
                int level = (int)o.GetProperty(levelProperty);

                if (level < 1)
                {
                    throw new ArgumentOutOfRangeException("source", level, "No source item level can be less than 1.");
                }

                if (level == 1)
                {
                    // element o poziomie 1 nie ma żadnego wcześniejszego parenta
                    AddItemHierarchyParams(proxyItem, key, null, generateKeys, ref keyCounter);
                    unparsed.Clear();
                }
                else
                {
                    // Each item may be at most one level deeper than the one before it, so levels
                    // 1 then 3 throw.
                    if (level > prevLevel + 1)
                    {
                        throw new ArgumentException("Invalid level hierarchy in data source.", "source");
                    }

                    // zdejmuj ze stosu aby dojść do właściwiego przodka
                    if (level <= prevLevel)
                    {
                        // Pops prevLevel - level + 1 keys. For example, after A(1), B(2) and C(3)
                        // the stack is [A, B, C], and a following D(2) pops C and B, leaving A as
                        // its parent.
                        for (int i = 0; i <= prevLevel - level; i++)
                        {
                            unparsed.Pop();
                        }
                    }

                    AddItemHierarchyParams(proxyItem, key, unparsed.Peek(), generateKeys, ref keyCounter);
                }

                // With generateKeys, Tag2 is always set, so children refer to the own or generated
                // key. Otherwise they refer to the raw key.
                if (generateKeys && proxyItem.Tag2 != null)
                {
                    unparsed.Push(proxyItem.Tag2);
                }
                else
                {
                    unparsed.Push(key);
                }

                prevLevel = level;
                result.Add(proxyItem);
            }

            return result;
        }

        private void AddItemHierarchyParams(IProxy item, object key, object parentKey, bool generateKeys, ref int uniqueKeyNumber)
        {
            item.Tag = parentKey;
            if (generateKeys)
            {
                var intKey = key as int?;
                int currentKey;
                if (intKey == null || intKey.Value <= 0)
                {
                    // The counter is shared across the whole run through ref, so the first item
                    // without a key gets -1, the next -2, and so on.
                    currentKey = --uniqueKeyNumber;
                }
                else
                {
                    currentKey = intKey.Value;
                }

                item.Tag2 = currentKey;
            }
        }
    }
}
