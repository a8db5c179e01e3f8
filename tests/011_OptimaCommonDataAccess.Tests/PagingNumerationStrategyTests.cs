using System.Linq;
using System.Text.RegularExpressions;
using Optima.Common.DataAccess.Querying;
using Xunit;

namespace OptimaCommonDataAccess.Tests
{
    /// <summary>
    /// The paging scripts copy the source's columns into a work table to read their types: two lists
    /// paged at once on other connections must not share that table.
    /// </summary>
    public class PagingNumerationStrategyTests
    {
        private static string Norm(string sql) => Regex.Replace(sql, @"\s+", " ").Trim();

        /// <summary>The work table the script creates; every table of the script's own is named from it.</summary>
        private static string WorkTable(string script)
        {
            string table = Regex.Match(script, @"INTO (tempTable\w*) FROM").Groups[1].Value;
            Assert.All(Regex.Matches(script, @"tempTable\w*").Cast<Match>(), m => Assert.StartsWith(table, m.Value));
            return table;
        }

        [Fact]
        public void RowCountPaging_EachQueryCreatesLooksUpAndDropsATableOfItsOwn()
        {
            var strategy = new RowCountPagingNumerationStrategy();
            string first = strategy.PageQuery("", "Knt_Kod, Knt_Nazwa1", "Knt_Kod, Knt_Nazwa1 DESC", "CDN.Kontrahenci", "Knt_Nieaktywny = 0", 20, 10, new string[0], "");
            string second = strategy.PageQuery("", "Knt_Kod, Knt_Nazwa1", "Knt_Kod, Knt_Nazwa1 DESC", "CDN.Kontrahenci", "Knt_Nieaktywny = 0", 20, 10, new string[0], "");

            string table = WorkTable(first);
            Assert.NotEqual(table, WorkTable(second));
            Assert.Contains("SELECT TOP 0 Knt_Kod,Knt_Nazwa1 INTO " + table + " FROM CDN.Kontrahenci WHERE Knt_Nieaktywny = 0", Norm(first));
            Assert.Contains("WHERE TABLE_NAME ='" + table + "'", Norm(first));
            Assert.Equal(2, Regex.Matches(first, "DROP TABLE " + table + @"\b").Count);
        }

        /// <summary>
        /// The ROWCOUNT script seeks the sort values of the page's first row (zero-based start index) and then reads from
        /// that row on: the seek reads start index + 1 rows, so pages 0 and 1 start on different rows.
        /// </summary>
        [Fact]
        public void RowCountPaging_SeeksThePagesFirstRow()
        {
            var strategy = new RowCountPagingNumerationStrategy();
            string Seek(int startRowIndex) => Regex.Match(strategy.PageQuery("", "Knt_Kod", "Knt_Kod", "CDN.Kontrahenci", "", startRowIndex, 10, new string[0], ""), @"SET ROWCOUNT (\d+)").Groups[1].Value;

            Assert.Equal("1", Seek(0));
            Assert.Equal("2", Seek(1));
            Assert.Equal("21", Seek(20));
        }

        /// <summary>A sort column named with its table's alias is read into the variable its column name declares.</summary>
        [Fact]
        public void RowCountPaging_AliasedSortColumnUsesTheColumnsVariable()
        {
            string script = Norm(new RowCountPagingNumerationStrategy().PageQuery("", "k.Knt_Kod", "k.Knt_Kod DESC", "CDN.Kontrahenci k", "", 0, 10, new string[0], ""));

            Assert.Contains("SELECT @Knt_Kod = k.Knt_Kod FROM", script);
            Assert.Contains("WHERE (@Knt_Kod>=k.Knt_Kod)", script);
        }

        /// <summary>information_schema gives a varchar(max) or nvarchar(max) column the length -1, which a DECLARE takes as max.</summary>
        [Fact]
        public void Paging_MaxLengthColumnIsDeclaredWithMax()
        {
            string rowCount = Norm(new RowCountPagingNumerationStrategy().PageQuery("", "Knt_Opis", "Knt_Opis", "CDN.Kontrahenci", "", 0, 10, new string[0], ""));
            Assert.Equal(2, Regex.Matches(rowCount, @"'\(' \+ CASE character_maximum_length WHEN -1 THEN 'max' ELSE").Count);

            string sql2000 = Norm(new Sql2000PagingNumerationStrategy().PageQuery("", "Knt_Opis", "Knt_Opis", "CDN.Kontrahenci", "", 0, 10, new string[0], ""));
            Assert.Equal(2, Regex.Matches(sql2000, @"WHEN character_maximum_length = -1 THEN '\(max\)'").Count);
        }

        [Fact]
        public void Sql2000Paging_EachQueryUsesTablesOfItsOwn()
        {
            var strategy = new Sql2000PagingNumerationStrategy();
            foreach (var keyFields in new[] { new string[0], new[] { "Knt_KntId" } })
            {
                string first = strategy.PageQuery("", "Knt_Kod", "Knt_Kod", "CDN.Kontrahenci", "", 20, 10, keyFields, "");
                string table = WorkTable(first);
                Assert.NotEqual(table, WorkTable(strategy.PageQuery("", "Knt_Kod", "Knt_Kod", "CDN.Kontrahenci", "", 20, 10, keyFields, "")));
                Assert.Contains("(table_name='" + table + "')", first);
                Assert.Equal(2, Regex.Matches(first, "DROP TABLE " + table + @"\b").Count);
            }

            string numeration = strategy.NumerationQuery("Knt_Kod", "CDN.Kontrahenci", "", "Knt_KntId = 5", new[] { "Knt_KntId" }, "");
            string numerationTable = Regex.Match(numeration, @"SELECT TOP 0 \* INTO (tempTable\w*)").Groups[1].Value;
            Assert.NotEqual(numerationTable, Regex.Match(strategy.NumerationQuery("Knt_Kod", "CDN.Kontrahenci", "", "Knt_KntId = 5", new[] { "Knt_KntId" }, ""), @"SELECT TOP 0 \* INTO (tempTable\w*)").Groups[1].Value);
            Assert.All(Regex.Matches(numeration, @"tempTable\w*").Cast<Match>(), m => Assert.StartsWith(numerationTable, m.Value));
            Assert.Contains("INTO " + numerationTable + "2 FROM " + numerationTable + " ", numeration);
        }
    }
}
