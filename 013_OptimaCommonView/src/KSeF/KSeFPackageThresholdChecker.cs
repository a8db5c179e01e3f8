/*
 * Warns when the KSeF invoice package runs low. Check first tests, on the caller's thread, that
 * KSeF exchange is switched on (the parameter must equal 1) and that the operator may send or
 * receive invoices, and it reads the threshold there. The license query then runs on the thread
 * pool, so showNotification is called from a pool thread. Every Check starts a new query with no
 * throttling, and failures are only logged.
 */
namespace Optima.Common.View.KSeF
{
    using System;
    using System.Threading.Tasks;

    using Optima.Common.Logic;
    using log4net;

    /// <summary>
    /// Sprawdza, czy zostało mniej faktur w pakiecie KSeF niż próg
    /// skonfigurowany w parametrze KSeFPakietProgPowiadomienia, i wystawia komunikat.
    /// </summary>
    public class KSeFPackageThresholdChecker
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(KSeFPackageThresholdChecker));

        private readonly OptimaContext context;
        private readonly Action<string> showNotification;

        public KSeFPackageThresholdChecker(OptimaContext context, Action<string> showNotification)
        {
            this.context = context ?? throw new ArgumentNullException(nameof(context));
            this.showNotification = showNotification ?? throw new ArgumentNullException(nameof(showNotification));
        }

        public void Check()
        {
            if (this.context.ConfigAccess.GetIntValue("AktywujWymianeDanychZKSeF") != 1)
            {
                return;
            }

            CDNBase.ParametryOperatora op = this.context.OptimaAccess.LoginInfo.OperatorParam;
            bool canSend = op.WysylanieFakturDoKSeF == 1;
            // Sending needs the flag equal to 1, while receiving needs any non-zero value; with
            // neither right, no query is made.
            bool canGetReceived = op.KSeF_PrawoDoOdbieraniaeFaktur != 0;
            if (!canSend && !canGetReceived)
            {
                return;
            }

            int threshold = this.context.ConfigAccess.GetIntValue("KSeFPakietProgPowiadomienia");
            Task.Run(async () =>
            {
                try
                {
                    using (var scope = this.context.Services.CreateScope())
                    {
                        var dto = await scope.KSeFService.CheckLicenseLimit().ConfigureAwait(false);
                        if (dto == null || dto.Status == Core.KSeF.Exports.Dto.Enums.KSeFLicenseStatus.NotConfigured)
                        {
                            return;
                        }

                        // An exhausted package is reported regardless of the threshold and the
                        // counters.
                        if (dto.Status == Core.KSeF.Exports.Dto.Enums.KSeFLicenseStatus.Exceeded)
                        {
                            this.showNotification.Invoke(dto.Message);
                            return;
                        }

                        if (dto.Limit == null || dto.Used == null)
                        {
                            return;
                        }

                        // The remaining count is Limit minus Used. Limit 1000, Used 950 and
                        // threshold 100 give 50, which is below 100, so the message appears; with
                        // threshold 0 it appears only if Used exceeds Limit.
                        if (dto.Limit.Value - dto.Used.Value < threshold)
                        {
                            this.showNotification.Invoke(dto.Message);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.Warn("Nie udało się sprawdzić progu pakietu KSeF", ex);
                }
            });
        }
    }
}
