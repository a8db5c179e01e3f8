using DevExpress.Data.Filtering;
using Optima.Common.View.WinForms.Filters.AdoConversion;
using Xunit;

namespace Optima.Tests.WinForms
{
    /// <summary>
    /// The criteria visitors walk every part of a filter, aggregates included.
    /// </summary>
    public class CriteriaOperatorVisitorBaseTests
    {
        [Fact]
        public void CountOfACollectionIsConvertedToAnAdoFilter()
        {
            var filter = new BinaryOperator(new AggregateOperand("Pozycje", Aggregate.Count), new OperandValue(0), BinaryOperatorType.Greater);

            Assert.Contains("Count()", new AdoFilterConverter().ConvertToAdoFilter(filter));
        }
    }
}
