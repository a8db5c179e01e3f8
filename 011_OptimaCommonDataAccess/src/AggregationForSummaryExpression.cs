/*
 * Summary aggregation kinds; Default is zero, and Count through Max are numbered one to five.
 */
namespace Optima.Common.DataAccess
{
    public enum AggregationForSummaryExpression
    {
        Default = 0,
        Count = 1,
        Sum = 2,
        Average = 3,
        Min = 4,
        Max = 5
    }
}
