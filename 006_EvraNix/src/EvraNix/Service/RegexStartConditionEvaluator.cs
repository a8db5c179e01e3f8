/*
 * Rewrites a SQL start condition by replacing each regex marker comment with a SQL predicate built
 * from the ids of objects whose field values match that marker's rule. EvaluateSql parses the
 * rules from the condition JSON and checks that the markers in the SQL pair up exactly with the
 * rule ordinals. It then runs each rule over the supplied object values and passes the sorted,
 * distinct matching ids to the caller's createMatchSql delegate. The returned predicate is
 * substituted into the SQL. One stopwatch spans all rules, so every regex match draws on a single
 * total time budget.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;

namespace EvraNix.Service
{
    public static class RegexStartConditionEvaluator
    {
        public static string EvaluateSql(
            string sql,
            string conditionJson,
            IReadOnlyCollection<RegexStartConditionObjectValues> objectValues,
            Func<IReadOnlyCollection<int>, string> createMatchSql)
        {
            bool hasMarkers = ContainsRegexMarker(sql);
            bool hasOperators = RegexStartConditionContract.ContainsRegexOperatorHint(conditionJson);
            // With no marker in the SQL and no regex operator hint in the JSON, the SQL is
            // returned unchanged, even when it is null.
            if (!hasMarkers && !hasOperators)
                return sql;
            // From here on, a hint was found in the SQL or in the JSON, so blank SQL is a
            // configuration error.
            if (string.IsNullOrWhiteSpace(sql))
                throw new RegexStartConditionConfigurationException("Regex start condition has no SQL representation.");

            IReadOnlyList<RegexStartConditionRule> rules = RegexStartConditionContract.Parse(conditionJson);
            if (rules.Count == 0)
                throw new RegexStartConditionConfigurationException("Regex start condition has no regex rules in its JSON definition.");

            // Markers are validated before any regex runs, so a mismatched definition fails
            // without spending any evaluation budget.
            ValidateMarkers(sql, rules);
            string evaluatedSql = sql;
            // A null collection is treated as empty, so every rule gets no matches and resolves to
            // the always-false predicate.
            IReadOnlyCollection<RegexStartConditionObjectValues> values =
                objectValues ?? Array.Empty<RegexStartConditionObjectValues>();
            if (createMatchSql == null)
                throw new ArgumentNullException("createMatchSql");
            // Started once and shared by every rule and value, so the budget limits the whole
            // call, not each match.
            var evaluationStopwatch = Stopwatch.StartNew();
            foreach (RegexStartConditionRule rule in rules)
            {
                // For example, if the matching values have ObjectIds 7, 3 and 7, the delegate
                // receives [3, 7].
                int[] matches = values
                    .Where(value => IsMatch(rule, value, evaluationStopwatch))
                    .Select(value => value.ObjectId)
                    .Distinct()
                    .OrderBy(id => id)
                    .ToArray();
                // When nothing matches, the delegate is not called and the marker becomes "(1 =
                // 0)", which filters out every row.
                string predicate = matches.Length == 0
                    ? "(1 = 0)"
                    : createMatchSql.Invoke(matches);
                if (string.IsNullOrWhiteSpace(predicate))
                    throw new RegexStartConditionConfigurationException("Regex start-condition value provider returned an empty SQL predicate.");
                // Replace swaps every occurrence, but validation has already ensured this marker
                // appears exactly once.
                evaluatedSql = evaluatedSql.Replace(rule.Marker, predicate);
            }
            // Catches marker text still present after substitution, for example text brought in by
            // a returned predicate.
            if (ContainsRegexMarker(evaluatedSql))
                throw new RegexStartConditionConfigurationException("Regex start condition contains an unresolved marker.");
            return evaluatedSql;
        }

        /// <summary>
        /// With null SQL, the lifted comparison of a null int? with 0 is false, so no marker is
        /// reported.
        /// </summary>
        private static bool ContainsRegexMarker(string sql)
            => sql?.IndexOf("/*XS_REGEX_", StringComparison.Ordinal) >= 0;

        private static bool IsMatch(
            RegexStartConditionRule rule,
            RegexStartConditionObjectValues values,
            Stopwatch evaluationStopwatch)
        {
            // A field with no value counts as a non-match and runs no regex.
            string value = values.GetValue(rule.Field);
            if (value is null)
                return false;
            // Bound the total regex wall time for the whole evaluation.
            TimeSpan remainingEvaluationBudget = RegexStartConditionContract.EvaluationBudget - evaluationStopwatch.Elapsed;
            // Less than 1 ms left is treated as an exhausted budget.
            if (remainingEvaluationBudget < TimeSpan.FromMilliseconds(1))
                throw new RegexStartConditionEvaluationTimeoutException(
                    "Regex start condition exceeded its total evaluation budget.");
            // Each match gets the smaller of the remaining budget and the per-match timeout; for
            // example, if 100 ms remain and MatchTimeout is larger, this match is limited to 100
            // ms.
            TimeSpan matchTimeout = remainingEvaluationBudget < RegexStartConditionContract.MatchTimeout
                ? remainingEvaluationBudget
                : RegexStartConditionContract.MatchTimeout;
            try
            {
                // CultureInvariant is the only option set, so matching is case-sensitive.
                return Regex.IsMatch(
                    value,
                    rule.Pattern,
                    RegexOptions.CultureInvariant,
                    matchTimeout);
            }
            catch (RegexMatchTimeoutException exception)
            {
                // A timeout on a single match is reported as the evaluator's budget exception,
                // with the original exception kept as the inner one.
                throw new RegexStartConditionEvaluationTimeoutException(
                    "Regex start condition exceeded its total evaluation budget.",
                    exception);
            }
        }

        private static void ValidateMarkers(
            string sql,
            IReadOnlyList<RegexStartConditionRule> rules)
        {
            int[] markers = MarkerTokenRegex
                .Matches(sql)
                .Cast<Match>()
                .Select(match => int.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture))
                .ToArray();
            int[] expectedOrdinals = rules.Select(rule => rule.Ordinal).ToArray();
            if (markers.Length != expectedOrdinals.Length ||
                markers.Distinct().Count() != markers.Length ||
                !markers.OrderBy(value => value).SequenceEqual(expectedOrdinals) ||
                rules.Any(rule => CountExactOccurrences(sql, rule.Marker) != 1))
            {
                throw new RegexStartConditionConfigurationException(
                    "Regex start condition markers do not match its JSON definition.");
            }
        }

        /// <summary>
        /// Counts non-overlapping occurrences by resuming the search just past each hit; for
        /// example, "aXa" occurs once in "aXaXa".
        /// </summary>
        private static int CountExactOccurrences(string value, string marker)
        {
            int count = 0;
            int position = 0;
            while ((position = value.IndexOf(marker, position, StringComparison.Ordinal)) >= 0)
            {
                count++;
                position += marker.Length;
            }
            return count;
        }

        private static readonly Regex MarkerTokenRegex = new Regex(
            @"/\*XS_REGEX_(\d+)\*/",
            RegexOptions.CultureInvariant,
            RegexStartConditionContract.MatchTimeout);
    }

    /// <summary>
    /// Describes the triggering event that providers inspect in CanHandle; the second object and
    /// both object types are optional.
    /// </summary>
    public sealed class RegexStartConditionEventContext
    {
        public int ExternalSystemId { get; set; }
        public int ActionCode { get; set; }
        public int ObjectId { get; set; }
        public int? ObjectType { get; set; }
        public int? Object2Id { get; set; }
        public int? ObjectType2 { get; set; }
    }
}
