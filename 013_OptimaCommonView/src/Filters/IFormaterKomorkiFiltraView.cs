namespace Optima.Common.View.Filters
{
    /// <summary>
    /// Formater komórki filtra.
    /// </summary>
    public interface IFormaterKomorkiFiltraView : IView
    {
    }
}
