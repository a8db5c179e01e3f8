/*
 * Internal worker contract with Reset and an Authorize that yields a string; the default token
 * never cancels.
 */
using System.Threading.Tasks;

namespace Workers
{
    internal interface IAsyncStringWorker
    {
        void Reset();

        Task<string> Authorize(System.Threading.CancellationToken cancellationToken = new System.Threading.CancellationToken());
    }
}
