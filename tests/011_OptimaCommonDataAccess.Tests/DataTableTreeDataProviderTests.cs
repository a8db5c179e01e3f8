using System.Data;
using Moq;
using Optima.Common;
using Optima.Common.DataAccess;
using Optima.Common.DataAccess.SqlClient.MsSql;
using Xunit;

namespace OptimaCommonDataAccess.Tests
{
    /// <summary>A tree list over a table of its own: three top-level rows 1, 2 and 3 with amounts 10, 20 and 30.</summary>
    public class DataTableTreeDataProviderTests
    {
        [Fact]
        public void SummaryWithoutTheKeysSumsEveryOtherRow()
        {
            var table = new DataTable();
            table.Columns.Add("id", typeof(int));
            table.Columns.Add("parent", typeof(int));
            table.Columns.Add("amount", typeof(decimal));
            table.Rows.Add(1, null, 10m);
            table.Rows.Add(2, null, 20m);
            table.Rows.Add(3, null, 30m);
            var provider = new DataTableTreeDataProvider(new MsSqlDataContext(new Mock<IOptimaAccess>().Object, null), "id", "parent");
            provider.LoadDataFromCustomTable(table);
            var sum = new SummaryExpression("SUM(amount)", new[] { "amount" }) { OriginalAggregateFunction = AggregationForSummaryExpression.Sum };

            // An inverted selection of row 1 stands for rows 2 and 3.
            Assert.Equal(50m, provider.GetSummary(sum, "", new object[] { 1 }, false));
        }
    }
}
