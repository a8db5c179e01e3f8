/*
 * Holds an operation's id, name and start time, the time taken at construction, for SqlStart and
 * SqlFinish.
 */
using System;

namespace Optima.Common.log4netExtensions
{
    public class OperationLogData
    {
        private readonly Guid _id;

        private readonly string _name;

        private readonly DateTime _timestamp;

        public static readonly OperationLogData Empty;
        
        public OperationLogData(Guid id, string name)
        {
            _id = id;
            _name = name;
            _timestamp = DateTime.Now;
        }

        public Guid Id => _id;

        public string Name => _name;

        public DateTime Timestamp => _timestamp;

        static OperationLogData()
        {
            // Empty is one shared instance; SqlFinish compares against it to skip timing.
            Empty = new OperationLogData(Guid.Empty, string.Empty);
        }
    }
}
