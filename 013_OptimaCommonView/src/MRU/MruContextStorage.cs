/*
 * Keeps the statistics of one MRU context in two parallel indexes, one grouped by date and one
 * grouped by value, so both views hold the same entries.
 */
using System;

namespace Optima.Common.View.MRU
{
    internal class MruContextStorage
    {
        private readonly MruContext m_Context;
        private readonly MruStorageByDate m_ByDate;
        private readonly MruStorageByValue m_ByValue;

        public MruContextStorage(MruContext context)
        {
            m_ByDate = new MruStorageByDate();
            m_ByValue = new MruStorageByValue();
            m_Context = context;
        }

        public MruContext Context
        {
            get { return m_Context; }
        }

        public MruStorageByDate ByDate
        {
            get { return m_ByDate; }
        }

        public MruStorageByValue ByValue
        {
            get { return m_ByValue; }
        }

        /// <summary>
        /// Feeds the same entry to both indexes, and each one adds statystyka to any count already
        /// stored for that date and value.
        /// </summary>
        public void AddItem(DateTime date, string wartosc, int statystyka)
        {
            ByDate.AddItem(date, wartosc, statystyka);
            ByValue.AddItem(date, wartosc, statystyka);
        }
    }
}
