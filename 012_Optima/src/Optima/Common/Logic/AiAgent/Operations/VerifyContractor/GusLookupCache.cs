/*
 * Keeps GUS registry lookup results in memory, keyed by a NIP the caller has already normalized.
 * GetOrFetch returns a still-valid entry or runs the caller's fetch under a per-NIP lock,
 * re-checking the cache inside it so concurrent callers for one NIP fetch once. Store keeps Found
 * results for an hour and NotFound for fifteen minutes and drops other statuses. Add seeds Found
 * entries from data already known. Results are cloned when stored and when read, so returned
 * objects share no instances with the cache. Expired entries are removed on read, and by a full
 * scan once the cache holds 1000 entries.
 */
using System;
using System.Collections.Concurrent;

namespace Optima.Common.Logic.AiAgent.Operations.VerifyContractor
{
    /// <summary>
    /// Bufor wyników zapytań do rejestru GUS, kluczowany znormalizowanym NIP-em.
    /// Wyniki Found są ważne godzinę, NotFound — 15 minut; pozostałe nie są buforowane.
    /// </summary>
    public class GusLookupCache
    {
        internal static readonly TimeSpan FoundTtl = TimeSpan.FromHours(1);
        internal static readonly TimeSpan NotFoundTtl = TimeSpan.FromMinutes(15);

        /// <summary>
        /// Keys compare ordinally, so "123-456" and "123456" are different entries; normalization
        /// is the caller's job.
        /// </summary>
        private readonly ConcurrentDictionary<string, Entry> _byNip
            = new ConcurrentDictionary<string, Entry>(StringComparer.Ordinal);
        /// <summary>
        /// One lock object per NIP, created on demand, so lookups for different NIPs fetch in
        /// parallel.
        /// </summary>
        private readonly ConcurrentDictionary<string, object> _perNipLock
            = new ConcurrentDictionary<string, object>(StringComparer.Ordinal);

        /// <summary>
        /// Zwraca wynik z bufora ważny w TTL, w przeciwnym razie wykonuje fetch —
        /// blokada per NIP serializuje zapytania o ten sam podmiot, z ponownym
        /// sprawdzeniem bufora w obrębie blokady.
        /// </summary>
        public ContractorGusLookupResultDto GetOrFetch(string normalizedNip,
            Func<ContractorGusLookupResultDto> fetch)
        {
            // A null or empty NIP bypasses the cache: fetch runs every time and its result is not
            // stored.
            if (string.IsNullOrEmpty(normalizedNip))
            {
                return fetch();
            }
            // Lock-free fast path for a valid entry.
            if (TryGetFresh(normalizedNip, out var fresh))
            {
                return fresh;
            }
            lock (_perNipLock.GetOrAdd(normalizedNip, _ => new object()))
            {
                // Another thread holding the lock may have stored a result meanwhile; without this
                // re-check both callers would fetch.
                if (TryGetFresh(normalizedNip, out fresh))
                {
                    return fresh;
                }
                // An exception from fetch propagates and nothing is stored. An Unavailable or null
                // result is returned but not cached, so the next call fetches again.
                var fetched = fetch();
                Store(normalizedNip, fetched);
                return fetched;
            }
        }

        /// <summary>
        /// Dodaje do bufora znane dane podmiotu jako wynik Found.
        /// </summary>
        public void Add(string normalizedNip, ContractorGusDataDto data)
        {
            // An empty NIP or null data is ignored. Otherwise any existing entry is replaced with
            // a fresh one-hour lifetime.
            if (string.IsNullOrEmpty(normalizedNip) || data == null)
            {
                return;
            }
            Store(normalizedNip, ContractorGusLookupResultDto.Found(data));
        }

        private bool TryGetFresh(string nip, out ContractorGusLookupResultDto result)
        {
            if (_byNip.TryGetValue(nip, out var entry))
            {
                // Strict comparison: an entry whose expiry equals the current time counts as
                // stale.
                if (DateTime.UtcNow < entry.ExpiresUtc)
                {
                    result = Clone(entry.Result);
                    return true;
                }
                // The expired entry is dropped so later reads skip the time check.
                _byNip.TryRemove(nip, out _);
            }
            result = null;
            return false;
        }

        private void Store(string nip, ContractorGusLookupResultDto result)
        {
            if (result == null)
            {
                return;
            }
            TimeSpan ttl;
            // A Found result stored at 10:00 UTC expires at 11:00; a NotFound at 10:15. Any other
            // status returns without storing.
            switch (result.Status)
            {
                case ContractorGusLookupStatus.Found:
                    ttl = FoundTtl;
                    break;
                case ContractorGusLookupStatus.NotFound:
                    ttl = NotFoundTtl;
                    break;
                default:
                    return;
            }
            // Pruning runs before the insert, on every store.
            Prune();
            _byNip[nip] = new Entry { Result = Clone(result), ExpiresUtc = DateTime.UtcNow + ttl };
        }

        private void Prune()
        {
            // Below 1000 entries nothing happens. From 1000 on, each store scans all entries but
            // removes only expired ones, so the count can stay above 1000 while entries are fresh.
            if (_byNip.Count < 1000)
            {
                return;
            }
            var now = DateTime.UtcNow;
            // Enumerating a ConcurrentDictionary while removing from it does not throw.
            foreach (var kv in _byNip)
            {
                if (now >= kv.Value.ExpiresUtc)
                {
                    _byNip.TryRemove(kv.Key, out _);
                }
            }
        }

        private static ContractorGusLookupResultDto Clone(ContractorGusLookupResultDto src)
        {
            // Only Status, and Nip and Nazwa of Data, are copied into new objects; a null Data
            // stays null.
            var dst = new ContractorGusLookupResultDto { Status = src.Status };
            dst.Data = src.Data == null
                ? null
                : new ContractorGusDataDto { Nip = src.Data.Nip, Nazwa = src.Data.Nazwa };
            return dst;
        }

        /// <summary>
        /// Entries are replaced as a whole, never changed in place.
        /// </summary>
        private sealed class Entry
        {
            public ContractorGusLookupResultDto Result;
            public DateTime ExpiresUtc;
        }
    }

    /// <summary>
    /// Wynik zapytania o podmiot w rejestrze GUS: Found, NotFound lub Unavailable.
    /// </summary>
    public class ContractorGusLookupResultDto
    {
        public ContractorGusLookupStatus Status { get; set; }

        public ContractorGusDataDto Data { get; set; }

        /// <summary>
        /// Found with null data still reports Found; Add refuses null data before calling this.
        /// </summary>
        public static ContractorGusLookupResultDto Found(ContractorGusDataDto data)
        {
            return new ContractorGusLookupResultDto
            {
                Status = ContractorGusLookupStatus.Found,
                Data = data
            };
        }

        public static ContractorGusLookupResultDto NotFound()
        {
            return new ContractorGusLookupResultDto
            {
                Status = ContractorGusLookupStatus.NotFound
            };
        }

        /// <summary>
        /// Store never caches this status, so each lookup that yields it fetches again.
        /// </summary>
        public static ContractorGusLookupResultDto Unavailable()
        {
            return new ContractorGusLookupResultDto
            {
                Status = ContractorGusLookupStatus.Unavailable
            };
        }
    }
}
