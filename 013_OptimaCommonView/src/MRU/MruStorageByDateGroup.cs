/*
 * Counts per value for a single date: AddStatistic starts a value at statystyka and adds to it on
 * later calls, so 2 then 3 gives 5.
 */
using System;
using System.Collections.Generic;

namespace Optima.Common.View.MRU
{
    internal class MruStorageByDateGroup : Dictionary<string, int>
    {
        private readonly System.DateTime m_Date;

        public MruStorageByDateGroup(System.DateTime date)
        {
            m_Date = date;
        }

        public System.DateTime Date
        {
            get { return m_Date; }
        }

        public void AddStatistic(string wartosc, int statystyka)
        {
            if (!ContainsKey(wartosc))
            {
                this[wartosc] = statystyka;
                return;
            }
            this[wartosc] += statystyka;
        }
    }
}
