using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;

namespace EvraNix.Service
{
    /// <summary>
    /// Error codes returned by regex transformation validation.
    /// </summary>
    public static class RegexFieldTransformationErrorCodes
    {
        public static string FieldOwnerNotFound { get; } = "RegexFieldOwnerNotFound";
    }

    /// <summary>
    /// Describes one canonical regex source/target field exported by the editor contract.
    /// </summary>
    public sealed class RegexFieldDescriptor
    {
        /// <summary>
        /// Creates an immutable catalog entry for a regex source 
        /// or target field.
        /// </summary>
        /// <param name="key">Canonical field key shared by the backend and editor.</param>
        /// <param name="displayName">Stable human-readable field name.</param>
        /// <param name="supportsStartCondition">
        /// Indicates whether the field can be used in a Save JSON regex start condition.
        /// </param>
        /// <param name="supportsTransformation">
        /// Indicates whether the field can receive regex transformations.
        /// </param>
        /// <param name="maximumTransformedValueLength">
        /// Maximum length of a transformed result, or null when unrestricted.
        /// </param>
        public RegexFieldDescriptor(string key, string displayName, bool supportsStartCondition, bool supportsTransformation, int? maximumTransformedValueLength)
        {
            if (string.IsNullOrWhiteSpace(key))
                throw new ArgumentException("Regex field key is required.", nameof(key));

            if (string.IsNullOrWhiteSpace(displayName))
                throw new ArgumentException("Regex field display name is required.", nameof(displayName));

            if (maximumTransformedValueLength.HasValue && maximumTransformedValueLength.Value <= 0)
                throw new ArgumentOutOfRangeException(nameof(maximumTransformedValueLength));

            Key = key;
            DisplayName = displayName;
            SupportsStartCondition = supportsStartCondition;
            SupportsTransformation = supportsTransformation;
            MaximumTransformedValueLength = maximumTransformedValueLength;
        }

        public string Key { get; }
        public string DisplayName { get; }
        public bool SupportsStartCondition { get; }
        public bool SupportsTransformation { get; }
        public int? MaximumTransformedValueLength { get; }
    }

    /// <summary>
    /// Central catalog used by both runtime resolvers and publication-time contract exports.
    /// </summary>
    public static class RegexFieldCatalog
    {
        /// <summary>
        /// Prepended to a canonical key to form the attachment form of a start-condition key.
        /// </summary>
        private const string AttachmentStartConditionPrefix = "zdarzenieDodanieZalacznika_";

        private static readonly object Sync = new object();
        /// <summary>
        /// Each view is replaced as a whole under the lock and published through volatile fields,
        /// so readers never lock and see either the old or the new set, never a half-built one.
        /// </summary>
        private static volatile IReadOnlyList<RegexFieldDescriptor> allFields = new ReadOnlyCollection<RegexFieldDescriptor>(Array.Empty<RegexFieldDescriptor>());
        private static volatile IReadOnlyDictionary<string, RegexFieldDescriptor> fieldsByKey = EmptyDictionary();
        private static volatile IReadOnlyDictionary<string, RegexFieldDescriptor> startConditionFieldsByKey = EmptyDictionary();
        private static volatile IReadOnlyList<RegexFieldDescriptor> startConditionFields = EmptyList();
        private static volatile IReadOnlyList<RegexFieldDescriptor> transformableFields = EmptyList();

        /// <summary>
        /// Gets every registered source and target field.
        /// </summary>
        public static IReadOnlyList<RegexFieldDescriptor> Fields => allFields;

        /// <summary>
        /// Gets every field supported by Save JSON regex start conditions.
        /// </summary>
        public static IReadOnlyList<RegexFieldDescriptor> StartConditionFields => startConditionFields;

        /// <summary>
        /// Gets every field that supports regex transformation actions.
        /// </summary>
        public static IReadOnlyList<RegexFieldDescriptor> TransformableFields => transformableFields;

