namespace Optima.Common.View.Analizy
{
    /// <summary>
    /// Wyszukiwanie tekstu w analizach.
    /// </summary>
    public interface IAnalizaWyszukajTekst : IView
    {
    }
}
