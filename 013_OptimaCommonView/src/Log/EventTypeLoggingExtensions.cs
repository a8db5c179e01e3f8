/*
 * Writes a debug line to a log4net logger: one tab per nesting level, then the event type, then
 * the message.
 */
namespace Optima.Common.View.Log
{
   using System;
   using System.Timers;
   using Optima.Common.Logic.Log;

   internal static class EventTypeLoggingExtensions
   {
      public static void LogDebug(this EventType eventType, log4net.ILog logger, int levels, string message)
      {
         string tabs = new String('\t', levels);
         // With levels 2, Error and "x" the output is two tabs followed by "Errorx", since the
         // format puts nothing between them.
         logger.DebugFormat("{0}{1}{2}", tabs, eventType, message);
      }

   }
}
