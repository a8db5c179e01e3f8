/*
 * Holds, in settable properties with no checks, a log title, a parent view object, the items of
 * type T, shared named parameters, and a plain or session-bound parallel task over those items.
 */
using Optima.Common.DataAccess;
using Optima.Common.Helpers;
using System.Collections.Generic;
using Optima.Common.Multithreading;

namespace Optima.Common.Logic.Log
{
    public class ParallelLogParameters<T>
    {
        public string LogTitle { get; set; }

        public object ParentView { get; set; }

        public ICollection<T> Items { get; set; }

        public IDictionary<string, object> CommonParameters { get; set; }

        public ParallelTask<T> Task { get; set; }

        public ParallelTaskWithSession<T> TaskWithSession { get; set; }
    }
}
