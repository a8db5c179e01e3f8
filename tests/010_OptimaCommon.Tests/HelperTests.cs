/*
 * Checks two common helpers by their results. FileHelper.UniqueFileName must hand out a different
 * path on each of three calls for one base name in a private temporary directory, and the third
 * path must exist as a file. OptimaObjectTypeInfoSqlHelper.GetSqlExpressions must map a key column
 * to its table and, for currencies, to its name column.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Optima.Common.Helpers;
using Xunit;

namespace OptimaCommon.Tests
{
    /// <summary>
    /// File names and printout SQL fragments of the common helpers.
    /// </summary>
    public class HelperTests
    {
        [Fact]
        public void UniqueFileNameGivesAThirdNameInTheSameMinute()
        {
            // A GUID-named directory keeps files from other runs out, so the three results depend
            // only on these calls.
            string directory = Path.Combine(Path.GetTempPath(), "g2_unique_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(directory);
            try
            {
                string first = FileHelper.UniqueFileName(directory, "kopia", "txt", true);
                string second = FileHelper.UniqueFileName(directory, "kopia", "txt", true);
                // The third call runs as a task so the ten-second wait below fails the test
                // instead of hanging it if the call never returns.
                Task<string> third = Task.Run(() => FileHelper.UniqueFileName(directory, "kopia", "txt", true));

                Assert.True(third.Wait(TimeSpan.FromSeconds(10)));
                // Distinct leaves three paths only if no name was handed out twice.
                Assert.Equal(3, new[] { first, second, third.Result }.Distinct().Count());
                Assert.True(File.Exists(third.Result));
            }
            finally
            {
                Directory.Delete(directory, true);
            }
        }

        [Fact]
        public void SqlExpressionsFindWarehousesAndCurrencyNames()
        {
            string type, subType, name, from;

            // The first argument is false for the warehouse key and true for the currency-name
            // key; only from, and for currencies also name, is checked.
            Assert.True(OptimaObjectTypeInfoSqlHelper.GetSqlExpressions(false, "Mag_MagID", out type, out subType, out name, out from));
            Assert.Equal("cdn.Magazyny", from);

            Assert.True(OptimaObjectTypeInfoSqlHelper.GetSqlExpressions(true, "WNa_WNaID", out type, out subType, out name, out from));
            Assert.Equal("WNa_Symbol", name);
            Assert.Equal("cdn.WalNazwy", from);
        }
    }
}
