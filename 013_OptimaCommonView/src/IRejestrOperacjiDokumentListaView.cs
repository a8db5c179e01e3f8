namespace Optima.Common.View
{
    /// <summary>
    /// Lista operacji rejestru wykonanych na dokumencie.
    /// </summary>
    public interface IRejestrOperacjiDokumentListaView : IProviderListView, ILookupListView, IProceduralView, IInitialableView
    {
    }
}
