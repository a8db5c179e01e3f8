/*
 * Checks the SQL text produced by the MS SQL and PostgreSQL query builders, comparing it after
 * Norm collapses whitespace. It covers how TOP becomes LIMIT on PostgreSQL, including the percent
 * form, and the one-based numbering of key pages together with their refusal to combine with
 * SelectExists. It also covers the parenthesising of AndWhere filters and number formatting in TOP
 * PERCENT that does not depend on the culture.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Threading;
using Optima.Common.DataAccess.SqlClient.MsSql;
using Optima.Common.DataAccess.SqlClient.PgSql;
using Xunit;

namespace OptimaCommonDataAccess.Tests
{
    public class QueryBuilderTests
    {
        /// <summary>
        /// Every run of whitespace becomes one space and the ends are trimmed, so the builders'
        /// line breaks and indentation do not matter.
        /// </summary>
        private static string Norm(string sql) => Regex.Replace(sql, @"\s+", " ").Trim();

        [Fact]
        public void PgSql_TopBecomesLimit_AndPercentCountsTheFromRows()
        {
            // Top(2.9) gives LIMIT 2 because the fractional count is cut off, not rounded.
            Assert.Equal("SELECT Knt_Kod FROM CDN.Kontrahenci WHERE Knt_Nieaktywny = 0 ORDER BY Knt_Kod LIMIT 2",
                Norm(new PgSqlQueryBuilder().Select("Knt_Kod").Top(2.9).From("CDN.Kontrahenci").Where("Knt_Nieaktywny = 0").OrderBy("Knt_Kod").ToString()));

            // Twenty-five percent becomes a LIMIT subquery that multiplies the row count of the
            // FROM table by 0.25 and casts the result to integer.
            Assert.Equal("SELECT Knt_Kod FROM CDN.Kontrahenci LIMIT(SELECT (COUNT(*) * 0.25)::integer FROM CDN.Kontrahenci)",
                Norm(new PgSqlQueryBuilder().Select("Knt_Kod").Top(25, true).From("CDN.Kontrahenci").ToString()));

            // 100 percent or more is no limit at all.
            Assert.Equal("SELECT Knt_Kod FROM CDN.Kontrahenci", Norm(new PgSqlQueryBuilder().Select("Knt_Kod").Top(100, true).From("CDN.Kontrahenci").ToString()));
            // The third argument asks for WITH TIES, and the PostgreSQL builder refuses it with
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => new PgSqlQueryBuilder().Top(1, false, true));
        }

        [Fact]
        public void KeyPage_NumbersRowsFromOne_AndCannotBeCombinedWithExists()
        {
            var pg = new PgSqlQueryBuilder().SelectKeyPage("Knt_KntId", 20, 10).From("CDN.Kontrahenci").OrderBy("Knt_Kod").ToString();
            Assert.Contains("ROW_NUMBER() OVER(ORDER BY Knt_Kod) AS KeyRowNumber", pg);
            // Skipping 20 and taking 10, with rows numbered from one, gives the window 21 to 30.
            Assert.Contains("BETWEEN 21 AND 30", pg);

            var ms = new MsSqlQueryBuilder().SelectKeyPage("Knt_KntId", 20, 10).From("CDN.Kontrahenci").OrderBy("Knt_Kod").ToString();
            Assert.Contains("[RowNumberTable].[KeyRowNumber] BETWEEN 21 AND 30", ms);

            // Combining a key page with SelectExists fails when ToString builds the text, on both
            // builders.
            Assert.Throws<InvalidOperationException>(() => new MsSqlQueryBuilder().SelectKeyPage("Knt_KntId", 0, 5).SelectExists().ToString());
            Assert.Throws<InvalidOperationException>(() => new PgSqlQueryBuilder().SelectKeyPage("Knt_KntId", 0, 5).SelectExists().ToString());
        }

        [Fact]
        public void AndWhere_KeepsEachFilterInItsOwnParentheses()
        {
            // The empty AndWhere adds nothing. The OR filter is parenthesised so that the AND
            // cannot bind to only its second half.
            var sql = new MsSqlQueryBuilder().Select("*").From("CDN.Kontrahenci").Where("Knt_Kod = 'A' OR Knt_Kod = 'B'").AndWhere("Knt_Nieaktywny = 0").AndWhere("").ToString();

            Assert.Equal("SELECT * FROM CDN.Kontrahenci WHERE (Knt_Kod = 'A' OR Knt_Kod = 'B') AND (Knt_Nieaktywny = 0)", Norm(sql));
        }

        [Fact]
        public void MsSql_TopPercentIsWrittenWithADot_WhateverTheCulture()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            // Polish culture uses a comma as the decimal separator, so 12.5 would come out as 12,5
            // if the builder formatted with the current culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pl-PL");
            try
            {
                Assert.Equal("SELECT TOP 12.5 PERCENT WITH TIES Knt_Kod FROM CDN.Kontrahenci ORDER BY Knt_Kod",
                    Norm(new MsSqlQueryBuilder().Select("Knt_Kod").Top(12.5, true, true).From("CDN.Kontrahenci").OrderBy("Knt_Kod").ToString()));
            }
            finally
            {
                // The thread's culture is restored even when the assertion fails, so later tests
                // on this thread are not affected.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
