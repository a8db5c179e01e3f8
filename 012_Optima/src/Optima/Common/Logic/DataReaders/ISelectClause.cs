/*
 * Step after Select: FromDefaultSource picks the source and returns the from step.
 */
namespace Optima.Common.Logic.DataReaders
{
    public interface ISelectClause
    {
        IFromClause FromDefaultSource();
    }
}
