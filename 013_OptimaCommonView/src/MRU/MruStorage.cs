/*
 * Holds per-context statistics and turns them into ranked lists in Items, rebuilding a context's
 * list on every Initialize or AddItem so that Items stays current.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Optima.Common.View.MRU
{
    internal class MruStorage
    {
        private readonly IDictionary<MruContext, MruContextStorage> m_Contexts;
        private readonly MruDictionary m_Items;

        public MruDictionary Items
        {
            get { return m_Items; }
        }

        public void Initialize(MruContext context)
        {
            if (!m_Contexts.ContainsKey(context))
            {
                m_Contexts[context] = new MruContextStorage(context);
            }
            Recalculate(context);
        }

        public void AddItem(MruContext context, DateTime date, string wartosc, int statystyka)
        {
            if (!m_Contexts.ContainsKey(context))
            {
                m_Contexts[context] = new MruContextStorage(context);
            }
            m_Contexts[context].AddItem(date, wartosc, statystyka);
            Recalculate(context);
        }

        /// <summary>
        /// Returns a context's date groups dated on or after d; it throws for a context that was
        /// never initialized or added.
        /// </summary>
        public MruStorageByDateGroup[] GetData(MruContext kind, DateTime d)
        {
            return m_Contexts[kind].ByDate.Where(data => data.Date >= d).ToArray();
        }

        /// <summary>
        /// A value's score is the sum of count / (whole weeks of age + 1) over its dates. Example:
        /// 3 uses ten days ago give 3/2 = 1.5 and 2 uses today give 2, for a score of 3.5. Higher
        /// scores come first, and equal scores are ordered by the value string.
        /// </summary>
        private void Recalculate(MruContext context)
        {
            IDictionary<string, double> pairs = new Dictionary<string, double>();
            foreach (var valueGroup in m_Contexts[context].ByValue)
            {
                double weight = 0;
                foreach (var pair in valueGroup)
                {
                    DateTime date = pair.Key;
                    int count = pair.Value;
                    TimeSpan age = DateTime.Today - date;
                    int weeks = age.Days / 7;
                    weight += (double)count / (weeks + 1);
                }
                pairs[valueGroup.Value] = weight;
            }

            var items = pairs.OrderByDescending(pair => pair.Value).ThenBy(pair => pair.Key).Select(pair => pair.Key).ToList();
            m_Items[context] = items;
        }

        public MruStorage()
        {
            m_Contexts = new Dictionary<MruContext, MruContextStorage>();
            m_Items = new MruDictionary();
        }
    }
}
