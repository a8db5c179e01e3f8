/*
 * Turns an ordered list of parameter names into a search strategy: a flag for whether NIP-first
 * search is used, and the order in which code, nip and email are tried. Parse trims, lowercases
 * and de-duplicates the names. Listing the legacy name switches NIP-first off. If none of the
 * three identifiers is listed, the order falls back to code, nip, email. HasUsableNip is a
 * separate helper that checks a NIP through a caller-supplied normalizer and needs no instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuataRel.Services
{
    /// <summary>
    /// Determines whether customer identifier search tries the NIP first (unless
    /// <see cref="LegacyCustomerSearchName"/> is listed) and in which order the code, nip and email
    /// parameters are used.
    /// </summary>
    public sealed class CustomerIdentifierSearchStrategy
    {
        public const string LegacyCustomerSearchName = "legacy_customer_search";

        /// <summary>
        /// Private, so instances come only from Parse, which passes a freshly built list that
        /// nothing else holds.
        /// </summary>
        private CustomerIdentifierSearchStrategy(bool useNipFirstSearch, List<string> parameterOrder)
        {
            UseNipFirstSearch = useNipFirstSearch;
            ParameterOrder = parameterOrder;
        }

        public bool UseNipFirstSearch { get; }

        /// <summary>Ordered list of code/nip/email parameters for identifier searches.</summary>
        public IReadOnlyList<string> ParameterOrder { get; }

        /// <summary>
        /// The normalizer decides what a null or formatted NIP becomes. The result counts as usable
        /// only if it holds at least one digit, so "AB-" gives false and "12-3" gives true.
        /// </summary>
        public static bool HasUsableNip(string nip, Func<string, string> normalizeNip)
        {
            if (normalizeNip == null)
                throw new ArgumentNullException(nameof(normalizeNip));

            var normalized = normalizeNip(nip);
            if (string.IsNullOrWhiteSpace(normalized))
                return false;

            foreach (var ch in normalized)
            {
                if (char.IsDigit(ch))
                    return true;
            }

            return false;
        }

        public static CustomerIdentifierSearchStrategy Parse(IEnumerable<string> parameterNamesOrderedList)
        {
            var names = new List<string>();
            if (parameterNamesOrderedList != null)
            {
                foreach (var raw in parameterNamesOrderedList)
                {
                    // Null entries become null through ?. and are skipped, while " NIP " becomes
                    // "nip".
                    var trimmed = raw?.Trim().ToLowerInvariant();
                    if (string.IsNullOrEmpty(trimmed)) continue;
                    // A duplicate keeps the position of its first occurrence.
                    if (!names.Contains(trimmed))
                        names.Add(trimmed);
                }
            }

            // Comparison happens after lowercasing, so "Legacy_Customer_Search" also turns
            // NIP-first off.
            var useNipFirst = !names.Contains(LegacyCustomerSearchName);
            var orderedCustomerParams = new List<string>();
            foreach (var param in names)
            {
                // Only these three names enter the order; the legacy flag and any other name are
                // left out.
                if (param == "code" || param == "nip" || param == "email")
                {
                    if (!orderedCustomerParams.Contains(param))
                        orderedCustomerParams.Add(param);
                }
            }

            // A partial list is kept as given: ["email","nip"] yields email, nip with no code
            // appended. The defaults apply only when none of the three appears.
            if (orderedCustomerParams.Count == 0)
            {
                orderedCustomerParams.Add("code");
                orderedCustomerParams.Add("nip");
                orderedCustomerParams.Add("email");
            }

            return new CustomerIdentifierSearchStrategy(useNipFirst, orderedCustomerParams);
        }
    }
}
