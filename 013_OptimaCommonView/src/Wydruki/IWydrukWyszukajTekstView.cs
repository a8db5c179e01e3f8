namespace Optima.Common.View.Wydruki
{
    /// <summary>
    /// Wyszukiwanie tekstu w wydrukach.
    /// </summary>
    public interface IWydrukWyszukajTekstView : IView
    {
    }
}
