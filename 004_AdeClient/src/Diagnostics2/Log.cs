/*
 * Provides static logging. Trace and its Write and TraceComparison aliases discard messages. Info,
 * Warning and Error send a prefixed line to Debug output, the console and the native debugger
 * output. A single-count semaphore serializes those calls, so one message's three writes are not
 * interleaved with another's.
 */
using System;

namespace Diagnostics2
{
  using System.Threading;
  using Diagnostics;

  /// <summary>
  /// Class for logging information to the console and the debugger output.
  /// </summary>
  sealed class Log
  {
    /// <summary>
    /// This one semaphore is shared by Info, Warning and Error. Each call releases it in a finally
    /// block, so an exception while writing does not leave it held.
    /// </summary>
    static Semaphore objStreamSem = new Semaphore(1,1);

    /// <summary>
    /// The private constructor prevents instances, so only the static methods are used.
    /// </summary>
    Log()
    { }

    /// <summary>
    /// Receives trace messages; they are not written anywhere.
    /// </summary>
    public static void Trace(string sMessage)
    {
    }

    /// <summary>
    /// Config's log lines; like trace messages, they are not written anywhere.
    /// </summary>
    public static void Write(string sMessage)
    {
      // Write does the same as Trace, so its messages are discarded too.
      Trace(sMessage);
    }

    /// <summary>
    /// Certificate's comparison trace; not written anywhere.
    /// </summary>
    public static void TraceComparison(string sMessage)
    {
      Trace(sMessage);
    }

    /// <summary>
    /// Saves the info about the logging.
    /// </summary>
    public static void Info(string sMessage)
    {
      objStreamSem.WaitOne();

      try
      {
            System.Diagnostics.Debug.Write("Info: " + sMessage);
            System.Console.WriteLine("Info: " + sMessage);
            NativeMethods.OutputDebugString("Info: " + sMessage);
      }
      finally
      {
        objStreamSem.Release();
      }
    }


    /// <summary>
    /// Saves the info about the warnings.
    /// </summary>
    public static void Warning(string sMessage)
    {
      objStreamSem.WaitOne();

      try
      {
            System.Diagnostics.Debug.Write("Warning: " + sMessage);
            System.Console.WriteLine("Warning: " + sMessage);
            NativeMethods.OutputDebugString("Warning: " + sMessage);
      }
      finally
      {
        objStreamSem.Release();
      }
    }



    /// <summary>
    /// Saves the info about the errors.
    /// </summary>
    public static void Error(string sMessage)
    {
      objStreamSem.WaitOne();

      try
      {
            System.Diagnostics.Debug.Write("Error: " + sMessage);
            System.Console.WriteLine("Error: " + sMessage);
            NativeMethods.OutputDebugString("Error: " + sMessage);
      }
      finally
      {
        objStreamSem.Release();
      }
    }
  }
}
