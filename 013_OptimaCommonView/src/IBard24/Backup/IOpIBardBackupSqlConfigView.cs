namespace Optima.Common.View.IBard24.Backup
{
    /// <summary>
    /// Konfiguracja połączenia SQL dla zadania kopii iBard24.
    /// </summary>
    public interface IOpIBardBackupSqlConfigView : IProceduralView, IInitialableView
    {
    }
}
