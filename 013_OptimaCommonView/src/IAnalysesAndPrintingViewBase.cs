namespace Optima.Common.View
{
    /// <summary>
    /// Wspólna część widoków analiz i wydruków: procedura i kontekst, w którym są wywoływane.
    /// </summary>
    public interface IAnalysesAndPrintingViewBase : IContextualView, IProceduralView
    {
    }
}
