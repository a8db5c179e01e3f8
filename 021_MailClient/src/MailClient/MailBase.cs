/*
 * Base for mail components that routes protocol log events from a LumiSoft Logger, plus direct
 * messages, into one text log file under the user's application data folder. The writer and its
 * open flag are static, so every instance shares one file, and all writes go through a single
 * lock. The file is opened lazily on the first entry that passes the filter. After each write its
 * size is checked, and once a limit is reached the file is rotated to a single backup.
 */
using System;
using LumiSoft.Net.Log;
using System.IO;

namespace MailClient
{
    public class MailBase : IDisposable
    {
        protected Logger mailLogger;
        protected int additionalLogSize=0;

        protected MailBase()
        {
            mailLogger = new Logger();
            // Every entry the protocol logger raises passes through WriteLog, under the same
            // filter and lock as AddToLog.
            mailLogger.WriteLog += WriteLog;
        }

        /// <summary>
        /// While this stays false, WriteLog keeps only exception entries and AddToLog drops Info
        /// messages.
        /// </summary>
        static private bool logInfo = false;

        static private bool openedLogFile = false;
        static private StreamWriter LogFile = null;
        private string CurrentLogPath = null;
        static private object logLock = new object();

        private string logPath = "";

        protected void LazyOpenLogFile()
        {
            if (openedLogFile)
                return;

            // The flag is set before opening. OpenFile resets it through CloseLogFile and sets it
            // again only on success, so a failed open is retried on the next entry.
            openedLogFile = true;
            OpenFile();
        }

        protected void CloseLogFile()
        {
            if (LogFile != null)
            {
                LogFile.Close();
                LogFile = null;
            }

            openedLogFile = false;
        }

        private void OpenFile()
        {
            try
            {
                CloseLogFile();
                // Environment variables are expanded and the folder is created if absent. Any
                // failure leaves LogFile null and is swallowed.
                string path = System.Environment.ExpandEnvironmentVariables(@"%appdata%\Dalnerix\Opt!ma\Logs");
                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);


                CurrentLogPath = path + "\\MailClient_log.txt";
                logPath = CurrentLogPath;
                LogFile = File.AppendText(CurrentLogPath);
                openedLogFile = true;
            }
            catch { }
        }

        private void CheckLogFileSize()
        {
            if (LogFile != null)
            {
                // The limit is 1 MB, or 5 MB when additionalLogSize is non-zero. Position serves
                // as the file size because AppendText starts at the end of the file, so a 2 MB
                // file opened in 1 MB mode rotates after its next entry.
                int size = 1;
                if (additionalLogSize != 0)
                    size = 5;

                if (LogFile.BaseStream.Position >= size * 1024 * 1024)
                {
                    CloseLogFile();
                    // With one backup slot the loop runs once: the old ".1" file is deleted, the
                    // current log becomes ".1", and a fresh file is opened at the original path.
                    for (int i = 1; i >= 1; i--)
                    {
                        FileInfo fi = new FileInfo(CurrentLogPath + FileSuffix(i));
                        if (fi.Exists)
                        {
                            try
                            {
                                fi.Delete();
                            }
                            catch { }
                        }

                        fi = new FileInfo(CurrentLogPath + FileSuffix(i - 1));
                        if (fi.Exists)
                        {
                            fi.MoveTo(CurrentLogPath + FileSuffix(i));
                        }

                    }
                    LogFile = File.AppendText(CurrentLogPath);
                }
            }
        }

        /// <summary>
        /// Suffix 0 is the live file itself; FileSuffix(1) gives ".1".
        /// </summary>
        private string FileSuffix(int i)
        {
            if (i == 0)
                return "";
            return "." + i;
        }

        private string ObjectToString(object obj)
        {
            if (obj == null)
                return "";
            return obj.ToString();
        }


        protected void WriteLog(object sender, WriteLogEventArgs e)
        {
            lock (logLock)
            {
                // A rejected entry writes nothing, so the file is not even created. Write errors,
                // including a file that failed to open, are swallowed.
                if (!logInfo && e.LogEntry.EntryType != LogEntryType.Exception)
                    return;

                LazyOpenLogFile();

                try
                {
                    if (e.LogEntry.EntryType == LogEntryType.Read)
                        LogFile.WriteLine("{0}: {1} >> {2}", DateTime.Now.ToString("s"), ObjectToString(e.LogEntry.RemoteEndPoint), e.LogEntry.Text);
                    else if (e.LogEntry.EntryType == LogEntryType.Write)
                        LogFile.WriteLine("{0}: {1} << {2}", DateTime.Now.ToString("s"), ObjectToString(e.LogEntry.RemoteEndPoint), e.LogEntry.Text);
                    else if (e.LogEntry.EntryType == LogEntryType.Text)
                        LogFile.WriteLine("{0}: {1} xx {2}", DateTime.Now.ToString("s"), ObjectToString(e.LogEntry.RemoteEndPoint), e.LogEntry.Text);
                    else if (e.LogEntry.EntryType == LogEntryType.Exception)
                        LogFile.WriteLine("{0}: {1} EX {2}({3} - {4})", DateTime.Now.ToString("s"), ObjectToString(e.LogEntry.RemoteEndPoint), e.LogEntry.Text, e.LogEntry.Exception.Source, e.LogEntry.Exception.ToString());

                    CheckLogFileSize();
                }
                catch (Exception)
                {
                }
            }
        }

        public void AddToLog(string message, LogFileEntryType type)
        {
            lock (logLock)
            {
                if (!logInfo && type == LogFileEntryType.Info)
                    return;

                LazyOpenLogFile();

                if (LogFile != null)
                    try
                    {
                        string prefix = "";

                        // Each known type maps to a four-letter prefix; any other type gets an
                        // empty one.
                        switch (type)
                        {
                            case LogFileEntryType.Info:
                                prefix = "Info";
                                break;
                            case LogFileEntryType.Warning:
                                prefix = "Warn";
                                break;
                            case LogFileEntryType.Error:
                                prefix = "Erro";
                                break;
                            default:
                                break;
                        }


                        LogFile.WriteLine("{0}: {1} - {2}",DateTime.Now.ToString("s"), prefix, message);
                        CheckLogFileSize();
                    }
                    catch (Exception)
                    {
                    }
            }
        }


        public void Dispose()
        {
            try
            {
                // Only flushes: the static writer is shared, so it stays open for other instances
                // and is closed only by CloseLogFile or by rotation.
                if (LogFile != null)
                {
                    LogFile.Flush();
                }
            }
            catch
            {
            }
        }
    }
}
