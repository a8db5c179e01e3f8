/*
 * Indexes one context's statistics by date: each date maps to a group of value counts, which
 * AddItem creates on first use and MruStorage.GetData enumerates for persisting.
 */
using System.Collections;
using System.Collections.Generic;

namespace Optima.Common.View.MRU
{
    internal class MruStorageByDate : IEnumerable<MruStorageByDateGroup>, IEnumerable
    {
        private readonly IDictionary<System.DateTime, MruStorageByDateGroup> m_Groups;

        public MruStorageByDateGroup this[System.DateTime date]
        {
            // Reading a date that has no group throws, as with any Dictionary lookup.
            get { return m_Groups[date]; }
            set { m_Groups[date] = value; }
        }

        public void AddItem(System.DateTime date, string wartosc, int statystyka)
        {
            // A new date gets its own group, and an existing group adds the count to what it
            // already holds.
            if (!m_Groups.ContainsKey(date))
            {
                m_Groups[date] = new MruStorageByDateGroup(date);
            }
            m_Groups[date].AddStatistic(wartosc, statystyka);
        }

        public IEnumerator<MruStorageByDateGroup> GetEnumerator()
        {
            return m_Groups.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public MruStorageByDate()
        {
            m_Groups = new Dictionary<System.DateTime, MruStorageByDateGroup>();
        }
    }
}
