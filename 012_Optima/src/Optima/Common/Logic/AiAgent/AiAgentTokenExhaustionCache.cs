using log4net;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Optima.Common.Logic.AiAgent
{
    /// <summary>Pamięta, którym agentom Hub uznał pule tokenów za wyczerpane. Stan każdego agenta jest trzymany
    /// pod osobnym kluczem w bazie konfiguracyjnej i krótko buforowany w pamięci.</summary>
    public class AiAgentTokenExhaustionCache
    {
        /// <summary>
        /// Lifetime of the in-memory observation: within 5 seconds of the last read or publish,
        /// callers get the memo instead of querying the table.
        /// </summary>
        private static readonly TimeSpan AvailabilityCheckTimeout = TimeSpan.FromSeconds(5);

        /// <summary>Jak często sprawdzamy stan pul tokenów agentów.</summary>
        public static readonly TimeSpan RecheckInterval = TimeSpan.FromMinutes(15);

        /// <summary>Opóźnienie ponownego sprawdzenia, gdy poprzednie się nie udało albo nie zostało przejęte —
        /// krótsze niż <see cref="RecheckInterval"/>.</summary>
        private static readonly TimeSpan RecheckRetryDelay = TimeSpan.FromMinutes(1);

        private static readonly ILog Logger = LogManager.GetLogger(typeof(AiAgentTokenExhaustionCache));

        private readonly object Lock = new object();

        /// <summary>Klucz konfiguracyjny stanu każdego <see cref="KnownAiAgent"/> — budowany raz.</summary>
        private Dictionary<KnownAiAgent, string> AgentNameCache;

        private Dictionary<KnownAiAgent, bool> lastObservedStateByAgent;
        private DateTime lastStateReadUtc;

        /// <summary>Do kiedy nie sprawdzamy ponownie stanu pul tokenów.</summary>
        private DateTime nextRecheckUtc;

        /// <summary>Wartość zapisana przy przejęciu bieżącego sprawdzenia — pozwala je później zwolnić.</summary>
        private string retryRecheckToken;

        /// <summary>Kompletowane po zakończeniu bieżącego sprawdzenia stanu pul.</summary>
        private TaskCompletionSource<bool> stateResolution;

        /// <param name="bypassMemo">Czy pominąć stan buforowany w pamięci i odczytać go z bazy.</param>
        public bool IsExhausted(KnownAiAgent agent, bool bypassMemo = false)
        {
            // An app.config override wins over everything, including memo and database, so no
            // recheck is claimed while it is set.
            bool? overridden = readExaustionOverride();
            if (overridden.HasValue) return overridden.Value;

            Dictionary<KnownAiAgent, bool> observed = readObservation(bypassMemo);
            // An agent with no stored row, or an unparsable value, counts as available.
            return observed.TryGetValue(agent, out bool exhausted) && exhausted;
        }

        /// <summary>Ten sam pomiar co <see cref="IsExhausted"/>, ale nie blokuje wołającego.</summary>
        /// <param name="bypassMemo">Czy pominąć stan buforowany w pamięci i odczytać go z bazy.</param>
        public Task<bool> IsExhaustedAsync(KnownAiAgent agent, bool bypassMemo = false) => Task.Run(() => IsExhausted(agent, bypassMemo));

        /// <summary>Czy <b>któryś</b> z wymienionych agentów ma wyczerpane pule.</summary>
        public bool AnyExhausted(IEnumerable<KnownAiAgent> agents)
        {
            bool? overridden = readExaustionOverride();
            if (overridden.HasValue) return overridden.Value;

            // JEDEN odczyt pokrywa wszystkich agentów.
            Dictionary<KnownAiAgent, bool> observed = readObservation();
            // With an empty agent list the result is false.
            return agents.Any(agent => observed.TryGetValue(agent, out bool exhausted) && exhausted);
        }

        /// <summary>Ten sam pomiar co <see cref="AnyExhausted"/>, ale nie blokuje wołającego.</summary>
        public Task<bool> AnyExhaustedAsync(IEnumerable<KnownAiAgent> agents) => Task.Run(() => AnyExhausted(agents));

        /// <summary>Zapisz, że agent został uznany przez Hub za wyczerpany.</summary>
        public void MarkExhausted(KnownAiAgent agent)
        {
            bool changed = SetExhaustedState(agent, true);
            if (changed) RecordExhaustedAt(agent);
        }

        /// <summary>Czy ten agent ma wyczerpane pule <b>przed</b> odwołaniem do Hub.</summary>
        /// <param name="recheckClaimed">
        /// <c>true</c>, gdy to wywołanie przejęło okresowe sprawdzenie stanu pul tokenów.
        /// </param>
        public bool IsPaused(KnownAiAgent agent, out bool recheckClaimed)
        {
            recheckClaimed = false;
            bool? overridden = readExaustionOverride();
            if (overridden.HasValue) return overridden.Value;

            // Claiming happens before reading the state, so the caller that wins the recheck still
            // gets the current paused answer and must later call ApplyPoolStates or ReleaseRecheck
            // to finish it.
            recheckClaimed = TryBeginRecheck(agent);
            Dictionary<KnownAiAgent, bool> observed = readObservation();
            return observed.TryGetValue(agent, out bool exhausted) && exhausted;
        }

        /// <summary>Czy sprawdzenie stanu pul już trzeba wykonać — przejęcie przez zapis porównawczy w bazie,
        /// żeby nie zaczęły go dwa wywołania naraz.</summary>
        private bool TryBeginRecheck(KnownAiAgent agent)
        {
            DateTime now = DateTime.UtcNow;
            lock (Lock)
            {
                // Cheap in-process gate: until the local deadline passes, no database round trip
                // is made at all.
                if (now < nextRecheckUtc) return false;   // termin kolejnego sprawdzenia jeszcze nie nadszedł
            }

            try
            {
                String checkKey = availabilityCheckKey();
                String currentValue = AiAgentsMessageBoard.ReadText(checkKey);
                DateTime? lastAttempt = parseUtc(currentValue);
                // An unparsable or missing timestamp counts as no previous attempt, so the check
                // proceeds to the claim.
                if (lastAttempt.HasValue && now - lastAttempt.Value < RecheckInterval)
                {
                    // Ostatnie sprawdzenie było niedawno: odłóż kolejne do końca przedziału,
                    // najwyżej o RecheckRetryDelay.
                    DateTime from = lastAttempt.Value + RecheckInterval;
                    // Example: last attempt 10:00, now 10:05, so the interval ends 10:15 but the
                    // next look is capped at 10:06.
                    DateTime upper = now + RecheckRetryDelay;
                    scheduleNextCheck(from < upper ? from : upper);
                    return false;
                }
                String newValue = formatUtc(now);
                // Compare-and-swap against the value just read: if another process wrote the key
                // in between, this claim fails and only one process refreshes.
                bool claimed = AiAgentsMessageBoard.PublishCompareAndSwap(checkKey, currentValue, newValue);
                lock (Lock)
                {
                    // A lost claim retries in a minute rather than fifteen, in case the winner
                    // fails and releases.
                    nextRecheckUtc = now + (claimed ? RecheckInterval : RecheckRetryDelay);
                    retryRecheckToken = claimed ? newValue : null;
                    // Continuations run asynchronously so completing the source does not run
                    // waiters on the completing thread while it still works.
                    if (claimed) stateResolution = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
                }
                if (claimed) Logger.Info($"Agenci AI: sprawdzam stan pul tokenow przed uruchomieniem agenta {agent}.");
                return claimed;
            }
            catch (Exception e)
            {
                // Błąd bazy: spróbuj ponownie po krótkim odroczeniu.
                scheduleNextCheck(now + RecheckRetryDelay);
                Logger.Warn($"Agenci AI: nie udalo sie ustalic terminu sprawdzenia stanu pul tokenow (agent {agent}).", e);
                return false;
            }
        }

        private void scheduleNextCheck(DateTime target)
        {
            lock (Lock) nextRecheckUtc = target;
        }

        /// <summary>Czeka na zakończenie bieżącego sprawdzenia stanu pul.</summary>
        public void WaitForRecheckInProgress(CancellationToken cancellationToken)
        {
            Task current;
            lock (Lock) current = stateResolution?.Task;
            // Returns at once when no recheck is in flight; cancellation surfaces as an exception
            // from Wait.
            current?.Wait(cancellationToken);
        }

        private void completeRecheck()
        {
            TaskCompletionSource<bool> active;
            lock (Lock)
            {
                active = stateResolution;
                stateResolution = null;
            }
            // Completed outside the lock; waiters are released even when the refresh failed.
            active?.TrySetResult(true);
        }

        /// <summary>Zwalnia przejęte sprawdzenie po nieudanym odświeżeniu, by kolejne mogło nastąpić po krótkim odroczeniu.</summary>
        public void ReleaseRecheck()
        {
            DateTime now = DateTime.UtcNow;
            String retryToken;
            lock (Lock)
            {
                retryToken = retryRecheckToken;
                retryRecheckToken = null;
                // Pushes the local deadline back by the short delay even when this process held no
                // claim.
                nextRecheckUtc = now + RecheckRetryDelay;
            }
            completeRecheck();
            if (retryToken == null) return;
            try
            {
                // Backdates the stored attempt so that, for other processes, the interval ends one
                // minute from now. Example: now 10:00 gives 09:46, and 09:46 + 15 min = 10:01. The
                // swap succeeds only if no one has overwritten this claim's token.
                AiAgentsMessageBoard.PublishCompareAndSwap(availabilityCheckKey(), retryToken, formatUtc(now - RecheckInterval + RecheckRetryDelay));
            }
            catch (Exception e)
            {
                Logger.Warn("Agenci AI: nie udalo sie zwolnic sprawdzenia stanu pul tokenow po nieudanym odswiezeniu my-usage.", e);
            }
        }

        /// <summary>Czy wyczerpanie agentów jest wymuszone z zewnątrz (patrz <see cref="readExaustionOverride"/>).</summary>
        public bool IsOverridden => readExaustionOverride().HasValue;

        /// <summary>Kiedy ten agent został przez Hub uznany za wyczerpany — <c>null</c>, gdy nie jest (lub nie odczytano).</summary>
        public DateTime? GetExhaustedAtUtc(KnownAiAgent agent)
        {
            try
            {
                return parseUtc(AiAgentsMessageBoard.ReadText(exhaustedAtKey(agent)));
            }
            catch (Exception e)
            {
                Logger.Warn($"Agenci AI: nie udalo sie odczytac chwili wyczerpania puli tokenow agenta {agent}.", e);
                return null;
            }
        }

        /// <summary>Zapisuje chwilę, w której Hub uznał pule agenta <paramref name="agent"/> za wyczerpane <b>teraz</b>.</summary>
        public void RecordExhaustedAt(KnownAiAgent agent)
        {
            try
            {
                AiAgentsMessageBoard.Publish(exhaustedAtKey(agent), formatUtc(DateTime.UtcNow));
            }
            catch (Exception e)
            {
                Logger.Warn($"Agenci AI: nie udalo sie zapisac chwili wyczerpania puli tokenow agenta {agent}.", e);
            }
        }

        private static DateTime? parseUtc(String raw)
        {
            // Values are read as UTC; an empty, null or malformed value gives null rather than an
            // exception.
            return DateTime.TryParse(raw?.Trim(), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out DateTime value)
                ? (DateTime?)value : null;
        }

        /// <summary>
        /// Round-trip ("o") format, so parseUtc reads back the exact instant.
        /// </summary>
        private static String formatUtc(DateTime value) => value.ToString("o", CultureInfo.InvariantCulture);

        private static String availabilityCheckKey() => AiAgentsMessageBoard.BuildKey("AI.TExhChk");

        private static String exhaustedAtKey(KnownAiAgent agent) => AiAgentsMessageBoard.BuildKey("AI.TExhAt." + agent);

        /// <summary>Zapisz, że agent ma znów dostępne pule — tylko gdy ostatnio był widziany jako wyczerpany.</summary>
        public void MarkAvailable(KnownAiAgent agent)
        {
            if (!isObservedExhausted(agent)) return;
            SetExhaustedState(agent, false);
        }

        /// <summary>Przyjmuje stany pul odczytane z Huba i zapisuje zmienione w bazie konfiguracyjnej.</summary>
        public void ApplyPoolStates(IReadOnlyDictionary<KnownAiAgent, bool> exhaustedByAgent)
        {
            // While overridden, Hub results are ignored and the recheck is not completed here.
            if (IsOverridden) return;

            DateTime now = DateTime.UtcNow;
            lock (Lock)
            {
                // Set before the database writes so a failure still postpones the next recheck by
                // the full interval.
                nextRecheckUtc = now + RecheckInterval;
                retryRecheckToken = null;
            }
            try
            {
                Dictionary<KnownAiAgent, bool> states = readPersistedStates();
                foreach (KeyValuePair<KnownAiAgent, bool> entry in exhaustedByAgent)
                {
                    // A missing stored row compares as false, so reporting an agent as available
                    // writes nothing for it.
                    if ((states.TryGetValue(entry.Key, out bool old) && old) != entry.Value)
                    {
                        persistState(entry.Key, entry.Value);
                        states[entry.Key] = entry.Value;
                        Logger.Info($"Agenci AI: agent {entry.Key} {(entry.Value ? "wstrzymany" : "wznowiony")} po odswiezeniu stanu pul tokenow.");
                    }
                }
                publishObservation(states);
                // Stamping the check key tells other processes the interval restarts now.
                AiAgentsMessageBoard.Publish(availabilityCheckKey(), formatUtc(now));
            }
            catch (Exception e)
            {
                Logger.Warn("Agenci AI: nie udalo sie zapisac stanu pul tokenow z odswiezenia my-usage w bazie konfiguracyjnej.", e);
            }
            finally
            {
                // Always completes the recheck, so WaitForRecheckInProgress callers never hang on
                // a failed refresh.
                completeRecheck();
            }
        }

        public void ResetLicenseScopedState()
        {
            lock (Lock)
            {
                AgentNameCache = null;
                lastObservedStateByAgent = null;
                // default is DateTime.MinValue, so the next IsPaused attempts a recheck
                // immediately.
                nextRecheckUtc = default;
                retryRecheckToken = null;
            }
            completeRecheck();
        }

        private bool SetExhaustedState(KnownAiAgent agent, bool exhausted)
        {
            try
            {
                Dictionary<KnownAiAgent, bool> states = readPersistedStates();
                // Writes only on a real change; the memo is republished either way so readers see
                // a fresh snapshot.
                bool changed = (states.TryGetValue(agent, out bool old) && old) != exhausted;
                if (changed)
                {
                    persistState(agent, exhausted);
                    states[agent] = exhausted;
                }
                publishObservation(states);
                return changed;
            }
            catch (Exception e)
            {
                Logger.Warn($"Agenci AI: nie udalo sie zapisac stanu wyczerpania puli tokenow agenta {agent} "
                    + $"(wyczerpany={exhausted}) w bazie konfiguracyjnej.", e);
                // On a storage failure the change is reported as not made, so MarkExhausted skips
                // the timestamp.
                return false;
            }
        }

        /// <summary>Klucz konfiguracyjny przechowujący wyczerpanie agenta <paramref name="a"/>.</summary>
        private static String stateKey(KnownAiAgent a) => AiAgentsMessageBoard.BuildKey("AI.TExh." + a);

        /// <summary>Klucze konfiguracyjne stanu wszystkich agentów — budowane raz.</summary>
        private Dictionary<KnownAiAgent, String> getStateKeys()
        {
            lock (Lock)
            {
                if (AgentNameCache != null) return AgentNameCache;
            }
            // Built outside the lock; concurrent first calls may each build it, and the last
            // assignment wins with equal content.
            Dictionary<KnownAiAgent, String> built = KnownAiAgentExtensions.All.ToDictionary(
                a => a, a => stateKey(a));
            lock (Lock) return AgentNameCache = built;
        }

        private bool isObservedExhausted(KnownAiAgent a)
        {
            bool n = default;
            lock (Lock) return lastObservedStateByAgent != null && lastObservedStateByAgent.TryGetValue(a, out n) && n;
        }

        /// <summary>Stan wyczerpania wszystkich agentów — z pamięci, jeśli odczytany przed chwilą, inaczej z bazy.</summary>
        /// <param name="bypassMemo">Czy pominąć stan buforowany w pamięci i odczytać go z bazy.</param>
        private Dictionary<KnownAiAgent, bool> readObservation(bool bypassMemo = false)
        {
            lock (Lock)
            {
                // bypassMemo forces a database read and then refreshes the memo with that result.
                if (!bypassMemo && lastObservedStateByAgent != null && DateTime.UtcNow - lastStateReadUtc < AvailabilityCheckTimeout)
                {
                    return lastObservedStateByAgent;
                }
            }
            Dictionary<KnownAiAgent, bool> fresh;
            try { fresh = readPersistedStates(); }
            catch (Exception e)
            {
                Logger.Warn("Agenci AI: nie udalo sie odczytac stanu wyczerpania puli tokenow — przyjmuje, ze pule sa dostepne.", e);
                // A failed read is published as an empty map, so every agent counts as available
                // until the next read.
                fresh = new Dictionary<KnownAiAgent, bool>();
            }
            publishObservation(fresh);
            return fresh;
        }

        private void publishObservation(Dictionary<KnownAiAgent, bool> observed)
        {
            lock (Lock)
            {
                // Stores a copy, so later changes to the caller's dictionary do not alter the
                // shared memo.
                lastObservedStateByAgent = new Dictionary<KnownAiAgent, bool>((IDictionary<KnownAiAgent, bool>)observed);
                lastStateReadUtc = DateTime.UtcNow;
            }
        }

        /// <summary>Odczytuje stan wyczerpania agentów z bazy konfiguracyjnej.</summary>
        private Dictionary<KnownAiAgent, bool> readPersistedStates()
        {
            Dictionary<KnownAiAgent, String> byName = getStateKeys();
            // Case-insensitive lookup, so a key stored with different casing still maps to its
            // agent.
            Dictionary<String, KnownAiAgent> byKey = byName.ToDictionary(
                p => p.Value, p => p.Key, StringComparer.OrdinalIgnoreCase);

            List<SqlParameter> parameters = new List<SqlParameter>(byName.Count);
            List<String> placeholders = new List<String>(byName.Count);
            foreach (String key in byName.Values)
            {
                String placeholder = "@k" + parameters.Count;
                placeholders.Add(placeholder);
                // Each key goes in as its own parameter; no key text is concatenated into the SQL.
                parameters.Add(new SqlParameter(placeholder, System.Data.SqlDbType.NVarChar, 49) { Value = key });
            }

            System.Data.DataTable rows = OptimaContext.Instance.Data.SqlUtils.GetSqlDataTable(
                "SELECT KTx_Key, KTx_Value FROM CDN.KonfigText WHERE KTx_Key IN (" + String.Join(", ", placeholders) + ")",
                true, parameters.ToArray());

            Dictionary<KnownAiAgent, bool> result = new Dictionary<KnownAiAgent, bool>();
            if (rows == null) return result;

            foreach (System.Data.DataRow row in rows.Rows)
            {
                String key = row["KTx_Key"]?.ToString()?.Trim();
                if (key == null || !byKey.TryGetValue(key, out KnownAiAgent agent)) continue;
                // Only values that parse as a Boolean are kept; other rows are skipped as if
                // absent.
                if (Boolean.TryParse(row["KTx_Value"]?.ToString()?.Trim(), out bool exhausted)) result[agent] = exhausted;
            }
            return result;
        }

        /// <summary>Zapisuje wyczerpanie <b>danego agenta</b> pod jego kluczem.</summary>
        private void persistState(KnownAiAgent a, bool v) => AiAgentsMessageBoard.Publish(getStateKeys()[a], v ? "true" : "false");

        /// <summary>Wymuszenie wyczerpania z zewnątrz: własność <c>AiAgentsTokensExhaustedOverride</c> w app.config (<c>true</c>/<c>false</c>). Brak własności lub pusta wartość -> stan z Hub.</summary>
        private static bool? readExaustionOverride()
        {
            string raw = ConfigurationManager.AppSettings.Get("AiAgentsTokensExhaustedOverride");
            // Anything not parsing as true or false is treated like no override.
            return string.IsNullOrWhiteSpace(raw) || !bool.TryParse(raw.Trim(), out bool value) ? (bool?)null : value;
        }
    }
}
