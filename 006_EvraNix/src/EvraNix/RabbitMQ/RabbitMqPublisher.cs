/*
 * Publishes through a single cached client, tries hosts in a fixed order and suspends hosts that
 * keep failing. Publish takes a lock and first tries the host of the current or last client, then
 * each other host in the given order, and finally the previous host once more with a fresh
 * connection; the first success ends the call. TryPublish connects lazily, resets or advances that
 * host's EndpointCircuit, and closes the client after any failure so the next attempt reconnects.
 * When no host succeeds, Publish throws one InvalidOperationException carrying the collected
 * per-host errors, or the suspension message when every host was skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorvoVel.RabbitObjects;

namespace EvraNix.RabbitMQ
{
    internal static class RabbitMqErrorFormatter
    {
        /// <summary>
        /// Used when no host produced an error, which happens when every host was skipped because
        /// its circuit is suspended. The ten minutes in the text match the suspension that
        /// EndpointCircuit.Failed sets.
        /// </summary>
        internal const string SendingSuspendedMessage =
            "Task execution message sending to RabbitMQ is stopped for 10 minutes";

        /// <summary>
        /// Interpolating the exception calls its ToString, so each entry includes the type, message
        /// and stack trace.
        /// </summary>
        internal static string FormatEndpointFailure(string hostName, Exception exception)
        {
            return $"{hostName}: {exception}";
        }

        internal static string FormatAllEndpointsFailure(IEnumerable<string> endpointErrors)
        {
            return "All rabbits not responding. " + string.Join(" | ", endpointErrors);
        }
    }

    /// <summary>
    /// Caches one publisher client and tries the configured endpoints in deterministic order.
    /// </summary>
    public sealed class RabbitMqPublisher<TClient> : IDisposable where TClient : class
    {
        private readonly string[] _hosts;
        private readonly Func<string, TClient> _connect;
        private readonly Action<TClient> _close;
        private readonly Func<DateTime> _utcNow;
        private readonly object _sync = new object();
        /// <summary>
        /// A circuit is created on first use of each host and kept for the publisher's lifetime;
        /// host names compare case-insensitively here and in Publish.
        /// </summary>
        private readonly Dictionary<string, EndpointCircuit> _circuits =
            new Dictionary<string, EndpointCircuit>(StringComparer.OrdinalIgnoreCase);
        private TClient _client;
        /// <summary>
        /// Host of the cached client. CloseConnection keeps it after dropping the client, so the
        /// next Publish reconnects to that host first.
        /// </summary>
        private string _clientHost;

        /// <summary>
        /// The hosts are copied, so later changes to the caller's sequence have no effect;
        /// duplicates are kept here and removed in Publish.
        /// </summary>
        public RabbitMqPublisher(
            IEnumerable<string> hosts,
            Func<string, TClient> connect,
            Action<TClient> close,
            Func<DateTime> utcNow = null)
            : this(connect, close, utcNow)
        {
            this._hosts = new List<string>(hosts ?? throw new ArgumentNullException(nameof(hosts))).ToArray();
            if (this._hosts.Length == 0)
                throw new ArgumentException("At least one endpoint is required", nameof(hosts));
        }

        /// <summary>
        /// Leaves the host list empty, so only Publish(hosts, publish) works with this constructor;
        /// Publish(publish) then throws because no host is eligible.
        /// </summary>
        public RabbitMqPublisher(
            Func<string, TClient> connect,
            Action<TClient> close,
            Func<DateTime> utcNow = null)
        {
            this._hosts = Array.Empty<string>();
            this._connect = connect ?? throw new ArgumentNullException(nameof(connect));
            this._close = close ?? throw new ArgumentNullException(nameof(close));
            this._utcNow = utcNow ?? (() => DateTime.UtcNow);
        }

        public void Publish(Action<TClient> publish)
        {
            this.Publish(this._hosts, publish);
        }

        public void Publish(IEnumerable<string> hosts, Action<TClient> publish)
        {
            if (publish == null)
                throw new ArgumentNullException(nameof(publish));

            // Distinct keeps the first occurrence of each name, so the order is the caller's order
            // with repeats removed.
            string[] orderedHosts = (hosts ?? throw new ArgumentNullException(nameof(hosts)))
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToArray();
            if (orderedHosts.Length == 0)
                throw new InvalidOperationException(
                    "No eligible publisher endpoint is available.");

            lock (this._sync)
            {
                // A client on a host that is no longer in the list is closed and forgotten, so it
                // is neither reused nor tried first.
                if (this._clientHost != null
                    && !orderedHosts.Contains(this._clientHost, StringComparer.OrdinalIgnoreCase))
                    this.CloseClient();

                // These collections are shared across every attempt in this call. failedEndpoints
                // ensures that a host's circuit counts at most one failure per call, and
                // returnedEndpoints marks hosts whose publish came back unroutable.
                List<string> errors = new List<string>();
                HashSet<string> failedEndpoints =
                    new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                HashSet<string> returnedEndpoints =
                    new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                string preferredHost = this._clientHost;
                bool hadActiveClient = this._client != null;

                // With the last client on host B and hosts A, B, C, B is tried first; if B fails,
                // its client is closed, and then A and C are tried in that order.
                if (preferredHost != null
                    && this.TryPublish(
                        preferredHost,
                        publish,
                        errors,
                        failedEndpoints,
                        returnedEndpoints))
                    return;

                // Any stops at the first host that succeeds.
                if (orderedHosts.Where(host =>
                        !string.Equals(host, preferredHost, StringComparison.OrdinalIgnoreCase))
                    .Any(host => this.TryPublish(
                        host,
                        publish,
                        errors,
                        failedEndpoints,
                        returnedEndpoints)))
                    return;

                // This step runs only when a client existed at the start of the call. The previous
                // host gets one more attempt with a new connection, unless its publish came back
                // unroutable, and a second failure there does not count against its circuit again.
                if (hadActiveClient
                    && !returnedEndpoints.Contains(preferredHost)
                    && this.TryPublish(
                        preferredHost,
                        publish,
                        errors,
                        failedEndpoints,
                        returnedEndpoints))
                    return;

                throw new InvalidOperationException(
                    errors.Count == 0
                        ? RabbitMqErrorFormatter.SendingSuspendedMessage
                        : RabbitMqErrorFormatter.FormatAllEndpointsFailure(errors));
            }
        }

        private bool TryPublish(
            string host,
            Action<TClient> publish,
            List<string> errors,
            HashSet<string> failedEndpoints,
            HashSet<string> returnedEndpoints)
        {
            // The circuit check comes before connecting, so a suspended host is skipped without a
            // connection attempt and without an error entry.
            if (!this._circuits.TryGetValue(host, out EndpointCircuit circuit))
            {
                circuit = new EndpointCircuit();
                this._circuits.Add(host, circuit);
            }

            if (circuit.IsSuspended(this._utcNow()))
                return false;

            try
            {
                // Connects lazily, and the host is recorded only after connect returns, so a
                // failed connect leaves no host set.
                if (this._client == null)
                {
                    this._client = this._connect(host);
                    this._clientHost = host;
                }

                publish(this._client);
                circuit.Reset();
                return true;
            }
            catch (RabbitUnroutableMessageException ex)
            {
                circuit.Reset();
                returnedEndpoints.Add(host);
                errors.Add(RabbitMqErrorFormatter.FormatEndpointFailure(host, ex));
            }
            catch (Exception ex)
            {
                if (failedEndpoints.Add(host))
                    circuit.Failed(this._utcNow());
                errors.Add(RabbitMqErrorFormatter.FormatEndpointFailure(host, ex));
            }

            // Any failure closes and forgets the client, so the next TryPublish connects anew to
            // its own host.
            this.CloseClient();
            return false;
        }

        /// <summary>
        /// _client is cleared before _close runs, and exceptions from _close are swallowed, so a
        /// failing close still leaves the publisher ready to reconnect.
        /// </summary>
        private void CloseClient(bool forgetHost = true)
        {
            TClient client = this._client;
            this._client = null;
            if (forgetHost)
                this._clientHost = null;

            if (client == null)
                return;

            try
            {
                this._close(client);
            }
            catch
            {
            }
        }

        public void CloseConnection()
        {
            lock (this._sync)
            {
                this.CloseClient(false);
            }
        }

        public void Dispose()
        {
            lock (this._sync)
                this.CloseClient();
        }

        /// <summary>
        /// Per-host failure counter: five counted failures suspend the host for ten minutes from
        /// the time of the fifth failure.
        /// </summary>
        private sealed class EndpointCircuit
        {
            private int _failures;
            private DateTime? _retryAfter;

            /// <summary>
            /// If the fifth failure happens at time t, the retry time becomes t + 10 min. A check
            /// at t + 9 min returns true; a check at t + 10 min resets the count to zero and
            /// returns false, which gives the host a fresh allowance of five failures.
            /// </summary>
            public bool IsSuspended(DateTime now)
            {
                if (this._retryAfter == null)
                    return false;

                if (now < this._retryAfter.Value)
                    return true;

                this.Reset();
                return false;
            }

            /// <summary>
            /// Failures below five leave _retryAfter null, so the host stays eligible.
            /// </summary>
            public void Failed(DateTime now)
            {
                this._failures++;
                if (this._failures >= 5)
                    this._retryAfter = now.AddMinutes(10);
            }

            public void Reset()
            {
                this._failures = 0;
                this._retryAfter = null;
            }
        }
    }
}
