/*
 * Counts per date for a single value: AddStatistic sums repeated dates, so adding 1 for today
 * twice gives 2, and each date keeps its own count for the weekly weighting.
 */
using System;
using System.Collections.Generic;

namespace Optima.Common.View.MRU
{
    internal class MruStorageByValueGroup : Dictionary<DateTime, int>
    {
        private readonly string m_Value;

        public MruStorageByValueGroup(string value)
        {
            m_Value = value;
        }

        public string Value
        {
            get { return m_Value; }
        }

        public void AddStatistic(DateTime date, int statystyka)
        {
            if (!ContainsKey(date))
            {
                this[date] = statystyka;
                return;
            }
            this[date] += statystyka;
        }
    }
}
