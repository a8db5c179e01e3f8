/*
 * Drives the live progress window for an IProgressLog: it subscribes to the log's events to
 * refresh rows, labels, title and operation text, and a one-second timer refreshes the elapsed
 * time. Closing is refused while the log runs; the user is asked to stop it instead, and the
 * window only closes once the log raises ProgressStopped. After the window closes, the presenter
 * unsubscribes and, if no overview will be shown, tells the log its views are closed.
 */
using System;
using System.ComponentModel;
using System.Threading;

using Optima.Common.View;
using Optima.Common.Helpers;
using Optima.Common.Logic.Log;
using Optima.Common.View.Presenters;

namespace Optima.Common.View.Log
{
    public class LogProgressPresenter : LogPresenter<ILogProgressView>
    {
        #region Fields

        private IProgressLog _progressLog;
        private bool _logEnded = false;
        private bool _viewClosed = false;
        private Timer _timer = null;

        #endregion

        #region Constructors

        public LogProgressPresenter(ILogProgressView progressView)
            : base(progressView)
        {

        }
        #endregion

        #region Protected methods

        protected override void OnLoad()
        {
            View.Shown += new EventHandler(View_Shown);
        }

        protected override void OnLogChanged()
        {
            // ProgressLog is assigned first so SetProgressLogUserClose and the event handlers use
            // the new log before the base loads its events.
            ProgressLog = View.Log as IProgressLog;
            SetOperation();
            SetProgressLogUserClose();
            View.AttatchProgress();
            base.OnLogChanged();
            // The timer callback runs on a thread-pool thread; the first tick comes after 1000 ms
            // and then every 1000 ms.
            _timer = new Timer(Timer_Elapsed);
            RefreshTimer();
        }

        private void RefreshTimer()
        {
            _timer.Change(1000, 1000); // jednak było ustawiane co 1000
        }

        private void StopTimer()
        {
            // Due time and period of -1 (Timeout.Infinite) halt the timer without disposing it, so
            // RefreshTimer can restart it.
            _timer.Change(-1, -1);
        }

        void Timer_Elapsed(object state)
        {
            View.RefreshTime();
        }

        protected IProgressLog ProgressLog
        {
            get { return _progressLog; }
            set
            {
                // Assigning the same log again changes nothing; switching logs unsubscribes the
                // old one first so no handler is attached twice.
                if (_progressLog != value)
                {
                    if (_progressLog != null)
                        UnloadProgressLog();

                    _progressLog = value;

                    if (_progressLog != null)
                        LoadProgressLog();
                }
            }
        }

        private void LoadProgressLog()
        {
            _progressLog.LevelClosed += ProgressLog_LevelClosed;
            _progressLog.ProgressStopped += new EventHandler(ProgressLog_ProgressStopped);
            _progressLog.OperationDescriptionChanged += new EventHandler(ProgressLog_OperationDescriptionChanged);
            _progressLog.TitleChanged += new EventHandler(ProgressLog_TitleChanged);
            _progressLog.AppendedEvent += new EventHandler<EventChangedEventArgs>(ProgressLog_AppendedEvent);
            _progressLog.Refresh += new EventHandler(ProgressLog_Refresh);
        }

        private void UnloadProgressLog()
        {
            _progressLog.LevelClosed -= ProgressLog_LevelClosed;
            _progressLog.AppendedEvent -= ProgressLog_AppendedEvent;
            _progressLog.ProgressStopped -= ProgressLog_ProgressStopped;
            _progressLog.OperationDescriptionChanged -= ProgressLog_OperationDescriptionChanged;
            _progressLog.TitleChanged -= ProgressLog_TitleChanged;
            _progressLog.Refresh -= ProgressLog_Refresh;
        }

        void ProgressLog_TitleChanged(object sender, EventArgs e)
        {
            SetTitle();
        }

