using System;
using System.Threading;
using Microsoft.Win32;

namespace Optima.Common.Date
{
    /// <summary>
    /// Obserwator zmienej daty systemu Windows
    /// </summary>
    public class DateTimeChangeWatcher : IDisposable
    {
        /// <summary>
        /// May be null; Action() then does nothing, and the timer and event subscription still run.
        /// </summary>
        private readonly Action m_action;
        private readonly Timer m_timer;
        /// <summary>
        /// This is one day of elapsed time. After a clock change, only the TimeChanged handler
        /// lines the timer up with midnight again.
        /// </summary>
        private static readonly TimeSpan m_period = new TimeSpan(1, 0, 0, 0);

        /// <summary>
        /// Inicjalizuje nowe wystąpienie klasy DateTimeChangeWatcher
        /// </summary>
        /// <param name="action">Akcja wykonywana na zdarzeniu zmiany daty systemu</param>
        public DateTimeChangeWatcher(Action action)
        {
            m_action = action;
            // System.Threading.Timer runs its callback on a thread-pool thread, so m_action must
            // not touch UI objects directly.
            m_timer = new Timer(Timer_Elapsed, null, GetDueTime(), m_period);            
            SystemEvents.TimeChanged += SystemEvents_TimeChanged;
        }
 
        /// <summary>
        /// Pobiera czas do kolejnego okresu biezacego dnia z miernikiem rozszerzonym o 10ms
        /// </summary>
        private static TimeSpan GetDueTime()
        {
            // Aiming 10 ms past midnight means the callback already sees the new date. Called at
            // 23:59:59.990, the due time is 20 ms.
            var tomorrowExtended = DateTime.Today.AddDays(1).AddMilliseconds(10);     // Jutro z 10ms
            var dueTime = tomorrowExtended - DateTime.Now;                      // do nast. dnia z miernikiem        
            return dueTime;
        }

        /// <summary>
        /// Zdarzenie zmiany daty systemu
        /// </summary>
        private void SystemEvents_TimeChanged(object sender, EventArgs e)
        {
            // ponowne ustawienie miernika wraz ze zmiana daty systemu
            m_timer.Change(GetDueTime(), m_period);
            // Runs after any clock adjustment, even one that leaves the date unchanged.
            Action();
        }


        /// <summary>
        /// Wykonuje akcje po okreslonym czasie
        /// </summary>
        private void Action()
        {
            if (m_action != null)
                m_action();
        }

        /// <summary>
        /// Zdarzenie okresowego miernika po którym można wykonać daną akcję
        /// </summary>
        private void Timer_Elapsed(object state)
        {
            Action();
        }

        /// <summary>
        /// Zwalnia pakiety zajmowane przez DateTimeChangeWatcher
        /// </summary>
        public void Dispose()
        {
            m_timer.Dispose();
            // SystemEvents is static and keeps this instance reachable through the handler until
            // it is unsubscribed here.
            SystemEvents.TimeChanged -= SystemEvents_TimeChanged;
        }
    }
}
