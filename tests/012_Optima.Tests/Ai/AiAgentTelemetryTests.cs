/*
 * Wires a TelemetryCollector to an in-memory recording sink. It checks that an emitted event is in
 * the sink after a flush, and that one export call reaches the sink's ExportAsync once.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Optima.Common.Logic.Telemetry;
using Optima.Common.Logic.Telemetry.Sinks;
using Xunit;

namespace Optima.Tests012.Ai
{
    /// <summary>
    /// The AI agents' telemetry collector queues emitted events and hands them to its sink on flush;
    /// export asks a replaying sink to resend what it keeps.
    /// </summary>
    public class AiAgentTelemetryTests
    {
        /// <summary>
        /// Keeps every batch it is sent and counts export calls. Both methods complete
        /// synchronously, so the awaits in the test finish at once.
        /// </summary>
        private sealed class RecordingSink : IReplayTelemetrySink
        {
            public readonly List<TelemetryEvent> Sent = new List<TelemetryEvent>();
            public int Exports;

            public Task SendAsync(IReadOnlyList<TelemetryEvent> events, CancellationToken cancellationToken)
            {
                Sent.AddRange(events);
                return Task.CompletedTask;
            }

            public Task ExportAsync(CancellationToken cancellationToken)
            {
                Exports++;
                return Task.CompletedTask;
            }
        }

        [Fact]
        public async Task EmittedEventReachesTheSinkOnFlushAndExportReplays()
        {
            var sink = new RecordingSink();
            // Enabled and LogSinkEnabled are both set. The collector is disposed before the
            // assertions, which read only what the sink recorded.
            using (var collector = new TelemetryCollector(new TelemetryOptions { Enabled = true, LogSinkEnabled = true }, sink))
            {
                collector.Emit(new TelemetryEvent("agent.invoked", "ai", "optima", "hr-alerts"));
                await collector.FlushAsync(CancellationToken.None);
                await collector.ExportAsync(CancellationToken.None);
            }

            Assert.Equal("agent.invoked", Assert.Single(sink.Sent).Name);
            // Exports counts every call, so exactly one ExportAsync must have reached the sink.
            Assert.Equal(1, sink.Exports);
        }
    }
}
