namespace Optima.Common.View
{
    /// <summary>
    /// Kreator parametru dynamicznego.
    /// </summary>
    public interface IWizardParametrDynamicznyView : IView
    {
    }
}
