/*
 * Caches the latest token dashboard response as JSON under a message-board key, wrapped with the
 * time it was fetched and the hub's retrieval time. Read returns null when nothing is stored, when
 * the JSON has no usage section or when reading throws, so callers treat a missing cache and a
 * broken cache the same way. SaveIfFresher writes only when the incoming response is newer than
 * the stored one by hub retrieval time. The key is built lazily under a lock and cleared by
 * ResetLicenseScopedState, so the next access builds it again.
 */
using log4net;
using Newtonsoft.Json;
using System;

namespace Optima.Common.Logic.AiAgent.Operations.TokenDashboard
{
    public sealed class AiTokenUsageSnapshotStore
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(AiTokenUsageSnapshotStore));
        private readonly object _sync = new object();
        private string _stateKey;

        public string StateKey
        {
            get
            {
                lock (_sync)
                {
                    // Builds the key on first access and then reuses it. The lock stops a first
                    // read and a concurrent reset from racing on the field.
                    return _stateKey ?? (_stateKey = AiAgentsMessageBoard.BuildKey("AI.TokenUsage"));
                }
            }
        }

        internal AiTokenUsageSnapshot Read()
        {
            try
            {
                var raw = AiAgentsMessageBoard.ReadText(StateKey);
                if (string.IsNullOrWhiteSpace(raw))
                {
                    return null;
                }

                var snapshot = JsonConvert.DeserializeObject<AiTokenUsageSnapshot>(raw);
                if (snapshot?.Usage == null)
                {
                    Log.Warn("Agenci AI: snapshot zuzycia tokenow w KonfigText nie ma sekcji usage — traktuje jak brak danych.");
                    return null;
                }

                return snapshot;
            }
            catch (Exception ex)
            {
                Log.Warn("Agenci AI: nie udalo sie odczytac snapshotu zuzycia tokenow z KonfigText — traktuje jak brak danych.", ex);
                return null;
            }
        }

        internal bool SaveIfFresher(TokenDashboardResponseDto usage, DateTime fetchedAtUtc)
        {
            if (usage == null)
            {
                return false;
            }

            try
            {
                var existing = Read();
                // Skips the write only when both times are known and the incoming one is not
                // later. For example, a stored 10:00 and an incoming 10:00 is rejected, while a
                // missing time on either side lets the write proceed.
                if (existing?.HubRetrievedAt != null && usage.RetrievedAt != null &&
                    usage.RetrievedAt.Value <= existing.HubRetrievedAt.Value)
                {
                    return false;
                }

                WriteWithRetrievedAt(usage, fetchedAtUtc);
                return true;
            }
            catch (Exception ex)
            {
                Log.Warn("Agenci AI: nie udalo sie zapisac snapshotu zuzycia tokenow (odswiezenie reczne) do KonfigText.", ex);
                return false;
            }
        }

        public void ResetLicenseScopedState()
        {
            lock (_sync)
            {
                _stateKey = null;
            }
        }

        private void WriteWithRetrievedAt(TokenDashboardResponseDto usage, DateTime fetchedAtUtc)
        {
            var withRetrieved = new AiTokenUsageSnapshot
            {
                SavedAtUtc = fetchedAtUtc,
                HubRetrievedAt = usage.RetrievedAt,
                Usage = usage
            };
            AiAgentsMessageBoard.Publish(StateKey, JsonConvert.SerializeObject(withRetrieved));
        }
    }

    internal sealed class AiTokenUsageSnapshot
    {
        [JsonProperty("savedAtUtc")]
        public DateTime? SavedAtUtc { get; set; }

        [JsonProperty("hubRetrievedAt")]
        public DateTimeOffset? HubRetrievedAt { get; set; }

        [JsonProperty("usage")]
        public TokenDashboardResponseDto Usage { get; set; }
    }
}