        /// <summary>
        /// Registers initialized runtime descriptors.
        /// </summary>
        /// <param name="descriptors">Field descriptors exposed by the current runtime model.</param>
        /// <exception cref="ArgumentException">
        /// Thrown when the descriptors are invalid or contain duplicate field keys.
        /// </exception>
        /// <exception cref="InvalidOperationException">
        /// Thrown when an already registered field key is different.
        /// </exception>
        public static void Register(IEnumerable<RegexFieldDescriptor> descriptors)
        {
            if (descriptors == null)
                throw new ArgumentNullException(nameof(descriptors));

            // Materialized once so the enumerable is not enumerated again by the checks below.
            var initializedDescriptors = descriptors.ToArray();
            if (Array.Exists(initializedDescriptors, descriptor => descriptor == null))
                throw new ArgumentException("Regex field descriptors cannot contain null values.", nameof(descriptors));

            // Keys are compared case-insensitively everywhere, so "Title" and "title" count as
            // duplicates.
            var hasDuplicate = initializedDescriptors
                .GroupBy(field => field.Key, StringComparer.OrdinalIgnoreCase)
                .Any(group => group.Count() > 1);
            if (hasDuplicate)
                throw new ArgumentException("Regex field descriptors contain duplicate keys.", nameof(descriptors));

            // Registration merges with what is already registered; re-registering an identical
            // descriptor is a no-op, while the same key with a different contract throws and
            // leaves every view unchanged.
            lock (Sync)
            {
                var mergedByKey = allFields.ToDictionary(field => field.Key, StringComparer.OrdinalIgnoreCase);
                foreach (var descriptor in initializedDescriptors)
                {
                    if (!mergedByKey.TryGetValue(descriptor.Key, out var existingDescriptor))
                    {
                        mergedByKey.Add(descriptor.Key, descriptor);
                        continue;
                    }

                    if (!HasSameContract(existingDescriptor, descriptor))
                    {
                        throw new InvalidOperationException($"Regex field '{descriptor.Key}' is already registered with a different contract.");
                    }
                }

                // Sorted by key so the exported lists have a stable order regardless of
                // registration order.
                var mergedDescriptors = mergedByKey.Values
                    .OrderBy(field => field.Key, StringComparer.OrdinalIgnoreCase)
                    .ToArray();
                allFields = new ReadOnlyCollection<RegexFieldDescriptor>(mergedDescriptors);
                startConditionFields = new ReadOnlyCollection<RegexFieldDescriptor>(mergedDescriptors
                    .Where(field => field.SupportsStartCondition)
                    .ToArray());
                transformableFields = new ReadOnlyCollection<RegexFieldDescriptor>(mergedDescriptors
                    .Where(field => field.SupportsTransformation)
                    .ToArray());
                fieldsByKey = new ReadOnlyDictionary<string, RegexFieldDescriptor>(mergedDescriptors
                    .ToDictionary(field => field.Key, StringComparer.OrdinalIgnoreCase));
                // Each start-condition field is reachable under its canonical key and under its
                // attachment-prefixed key. ToDictionary throws if a canonical key happens to equal
                // another field's prefixed key.
                var startConditionPairs = mergedDescriptors
                    .Where(field => field.SupportsStartCondition)
                    .SelectMany(field => new[]
                    {
                        new KeyValuePair<string, RegexFieldDescriptor>(field.Key, field),
                        new KeyValuePair<string, RegexFieldDescriptor>(CreateAttachmentStartConditionKey(field.Key), field)
                    });
                startConditionFieldsByKey = new ReadOnlyDictionary<string, RegexFieldDescriptor>(startConditionPairs
                    .ToDictionary(
                        pair => pair.Key,
                        pair => pair.Value,
                        StringComparer.OrdinalIgnoreCase));
            }
        }

        /// <summary>
        /// Attempts to find a canonical regex source or target field catalog entry.
        /// </summary>
        /// <param name="key">Static field key stored by Save JSON or regex transformation rows.</param>
        /// <param name="descriptor">Found field catalog descriptor.</param>
        /// <returns>True when the static field key is registered.</returns>
        public static bool TryGet(string key, out RegexFieldDescriptor descriptor)
        {
            descriptor = null;
            // Blank keys return false without a lookup; descriptor stays null on failure.
            return !string.IsNullOrWhiteSpace(key) && fieldsByKey.TryGetValue(key, out descriptor);
        }

