using System;
using System.Threading;

namespace Optima.Common.Logic.AiAgent
{
    /// <summary>
    /// Kontekst wywołań fasady Huba: bieżące wywołanie płynie z kontekstem wykonania
    /// (<see cref="AsyncLocal{T}"/>, także przez <c>await</c> i <c>Task.Run</c>).
    /// </summary>
    public static class AiHubCallContext
    {
        private static readonly AsyncLocal<AiHubCall> currentCall = new AsyncLocal<AiHubCall>();

        /// <summary>Bieżące wywołanie fasady Huba; <c>null</c>, gdy żadne nie zostało otwarte.</summary>
        public static AiHubCall Current => currentCall.Value;

        /// <summary>
        /// Otwiera nowe wywołanie i ustawia je jako bieżące; jego <c>Dispose</c> przywraca poprzednie.
        /// </summary>
        public static AiHubCall Begin()
        {
            // Captures the outer call so Dispose can restore it; calls nest like a stack within
            // the flow.
            AiHubCall call = new AiHubCall(currentCall.Value);
            // Setting an AsyncLocal inside an awaited method or Task.Run is not seen by the
            // caller's flow after it returns.
            currentCall.Value = call;
            return call;
        }

        /// <summary>Ustawia bieżące wywołanie.</summary>
        internal static void Restore(AiHubCall call) => currentCall.Value = call;
    }

    /// <summary>Jedno wywołanie fasady Huba.</summary>
    public sealed class AiHubCall : IDisposable
    {
        private readonly AiHubCall previous;
        private Boolean disposed;
        private readonly Guid requestId;
        private String runId;

        internal AiHubCall(AiHubCall previous) { requestId = Guid.NewGuid(); this.previous = previous; }

        /// <summary>Unikalny identyfikator wywołania.</summary>
        public Guid RequestId => requestId;

        /// <summary>Identyfikator uruchomienia agenta, do którego należy wywołanie.</summary>
        public String RunId { get => runId; internal set => runId = value; }

        public void Dispose()
        {
            // Dispose is idempotent; a second call must not restore the previous call again and
            // clobber a newer current call.
            if (disposed) return;
            disposed = true;
            AiHubCallContext.Restore(previous);
        }
    }
}
