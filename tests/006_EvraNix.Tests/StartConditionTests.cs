/*
 * Checks regex start conditions. A provider registered for an external system and an object type
 * loads field values for the event's orders through a query callback. RegexStartConditionEvaluator
 * then replaces each numbered marker in a SQL filter with the ids of the orders whose value
 * matches the corresponding regex rule. The callback here records every query with its parameters
 * and returns a fixed two-row table, so the tests can see what was asked and which orders matched.
 * A broken rule set or pattern surfaces as RegexStartConditionConfigurationException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using EvraNix.Integrations.TorbeTra.Regex;
using EvraNix.Service;
using Xunit;

namespace EvraNix.Tests
{
    public class StartConditionTests
    {
        /// <summary>
        /// Two markers, numbered in rule order. In the expected results each marker is replaced
        /// together with its false placeholder clause.
        /// </summary>
        private const string Sql = "SELECT [Order].Id FROM [AXN].[Order] WHERE (/*XS_REGEX_0*/ 0 = 1) AND (/*XS_REGEX_1*/ 0 = 1)";

        /// <summary>
        /// The patterns are pasted into the JSON unescaped, so callers pass JSON-escaped text. For
        /// example, C# "\\\\." becomes \\. in the JSON, which decodes to \. in the regex, a literal
        /// dot.
        /// </summary>
        private static string Condition(string cityPattern, string mailPattern) =>
            "{\"combinator\":\"and\",\"rules\":[" +
            "{\"field\":\"adresOdbiorcaMiasto\",\"operator\":\"matchesRegex\",\"value\":\"" + cityPattern + "\"},\"and\"," +
            "{\"field\":\"zdarzenieDodanieZalacznika_adresNabywcaMail\",\"operator\":\"matchesRegex\",\"value\":\"" + mailPattern + "\"}]}";

        private static TorbeTraOrderRegexStartConditionValueProvider SampleOrders(List<string> queries)
        {
            return new TorbeTraOrderRegexStartConditionValueProvider((query, parameters) =>
            {
                queries.Add(query + string.Join(",", parameters.Select(p => p.ParameterName + "=" + p.Value)));
                var table = new DataTable();
                table.Columns.Add("ObjectId", typeof(int));
                // The columns are taken from the provider's own BoundFieldKeys, so the table has
                // every column the provider reads.
                foreach (var key in TorbeTraOrderRegexStartConditionValueProvider.BoundFieldKeys)
                    table.Columns.Add(key, typeof(string));
                var krakow = table.NewRow();
                krakow["ObjectId"] = 101; krakow["adresOdbiorcaMiasto"] = "Kraków"; krakow["adresNabywcaMail"] = "jan@firma.pl";
                var berlin = table.NewRow();
                // The missing mail address means order 102 never matches the mail rule, not even
                // ".*".
                berlin["ObjectId"] = 102; berlin["adresOdbiorcaMiasto"] = "Berlin"; berlin["adresNabywcaMail"] = DBNull.Value;
                table.Rows.Add(krakow);
                table.Rows.Add(berlin);
                return table;
            });
        }

        [Fact]
        public void StartConditionMatchesAndRejectsSampleOrders()
        {
            var queries = new List<string>();
            var provider = SampleOrders(queries);
            RegexStartConditionValueProviderRegistry.Register(provider);
            var orderEvent = new RegexStartConditionEventContext { ExternalSystemId = 22, ObjectType = 3, ObjectId = 101, ObjectType2 = 3, Object2Id = 102 };
            Assert.True(RegexStartConditionValueProviderRegistry.TryResolve(orderEvent, out var resolved));
            // The same object type under external system 21 finds no provider, so resolution
            // depends on the system id.
            Assert.False(RegexStartConditionValueProviderRegistry.TryResolve(new RegexStartConditionEventContext { ExternalSystemId = 21, ObjectType = 3 }, out _));

            var values = resolved.GetValues(orderEvent);
            // GetValues runs a single query that carries both order ids as parameters.
            Assert.Contains("@FirstOrderId=101,@SecondOrderId=102", queries.Single());

            // Kraków and Berlin both start with Kra or Ber, so rule 0 becomes IN (101, 102). Only
            // 101 has a firma.pl address, so rule 1 becomes IN (101).
            Assert.Equal(
                "SELECT [Order].Id FROM [AXN].[Order] WHERE ([AXN].[Order].[Id] IN (101, 102)) AND ([AXN].[Order].[Id] IN (101))",
                RegexStartConditionEvaluator.EvaluateSql(Sql, Condition("^(Kra|Ber)", "@firma\\\\.pl$"), values, resolved.CreateMatchSql));
            // When no city matches, the rule becomes the always-false (1 = 0) rather than an empty
            // IN list.
            Assert.Equal(
                "SELECT [Order].Id FROM [AXN].[Order] WHERE (1 = 0) AND ([AXN].[Order].[Id] IN (101))",
                RegexStartConditionEvaluator.EvaluateSql(Sql, Condition("^Warszawa$", ".*"), values, resolved.CreateMatchSql));
        }

        [Fact]
        public void BrokenStartConditionsAreRefused()
        {
            var values = SampleOrders(new List<string>()).GetValues(new RegexStartConditionEventContext { ExternalSystemId = 22, ObjectType = 3, ObjectId = 101 });
            // The match callback returns a fixed clause because these cases test rule validation,
            // not the matching itself.
            Func<IReadOnlyCollection<int>, string> match = ids => "(1 = 1)";

            // One marker for two rules, an unknown field, an invalid pattern.
            Assert.Throws<RegexStartConditionConfigurationException>(() =>
                RegexStartConditionEvaluator.EvaluateSql("WHERE (/*XS_REGEX_0*/ 0 = 1)", Condition("a", "b"), values, match));
            Assert.Throws<RegexStartConditionConfigurationException>(() =>
                RegexStartConditionEvaluator.EvaluateSql(Sql, Condition("a", "b").Replace("adresOdbiorcaMiasto", "adresOdbiorcaPiętro"), values, match));
            // The unbalanced "(" fails regex parsing and is reported as exactly this configuration
            // exception.
            Assert.Throws<RegexStartConditionConfigurationException>(() =>
                RegexStartConditionEvaluator.EvaluateSql(Sql, Condition("(", "b"), values, match));
            // No markers and no regex operator: the SQL passes untouched.
            Assert.Equal("WHERE 1 = 1", RegexStartConditionEvaluator.EvaluateSql("WHERE 1 = 1", "{\"rules\":[]}", values, match));
        }

        /// <summary>
        /// Supplies a system error code that the evaluator can find inside a wrapped exception.
        /// </summary>
        private sealed class CodedException : Exception, IEvraNixSystemErrorCodeProvider
        {
            public string SystemErrorCode => "SQL_TIMEOUT";
        }

        [Fact]
        public void RetryStopsAtItsLimit()
        {
            var now = new DateTime(2024, 5, 1, 12, 0, 0);
            // The first condition releases action 7 on SQL_TIMEOUT at most three times. The second
            // ends action 8 after ten minutes, whatever the error.
            var conditions = new[]
            {
                new EvraNixSystemErrorReleaseCondition { ActionCode = 7, SystemErrorCode = "SQL_TIMEOUT", MaxReleaseCount = 3 },
                new EvraNixSystemErrorReleaseCondition { ActionCode = 8, Timeout = TimeSpan.FromMinutes(10) },
            };
            // The code sits two levels down, in an aggregate and then an inner exception, so the
            // evaluator has to search nested exceptions to find it.
            var error = new AggregateException(new InvalidOperationException("x", new CodedException()));
            var task = new EvraNixTaskDetails { ProcessActionCode = 7, ProcessDate = now, ReleaseCount = 2 };
            var response = new EvraNixTaskResponse { ResponseErrorMessage = "deadlock" };

            // A ReleaseCount of 2 is below the limit of 3, so this is no timeout and the response
            // message is left as it was.
            Assert.False(EvraNixSystemErrorTimeoutEvaluator.IsTimeout(conditions, default, task, response, error, now));
            Assert.Equal("deadlock", response.ResponseErrorMessage);

            task.ReleaseCount = 3;
            Assert.True(EvraNixSystemErrorTimeoutEvaluator.IsTimeout(conditions, default, task, response, error, now));
            // On reaching the limit, the timeout notice is put in front of the existing response
            // message.
            Assert.Equal("Zakończono ponawianie Taska z powodu warunku timeout.: deadlock", response.ResponseErrorMessage);

            // Another error code does not match the first condition.
            Assert.False(EvraNixSystemErrorTimeoutEvaluator.IsTimeout(conditions, default, task, null, new Exception(), now));

            var slowTask = new EvraNixTaskDetails { ProcessActionCode = 8, ProcessDate = now.AddMinutes(-9) };
            Assert.False(EvraNixSystemErrorTimeoutEvaluator.IsTimeout(conditions, default, slowTask, null, null, now));
            // A task started 9 minutes ago is under the 10-minute limit. One minute later it is
            // exactly 10 and counts, so the limit is inclusive.
            Assert.True(EvraNixSystemErrorTimeoutEvaluator.IsTimeout(conditions, default, slowTask, null, null, now.AddMinutes(1)));
        }
    }
}
