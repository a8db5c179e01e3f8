/*
 * Buffers typed log messages so that a list of them can later be written to either a Log4NetHelper
 * or an ILog; both writers do nothing when the list or the target is null.
 */
using System.Collections.Generic;
using Optima.Common.Logic.Services;

namespace Optima.Common.Logic.Log
{
    public class EventItem
    {
        public EventItem(EventType eventType, string text)
        {
            Type = eventType;
            Text = text;
        }

        public EventType Type { get; set; }
        public string Text { get; set; }

        public static void WritteToLog4NetHelper(List<EventItem> events, Log4NetHelper log4NetHelper)
        {
            if (events != null && log4NetHelper != null)
                foreach (var item in events)
                {
                    // Group and Warning entries are written at Info level, and any type not listed
                    // here is skipped because the switch has no default.
                    switch (item.Type)
                    {
                        case EventType.Error:
                            log4NetHelper.Error(item.Text);
                            break;
                        case EventType.Group:
                        case EventType.Info:
                            log4NetHelper.Info(item.Text);
                            break;
                        case EventType.Warning:
                            log4NetHelper.Info(item.Text);
                            break;
                    }
                }
        }

        public static void WritteToOptimaLog(List<EventItem> events, ILog log)
        {
            if (events != null && log != null)
                foreach (var item in events)
                {
                    // Each item keeps its own type here, unlike in the Log4NetHelper writer.
                    log.Append(item.Type, item.Text);
                }
        }
    }
}
