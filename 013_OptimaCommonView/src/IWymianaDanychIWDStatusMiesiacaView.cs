namespace Optima.Common.View
{
    /// <summary>
    /// IWD data exchange: the open/closed state of a month.
    /// </summary>
    public interface IWymianaDanychIWDStatusMiesiacaView : IProceduralView, IInitialableView
    {
    }
}
