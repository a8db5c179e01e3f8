namespace Optima.Common.Logic.DataReaders
{
    /// <summary>
    /// Query after its ORDER BY part: only its results may follow.
    /// </summary>
    public interface IOrderByClause : IDataReaderQueryResult
    {
    }
}
