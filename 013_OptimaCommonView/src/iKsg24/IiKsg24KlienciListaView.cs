namespace Optima.Common.View.iKsg24
{
    /// <summary>
    /// iKsiegowosc24 client list (a provider list with lookup).
    /// </summary>
    public interface IiKsg24KlienciListaView : IiKsg24View, IProviderListView, ILookupListView
    {
    }
}
