// Stands in for the Windows Update Agent COM interop (Interop.WUApiLib): the update session and its history search.
// This machine has no Windows Update Agent, so the history it searches holds no entries.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Interop.WUApiLib
{
    public enum UpdateOperation
    {
        uoInstallation = 1,
        uoUninstallation = 2
    }

    public enum OperationResultCode
    {
        orcNotStarted = 0,
        orcInProgress = 1,
        orcSucceeded = 2,
        orcSucceededWithErrors = 3,
        orcFailed = 4,
        orcAborted = 5
    }

    public interface IUpdateHistoryEntry
    {
        UpdateOperation Operation { get; }
        OperationResultCode ResultCode { get; }
        DateTime Date { get; }
        string Title { get; }
    }

    public interface IUpdateHistoryEntryCollection : IEnumerable
    {
        int Count { get; }
        IUpdateHistoryEntry this[int index] { get; }
    }

    public interface IUpdateSearcher
    {
        int GetTotalHistoryCount();
        IUpdateHistoryEntryCollection QueryHistory(int startIndex, int count);
    }

    /// <summary>The update history: the entries the agent recorded (none on this machine).</summary>
    public class UpdateHistoryEntryCollection : IUpdateHistoryEntryCollection
    {
        private readonly List<IUpdateHistoryEntry> _entries;

        public UpdateHistoryEntryCollection(IEnumerable<IUpdateHistoryEntry> entries)
        {
            _entries = new List<IUpdateHistoryEntry>(entries);
        }

        public int Count => _entries.Count;

        public IUpdateHistoryEntry this[int index] => _entries[index];

        public IEnumerator GetEnumerator() => _entries.GetEnumerator();
    }

    public class UpdateSearcherClass : IUpdateSearcher
    {
        private readonly List<IUpdateHistoryEntry> _history = new List<IUpdateHistoryEntry>();

        public int GetTotalHistoryCount() => _history.Count;

        public IUpdateHistoryEntryCollection QueryHistory(int startIndex, int count)
        {
            if (startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException(startIndex < 0 ? nameof(startIndex) : nameof(count));
            int start = Math.Min(startIndex, _history.Count);
            return new UpdateHistoryEntryCollection(_history.GetRange(start, Math.Min(count, _history.Count - start)));
        }
    }

    public interface IUpdateSession
    {
        IUpdateSearcher CreateUpdateSearcher();
    }

    public class UpdateSessionClass : IUpdateSession
    {
        /// <summary>
        /// Each call returns a new searcher whose history nothing ever fills. Its
        /// GetTotalHistoryCount is 0 and every QueryHistory gives an empty collection, while the
        /// Windows Update Agent reports the updates recorded on the machine.
        /// </summary>
        public IUpdateSearcher CreateUpdateSearcher() => new UpdateSearcherClass();
    }
}
