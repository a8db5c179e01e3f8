using log4net;
using System;
using System.Configuration;
using System.Threading.Tasks;

namespace Optima.Common.Logic.AiAgent
{
    /// <summary>
    /// Jednoczesny dostep calej rodziny Agentow AI wraz z datami waznosci definiuja ich wlasciciele:
    /// backend (KRLD-3.4) i plyta .exe (KRL-2651). Ponizsze wartosci sa stanem tymczasowym na czerwiec
    /// do czasu podlaczenia produkcyjnego routingu i konfiguracji Sectigo; moga zostac zastapione przez
    /// wartosci umowne bez zmiany kontraktu publicznego.
    /// </summary>
    public class AiAgentsAccessService
    {
        /// <summary>
        /// Tymczasowa wartosc czerwcowa. Twardy wyjatek (Karta produktu §1, §12) dla instalacji
        /// z aktywna licencja wieczysta: dostep bezterminowy do wyczerpania przyslugujacych pakietow tokenow
        /// (rozliczanie po tokenach, §6.6 — samo uplyniecie czasu nie odbiera). Nadpisywalne przez
        /// <c>AiAgentsPerpetualAccessEndDate</c>.
        /// </summary>
        private static readonly DateTime PerpetualAccessEndDateDefault = new DateTime(2027, 3, 1);
        private static readonly ILog Log = LogManager.GetLogger(typeof(AiAgentsAccessService));

        private readonly FlagCache promotionCache;

        /// <summary>
        /// Zwraca stan dostepu rodziny. <c>forceRefresh</c> omija cache (np. przy ponowieniu
        /// po komunikacie "caly czas tworzymy odpowiedz") — KRLD-3.4 §13.2.
        /// Dostep konczy sie tylko dla licencji wieczystej po dacie granicznej,
        /// gdy nie przysluguja pakiety tokenow.
        /// </summary>
        public async Task<AiAgentsAccessState> GetAccessState(KnownAiAgent agent, bool forceRefresh = false)
        {
            // Access ends only when all three hold: an active perpetual licence, today on or after
            // the end date, and no token packages available. Short-circuiting means the flag cache
            // is read only for perpetual licences past the date.
            bool promotionEnded = HasActivePerpetualLicense() && DateTime.Today >= GetPerpetualAccessEndDate()
                && !await promotionCache.Get(forceRefresh).ConfigureAwait(false);
            return promotionEnded ? AiAgentsAccessState.PromotionEnded : AiAgentsAccessState.Available;
        }

        /// <summary>
        /// Fail-open: blad sprawdzenia nie blokuje wysylki — pewny brak dostepu zwraca
        /// backend (403/404) i obsluguje go osobna sciezka (§6.1, §13.4).
        /// </summary>
        public async Task<AiAgentsAccessState> GetAccessStateOrAvailable(KnownAiAgent agent, bool forceRefresh = false)
        {
            // Any exception counts as Available. A real denial is expected to arrive as a backend
            // 403/404 and is handled elsewhere.
            try
            {
                return await GetAccessState(agent, forceRefresh).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                Log.Warn("Nie udalo sie sprawdzic dostepu do Agentow AI — agenci pozostaja dostepni.", ex);
                return AiAgentsAccessState.Available;
            }
        }

        /// <summary>
        /// Skrot: <c>true</c> gdy stan jest <c>Available</c>.
        /// </summary>
        public async Task<bool> IsAccessAvailable(KnownAiAgent agent, bool forceRefresh = false)
        {
            // Unlike GetAccessStateOrAvailable, this shortcut lets exceptions propagate to the
            // caller.
            return await GetAccessState(agent, forceRefresh).ConfigureAwait(false) == AiAgentsAccessState.Available;
        }

        public AiAgentsAccessService()
        {
            // The token-package flag defaults to false, so a missing or unparsable setting lets
            // access end after the date for perpetual licences.
            promotionCache = new FlagCache(() => ReadAppSettingBool("AiAgentsTokenPackageAvailable", false));
        }

        /// <summary>
        /// <c>true</c> dla instalacji z aktywna licencja wieczysta Aplikacji (KRL-2651) — wszystkie
        /// pozostale plany (Rozliczenie godzinowe, Abonamentowa) klasyfikuja sie jako niewieczyste.
        /// </summary>
        private static bool HasActivePerpetualLicense()
        {
            IOptimaAccess optimaAccess = OptimaContext.Instance.OptimaAccess;
            // When CIV is set, the installation is never treated as perpetual, whatever its
            // licence plan.
            if (optimaAccess.CIV)
            {
                return false;
            }

            return optimaAccess.CurrentLicensePlan == Optima.Base.Abstractions.License.LicensePlan.Perpetual;
        }

        /// <summary>
        /// Data <b>wlacznie</b> do ktorej obowiazuje bezterminowy dostep licencji wieczystej.
        /// Nadpisywalna przez app-setting <c>AiAgentsPerpetualAccessEndDate</c> (rrrr-MM-dd)
        /// bez rekompilacji; przy niepoprawnej wartosci — logowany blad, wartosc domyslna.
        /// </summary>
        private static DateTime GetPerpetualAccessEndDate()
        {
            string configured = ConfigurationManager.AppSettings.Get("AiAgentsPerpetualAccessEndDate");
            if (string.IsNullOrWhiteSpace(configured))
            {
                return PerpetualAccessEndDateDefault;
            }

            // Exact invariant parsing: "2027-03-01" is accepted, while "2027-3-1" or a local date
            // format is logged and replaced by the default.
            if (DateTime.TryParseExact(configured, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture,
                    System.Globalization.DateTimeStyles.None, out DateTime parsed))
            {
                return parsed;
            }

            Log.Error($"Niepoprawna data w ustawieniu 'AiAgentsPerpetualAccessEndDate' ('{configured}') — " +
                      $"oczekiwany format rrrr-MM-dd. Uzywam daty domyslnej {PerpetualAccessEndDateDefault:yyyy-MM-dd}.");
            return PerpetualAccessEndDateDefault;
        }

        /// <summary>
        /// Nieznana wartosc flagi traktowana jako domyslna (fail-open).
        /// </summary>
        private static Task<bool> ReadAppSettingBool(string key, bool defaultValue)
        {
            string raw = ConfigurationManager.AppSettings.Get(key);
            // Whitespace around the value is trimmed before parsing; any text other than
            // true/false, in any letter case, falls back to the default.
            if (string.IsNullOrWhiteSpace(raw) || !bool.TryParse(raw.Trim(), out bool value))
            {
                return Task.FromResult(defaultValue);
            }

            return Task.FromResult(value);
        }

        /// <summary>
        /// Zapamietuje wynik pierwszego odczytu flagi; <c>forceRefresh</c> wymusza ponowny odczyt.
        /// </summary>
        private sealed class FlagCache
        {
            private readonly Func<Task<bool>> loader;
            private readonly object sync;
            private bool value;
            private bool hasValue;

            public FlagCache(Func<Task<bool>> loader)
            {
                sync = new object();
                this.loader = loader;
            }

            public async Task<bool> Get(bool forceRefresh)
            {
                // The lock guards only the fields; the loader runs outside it, so concurrent first
                // calls may each load, and the last write wins.
                lock (sync)
                {
                    if (!forceRefresh && hasValue)
                    {
                        return value;
                    }
                }

                // A loader exception leaves hasValue unset, so the next call tries again instead
                // of caching a failure.
                bool result = await loader().ConfigureAwait(false);
                lock (sync)
                {
                    value = result;
                    hasValue = true;
                }

                return result;
            }
        }
    }
}
