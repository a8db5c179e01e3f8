namespace AiHubSession
{
    using log4net;
    using Newtonsoft.Json;
    using Optima.Common.Logic.AiAgent;
    using RsaEncryption;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Net.Http;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using Workers;

    /// <summary>
    /// Kanał AI Hub — pozyskuje krótkożyjący token sesji z usługi autoryzacji AI Hub.
    ///
    /// Przepływ:
    ///   1. GET  encryptor  (bez auth)      -> klucze szyfrujące {id, dateExpire, publicKey}
    ///   2. RSA (PKCS#1) zaszyfruj JSON {"LicenceKey": klucz} kluczem jawnym,
    ///      sklej "{keyId}:{zaszyfrowanyB64}", zakoduj base64 i poprzedź "Basic ".
    ///   3. GET  authorization (Basic)      -> {session_token, exp, ...}
    ///
    /// Cache w procesie: token odświeżany gdy do upłynięcia exp zostanie mniej niż 60 s.
    /// </summary>
    internal sealed class AiHubSessionProvider : IAsyncStringWorker
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(AiHubSessionProvider));

        /// <summary>Margines odświeżenia tokenu — 60 s przed upływem exp.</summary>
        private static readonly TimeSpan RefreshMargin = TimeSpan.FromSeconds(60);

        /// <summary>Fabryka klienta HTTP, nazwany klient „AiHubAuth”.</summary>
        private readonly IHttpClientFactory _httpClientFactory;

        /// <summary>Konfiguracja AI Hub (klucz licencyjny).</summary>
        private readonly AgentOptions _agentOptions;

        /// <summary>
        /// Obiekt synchronizacji — chroni pola cache i bieżące zadanie odświeżenia.
        /// </summary>
        private readonly object _syncRoot = new object();

        /// <summary>
        /// Bieżące zadanie odświeżenia tokenu — deduplikacja równoległych żądań.
        /// </summary>
        private Task<SessionInfo> _refreshTask;

        private string _cachedToken;
        private DateTimeOffset _cachedExpiresUtc;

        public AiHubSessionProvider(IHttpClientFactory httpClientFactory, AgentOptions options)
        {
            this._httpClientFactory = httpClientFactory ?? throw new ArgumentNullException(nameof(httpClientFactory));
            this._agentOptions = options ?? throw new ArgumentNullException(nameof(options));
        }

        /// <summary>
        /// Pozyskuje aktualny token sesji autoryzacji AI Hub. Odświeża go tylko wtedy, gdy
        /// pozostałe TTL wynosi mniej niż <see cref="RefreshMargin"/> (60 s).
        /// Przy równoczesnych żądaniach uruchamia odświeżenie tylko jednokrotnie.
        /// </summary>
        /// <param name="cancellationToken">Token anulowania oczekiwania na token; nie przerywa wspólnego odświeżenia.</param>
        public async Task<string> Authorize(CancellationToken cancellationToken = default(CancellationToken))
        {
            Task<SessionInfo> refreshTask;

            lock (this._syncRoot)
            {
                // Example: with exp at 12:10:00 UTC the cached token is returned until 12:08:59;
                // from 12:09:00 on a refresh is triggered, so callers never receive a token with
                // under 60 s left.
                if (!string.IsNullOrEmpty(this._cachedToken) && DateTimeOffset.UtcNow < this._cachedExpiresUtc - RefreshMargin)
                {
                    return this._cachedToken;
                }

                if (this._refreshTask == null)
                {
                    // Every caller that finds the cache stale while no refresh is running starts
                    // one here; later callers reuse this task, so concurrent callers produce a
                    // single encryptor/authorization round trip. The task is assigned inside the
                    // lock, so two callers can never both see null and start two refreshes.
                    this._refreshTask = this.StartObservedRefresh();
                }

                refreshTask = this._refreshTask;

                if (refreshTask.IsCompleted)
                {
                    // A refresh that finished synchronously ran its finally before the assignment
                    // above, so the slot is cleared here instead.
                    this._refreshTask = null;
                }
            }

            var session = await WaitWithCancellation(refreshTask, cancellationToken);

            return session.GetToken();
        }

        /// <inheritdoc />
        /// <remarks>
        /// Unieważnia zapisany token AI Hub — następne żądanie pobierze nowy.
        /// </remarks>
        public void Reset()
        {
            lock (this._syncRoot)
            {
                // Only the token is cleared; the empty-token check in Authorize is enough to force
                // a refresh. A refresh already in flight will still overwrite the cache when it
                // completes.
                this._cachedToken = null;
            }
        }

        /// <summary>
        /// Uruchamia odświeżenie i odczytuje jego ewentualny wyjątek, aby nie pozostał nieobserwowany.
        /// </summary>
        private Task<SessionInfo> StartObservedRefresh()
        {
            var task = this.RefreshSessionAsync();

            // Reading Exception marks a fault as observed, so a refresh whose waiters all
            // cancelled does not raise an unobserved-task exception later. Callers still awaiting
            // the task get the exception through their own await.
            task.ContinueWith(t => { _ = t.Exception; },
                TaskContinuationOptions.OnlyOnFaulted | TaskContinuationOptions.ExecuteSynchronously);

            return task;
        }

        /// <summary>
        /// Odświeża token bez anulowania (wspólne dla wszystkich oczekujących), zapisuje go w cache
        /// i zawsze zwalnia bieżące zadanie odświeżenia.
        /// </summary>
        private async Task<SessionInfo> RefreshSessionAsync()
        {
            try
            {
                // The shared refresh deliberately ignores any caller's token: one caller
                // cancelling must not abort the HTTP exchange other waiters depend on.
                var session = await this.AcquireSessionAsync(CancellationToken.None);

                lock (this._syncRoot)
                {
                    this._cachedToken = session.GetToken();
                    this._cachedExpiresUtc = session.GetExpiry();
                }

                return session;
            }
            finally
            {
                lock (this._syncRoot)
                {
                    // Runs in finally so a failed refresh also clears the slot; otherwise every
                    // later call would await the same faulted task forever. On failure the old
                    // cache fields stay as they were, so the next stale call starts a fresh
                    // attempt.
                    this._refreshTask = null;
                }
            }
        }

        /// <summary>
        /// Oczekuje na zadanie, przerywając samo oczekiwanie przy anulowaniu.
        /// </summary>
        private static async Task<T> WaitWithCancellation<T>(Task<T> task, CancellationToken cancellationToken)
        {
            // With a non-cancellable token, awaiting directly avoids the registration and extra
            // task.
            if (!cancellationToken.CanBeCanceled)
            {
                return await task;
            }

            // RunContinuationsAsynchronously keeps the WhenAny continuation off the thread that
            // calls Cancel, so cancelling never runs awaiting code inline.
            var cancelled = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);

            using (cancellationToken.Register(() => cancelled.TrySetResult(true)))
            {
                var completed = await Task.WhenAny(task, cancelled.Task);

                if (completed == cancelled.Task)
                {
                    // Only this caller stops waiting; the shared refresh keeps running and still
                    // fills the cache.
                    cancellationToken.ThrowIfCancellationRequested();
                }

                // Awaiting the completed task rethrows its original exception rather than an
                // AggregateException.
                return await task;
            }
        }

        /// <summary>
        /// Trójka kroków: encryptor → RSA → authorization.
        /// </summary>
        /// <param name="cancellationToken">Token anulowania do obu zapytań.</param>
        private async Task<SessionInfo> AcquireSessionAsync(CancellationToken cancellationToken)
        {
            // The named client is expected to carry the base address, because the requests below
            // use relative URIs.
            var client = this._httpClientFactory.CreateClient("AiHubAuth");
            var agentKey = await this.FetchEncryptorKeyAsync(client, cancellationToken);
            string basicCredential = this.BuildBasicCredential(agentKey);

            var session = await this.RequestSessionAsync(client, basicCredential, cancellationToken);

            // The token is masked; the remaining fields are identifiers, not credentials.
            log.Info($"AI Hub: pozyskano token sesji (keyId={agentKey.Id}, token={MaskToken(session.GetToken())}, " +
                $"exp={session.GetExpiry():o}, tenant_id={session.GetTenantId()}, principal_kind={session.GetPrincipalKind()}, " +
                $"sub={session.Sub}).");

            return session;
        }

        /// <summary>
        /// Klient encryptor — pobiera klucze szyfrujące i wybiera jeden z nich.
        /// </summary>
        /// <param name="client">Klient HTTP nazwanej fabryki "AiHubAuth".</param>
        /// <param name="cancellationToken">Token anulowania żądania GET encryptor.</param>
        private async Task<EncryptorKey> FetchEncryptorKeyAsync(HttpClient client, CancellationToken cancellationToken)
        {
            using (var request = new HttpRequestMessage(HttpMethod.Get, "encryptor"))
            using (var response = await client.SendAsync(request, cancellationToken))
            {
                // The body is read before the status check so an error response's text can go into
                // the exception message.
                var responseBody = await SendAsyncAndReturnBodyText(response);

                if (!response.IsSuccessStatusCode)
                {
                    throw new Exception(string.Format("AI Hub encryptor: HTTP {0} {1}", (int)response.StatusCode, response.ReasonPhrase)
                        + (string.IsNullOrEmpty(responseBody) ? "" : ": " + responseBody));
                }

                var payload = JsonConvert.DeserializeObject<EncryptorResponse>(responseBody);

                if (payload?.Keys == null || payload.Keys.Count == 0)
                {
                    throw new Exception("AI Hub encryptor: brak kluczy w odpowiedzi.");
                }

                var agentKey = SelectKey(payload.Keys);

                // SelectKey returns null only for an empty list, which is rejected above; this
                // check mainly catches a key with no publicKey.
                if (agentKey == null || string.IsNullOrEmpty(agentKey.PublicKey))
                {
                    throw new Exception("AI Hub encryptor: wybrany klucz nie zawiera publicKey.");
                }

                log.Info($"AI Hub: wybrano klucz szyfrujący (keyId={agentKey.Id}, dateExpire={agentKey.DateExpire}).");

                return agentKey;
            }
        }

        /// <summary>
        /// Preferuje pierwszy klucz, którego dateExpire (UTC) jest w przyszłości;
        /// w przeciwnym razie zwraca pierwszy klucz z listy.
        /// </summary>
        /// <param name="keys">Klucze zwrócone przez usługę encryptor.</param>
        private static EncryptorKey SelectKey(List<EncryptorKey> keys)
        {
            var now = DateTime.UtcNow;

            foreach (var key in keys)
            {
                DateTime expiresUtc;
                // A date without an offset is treated as UTC. An unparseable or past date skips
                // the key instead of failing.
                if (DateTime.TryParse(key.DateExpire, CultureInfo.InvariantCulture,
                        DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out expiresUtc)
                    && expiresUtc > now)
                {
                    return key;
                }
            }

            // When no key has a future date, the first key is still used, so the request goes
            // ahead and the server decides whether it accepts it.
            return keys.FirstOrDefault();
        }

        /// <summary>
        /// Szyfruje JSON {"LicenceKey": ...} kluczem jawnym wybranego klucza RSA (PKCS#1)
        /// i skleja "Basic &lt;base64("{keyId}:{ciphBase64}")&gt;".
        /// </summary>
        private string BuildBasicCredential(EncryptorKey keyInfo)
        {
            var plainJson = JsonConvert.SerializeObject(new LicenceRequest(){LicenceKey = this.GetLicenceKey()});
            var plainBytes = Encoding.UTF8.GetBytes(plainJson);

            var encryptedDataB64 = Convert.ToBase64String(
                RsaPkcs1Encryptor.EncryptPkcs1(
                    keyInfo.PublicKey,
                    plainBytes
                ));

            // The key id travels beside the ciphertext so the server knows which private key
            // decrypts it. The base64 ciphertext contains no colon, so the first ':' after the id
            // splits the two parts.
            var combined = keyInfo.Id + ":" + encryptedDataB64;
            var combinedB64 = Convert.ToBase64String(Encoding.UTF8.GetBytes(combined));

            return "Basic " + combinedB64;
        }


        /// <summary>
        /// Klucz licencyjny wysyłany do AI Hub — z konfiguracji; brak klucza kończy się wyjątkiem.
        /// </summary>
        private string GetLicenceKey()
        {
            string lic = this._agentOptions.LicenceKey;

            // Whitespace-only values count as missing, so no empty licence is encrypted and sent.
            if (string.IsNullOrWhiteSpace(lic))
            {
                throw new Exception("AI Hub: klucz licencyjny nie jest skonfigurowany — ustaw app-setting " +
                    "\"AiHubLicenceKey\" (klucz licencyjny usługi walidacyjnej). Token dostępowy ERP nie jest tu prawidłowy.");
            }

            return lic;
        }

        /// <summary>
        /// Klient authorization — GET "authorization" z nagłówkiem Basic; ciało ma kształt
        /// {"session_token", "exp", "sub", ...}.
        /// </summary>
        /// <param name="client">Klient HTTP nazwanej fabryki "AiHubAuth".</param>
        /// <param name="basicCredential">Wartość nagłówka Authorization.</param>
        /// <param name="cancellationToken">Token anulowania żądania GET authorization.</param>
        private async Task<SessionInfo> RequestSessionAsync(HttpClient client, string basicCredential, CancellationToken cancellationToken)
        {
            using (var request = new HttpRequestMessage(HttpMethod.Get, "authorization"))
            {
                // TryAddWithoutValidation sets the prepared "Basic …" string verbatim, without
                // parsing it as an AuthenticationHeaderValue.
                request.Headers.TryAddWithoutValidation("Authorization", basicCredential);

                using (var response = await client.SendAsync(request, cancellationToken))
                {
                    var responseBody = await SendAsyncAndReturnBodyText(response);

                    if (!response.IsSuccessStatusCode)
                    {
                        throw new Exception(string.Format("AI Hub authorization: HTTP {0} {1}", (int)response.StatusCode, response.ReasonPhrase)
                            + (string.IsNullOrEmpty(responseBody) ? "" : ": " + responseBody));
                    }

                    return ParseSession(responseBody);
                }
            }
        }

        /// <summary>
        /// Parsuje ciało autoryzacji; gdy nie ma tokenu sesji, loguje surowe ciało i zgłasza błąd.
        /// </summary>
        private static SessionInfo ParseSession(string body)
        {
            AuthorizationResponse payload = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(body))
                {
                    payload = JsonConvert.DeserializeObject<AuthorizationResponse>(body);
                }
            }
            catch (JsonException)
            {
                // Nieznany kształt — obsłużony poniżej.
            }

            // A malformed body, a JSON null or a missing session_token all end here, so the raw
            // body is logged once before the failure.
            if (payload == null || string.IsNullOrEmpty(payload.SessionToken))
            {
                log.Error("AI Hub authorization: nierozpoznany kształt odpowiedzi. Raw: " + body);
                throw new Exception("AI Hub authorization: nie rozpoznano tokenu sesji w odpowiedzi (zob. log).");
            }

            // exp is in Unix seconds; when it is absent it deserialises to 0, which gives
            // 1970-01-01 and makes the token already stale.
            var expiresUtc = DateTimeOffset.FromUnixTimeSeconds(payload.Exp);

            return new SessionInfo(payload.SessionToken, expiresUtc,
                payload.PrincipalKind,
                payload.TenantId,
                payload.Sub);
        }

        /// <summary>Odczyt ciała HTTP jako tekstu (pusty string przy braku ciała).</summary>
        /// <param name="response">Odpowiedź serwera AI Hub.</param>
        private static async Task<string> SendAsyncAndReturnBodyText(HttpResponseMessage response)
        {
            return response.Content == null ? string.Empty : await response.Content.ReadAsStringAsync();
        }

        /// <summary>
        /// Bezpieczne logowanie tokenu — pierwsze 6 znaków i długość.
        /// </summary>
        private static string MaskToken(string token)
        {
            if (string.IsNullOrEmpty(token))
            {
                return "(empty)";
            }

            // Min keeps Substring in range for tokens shorter than 6 characters; "abc" becomes
            // "abc…(3 chars)".
            int prefix = Math.Min(6, token.Length);

            return token.Substring(0, prefix) + "…(" + token.Length.ToString() + " chars)";
        }

        /// <summary>Odpowiedź klienta encryptor — lista kluczy.</summary>
        private sealed class EncryptorResponse
        {
            [JsonProperty("keys")]
            public List<EncryptorKey> Keys { get; set; }
        }

        /// <summary>Klucz szyfrujący autoryzacji (pola JSON encryptor).</summary>
        private sealed class EncryptorKey
        {
            [JsonProperty("id")]
            public string Id { get; set; }

            [JsonProperty("publicKey")]
            public string PublicKey { get; set; }

            [JsonProperty("dateExpire")]
            public string DateExpire { get; set; }
        }

        /// <summary>Ciało licencji (pole "LicenceKey") szyfrowane kluczem jawnym AI Hub.</summary>
        private sealed class LicenceRequest
        {
            [JsonProperty("LicenceKey")]
            public string LicenceKey { get; set; }
        }

        /// <summary>
        /// Ciało odpowiedzi klienta authorization.
        /// </summary>
        private sealed class AuthorizationResponse
        {
            [JsonProperty("session_token")]
            public string SessionToken { get; set; }

            [JsonProperty("exp")]
            public long Exp { get; set; }

            [JsonProperty("principal_kind")]
            public string PrincipalKind { get; set; }

            [JsonProperty("tenant_id")]
            public string TenantId { get; set; }

            [JsonProperty("sub")]
            public string Sub { get; set; }
        }

        /// <summary>Wynik odświeżania tokenu — wartość cache i termin ważności.</summary>
        private sealed class SessionInfo
        {
            private readonly string token;
            private readonly DateTimeOffset expiresUtc;
            private readonly string principalKind;
            private readonly string tenantId;
            private readonly string sub;

            public SessionInfo(string token, DateTimeOffset expiresUtc, string principalKind, string tenantId, string sub)
            {
                this.token = token;
                this.expiresUtc = expiresUtc;
                this.principalKind = principalKind;
                this.tenantId = tenantId;
                this.sub = sub;
            }

            public string GetToken()
            {
                return this.token;
            }

            public DateTimeOffset GetExpiry()
            {
                return this.expiresUtc;
            }

            public string GetPrincipalKind()
            {
                return this.principalKind;
            }

            public string GetTenantId()
            {
                return this.tenantId;
            }

            public string Sub
            {
                get { return this.sub; }
            }
        }
    }
}
