/*
 * Indexes one context's statistics by value: each value maps to a group of per-date counts, which
 * MruStorage.Recalculate walks to score and rank the values.
 */
using System.Collections;
using System.Collections.Generic;

namespace Optima.Common.View.MRU
{
    internal class MruStorageByValue : IEnumerable<MruStorageByValueGroup>, IEnumerable
    {
        private readonly IDictionary<string, MruStorageByValueGroup> m_Groups;

        public MruStorageByValueGroup this[string wartosc]
        {
            // Reading a value that has no group throws, as with any Dictionary lookup.
            get { return m_Groups[wartosc]; }
            set { m_Groups[wartosc] = value; }
        }

        public void AddItem(System.DateTime date, string wartosc, int statystyka)
        {
            // The value string is the key under the default comparer, so entries that differ only
            // in case stay in separate groups.
            if (!m_Groups.ContainsKey(wartosc))
            {
                m_Groups[wartosc] = new MruStorageByValueGroup(wartosc);
            }
            m_Groups[wartosc].AddStatistic(date, statystyka);
        }

        public IEnumerator<MruStorageByValueGroup> GetEnumerator()
        {
            return m_Groups.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public MruStorageByValue()
        {
            m_Groups = new Dictionary<string, MruStorageByValueGroup>();
        }
    }
}
