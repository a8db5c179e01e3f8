/*
 * Maps message severities onto log event types and log4net calls. Each method has a fallback for
 * values it does not name.
 */
using Optima.Common.Logic.Log;
using Optima.Common.Messages;
using log4net;

namespace Optima.Common.Logic.Messages
{
    public static class MessageTypeExtensions
    {
        public static EventType ToEventType(this MessageType type)
        {
            switch (type)
            {
                case MessageType.Info:
                    return EventType.Info;
                case MessageType.Warning:
                    return EventType.Warning;
                case MessageType.Error:
                    return EventType.Error;
                default:
                    // Values without their own case, such as Information, become Info.
                    return EventType.Info;
            }
        }

        /// <summary>
        /// Only warnings and errors are written. Info, Information and unknown values are dropped,
        /// so nothing reaches the log at info level.
        /// </summary>
        public static void Log(this MessageType type, log4net.ILog log, string message)
        {
            switch (type)
            {
                case MessageType.Warning:
                    log.Warn(message);
                    break;
                case MessageType.Information:
                case MessageType.Info:
                    break;
                case MessageType.Error:
                    log.Error(message);
                    break;
                default:
                    break;
            }
        }
    }
}
