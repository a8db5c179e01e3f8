using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using Optima.Common.Logic.Telemetry.Sinks;
using log4net;

namespace Optima.Common.Logic.Telemetry
{
    /// <summary>
    /// Nieblokujący kolektor zdarzeń telemetrycznych.
    ///
    /// Wywołanie Emit nigdy nie wyrzuca wyjątku i nie blokuje. Zdarzenia idą kanałem
    /// <see cref="Channel{T}"/> typu bounded z trybem <see cref="BoundedChannelFullMode.DropWrite"/> —
    /// przy pełnej kolejce nowe zdarzenie jest porzucane, nigdy nie kosztuje czasu wątku wywołującego.
    /// Błędy wysyłki do ujścia są połykane w pętli flush i przy <see cref="Dispose"/>;
    /// zapis potwierdzony do trwałego bufora idzie przez <see cref="EmitDurablyAsync"/>.
    /// </summary>
    public sealed class TelemetryCollector : ITelemetryCollector, IDisposable
    {
        private static readonly ILog Log = LogManager
            .GetLogger(typeof(TelemetryCollector));

        private readonly bool _isActive;

        private readonly ITelemetrySink _sink;

        private readonly Channel<TelemetryEvent> _channel;

        private readonly CancellationTokenSource _disposeCts;

        private readonly CancellationTokenSource _exportCts;

        private readonly SemaphoreSlim _gate;

        private volatile bool _sendFailureLogged;

        private volatile bool _disposed;

        public TelemetryCollector(TelemetryOptions options, ITelemetrySink sink)
        {
            _disposeCts = new CancellationTokenSource();
            _exportCts = new CancellationTokenSource();
            _gate = new SemaphoreSlim(1, 1);
            _sink = sink;

            _isActive = TelemetryHelper.IsActive(options) && sink != null;
            // Zero or negative capacities are not accepted: with QueueCapacity 0 the channel holds
            // DefaultQueueCapacity, that is 2000 events.
            int capacity = options?.QueueCapacity > 0 ? options.QueueCapacity : TelemetryOptions.DefaultQueueCapacity;

            if (!_isActive)
            {
                return;
            }

            BoundedChannelOptions channelOptions = new BoundedChannelOptions(capacity)
            {
                FullMode = BoundedChannelFullMode.DropWrite
            };
            // Emit may be called from any thread and FlushAsync, Dispose and EmitDurablyAsync can
            // read at the same time, so neither side is single.
            channelOptions.SingleReader = false;
            channelOptions.SingleWriter = false;
            _channel = Channel.CreateBounded<TelemetryEvent>(channelOptions);
        }

        /// <summary>
        /// Nie-blokujące emitowanie zdarzenia telemetrycznego.
        /// Kontrakt: nigdy nie rzuca wyjątku, nie awaituje, zwraca natychmiast.
        /// Przy pełnej kolejce nowe zdarzenie jest porzucane (BoundedChannelFullMode.DropWrite).
        /// Użycie po Dispose jest no-op.
        /// </summary>
        public void Emit(TelemetryEvent telemetryEvent)
        {
            if (!_isActive || _disposed || telemetryEvent == null)
            {
                return;
            }

            // The license is stamped at emit time, so a key read later does not apply to events
            // already queued.
            telemetryEvent.SetLicense(TelemetryHelper.GetLicenseKey());
            // The TryWrite result is ignored on purpose: with DropWrite a full queue just drops
            // this event without blocking or throwing.
            _channel.Writer.TryWrite(telemetryEvent);
        }

        /// <summary>
        /// Czy durable emit ma do czego pisać — aktywny kolektor z sinkiem zdolnym do zapisu
        /// trwałego (<see cref="IDurableTelemetrySink"/>).
        /// </summary>
        public bool CanEmitDurably
        {
            get
            {
                return _isActive && !_disposed && _sink is IDurableTelemetrySink;
            }
        }

        /// <summary>
        /// Potwierdzony zapis partii zdarzeń do trwałego bufora ujścia.
        /// Zwraca <c>true</c> dopiero po potwierdzonym trwałym zapisie. Zwraca <c>false</c>, gdy zapis
        /// trwały jest niedostępny, partia jest pusta, semafora nie doczekano w ciągu sekundy,
        /// operację anulowano, kolektor jest zamykany albo zapis się nie powiódł.
        /// </summary>
        public async Task<bool> EmitDurablyAsync(IReadOnlyList<TelemetryEvent> events, string license, CancellationToken cancellationToken)
        {
            if (!CanEmitDurably || events == null || events.Count == 0)
            {
                return false;
            }
            bool magPermit;
            try
            {
                // The one-second wait keeps a caller from hanging behind a long flush or export
                // holding the gate.
                magPermit = await _gate.WaitAsync(1000, cancellationToken);
            }
            catch (OperationCanceledException)
            {
                return false;
            }
            if (!magPermit)
            {
                // semafora nie doczekano — partia nie trafia do bufora trwałego
                return false;
            }
            try
            {
                // Checked after the gate is taken, because Dispose may have set _disposed while
                // this call was waiting.
                if (_disposed)
                {
                    // kolektor jest zamykany — nie piszemy do bufora trwałego
                    return false;
                }
                foreach (TelemetryEvent telemetryEvent in events)
                {
                    // Here the caller's license overrides whatever Emit stamped, for every event
                    // in the batch.
                    telemetryEvent?.SetLicense(license);
                }
                // _sink jest tu typu IDurableTelemetrySink (CanEmitDurably to gwarantuje)
                return ((IDurableTelemetrySink)_sink).TryAppend(events);
            }
            catch (Exception ex)
            {
                TelemetryCollector.Log.Debug(string.Format("Telemetria: zapis potwierdzony ({0} zdarz.) nie powiódł się.", events.Count), ex);
                return false;
            }
            finally
            {
                _gate.Release();
            }
        }

