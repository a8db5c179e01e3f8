namespace Optima.Common.View
{
    /// <summary>
    /// Panel analiz.
    /// </summary>
    public interface IPanelAnalizView : IAnalysesAndPrintingViewBase, IInitialableView
    {
    }
}
