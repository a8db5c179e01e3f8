/*
 * Extends log4net's ILog with an error method that appends exception.FullDescription() to a title,
 * and a start/finish pair that times SQL operations at debug level.
 */
using System;
using System.ComponentModel;
using Optima.Common.Helpers;
using log4net;

namespace Optima.Common.log4netExtensions
{
    public static class Log4NetExtensions
    {
        public static void ErrorSpec(this ILog logger, [Localizable(false)] string title, Exception exception)
        {
            var message = title + Environment.NewLine + exception.FullDescription();
            logger.Error(message, exception);
        }

        public static OperationLogData SqlStart(this ILog logger, string operationName)
        {
            if (!logger.IsDebugEnabled)
            {
                // With debug disabled no id is made and the shared Empty instance is returned,
                // which SqlFinish recognizes and skips.
                return OperationLogData.Empty;
            }

            var id = Guid.NewGuid();
            logger.Debug($"SQL Start:  {operationName}, ID: {id}");
            return new OperationLogData(id, operationName);
        }

        public static void SqlFinish(this ILog logger, OperationLogData startData)
        {
            if (!logger.IsDebugEnabled || startData == OperationLogData.Empty)
            {
                return;
            }

            // Time from the OperationLogData construction to now, rounded to whole milliseconds.
            double executionTime = Math.Round((DateTime.Now - startData.Timestamp).TotalMilliseconds);
            logger.Debug($"SQL Finish: {startData.Name}, ID: {startData.Id}, Time: {executionTime} ms");
        }
    }
}
