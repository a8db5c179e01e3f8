namespace Optima.Common.View.IBard24.Backup
{
    /// <summary>
    /// Logowanie do usługi iBard24 dla kopii bezpieczeństwa.
    /// </summary>
    public interface IOpIBardBackupLoginView : IProceduralView, IInitialableView
    {
    }
}