        /// <summary>
        /// Finds a canonical field descriptor required by runtime resolution.
        /// </summary>
        /// <param name="key">Static field key stored by Save JSON or regex transformation rows.</param>
        /// <returns>Matching field descriptor.</returns>
        /// <exception cref="ArgumentException">Thrown when the field key is not registered for runtime use.</exception>
        public static RegexFieldDescriptor GetRequired(string key)
        {
            if (!TryGet(key, out var descriptor))
                throw new ArgumentException("Regex field key is not supported.", nameof(key));

            return descriptor;
        }

        /// <summary>
        /// Attempts to resolve the effective field key used by a hybrid start condition.
        /// </summary>
        /// <param name="key">Field key from scalar or attachment start-condition syntax.</param>
        /// <param name="descriptor">Canonical descriptor when the key is registered.</param>
        /// <returns>True when an explicit or canonical attachment-prefixed key is registered.</returns>
        public static bool TryGetByStartConditionKey(string key, out RegexFieldDescriptor descriptor)
        {
            descriptor = null;
            return !string.IsNullOrWhiteSpace(key) && startConditionFieldsByKey.TryGetValue(key, out descriptor);
        }

        /// <summary>
        /// Creates the hidden explicit attachment-member identifier for a canonical field key.
        /// </summary>
        /// <param name="canonicalFieldKey">Registered canonical field key.</param>
        /// <returns>Stable attachment-prefixed start-condition key.</returns>
        public static string CreateAttachmentStartConditionKey(string canonicalFieldKey)
        {
            if (string.IsNullOrWhiteSpace(canonicalFieldKey))
                throw new ArgumentException("Field key is required.", nameof(canonicalFieldKey));

            return AttachmentStartConditionPrefix + canonicalFieldKey;
        }

        /// <summary>
        /// Key compares case-insensitively, but display name must match exactly, including case.
        /// </summary>
        private static bool HasSameContract(RegexFieldDescriptor first, RegexFieldDescriptor second)
        {
            return string.Equals(first.Key, second.Key, StringComparison.OrdinalIgnoreCase) &&
                   string.Equals(first.DisplayName, second.DisplayName, StringComparison.Ordinal) &&
                   first.SupportsStartCondition == second.SupportsStartCondition &&
                   first.SupportsTransformation == second.SupportsTransformation &&
                   first.MaximumTransformedValueLength == second.MaximumTransformedValueLength;
        }

        private static IReadOnlyDictionary<string, RegexFieldDescriptor> EmptyDictionary()
            => new ReadOnlyDictionary<string, RegexFieldDescriptor>(new Dictionary<string, RegexFieldDescriptor>(StringComparer.OrdinalIgnoreCase));

        private static IReadOnlyList<RegexFieldDescriptor> EmptyList()
            => new ReadOnlyCollection<RegexFieldDescriptor>(Array.Empty<RegexFieldDescriptor>());
    }
    /// <summary>
    /// Shared regex resource limits and safe regex construction.
    /// </summary>
    public static class SafeRegexPolicy
    {
        /// <summary>Maximum persisted regex pattern length.</summary>
        public static int MaximumPatternLength { get; } = 1000;

        /// <summary>Maximum regex replacement length persisted by the editor.</summary>
        public static int MaximumReplacementLength { get; } = 1000;

        /// <summary>Default and maximum per-regex-match timeout.</summary>
        public static readonly TimeSpan MatchTimeout = TimeSpan.FromMilliseconds(250);

        /// <summary>Default complete-evaluation budget.</summary>
        public static readonly TimeSpan EvaluationBudget = TimeSpan.FromMilliseconds(250);

        /// <summary>
        /// Compiles a safe .NET regex with the shared Workflow timeout.
        /// </summary>
        /// <param name="pattern">Regex pattern supplied by the editor or persisted contract.</param>
        /// <returns>Compiled regular expression.</returns>
        /// <exception cref="SafeRegexPolicyException">Thrown when resource limits or pattern syntax are invalid.</exception>
        public static Regex Create(string pattern) => Create(pattern, MatchTimeout);

