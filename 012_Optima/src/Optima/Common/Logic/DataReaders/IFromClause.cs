namespace Optima.Common.Logic.DataReaders
{
    /// <summary>
    /// Query after its FROM part: joins and the WHERE part may follow.
    /// </summary>
    public interface IFromClause : IJoinClause
    {
    }
}
