/*
 * Same shape as ParallelTask, but it also takes an IAdoSession as its first argument.
 */
using System.Collections.Generic;
using CDNBase;

namespace Optima.Common.Multithreading
{
    public delegate void ParallelTaskWithSession<T>(IAdoSession session, T obj, IDictionary<string, object> parameters);
}
