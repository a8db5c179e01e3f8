using EvraNix.Service;

namespace EvraNix.Integrations.TorbeTra.Regex
{
    public static class TorbeTraRegexWorkflowRegistration
    {
        /// <summary>
        /// Registers a new provider, and its constructor also registers the torbeTra regex fields.
        /// </summary>
        public static void Register()
        {
            RegexStartConditionValueProviderRegistry.Register(
                new TorbeTraOrderRegexStartConditionValueProvider());
        }
    }
}