        void ProgressLog_OperationDescriptionChanged(object sender, EventArgs e)
        {
            SetOperation();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            // While the log has not ended every close attempt is cancelled, and the stop question
            // is asked only if no stop was requested yet. The window really closes later through
            // LogEnded, once ProgressStopped arrives and _logEnded lets OnClosing pass.
            if (_logEnded == false)
            {
                var log = ProgressLog;

                if (!log.StopRequested)
                    PerformStopLog();

                e.Cancel = true;
            }
        }

        /// <summary>
        /// Metoda przerywa dziennik, pytając uprzednio użytkownika o potwierdzenie.
        /// </summary>
        private void PerformStopLog()
        {
            if (!_progressLog.IsEnded)
            {
                bool stopLog = false;
                // RequestingStop stays true only while the question is open; finally clears it
                // even if AskStop throws.
                _progressLog.RequestingStop = true;
                try 
                { 
                    StopTimer();    //"zatrzymuje" odswieżanie czasu, ale nie ma znaczenia, bo powinien zaraz się to zakończyć.
                    stopLog = View.AskStop();
                }
                finally
                {
                    _progressLog.RequestingStop = false;
                    // Yes requests the stop and puts the view in its stopping state; No resumes
                    // the time refresh.
                    if (stopLog)
                    {
                        _progressLog.RequestStop();
                        View.Stopping();
                    }
                    else
                    {
                        RefreshTimer(); //można jeszcze wrócić do obserwacji.
                    }
                }
            }
        }

        protected override void OnClosed()
        {
            // Order: timer disposed, handlers removed, then the closed flag set so a later
            // LogEnded does not close the view again.
            StopRefreshTimerWithDispose();

            base.OnClosed();
            UnloadProgressLog();

            _viewClosed = true;

            // If an overview will follow, LogOverviewPresenter.OnClosed reports OnViewsClosed
            // instead.
            if (!Context.LogManager.ShouldShowOverview(View.Log))
                ProgressLog.OnViewsClosed();
        }

        private void StopRefreshTimerWithDispose()
        {
            if (null != _timer)
            {
                _timer.Dispose();
                _timer = null;
            }
        }

        protected override void LoadEvents(ILog log)
        {
            // OnlyNewestLogEntries is always false, so the base path that loads all events is the
            // one taken.
            if (OnlyNewestLogEntries)
                View.Events = ((IProgressLog)log).NewestLoggedEvents;
            else
                base.LoadEvents(log);
        }

        void ProgressLog_AppendedEvent(object sender, EventChangedEventArgs e)
        {
            if (OnlyNewestLogEntries)
                _progressLog.UpdateNewestLoggedEvents();

            View.RefreshDataSource(e.EventObject, false);

            SetLabels();
        }

        void SetOperation()
        {
            View.RefreshOperation();
        }

        void SetProgressLogUserClose()
        {
            View.AllowUserClose = _progressLog.AllowStop;
        }

        void ProgressLog_ProgressStopped(object sender, EventArgs e)
        {
            LogEnded();
        }

        void LogEnded()
        {
            // The flag is set before Close so OnClosing no longer cancels; Close is skipped if the
            // view already closed.
            _logEnded = true;

            if (_viewClosed == false)
                View.Close();
        }

        void ProgressLog_LevelClosed(object sender, EventChangedEventArgs e)
        {
            View.RefreshDataSource(_progressLog.LatestChangedEvent, true);

            SetLabels();
        }

        void View_Shown(object sender, EventArgs e)
        {
            if (ProgressLog != null)
            {
                ProgressLog.LogProgressLocation = View.Location;
                // Covers a log that ended before the window was shown: the window closes right
                // away instead of calling OnShown.
                if (_logEnded == false && _progressLog.IsEnded)
                    LogEnded();
                else
                    ProgressLog.OnShown();
            }
        }

        void ProgressLog_Refresh(object sender, EventArgs e)
        {
            View.Refresh();
        }
        #endregion

        #region Public properties

        public bool OnlyNewestLogEntries { get { return false; } }

        #endregion
    }
}
