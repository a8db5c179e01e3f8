// Stands in for the LumiSoft.Net logger the mail clients write their protocol log to (MailBase routes it to its file).
using System;
using System.Net;
using System.Security.Principal;

namespace LumiSoft.Net.Log
{
    /// <summary>One protocol log entry.</summary>
    public class LogEntry
    {
        /// <summary>
        /// Every field is set once here; only the constructor and the private setters can change
        /// them.
        /// </summary>
        public LogEntry(LogEntryType type, string id, long size, string text, IPEndPoint localEP, IPEndPoint remoteEP, Exception exception)
        {
            EntryType = type;
            ID = id;
            Size = size;
            Text = text;
            LocalEndPoint = localEP;
            RemoteEndPoint = remoteEP;
            Exception = exception;
            // The time comes from the local clock when the entry is built, not from the caller.
            Time = DateTime.Now;
        }

        public LogEntryType EntryType { get; private set; }
        public string ID { get; private set; }
        public DateTime Time { get; private set; }
        public long Size { get; private set; }
        public string Text { get; private set; }
        public IPEndPoint LocalEndPoint { get; private set; }
        public IPEndPoint RemoteEndPoint { get; private set; }
        public Exception Exception { get; private set; }
    }

    public class WriteLogEventArgs : EventArgs
    {
        public WriteLogEventArgs(LogEntry logEntry)
        {
            LogEntry = logEntry;
        }

        public LogEntry LogEntry { get; private set; }
    }

    /// <summary>Raises WriteLog for every entry added.</summary>
    public class Logger : IDisposable
    {
        /// <summary>
        /// Handlers run on the thread that adds the entry, one after another, before the Add call
        /// returns.
        /// </summary>
        public event EventHandler<WriteLogEventArgs> WriteLog;

        public void AddRead(long size, string text, IPEndPoint remoteEP)
        {
            // Read and write entries carry an empty id and only the remote endpoint; size is the
            // byte count the caller passes.
            AddEntry(new LogEntry(LogEntryType.Read, "", size, text, null, remoteEP, null));
        }

        public void AddWrite(long size, string text, IPEndPoint remoteEP)
        {
            AddEntry(new LogEntry(LogEntryType.Write, "", size, text, null, remoteEP, null));
        }

        public void AddText(string text, IPEndPoint remoteEP)
        {
            // Text entries always report size 0.
            AddEntry(new LogEntry(LogEntryType.Text, "", 0, text, null, remoteEP, null));
        }

        public void AddException(string id, GenericIdentity userIdentity, string text, IPEndPoint localEP, IPEndPoint remoteEP, Exception exception)
        {
            AddEntry(new LogEntry(LogEntryType.Exception, id, 0, text, localEP, remoteEP, exception));
        }

        private void AddEntry(LogEntry entry)
        {
            // With no subscriber the entry is built and discarded; the null-conditional call reads
            // the delegate once, so a handler removed between check and call does no harm.
            WriteLog?.Invoke(this, new WriteLogEventArgs(entry));
        }

        /// <summary>
        /// Nothing is held, so disposing releases nothing.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