        /// <summary>
        /// Compiles a safe .NET regex with an explicit positive timeout.
        /// </summary>
        /// <param name="pattern">Regex pattern supplied by the editor or persisted contract.</param>
        /// <param name="timeout">
        /// Per-match timeout, which must not exceed the shared Workflow regex timeout.
        /// </param>
        /// <returns>Compiled regular expression.</returns>
        /// <exception cref="ArgumentOutOfRangeException">
        /// Thrown when the requested timeout is not positive or exceeds the shared limit.
        /// </exception>
        /// <exception cref="SafeRegexPolicyException">Thrown when resource limits or pattern syntax are invalid.</exception>
        public static Regex Create(string pattern, TimeSpan timeout)
        {
            // Whitespace-only patterns are rejected as empty before any length or syntax check.
            if (string.IsNullOrWhiteSpace(pattern))
                throw new SafeRegexPolicyException(SafeRegexPolicyError.EmptyPattern, "Regex pattern cannot be empty.");

            if (pattern.Length > MaximumPatternLength)
                throw new SafeRegexPolicyException(
                    SafeRegexPolicyError.PatternTooLong,
                    $"Regex pattern cannot exceed {MaximumPatternLength} characters.");

            // Callers may shorten the timeout but never exceed the shared limit of 250 ms.
            if (timeout <= TimeSpan.Zero || timeout > MatchTimeout)
                throw new ArgumentOutOfRangeException(nameof(timeout));
            try
            {
                // CultureInvariant keeps case-insensitive matching independent of the thread
                // culture.
                return new Regex(
                    pattern,
                    RegexOptions.CultureInvariant,
                    timeout);
            }
            catch (ArgumentException exception)
            {
                throw new SafeRegexPolicyException(
                    SafeRegexPolicyError.InvalidPattern,
                    "Regex pattern is invalid.",
                    exception);
            }
        }

        /// <summary>
        /// Validates the shared runtime and persisted editor-contract replacement-length limit.
        /// </summary>
        /// <param name="replacement">Regex replacement supplied by the editor or persisted contract.</param>
        /// <exception cref="SafeRegexPolicyException">Thrown when the replacement exceeds the safe length.</exception>
        public static void ValidateReplacement(string replacement)
        {
            // A null replacement is accepted; only length is limited.
            if (replacement != null && replacement.Length > MaximumReplacementLength)
                throw new SafeRegexPolicyException(
                    SafeRegexPolicyError.ReplacementTooLong,
                    $"Regex replacement cannot exceed {MaximumReplacementLength} characters.");
        }
    }

    /// <summary>
    /// Stable regular-expression resource and input validation failures.
    /// </summary>
    public sealed class SafeRegexPolicyException : ArgumentException
    {
        public SafeRegexPolicyException(
            SafeRegexPolicyError error,
            string message,
            Exception innerException = null)
            : base(message, nameof(error), innerException)
        {
            Error = error;
        }

        public SafeRegexPolicyError Error { get; }
    }

    /// <summary>
    /// Parses and validates regex start-condition rules stored in Save JSON.
    /// A regex rule uses the "operator", "field" and "value" properties,
    /// where "value" holds the pattern.
    /// </summary>
    public static class RegexStartConditionContract
    {
        private const int MaximumRegexRuleCount = 10;
        private const string RulesPropertyName = "rules";

        /// <summary>
        /// Compatibility helper for callers that only need regex group-rule list
        /// extraction. Validation is delegated to ParseDocument.
        /// </summary>
        public static IReadOnlyList<RegexStartConditionRule> Parse(string json)
        {
            return ParseDocument(json).RegexRules;
        }

        /// <summary>
        /// Parses saveJSON while preserving the full tree required for
        /// transactional regex preparation.
        /// </summary>
        public static RegexStartConditionDocument ParseDocument(string json)
        {
            // Null or blank JSON means no start condition and yields the shared empty document
            // with a null root.
            if (string.IsNullOrWhiteSpace(json))
                return RegexStartConditionDocument.Empty;

            try
            {
                var root = JObject.Parse(json);
                var rules = new List<RegexStartConditionRule>();
                // Validation throws before the document is built, so callers never receive a
                // partially validated tree.
                ValidateGroupAndCollectRegexRules(root, rules);
                return new RegexStartConditionDocument(root, rules);
            }
            catch (JsonException exception)
            {
                throw new RegexStartConditionConfigurationException(
                    "Start condition JSON is invalid.",
                    nameof(json),
                    exception);
            }
        }

