/*
 * Creates and shows logs, wait windows and progress views. StartWait overloads return an IWait
 * that OpenWait accepts, while StartOpenWait overloads return nothing and may take an
 * AdviseException handler. Start and StartParallel return an ILog that OpenProgress and
 * OpenOverview can display. ShouldShowOverview answers for a log or a progress, and ExportToFile
 * writes a log to a path.
 */
using System;
using System.Threading;

namespace Optima.Common.Logic.Log
{
    public interface ILogManager
    {
        IWait StartWait(string text, Action waitAction);
        /// <summary>
        /// The overloads differ by their thread choice: a LogAdviseThreading value here, a
        /// System.Threading ApartmentState in the next.
        /// </summary>
        IWait StartWait(string text, Action waitAction, LogAdviseThreading logAdviseThreading);
        IWait StartWait(string text, Action waitAction, ApartmentState apartmentState);

        void OpenWait(IWait wait);

        void StartOpenWait(string text, Action waitAction, EventHandler<AdviseExceptionEventArgs> adviseExceptionHandler);
        void StartOpenWait(string text, Action waitAction, EventHandler<AdviseExceptionEventArgs> adviseExceptionHandler,
            LogAdviseThreading logAdviseThreading);
        void StartOpenWait(string text, Action waitAction, LogAdviseThreading logAdviseThreading);
        void StartOpenWait(string text, Action waitAction);
        void StartOpenWait(string text, Action waitAction, EventHandler<AdviseExceptionEventArgs> adviseExceptionHandler,
            ApartmentState apartmentState);
        void StartOpenWait(string text, Action waitAction, ApartmentState apartmentState);


        /// <summary>
        /// parentView is typed object, so any window object compiles here.
        /// </summary>
        void OpenProgress(ILog log, object parentView);
        void OpenProgress(ILog log, object parentView, OpenProgressOptions options);
        void OpenProgress(IProgressEvents progress);
        void OpenProgress(IProgressEvents progress, object parentView);
        void OpenOverview(ILog log);
        void OpenOverview(ILog log, object parentView);
        void OpenOverview(ILog log, object parentView, bool forceShowOverwiew);
        void OpenOverview(IProgressEvents progress, bool forceShowOverwiew);
        void OpenOverview(IProgressEvents progress);

        ILog Start(string title);
        ILog Start(OptimaMessageId optimaMessageId, params MessageParameter[] messageParameters);
        ILog Start(string title, LogLevel logLevel);
        /// <summary>
        /// T comes from ParallelLogParameters&lt;T&gt; and is inferred from the argument.
        /// </summary>
        ILog StartParallel<T>(ParallelLogParameters<T> parameters);

        IProgressEvents StartProgressEvents();

        bool ShouldShowOverview(ILog log);
        bool ShouldShowOverview(IProgressEvents progress);
        void ExportToFile(ILog log, string filePath);
    }
}
