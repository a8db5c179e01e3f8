/*
 * Contracts for a nested operation log. Entries go in through Append overloads, levels open and
 * close around stages, and events are counted by type. Progress bars, stop state and timing are
 * read back from the log. ILogBase carries the events and end state common to log-like objects,
 * and ILogBase<T> adds Advise, whose action takes the concrete log type.
 */
using Optima.Common.Logic.Messages;
using System;
using System.ComponentModel;
using System.Threading.Tasks;

namespace Optima.Common.Logic.Log
{
    public interface ILog : ILogBase<ILog>
    {
        bool Append(int type, string description);
        bool Append(int type, OptimaMessageId optimaMessageId, params MessageParameter[] messageParameters);
        bool Append(EventType type, string description);
        bool Append(EventType type, OptimaMessageId optimaMessageId, params MessageParameter[] messageParameters);
        bool Append(OptimaMessageId optimaMessageId, params MessageParameter[] messageParameters);
        bool Append(OptimaMessage optimaMessage);
        bool Append(Exception ex);
        /// <summary>
        /// Only this Append overload takes a per-entry detail level.
        /// </summary>
        bool Append(EventType type, string description, int detailLevel);

        int DetailLevel { get; set; }
        int CurrentLevel { get; }
        EventType Status { get; }
        bool OpenLevel(string description);
        bool OpenLevel(OptimaMessageId optimaMessageId, params MessageParameter[] messageParameters);
        void Stop();
        bool CloseLevel();
        bool CloseLevel(LogCloseLevelType type);
        /// <summary>
        /// resultLevel is optional and defaults to 0.
        /// </summary>
        bool CloseLevels(LogCloseLevelType type, int resultLevel = 0);
        int EventCount(params EventType[] types);
        int EventCount();
        string Title { get; }
        string OriginalTitle { get; }
        string OperationDescription { get; set; }
        BindingList<Event> LoggedEvents { get; }
        Event LatestChangedEvent { get; }
        TimeSpan LogTime { get; }
        string LogTimeText { get; }
        bool RefreshProgress();
        IProgress LargeProgress { get; }
        IProgress SmallProgress { get; }
        bool StopRequested { get; }
        bool AllowStop { get; set; }
        /// <summary>
        /// Unlike the inherited one-argument Advise, this overload takes a LogAdviseThreading
        /// value: MultiThread (0) or SingleThread (1), whichever alias names it.
        /// </summary>
        void Advise(Action<ILog> action, LogAdviseThreading logAdviseThreading);
        LogLevel LogLevel { get; }
        bool LogIntoAppLog { get; set; }
        event EventHandler Closing;
        Task LogWritingAvailableAsync();
    }

    public interface ILogBase
    {
        event EventHandler Stopped;
        event EventHandler ViewsClosed;
        event EventHandler AdviseStart;
        event EventHandler<AdviseExceptionEventArgs> AdviseException;
        bool IsEnded { get; }
        ILog InnerLog { get; }
    }

    /// <summary>
    /// The constraint T : ILogBase&lt;T&gt; makes T the implementing type itself, as in ILog :
    /// ILogBase&lt;ILog&gt;, so ILog's inherited Advise takes an Action&lt;ILog&gt;.
    /// </summary>
    public interface ILogBase<T> : ILogBase where T : ILogBase<T>
    {
        void Advise(Action<T> action);
    }
}
