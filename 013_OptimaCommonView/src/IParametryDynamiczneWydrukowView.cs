namespace Optima.Common.View
{
    /// <summary>
    /// Dynamic parameters of a printout, asked before it runs.
    /// </summary>
    public interface IParametryDynamiczneWydrukowView : IView
    {
    }
}
