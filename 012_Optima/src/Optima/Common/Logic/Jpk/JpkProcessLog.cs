/*
 * Groups log messages by a numeric type and carries a stop flag. Append creates a group on the
 * first use of a type. IsSuccess stays true until any message, even an empty or null one, is
 * appended under the JPK error type.
 */
using System.Collections.Generic;
using Optima.Common;
using Optima.Common.Logic;
using Optima.Common.DataAccess;

namespace Optima.Common.Logic.JPK
{
    public class JpkProcessLog
    {

        IDictionary<int, IList<string>> logRecords = new Dictionary<int, IList<string>>();

        private bool stopRequested;

        public bool StopRequested
        {
            get { return stopRequested; }
            set { stopRequested = value; }
        }


        public void Append(int InfoType, string Info)
        {
            if (!logRecords.ContainsKey(InfoType))
                logRecords[InfoType] = new List<string>();
            logRecords[InfoType].Add(Info);
        }

        public bool IsSuccess
        {
            get { return !logRecords.ContainsKey(global::JPK.JpkLogEventType.Error); }
        }

    }
}