        /// <summary>
        /// Opróżnia kanał partiami i wysyła je do ujścia; kończy przy pierwszej odrzuconej partii.
        /// Gdy trwa inna operacja na ujściu, nie czeka i nic nie robi.
        /// </summary>
        public Task FlushAsync(CancellationToken cancellationToken)
        {
            return FlushCoreAsync(cancellationToken, 0);
        }

        private async Task FlushCoreAsync(CancellationToken cancellationToken, int gateTimeoutMs)
        {
            if (!_isActive || _disposed)
            {
                return;
            }

            // Zero means FlushAsync gives up at once if another operation holds the gate; only the
            // final flush waits up to 2000 ms.
            bool inUse = await _gate.WaitAsync(gateTimeoutMs);
            if (!inUse)
            {
                return;
            }
            try
            {
                CancellationTokenSource cancellationTokenSource;
                // Linking with _disposeCts lets Dispose stop a running flush between batches or
                // during a send.
                using (cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, _disposeCts.Token))
                {
                    while (!cancellationTokenSource.IsCancellationRequested)
                    {
                        List<TelemetryEvent> batch = TakeBatch();
                        if (batch == null)
                        {
                            break;
                        }
                        bool accepted = await SendBatchAsync(batch, cancellationTokenSource.Token);
                        if (!accepted)
                        {
                            // The rejected batch has already been read from the channel and is
                            // lost; later batches stay queued for the next flush.
                            break;
                        }
                    }
                }
            }
            finally
            {
                _gate.Release();
            }
        }

        /// <summary>
        /// Wysyła zaległe zdarzenia z trwałego bufora ujścia, jeżeli ujście to obsługuje.
        /// Błędy wysyłki są logowane i połykane.
        /// </summary>
        public async Task ExportAsync(CancellationToken cancellationToken)
        {
            if (!_isActive || _disposed || !(_sink is IReplayTelemetrySink replaySink))
            {
                return;
            }

            using (CancellationTokenSource cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, _exportCts.Token))
            {
                try
                {
                    // This waits without a time limit, but _exportCts is cancelled at shutdown so
                    // the final flush is never blocked by a pending export.
                    await _gate.WaitAsync(cancellationTokenSource.Token);
                }
                catch (OperationCanceledException)
                {
                    return;
                }
                try
                {
                    await replaySink.ExportAsync(cancellationTokenSource.Token);
                }
                catch (OperationCanceledException)
                {
                }
                catch (Exception ex)
                {
                    TelemetryCollector.Log.Debug("Telemetria: wysyłka zaległości z trwałego bufora nie powiodła się.", ex);
                }
                finally
                {
                    _gate.Release();
                }
            }
        }

        private List<TelemetryEvent> TakeBatch()
        {
            List<TelemetryEvent> list = new List<TelemetryEvent>();
            // The limit of 200 matches TelemetryOptions.MaxBatchSize; change both together. With
            // 450 queued events a flush sends 200, 200, then 50.
            while (list.Count < 200 && _channel.Reader.TryRead(out TelemetryEvent item))
            {
                list.Add(item);
            }
            // Null, not an empty list, is how the flush loop knows the channel is drained.
            return list.Count != 0 ? list : null;
        }

        private async Task<bool> SendBatchAsync(List<TelemetryEvent> batch, CancellationToken cancellationToken)
        {
            try
            {
                await _sink.SendAsync(batch, cancellationToken);
                // The reset means the next failure after a successful send is logged again;
                // repeated failures in a row log only once.
                _sendFailureLogged = false;
                return true;
            }
            catch (OperationCanceledException)
            {
                return false;
            }
            catch (Exception innerException)
            {
                if (!_sendFailureLogged)
                {
                    _sendFailureLogged = true;
                    TelemetryCollector.Log.Debug($"Telemetria: ujście nie przyjęło partii ({batch.Count} zdarz.) — partia porzucona.", innerException);
                }
                return false;
            }
        }

        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }

            // The final flush runs before _disposed is set, because FlushCoreAsync returns
            // immediately once _disposed is true.
            if (_isActive)
            {
                FlushOnShutdown();
            }
            _disposed = true;
            // Cancelled last so that a flush still running after the 2-second wait ends.
            _disposeCts.Cancel();
        }

        private void FlushOnShutdown()
        {
            // Ostatni flush przy zamykaniu ma twardy limit czasu, więc nie wisi
            // w nieskończoność na niedostępnym ujściu.
            try
            {
                // Cancelling the export first frees the gate for the final flush.
                _exportCts.Cancel();
                // Dispose blocks for at most 2 seconds; a flush still running after that keeps
                // running in the background.
                Task.Run(new Func<Task>(FinalFlushAsync)).Wait(2000);
            }
            catch (Exception ex)
            {
                TelemetryCollector.Log.Debug("Telemetria: ostatni flush przy zamykaniu sesji nie powiódł się.", ex);
            }
        }

        private Task FinalFlushAsync()
        {
            return FlushCoreAsync(CancellationToken.None, 2000);
        }
    }
}
