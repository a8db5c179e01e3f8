/*
 * Keeps a process-wide set of regex start-condition value providers and picks the one that claims
 * a given event. Register adds at most one provider per concrete type. It does this under a lock
 * and replaces the whole array instead of modifying it, so TryResolve can read the volatile field
 * without locking and always sees a complete array.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraNix.Service
{
    public interface IRegexStartConditionValueProvider
    {
        bool CanHandle(RegexStartConditionEventContext eventContext);
        IReadOnlyCollection<RegexStartConditionObjectValues> GetValues(RegexStartConditionEventContext eventContext);
        string CreateMatchSql(IReadOnlyCollection<int> matchingObjectIds);
    }

    public static class RegexStartConditionValueProviderRegistry
    {
        private static readonly object Sync = new object();
        private static volatile IRegexStartConditionValueProvider[] providers =
            Array.Empty<IRegexStartConditionValueProvider>();

        public static void Register(IRegexStartConditionValueProvider provider)
        {
            if (provider == null)
                throw new ArgumentNullException("provider");
            lock (Sync)
            {
                // A second provider of an already registered type is silently ignored, and the
                // first instance stays.
                if (Array.Exists(providers, existing => existing.GetType() == provider.GetType()))
                    return;
                providers = providers.Concat(new[] { provider }).ToArray();
            }
        }

        public static bool TryResolve(
            RegexStartConditionEventContext eventContext,
            out IRegexStartConditionValueProvider provider)
        {
            if (eventContext == null)
                throw new ArgumentNullException("eventContext");
            // Every registered provider is asked, so each CanHandle call runs on every resolve.
            IRegexStartConditionValueProvider[] matches = providers
                .Where(candidate => candidate.CanHandle(eventContext))
                .ToArray();
            // Ambiguity is an error rather than first-wins; with zero matches the method returns
            // false and the out value is null.
            if (matches.Length > 1)
                throw new InvalidOperationException(
                    "More than one regex start-condition value provider can handle the event.");
            provider = matches.SingleOrDefault();
            return provider != null;
        }
    }
}
