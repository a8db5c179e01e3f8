using Optima.Common.Exceptions;
using Optima.Common.Logic.IBard24.Backup.Data;

namespace Optima.Common.View.IBard24.Backup
{
  /// <summary>
  /// Interfejs widoku kreatora zadania kobiowania plików do iBard24
  /// </summary>
  public interface IOpIBardBackupWizardView : IProceduralView, IInitialableView
  {
        /// <summary>
        /// Shows SQL settings for the task; true means they were accepted.
        /// </summary>
        bool ShowSqlConfigView(OpIBard24BackupTaskInfo taskInfo);
  }
}
