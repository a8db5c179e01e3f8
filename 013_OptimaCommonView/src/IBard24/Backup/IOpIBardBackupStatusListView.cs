using Optima.Common.Exceptions;
using Optima.Common.Logic.IBard24.Backup.Data;

namespace Optima.Common.View.IBard24.Backup
{
    /// <summary>
    /// Interfejs okna list statusów wykonania zadań kopiowania na iBard24
    /// </summary>
    public interface IOpIBardBackupStatusListView : IProceduralView, IInitialableView
    {
        /// <summary>
        /// Właściwość, do której przkazywana jest lista statusów do wyświetlenia.
        /// </summary>
        OpIBard24BackupStatus[] StatusList { set; }

        /// <summary>
        /// Reloads the statuses shown in StatusList.
        /// </summary>
        void RefreshData();

        /// <summary>
        /// Okno konfiguracji zadania
        /// </summary>
        bool ShowSqlConfigView(OpIBard24BackupTaskInfo taskInfo);


        /// <summary>
        /// Signs in to the given backup host; true means the sign-in succeeded.
        /// </summary>
        bool ShowIBardLoginView(OpIBardBackupHostServerInfo hostInfo);
    }
}
