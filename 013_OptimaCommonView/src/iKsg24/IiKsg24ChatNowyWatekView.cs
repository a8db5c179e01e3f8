namespace Optima.Common.View.iKsg24
{
    /// <summary>
    /// iKsiegowosc24 window (ChatNowyWatek); the presenter asks it to restart the service when the session broke.
    /// </summary>
    public interface IiKsg24ChatNowyWatekView : IiKsg24View
    {
    }
}