        /// <summary>
        /// Returns true when an editor operator identifies a regex start condition.
        /// </summary>
        public static bool IsRegexOperator(string value)
        {
            return string.Equals(value, Operator, StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Fast hint check for planner call sites. This must not validate source fields.
        /// </summary>
        public static bool ContainsRegexOperatorHint(string json)
        {
            // Only a textual scan with case ignored: it can report a hint for text that is not a
            // real rule, and it misses operators written with other spacing or escapes.
            return !string.IsNullOrWhiteSpace(json) && RegexOperatorHint.IsMatch(json);
        }

        /// <summary>
        /// Creates the semantically neutral marker that replaces a regex rule while the planner evaluates.
        /// </summary>
        public static string CreateMarker(int ordinal)
        {
            if (ordinal < 0)
                throw new ArgumentOutOfRangeException(nameof(ordinal));
            // The expression 0 = 1 is always false, so the marker leaves the planner with a valid
            // condition; the comment carries the ordinal so the rule can be found again.
            return $"(/*XS_REGEX_{ordinal}*/ 0 = 1)";
        }

        /// <summary>
        /// Token injected into persisted member values before planner evaluation.
        /// </summary>
        public static string CreateMarkerToken(int ordinal)
        {
            if (ordinal < 0)
                throw new ArgumentOutOfRangeException(nameof(ordinal));
            return $"/*XS_REGEX_{ordinal}*/";
        }
        /// <summary>
        /// Validates every group before the planner can use or reject a condition
        /// and collects the regex rules it contains.
        /// </summary>
        private static void ValidateGroupAndCollectRegexRules(
            JObject group,
            ICollection<RegexStartConditionRule> destination)
        {
            var rulesToken = group[RulesPropertyName];
            if (rulesToken == null)
                return;

            // A group without "rules" is a leaf and is accepted; a present but non-array value is
            // rejected.
            if (!(rulesToken is JArray rules))
                throw new RegexStartConditionConfigurationException(
                    "Condition group rules must be an array.",
                    RulesPropertyName);

            if (rules.Count == 0)
                return;

            // A valid list alternates condition, combinator, condition, so its length is odd: 1,
            // 3, 5 are valid, 2 or 4 are not.
            if (rules.Count % 2 == 0)
                throw new RegexStartConditionConfigurationException(
                    "Condition rules must alternate conditions with and/or combinators.",
                    RulesPropertyName);

            for (var i = 0; i < rules.Count; i++)
            {
                var token = rules[i];
                var isCombinatorPosition = i % 2 == 1;

                if (isCombinatorPosition)
                {
                    ValidateCombinator(token);
                    continue;
                }

                if (!(token is JObject condition))
                    throw new RegexStartConditionConfigurationException(
                        "A condition was expected at this position.",
                        RulesPropertyName);

                // A condition that has its own "rules" is a nested group and is walked
                // recursively; its operator is not examined.
                if (condition[RulesPropertyName] != null)
                {
                    ValidateGroupAndCollectRegexRules(condition, destination);
                    continue;
                }

                var operatorValue = condition["operator"]?.Value<string>();
                // Non-regex conditions are left for the planner and not validated here.
                if (!IsRegexOperator(operatorValue))
                    continue;

                var fieldName = condition["field"]?.Value<string>();
                if (!RegexFieldCatalog.TryGetByStartConditionKey(fieldName, out _))
                    throw new RegexStartConditionConfigurationException(
                        "Regex operator is not supported for the selected field.",
                        "field");

                var valueToken = condition["value"];
                if (valueToken == null || valueToken.Type != JTokenType.String)
                    throw new RegexStartConditionConfigurationException(
                        "Regex pattern must be a string.",
                        "value");

                var pattern = valueToken.Value<string>();
                ValidatePattern(pattern);

                // Ordinals count regex rules across the whole tree in document order, starting at
                // 0, so the eleventh rule (ordinal 10) fails.
                var ordinal = destination.Count;
                if (ordinal >= MaximumRegexRuleCount)
                    throw new RegexStartConditionConfigurationException(
                        $"A start condition cannot contain more than {MaximumRegexRuleCount} regex rules.",
                        RulesPropertyName);

                destination.Add(new RegexStartConditionRule(
                    ordinal,
                    fieldName,
                    pattern,
                    condition.Path));
            }
        }

        private static void ValidateCombinator(JToken token)
        {
            if (token.Type != JTokenType.String)
                throw new RegexStartConditionConfigurationException(
                    "An and/or combinator was expected at this position.",
                    RulesPropertyName);

            var combinator = token.Value<string>();
            if (!string.Equals(combinator, "and", StringComparison.OrdinalIgnoreCase) &&
                !string.Equals(combinator, "or", StringComparison.OrdinalIgnoreCase))
                throw new RegexStartConditionConfigurationException(
                    "Only and/or condition combinators are supported.",
                    RulesPropertyName);
        }

        private static void ValidatePattern(string pattern)
        {
            try
            {
                // Compiled only to validate; the Regex instance is discarded.
                SafeRegexPolicy.Create(pattern);
            }
            catch (SafeRegexPolicyException exception)
            {
                throw new RegexStartConditionConfigurationException(
                    exception.Message,
                    "pattern",
                    exception);
            }
        }

        public static string Operator { get; } = "matchesregex";
        public static int MaximumPatternLength { get; } = SafeRegexPolicy.MaximumPatternLength;
        public static readonly TimeSpan MatchTimeout = SafeRegexPolicy.MatchTimeout;
        public static readonly TimeSpan EvaluationBudget = SafeRegexPolicy.EvaluationBudget;

        /// <summary>
        /// Operator is inserted unescaped, so it must stay free of regex metacharacters.
        /// </summary>
        private static readonly Regex RegexOperatorHint = new Regex(
            "\"operator\"\\s*:\\s*\"" + Operator + "\"",
            RegexOptions.IgnoreCase | RegexOptions.CultureInvariant,
            MatchTimeout);
    }
    /// <summary>
    /// Invalid persisted regex start-condition configuration.
    /// </summary>
    public sealed class RegexStartConditionConfigurationException : ArgumentException
    {
        public RegexStartConditionConfigurationException(
            string message,
            string parameterName = null,
            Exception innerException = null)
            : base(message, parameterName, innerException)
        {
        }
    }

    /// <summary>
    /// Regex evaluation exceeded its allowed deadline.
    /// </summary>
    public sealed class RegexStartConditionEvaluationTimeoutException : TimeoutException
    {
        public RegexStartConditionEvaluationTimeoutException(string message, Exception innerException = null)
            : base(message, innerException)
        {
        }
    }
    /// <summary>
    /// One extracted regex rule. The ordinal is the token substituted while the planner evaluates.
    /// </summary>
    public sealed class RegexStartConditionRule
    {
        public RegexStartConditionRule(
            int ordinal,
            string field,
            string pattern,
            string jsonPath)
        {
            Ordinal = ordinal;
            Field = field;
            Pattern = pattern;
            JsonPath = jsonPath;
        }

        public int Ordinal { get; }
        public string Field { get; }
        public string Pattern { get; }
        public string JsonPath { get; }

        /// <summary>
        /// Built on each read, so it always reflects Ordinal.
        /// </summary>
        public string Marker => RegexStartConditionContract.CreateMarker(Ordinal);
    }

    /// <summary>
    /// Parsed saveJSON with regex rules attached to their exact JSON nodes.
    /// </summary>
    public sealed class RegexStartConditionDocument
    {
        internal RegexStartConditionDocument(
            JObject root,
            IReadOnlyList<RegexStartConditionRule> regexRules)
        {
            Root = root;
            RegexRules = regexRules;
        }

        internal static readonly RegexStartConditionDocument Empty =
            new RegexStartConditionDocument(null, Array.Empty<RegexStartConditionRule>());

        public JObject Root { get; }
        public IReadOnlyList<RegexStartConditionRule> RegexRules { get; }

        public bool TryGetRegexRule(string jsonPath, out RegexStartConditionRule rule)
        {
            // Linear scan; at most ten rules exist per document.
            rule = RegexRules.FirstOrDefault(candidate => string.Equals(
                candidate.JsonPath,
                jsonPath,
                StringComparison.Ordinal));
            return rule != null;
        }
    }
}
