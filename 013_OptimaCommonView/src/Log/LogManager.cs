/*
 * Central entry point for log-related UI: creates Log objects whose detail level comes from the
 * logged-in operator's settings, runs work behind wait or progress windows, and decides when the
 * log overview window appears. Wait and progress windows are built by the view factory.
 * OpenProgress hands the log to the progress view, then opens the overview either after a modal
 * show returns or from the ViewClosed handler of a non-modal view. ShouldShowOverview and the
 * export filter both depend on the operator's log level, with defaults when nobody is logged in.
 * IProgressEvents arguments are unwrapped by casting to COMProgress and reading its Log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Resources;
using System.Threading;
using Optima.Common.View;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.Logic.Log;
using Optima.Common.Multithreading;

namespace Optima.Common.View.Log
{
    public class LogManager : ILogManager
    {
        private readonly IViewFactory _viewFactory;
        private readonly OptimaContext _context;
        /// <summary>
        /// Maps each event type to the localized text written in the type column of exported files;
        /// filled once by the static constructor.
        /// </summary>
        private static readonly Dictionary<EventType, string> EventImageKeys;

        public LogManager(IViewFactory viewFactory, OptimaContext context)
        {
            _viewFactory = viewFactory;
            _context = context;
        }

        #region Wait

        /// <summary>
        /// Without extra arguments the wait uses pool threading and an STA apartment, through the
        /// overload that takes the threading mode.
        /// </summary>
        public IWait StartWait(string text, Action waitAction)
        {
            return StartWait(text, waitAction, LogAdviseThreading.Pool);
        }

        public IWait StartWait(string text, Action waitAction, ApartmentState apartmentState)
        {
            return CreateWait(text, waitAction, LogAdviseThreading.Pool, apartmentState);
        }

        public IWait StartWait(string text, Action waitAction, LogAdviseThreading logAdviseThreading)
        {
            return CreateWait(text, waitAction, logAdviseThreading, ApartmentState.STA);
        }

        private IWait CreateWait(string text, Action waitAction, LogAdviseThreading logAdviseThreading, ApartmentState apartmentState)
        {
            return new Wait(text, waitAction, _context.MainThreadInvoker, logAdviseThreading, apartmentState, _context);
        }

        public void OpenWait(IWait wait)
        {
            // A wait that is already closed is not shown; otherwise the dialog is shown and
            // disposed by the using block once ShowDialog returns.
            if (wait.IsClosed == false)
            {
                using (IWaitView view = (IWaitView)_viewFactory.CreateView(ViewId.ExternalLogWait))
                {
                    view.Wait = wait;    
                    view.ShowDialog();
                }
            }
        }

        public void StartOpenWait(string text, Action waitAction, EventHandler<AdviseExceptionEventArgs> adviseExceptionHandler)
        {
            IWait wait = StartWait(text, waitAction);
            StartOpenWait(adviseExceptionHandler, wait);
        }

        /// <summary>
        /// The handler, when given, is subscribed before OpenWait shows the dialog; a null handler
        /// leaves AdviseException unsubscribed.
        /// </summary>
        private void StartOpenWait(EventHandler<AdviseExceptionEventArgs> adviseExceptionHandler, IWait wait)
        {
            if (adviseExceptionHandler != null)
                wait.AdviseException += adviseExceptionHandler;

            OpenWait(wait);
        }

        public void StartOpenWait(string text, Action waitAction, EventHandler<AdviseExceptionEventArgs> adviseExceptionHandler, LogAdviseThreading logAdviseThreading)
        {
            IWait wait = StartWait(text, waitAction, logAdviseThreading);
            StartOpenWait(adviseExceptionHandler, wait);
        }

        public void StartOpenWait(string text, Action waitAction, EventHandler<AdviseExceptionEventArgs> adviseExceptionHandler, ApartmentState apartmentState)
        {
            IWait wait = CreateWait(text, waitAction, LogAdviseThreading.Pool, apartmentState);
            StartOpenWait(adviseExceptionHandler, wait);
        }

        public void StartOpenWait(string text, Action waitAction, ApartmentState apartmentState)
        {
            StartOpenWait(text, waitAction, null, apartmentState);
        }

        public void StartOpenWait(string text, Action waitAction)
        {
            StartOpenWait(text, waitAction, null);
        }

        public void StartOpenWait(string text, Action waitAction, LogAdviseThreading logAdviseThreading)
        {
            StartOpenWait(text, waitAction, null, logAdviseThreading);
        }

        #endregion

        #region Progress

        public void OpenProgress(ILog log, object parentView)
        {
            OpenProgress(log, parentView, OpenProgressOptions.LogProgressOpenModalNoOverviewOnSuccess);
        }

        public void OpenProgress(ILog log, object parentView, OpenProgressOptions options)
        {
            ILogProgressView progress = (ILogProgressView)_viewFactory.CreateView(ViewId.ExternalLogProgress);
            progress.Options = options;
            // AllowStop is set before the log is assigned, so
            // LogProgressPresenter.SetProgressLogUserClose, which runs when the log changes, reads
            // the final value for View.AllowUserClose.
            log.AllowStop = EnumHelper.ContainsFlag(options, OpenProgressOptions.Stoppable);
            progress.Log = log;
            IView owner = parentView as IView;

            // Closing a non-modal progress view is what triggers the overview; modal views get it
            // after the show call below instead.
            EventHandler _ViewClosedHandler = (o2, e2) =>
            {
                if (progress.Modal == false)
                    OpenOverviewAfterProgress(options, log, owner);
            };

            progress.ViewClosed += _ViewClosedHandler;

            // Removing and re-adding keeps a single subscription but moves it to the end of the
            // ViewClosed invocation list, so it runs after handlers attached before the window was
            // shown.
            progress.Shown += delegate
            {
                progress.ViewClosed -= _ViewClosedHandler;
                progress.ViewClosed += _ViewClosedHandler;
            };

            // With an owner, the Modal flag picks ShowModalDialog over ShowModal; without an owner
            // both cases use ShowDialog.
            if (EnumHelper.ContainsFlag(options, OpenProgressOptions.Modal))
            {
                // będzie modal
                if (owner == null)
                {
                    progress.ShowDialog();
                }
                else
                {
                    progress.ShowModalDialog(owner);
                }
            }
            else
            {
                // niemodal
                if (owner == null)
                {
                    progress.ShowDialog();
                }
                else
                {
                    progress.ShowModal(owner);
                }
            }

            // For a view that ends up modal the overview opens here, after the show call returns;
            // disposal is queued on the main thread through BeginInvoke, so it runs later rather
            // than inside this call.
            if (progress.Modal)
            {
                OpenOverviewAfterProgress(options, log, owner);

                _context.MainThreadInvoker.BeginInvoke(new Action(progress.Dispose));
            }
        }

        private void OpenOverviewAfterProgress(OpenProgressOptions options, ILog log, IView owner)
        {
            if (EnumHelper.ContainsFlag(options, OpenProgressOptions.WithOverview))
            {
                // The force argument comes from the same options, so when it is true the overview
                // appears even if ShouldShowOverview would reject the log.
                OpenOverview(log, owner, EnumHelper.ContainsFlag(options, OpenProgressOptions.WithOverview | OpenProgressOptions.OverviewOK));
            }
        }

        public void OpenProgress(IProgressEvents progress)
        {
            // The direct cast means any IProgressEvents that is not a COMProgress throws
            // InvalidCastException.
            OpenProgress(((COMProgress)progress).Log, null, OpenProgressOptions.LogProgressOpenModalNoOverviewOnSuccess);
        }

        public void OpenProgress(IProgressEvents progress, object parentView)
        {
            OpenProgress(((COMProgress)progress).Log, parentView, OpenProgressOptions.LogProgressOpenModalNoOverviewOnSuccess);
        }

        #endregion

        #region Overview

        public void OpenOverview(ILog log)
        {
            OpenOverview(log, null);
        }

        public void OpenOverview(ILog log, object parentView)
        {
            OpenOverview(log, parentView, false);
        }

        public void OpenOverview(ILog log, object parentView, bool forceShowOverwiew)
        {
            // A parentView that is not an IView is treated as no owner.
            IView owner = parentView as IView;

            if (ShouldShowOverview(log) || forceShowOverwiew)
            {
                var overview = (ILogOverviewView)_viewFactory.CreateView(ViewId.OverviewExternalLogView);
                overview.Log = log;
                // Without a visible owner the overview runs as a dialog and is disposed in finally
                // even if showing throws; with one it is shown modally against the owner and not
                // disposed by this method.
                if (owner == null || owner.Visible == false)
                {
                    try
                    {
                        overview.ShowDialog();
                    }
                    finally
                    {
                        overview.Dispose();
                    }
                }
                else
                {
                    overview.ShowModal(owner);
                }
            }
        }

        public void OpenOverview(IProgressEvents progress, bool forceShowOverwiew)
        {
            OpenOverview(((COMProgress)progress).Log, null, forceShowOverwiew);
        }

        public void OpenOverview(IProgressEvents progress)
        {
            OpenOverview(progress, false);
        }

        #endregion

        #region Messages

        /// <summary>
        /// The log's detail level is the operator's configured level (ProgressConfig), or Default
        /// with nobody logged in.
        /// </summary>
        public ILog Start(string title)
        {
            return new Log(title, _context.MainThreadInvoker, _context, ProgressConfig);
        }

        public ILog Start(string title, LogLevel logLevel)
        {
            return new Log(title, _context.MainThreadInvoker, _context, logLevel);
        }

        public ILog Start(OptimaMessageId optimaMessageId, params MessageParameter[] messageParameters)
        {
            // The title is the text the message manager builds for the message id and its
            // parameters.
            return new Log(_context.MessageManager.GetMessage(optimaMessageId, messageParameters).MessageText, _context.MainThreadInvoker, _context, ProgressConfig);
        }

        #endregion

        #region StartParallel

        /// <summary>
        /// Opens the progress window after the work is queued. Max equals the item count, so a
        /// progress value of one per finished item reaches 100%. MoveProgress is off, so the bar
        /// moves only when the progress value is advanced.
        /// </summary>
        public ILog StartParallel<T>(ParallelLogParameters<T> parameters)
        {
            ILog log = Start(parameters.LogTitle);
            log.LargeProgress.Min = 0;
            log.LargeProgress.Max = parameters.Items.Count;
            log.LargeProgress.MoveProgress = false;
            log.Append(EventType.Information, parameters.LogTitle);

            // Makes the log reachable by the tasks under the key "log", since CommonParameters is
            // passed on to ParallelTaskRunner.Run.
            parameters.CommonParameters.AddIfNotContains(new KeyValuePair<string, object>("log", log));

            log.Advise(delegate(ILog ol)
            {
                var taskRunner = new ParallelTaskRunner<T>(_context);
                // Task takes precedence over TaskWithSession; with neither set the advised action
                // does nothing.
                if (parameters.Task != null)
                {
                    taskRunner.Run(parameters.Task, parameters.Items, parameters.CommonParameters);
                }
                else if (parameters.TaskWithSession != null)
                {
                    taskRunner.Run(parameters.TaskWithSession, parameters.Items, parameters.CommonParameters);
                }
            },
                LogAdviseThreading.Pool
            );
            OpenProgress(log, parameters.ParentView, OpenProgressOptions.LogProgressOpenModal);

            return log;
        }

        #endregion

        #region StartProgressEvents

        public IProgressEvents StartProgressEvents()
        {
            // Start(string) always returns a Log, so the cast holds; the log title is empty.
            return new COMProgress((Log)Start(string.Empty), _context.MainThreadInvoker, _context);
        }

        #endregion

        #region ShouldShowOverview

        public bool ShouldShowOverview(ILog log)
        {
            // Without login data the level falls back to Default and the report mode to Automatic.
            var configuration = (_context.LoginData != null && _context.LoginData.Login != null) ? (LogLevel)_context.LoginData.Login.OperatorParam.KonfigProgressLoga : LogLevel.Default;
            var report = (_context.LoginData != null && _context.LoginData.Login != null) ? (ReportState)_context.LoginData.Login.OperatorParam.RaportProgressLoga : ReportState.Automatic;
            // ReportState.Always always shows the overview. Under Automatic, Default and Summary
            // show it on any error or warning, HighDetail only on errors, and every other level
            // never; any other report mode returns false. Example: Automatic, Summary, 0 errors
            // and 2 warnings gives true; the same log under HighDetail gives false.
            return report == ReportState.Always || (report == ReportState.Automatic && (((configuration == LogLevel.Default || configuration == LogLevel.Summary) && (log.EventCount(EventType.Error) > 0 || log.EventCount(EventType.Warning) > 0)) || (configuration == LogLevel.HighDetail && log.EventCount(EventType.Error) > 0)));
        }

        public bool ShouldShowOverview(IProgressEvents progress)
        {
            return ShouldShowOverview(((COMProgress)progress).Log);
        }

        #endregion


        public void ExportToFile(ILog log, string filePath)
        {
            // The operator level is read once for the whole export. StreamWriter(path) creates the
            // file or overwrites an existing one.
            LogLevel progressConfiguration = ProgressConfig;
            using (TextWriter writer = new StreamWriter(filePath))
            {
                foreach (Event eventObj in log.LoggedEvents)
                {
                    if (FilterEvent(eventObj, progressConfiguration))
                    {
                        ExportToFile(writer, eventObj);
                    }
                }

                writer.Flush();
            }
        }

        private LogLevel ProgressConfig => _context.LoginData != null && _context.LoginData.Login != null ? (LogLevel)_context.LoginData.Login.OperatorParam.KonfigProgressLoga : LogLevel.Default;

        /// <summary>
        /// Errors always pass, warnings pass when the level's enum value is below HighDetail, and
        /// anything else passes only under Default. Example: under Default every event passes
        /// (warnings and the rest reach the last branch if not earlier); under HighDetail only
        /// errors remain.
        /// </summary>
        public bool FilterEvent(Event eventObj, LogLevel progressConfig)
        {
            bool result;
            if (eventObj.Type == EventType.Error)
            {
                result = true;
            }
            else
            {
                if (eventObj.Type == EventType.Warning && progressConfig < LogLevel.HighDetail)
                {
                    result = true;
                }
                else
                    result = progressConfig == LogLevel.Default;
            }
            return result;
        }

        /// <summary>
        /// Writes one line per event in LogResources.LogFormat: id, type text, start time, one tab
        /// per depth level as indentation, description. Example: Depth 2 puts two tab characters
        /// before the description. A type missing from EventImageKeys makes the indexer throw
        /// KeyNotFoundException.
        /// </summary>
        private static void ExportToFile(TextWriter writer, Event eventObject)
        {
            writer.WriteLine(LogResources.LogFormat,
                             eventObject.ID,
                             EventImageKeys[eventObject.Type],
                             eventObject.StartTime.ToLongTimeString(),
                             new string('\t', eventObject.Depth),
                             eventObject.Description);
        }

        /// <summary>
        /// Builds the type-to-text map once for all instances, covering Error, Warning, Information
        /// and Group.
        /// </summary>
        static LogManager()
        {
            EventImageKeys = new Dictionary<EventType, string>
            {
                { EventType.Error, LogResources.ErrorText },
                { EventType.Warning, LogResources.WarningText },
                { EventType.Information, LogResources.InfoText },
                { EventType.Group, LogResources.GroupText }
            };
        }
    }
}
