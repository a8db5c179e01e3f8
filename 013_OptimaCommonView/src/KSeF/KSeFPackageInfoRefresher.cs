/*
 * Throttles background refreshes of the KSeF package status. Refresh returns at once unless the
 * last start is at least 30 s old; otherwise it stamps the time and hands ApplyAsync to the thread
 * pool. ApplyAsync queries the license limit in a fresh service scope and passes the status
 * message and the message to the callback. Because of this, the callback runs on a pool thread,
 * not on the caller's thread.
 */
namespace Optima.Common.View.KSeF
{
    using System;
    using System.Threading.Tasks;

    using Optima.Common.Logic;
    using log4net;

    /// <summary>
    /// Odświeża w tle informację o pakiecie KSeF na statusbarze, nie częściej niż raz na 30 s.
    /// </summary>
    public class KSeFPackageInfoRefresher
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(KSeFPackageInfoRefresher));
        private static readonly TimeSpan RefreshInterval = TimeSpan.FromSeconds(30);

        private readonly OptimaContext context;
        private readonly Action<string, string> applyMessage;
        private DateTime lastRefresh;

        public KSeFPackageInfoRefresher(OptimaContext context, Action<string, string> applyMessage)
        {
            this.context = context ?? throw new ArgumentNullException(nameof(context));
            this.applyMessage = applyMessage ?? throw new ArgumentNullException(nameof(applyMessage));
            this.lastRefresh = DateTime.MinValue;
        }

        // wymusza odświeżenie przy najbliższym wywołaniu Refresh
        public void Reset()
        {
            this.lastRefresh = DateTime.MinValue;
        }

        public void Refresh()
        {
            DateTime now = DateTime.UtcNow;
            // For example, a call 20 s after the last start returns, while one 31 s after it runs.
            // The MinValue start makes the first call always pass.
            if (now - this.lastRefresh < RefreshInterval)
            {
                return;
            }

            // The time is stamped before the query runs, so a failed fetch still blocks retries
            // until the interval has passed.
            this.lastRefresh = now;
            Task.Run(() => this.ApplyAsync());
        }

        private async Task ApplyAsync()
        {
            try
            {
                using (var scope = this.context.Services.CreateScope())
                {
                    var dto = await scope.KSeFService.CheckLicenseLimit().ConfigureAwait(false);
                    this.applyMessage?.Invoke(dto?.StatusMessage, dto?.Message);
                }
            }
            catch (Exception ex)
            {
                Log.Warn("Nie udało się pobrać informacji o pakiecie KSeF", ex);
            }
        }
    }
}
