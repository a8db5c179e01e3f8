/*
 * Lets a caller stop waiting for a task when a cancellation token fires, without cancelling the
 * task itself. The wait runs on a thread-pool thread, and a fired token or a disposed token source
 * ends it quietly.
 */
using System.Threading;
using System;

namespace Optima.Common.Helpers
{
    public static class TaskExtensions
    {
        public async static System.Threading.Tasks.Task AsCancellable(this System.Threading.Tasks.Task task, System.Threading.CancellationToken cancellationToken)
        {
            try
            {
                // task.Wait throws OperationCanceledException when the token fires. Task.Run given
                // an already cancelled token also ends as cancelled; both cases land in the catch
                // below. A faulted task surfaces as AggregateException, which is not caught.
                await System.Threading.Tasks.Task.Run(() => task.Wait(cancellationToken), cancellationToken).ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {
            }
            catch (ObjectDisposedException)
            {
            }

            return;
        }

        /// <summary>
        /// Uses the same wait as above, but cancellation returns default(T), which a caller cannot
        /// tell apart from a task that really produced default(T).
        /// </summary>
        public async static System.Threading.Tasks.Task<T> AsCancellable<T>(this System.Threading.Tasks.Task<T> task, System.Threading.CancellationToken cancellationToken)
        {
            try
            {
                await System.Threading.Tasks.Task.Run(() => task.Wait(cancellationToken), cancellationToken).ConfigureAwait(false);
                return task.Result;
            }
            catch (OperationCanceledException)
            {
                return default(T);
            }
            catch (ObjectDisposedException)
            {
                return default(T);
            }
        }
    }
}
