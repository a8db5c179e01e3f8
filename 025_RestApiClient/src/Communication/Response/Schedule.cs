/*
 * Schedule entry listed by GetSchedules; ScheduleTag is the value task requests use.
 */
using System.Collections.Generic;

namespace RestApiClient.Communication.Response
{
    public class Schedule
    {
        public string Name { get; set; }
        public string ScheduleTag { get; set; }
        public List<string> Description { get; set; }
    }
}
