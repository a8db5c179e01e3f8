namespace Optima.Common.View
{
    /// <summary>
    /// Widok tabeli przestawnej wyników analizy.
    /// </summary>
    public interface IPivotView : IProceduralView, IInitialableView
    {
    }
}
