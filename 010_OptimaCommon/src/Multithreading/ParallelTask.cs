/*
 * Delegate for per-item work that receives the item and a string-keyed parameter dictionary.
 */
using System.Collections.Generic;

namespace Optima.Common.Multithreading
{
    public delegate void ParallelTask<T>(T obj, IDictionary<string, object> parameters);
}
