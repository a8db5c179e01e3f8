using System.Linq;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using Moq;
using Optima.Common.DataAccess;
using Optima.Common.View.WinForms.GridSupport;
using Xunit;

namespace Optima.Tests.WinForms.GridSupport
{
    /// <summary>
    /// The SQL a server-mode grid sums with (GridSummaryExpressionConverter, built by ServerModeRowSource and
    /// ServerModeDataSource over the list's data provider): an average is a SUM followed by its divisor.
    /// </summary>
    public class GridSummaryExpressionConverterTests
    {
        [Fact]
        public void AverageIgnoringNullsCountsOnlyTheRowsItsSummaryFilterSums()
        {
            var provider = new Mock<IDataProviderInfo>();
            provider.Setup(p => p.SummaryFilter).Returns(new SummaryFilter("TrN_Anulowany = 0", "TrN_Anulowany"));
            var converter = new GridSummaryExpressionConverter(provider.Object);
            var avg = new ServerModeSummaryDescriptor(new OperandProperty("TrN_RazemNetto"), Aggregate.Avg);

            var result = converter.GetSummaryExpressions(new[] { avg }, true);

            Assert.Equal(2, result.Count);
            Assert.Contains("TrN_Anulowany = 0", result[0].Expression);
            Assert.Contains("TrN_Anulowany = 0", result[1].Expression);
            Assert.StartsWith("COUNT(", result[1].Expression);
            Assert.Contains("TrN_Anulowany", result[1].UsedFields);
        }
    }
}
