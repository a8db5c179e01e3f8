namespace Optima.Common.View
{
    /// <summary>
    /// Wymiana danych IWD: wydruki dla klientów biura.
    /// </summary>
    public interface IWymianaDanychIWDWydrukiDlaKlientowView : IProceduralView, IInitialableView
    {
    }
}
