/*
 * Tracks whether the AI agent terms are accepted for the current license, and opens the consent
 * form. AreTermsAccepted and PeekTermsAccepted read a cached verdict under _stateLock. On a miss,
 * one shared check asks the consent gate, stores the verdict tagged with the identity generation,
 * and keeps any terms description the gate returns. ResetLicenseScopedState must run when the
 * license identity changes, so that results for the old identity are dropped. OpenTermsUrl uses
 * the kept description or fetches it over HTTP, then appends the operator's NIP and e-mail to the
 * form address.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using CDNBase;
using log4net;
using Microsoft.Win32;
using Newtonsoft.Json;
using Optima.Common.Helpers;
using Optima.Common.Logic.ApiIntegration;

namespace Optima.Common.Logic.AiAgent

{
    public class AiAgentsTermsService
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(AiAgentsTermsService));

        private readonly IHttpClientFactory _httpClientFactory;
        private readonly AgentOptions _options;
        /// <summary>
        /// The factory is invoked anew for every acceptance check, so each check uses whatever gate
        /// it returns at that moment.
        /// </summary>
        private readonly Func<IAiHubConsentGate> _consentGateFactory;

        // Jak długo obowiązuje zapamiętany brak akceptacji (5 min).
        private static readonly TimeSpan _acceptanceCacheTtl = TimeSpan.FromMinutes(
            5);

        /// <summary>
        /// Guards the cache fields, _inFlightCheck, _identityGeneration and _agreement; every read
        /// or write of them in this class happens inside it.
        /// </summary>
        private readonly object _stateLock = new object();
        /// <summary>
        /// Null means no verdict yet. True is reused with no expiry. False is reused only within
        /// the TTL or under the Remembered policy.
        /// </summary>
        private bool? _cachedAcceptance;
        private DateTime _cachedAcceptanceAtUtc;
        /// <summary>
        /// The single check now running; concurrent callers await this same task instead of each
        /// querying the gate.
        /// </summary>
        private Task<bool> _inFlightCheck;

        // Generacja bieżącej tożsamości licencji sesji: zakończenie sprawdzenia dla starej tożsamości
        // ma nie ustawiać cache'u ani zwalniać sprawdzenia nowej.
        private int _identityGeneration;
        /// <summary>
        /// Terms description with a non-blank form address. Once set, it is never replaced, and
        /// ResetLicenseScopedState leaves it in place.
        /// </summary>
        private AiAgentsTerms _agreement;

        public AiAgentsTermsService(IHttpClientFactory httpClientFactory, AgentOptions options,
            Func<IAiHubConsentGate> consentGateFactory)
        {
            _httpClientFactory = httpClientFactory ?? throw new ArgumentNullException(nameof(httpClientFactory));
            _options = options ?? throw new ArgumentNullException(nameof(options));
            _consentGateFactory = consentGateFactory ??
                                  throw new ArgumentNullException(nameof(consentGateFactory));
        }

        /// <summary>
        /// Czy Regulamin Agentów AI jest zaakceptowany dla bieżącej licencji. Korzysta z zapamiętanego stanu,
        /// chyba że wołający żąda świeżego sprawdzenia; równoległe wywołania współdzielą jedno sprawdzenie w AI Hubie.
        /// </summary>
        public async Task<bool> AreTermsAccepted(AiAgentsTermsCheckPolicy policy)
        {
            Task<bool> check;
            lock (_stateLock)
            {
                // Fresh skips the cache but still joins a check already in flight, so it may
                // receive the verdict of a check started just before it.
                if (policy != AiAgentsTermsCheckPolicy.Fresh && TryReuseCachedAcceptance(policy, out bool cached))
                    return cached;

                // The check is created inside the lock so two racing callers cannot both start
                // one. The await happens after the lock is released.
                if (_inFlightCheck == null)
                    _inFlightCheck = StartAcceptanceCheck(_identityGeneration);

                check = _inFlightCheck;
            }

            return await check;
        }

        /// <summary>
        /// Odczyt świeżego cache'u akceptacji (w obrębie <see cref="_acceptanceCacheTtl"/>) bez
        /// wyzwalania sprawdzenia w AI Hubie — <c>null</c>: cache pusty lub przeterminowany.
        /// </summary>
        public bool? PeekTermsAccepted()
        {
            lock (_stateLock)
            {
                if (!TryReuseCachedAcceptance(AiAgentsTermsCheckPolicy.Cached, out bool accepted))
                    return null;

                return accepted;
            }
        }

        /// <summary>
        /// Czyści stan związany z tożsamością bieżącej licencji — cache akceptacji i bieżące sprawdzenie:
        /// nowy login musi dostać świeży stan dla własnej tożsamości i nie może czekać na odpowiedź
        /// sprawdzenia wystartowanego dla poprzedniego.
        /// </summary>
        public void ResetLicenseScopedState()
        {
            // _agreement is deliberately untouched here; only acceptance state and the running
            // check are tied to the identity.
            lock (_stateLock)
            {
                _cachedAcceptance = null;
                _identityGeneration++;
                _inFlightCheck = null;
            }
        }

        /// <summary>
        /// The caller must hold _stateLock. Returns whether the cached verdict may be used and puts
        /// it in accepted. Example: a false cached four minutes ago is reusable under Cached. Six
        /// minutes ago, it is not reusable under Cached, so a new check starts, but it is still
        /// reusable under Remembered.
        /// </summary>
        private bool TryReuseCachedAcceptance(AiAgentsTermsCheckPolicy policy, out bool accepted)
        {
            accepted = _cachedAcceptance == true;
            if (accepted)
            {
                return true;
            }

            if (!_cachedAcceptance.HasValue)
            {
                return false;
            }

            // Brak akceptacji obowiązuje, gdy wołający ograniczył się do ostatniego stwierdzonego stanu
            // albo gdy jest świeży w obrębie okna cache'u.
            return policy == AiAgentsTermsCheckPolicy.Remembered ||
                   DateTime.UtcNow - _cachedAcceptanceAtUtc < _acceptanceCacheTtl;
        }

        /// <summary>
        /// Example: a check starts at generation 3, and a license change raises the generation to
        /// 4. When the old check completes, this method returns without caching, and its finally
        /// block leaves the generation-4 check in _inFlightCheck.
        /// </summary>
        private void RememberAcceptance(bool accepted, int generation)
        {
            lock (_stateLock)
            {
                // Tożsamość zmieniła się w trakcie sprawdzenia (zmiana licencji): wynik dotyczył starej tożsamości.
                if (generation != _identityGeneration) return;
                _cachedAcceptance = accepted;
                _cachedAcceptanceAtUtc = DateTime.UtcNow;
            }
        }

        private Task<bool> StartAcceptanceCheck(int generation)
        {
            // The continuation runs only for faulted tasks and just reads Exception, which marks
            // the fault as observed. Callers await the returned task itself.
            Task<bool> check = RefreshAcceptanceAsync(generation);
            // Obserwujemy wyjątek, by nieoczekiwany błąd nie pozostał nieobsłużony.
            check.ContinueWith(t => { _ = t.Exception; },
                TaskContinuationOptions.NotOnRanToCompletion | TaskContinuationOptions.NotOnCanceled |
                TaskContinuationOptions.ExecuteSynchronously);
            return check;
        }

        private async Task<bool> RefreshAcceptanceAsync(int generation)
        {
            try
            {
                AiHubConsentState state = await _consentGateFactory().GetConsentStateAsync(default(CancellationToken));
                // The consent description is kept even when the generation has changed meanwhile,
                // because RememberConsent does not look at the generation.
                if (state.Consent != null) RememberConsent(state.Consent);
                RememberAcceptance(state.Accepted, generation);
                return state.Accepted;
            }
            catch (Exception ex)
            {
                // Niedostępność AI Huba nie blokuje pracy — Regulamin traktujemy jak zaakceptowany.
                Log.Warn(
                    "Nie udalo sie sprawdzic akceptacji Regulaminu Agentow AI — Regulamin traktujemy jak zaakceptowany.",
                    ex);
                // A failure returns true but leaves the cache as it was, so the next call that
                // cannot reuse the cache queries the gate again.
                return true;
            }
            finally
            {
                lock (_stateLock)
                {
                    // Zwalniamy tylko sprawdzenie własnej tożsamości — zdążyłoby wystartować nowsze dla bieżącej.
                    if (generation == _identityGeneration) _inFlightCheck = null;
                }
            }
        }

        public async Task OpenTermsUrl()
        {
            AiAgentsTerms terms = await GetTerms();
            string url = terms?.ConsentFormUrl;

            // A missing description or blank address only logs an error; nothing is opened.
            if (string.IsNullOrWhiteSpace(url))
            {
                Log.Error(
                    "Brak adresu formularza akceptacji Regulaminu Agentow AI — nie udalo sie go ustalic z odpowiedzi AI Huba (zob. wczesniejsze wpisy w logu).");
                return;
            }

            new UrlRunner(OptimaContext.Instance).Run(AppendOperatorContext(url), "");
        }

        // Dokleja do adresu formularza zgody NIP i e-mail operatora.
        private static string AppendOperatorContext(string url)
        {
            // Collects query parameters, each starting with '&'. Anything added before an
            // exception stays, so a NIP read successfully is kept even when the e-mail lookup
            // throws.
            string extra = string.Empty;

            try
            {
                string nip = ReadOperatorNip();
                if (!string.IsNullOrEmpty(nip)) extra += "&NIP=" + Uri.EscapeDataString(nip);

                // A failing cast or a null SSOLogin throws here, and the catch below turns that
                // into a warning.
                string email = ((IParametryOperatora)OptimaContext.Instance.LoginData.Login.OperatorParam)
                    .SSOLogin.Trim();
                if (!string.IsNullOrEmpty(email)) extra += "&email=" + Uri.EscapeDataString(email);
            }
            catch (Exception ex)
            {
                // NIP/email tylko doprecyzowuja formularz zgody — brak ktoregokolwiek nie blokuje jego otwarcia.
                Log.Warn(
                    "Nie udalo sie ustalic NIP-u lub e-maila operatora dla formularza akceptacji Regulaminu Agentow AI — formularz otwieramy bez nich.",
                    ex);
            }

            // With no parameters, or an address that is not absolute, the form address is returned
            // unchanged.
            if (extra.Length == 0 || !Uri.TryCreate(url, UriKind.Absolute, out Uri uri))
                return url;

            var builder = new UriBuilder(uri);
            // Example: with existing query lang=pl&, NIP 12345 and e-mail a@b, the trimmed query
            // lang=pl becomes lang=pl&NIP=12345&email=a%40b. With no existing query, Substring(1)
            // drops the leading '&', giving NIP=12345&email=a%40b.
            string query = builder.Query.TrimStart('?').TrimEnd('&');
            builder.Query = query.Length == 0 ? extra.Substring(1) : query + extra;
            return builder.Uri.AbsoluteUri;
        }

        /// <summary>
        /// NIP operatora bez myślników i spacji: przy dostępie CIV pierwsza pozycja z rejestru (klucz Login),
        /// w pozostałych przypadkach ze stanu licencji. <c>null</c> — brak.
        /// </summary>
        private static string ReadOperatorNip()
        {
            string raw;

            if (OptimaContext.Instance.OptimaAccess.CIV)
            {
                using (RegistryKey key = new RegistryHelper().OpenApplicationRegistryRootSubKey("Login"))
                {
                    // The registry value may hold several entries separated by ';'. Empty entries
                    // are skipped and the first remaining one is used, e.g. ';111-22;333' gives
                    // 111-22. A missing key or a non-string value gives null.
                    raw = (key?.GetValue("NIP") as string)?.Split(new[] { ';' },
                        StringSplitOptions.RemoveEmptyEntries).FirstOrDefault();
                }
            }
            else
            {
                // The scope is disposed right after reading, so only the NIP string leaves it.
                using (OptimaServiceScope scope = OptimaContext.Instance.Services.CreateScope())
                {
                    raw = scope.LicenseStateInfo.GetNip();
                }
            }

            // Example: '111-22 3' becomes '111223'. Only hyphens and spaces are removed.
            return raw?.Replace("-", string.Empty).Replace(" ", string.Empty);
        }

        /// <summary>
        /// Accepts only descriptions that carry a form address, since that address is what
        /// OpenTermsUrl needs. Takes _stateLock itself.
        /// </summary>
        private void RememberConsent(AiAgentsTerms terms)
        {
            if (terms == null || string.IsNullOrWhiteSpace(terms.ConsentFormUrl))
                return;

            lock (_stateLock)
            {
                // Pierwszy zapamiętany opis Regulaminu wygrywa.
                if (_agreement == null)
                    _agreement = terms;
            }
        }

        private async Task<AiAgentsTerms> GetTerms()
        {
            lock (_stateLock)
            {
                if (_agreement != null)
                    return _agreement;
            }

            try
            {
                AiAgentsTerms terms = await FetchAiHubTerms();
                if (terms == null)
                    return null;

                RememberConsent(terms);
                return terms;
            }
            catch (Exception ex)
            {
                // Network errors, bad JSON and a null TenantSlug all end here as null;
                // Uri.EscapeDataString throws on null.
                Log.Error("Nie udalo sie pobrac opisu Regulaminu Agentow AI z AI Huba.", ex);
                return null;
            }
        }

        private async Task<AiAgentsTerms> FetchAiHubTerms()
        {
            string tenant = _options.TenantSlug;
            // A relative path, resolved against the base address of the named client AiHubAuth.
            string path = "terms?slug=" + Uri.EscapeDataString(tenant);
            using (HttpResponseMessage response = await _httpClientFactory.CreateClient("AiHubAuth")
                       .GetAsync(path))
            {
                // The body is read before the status check so it can be included in the error log.
                string raw = response.Content == null ? string.Empty : await response.Content.ReadAsStringAsync();
                if (!response.IsSuccessStatusCode)
                {
                    // A 404 adds a hint that the tenant slug is unknown; other failures log status
                    // and body only.
                    string hint = response.StatusCode == HttpStatusCode.NotFound
                        ? " — AI Hub nie zna tenanta '" + tenant + "'; popraw AgentOptions.TenantSlug."
                        : string.Empty;
                    Log.Error("AI Hub: GET " + path + " zwrocil HTTP " + (int)response.StatusCode + " " + response.ReasonPhrase +
                              hint + " Raw: " + raw);
                    return null;
                }

                AiAgentsTerms result = JsonConvert.DeserializeObject<AiAgentsTerms>(raw);
                // A response without a form address counts as no terms, the same rule
                // RememberConsent applies.
                if (result == null || string.IsNullOrWhiteSpace(result.ConsentFormUrl))
                {
                    // Bez adresu formularza Optima nie ma czego otworzyc klientowi.
                    Log.Error("AI Hub: odpowiedz z " + path + " nie niesie adresu formularza zgody. Raw: " + raw);
                    return null;
                }

                Log.Info("AI Hub: Regulamin Agentow AI dla tenanta '" + tenant + "' " +
                         "(application_id=" + result.ApplicationId + ", " +
                         "agreement_version_id=" + (result.AgreementVersionId ?? "(brak — serwis zgod nieosiagalny)") + ").");
                return result;
            }
        }
    }
}
