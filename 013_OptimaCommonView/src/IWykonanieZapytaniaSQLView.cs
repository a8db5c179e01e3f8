namespace Optima.Common.View
{
    /// <summary>
    /// Wykonanie zapytania SQL.
    /// </summary>
    public interface IWykonanieZapytaniaSQLView : IView
    {
    }
}
