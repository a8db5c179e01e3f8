using Optima.Common.Logic;

namespace Optima.Common.View
{
  /// <summary>
  /// Dialog for browsing files on the SQL server through Connection, in open or save mode.
  /// </summary>
  public interface ISqlFileServerDialog : IComplexView, IInitialableView, IProceduralView
  {
    /// <summary>
    /// Połączenie do bazy używane przez dialog
    /// </summary>
    object Connection { get; set; }

    /// <summary>
    /// Wybrana ścieżka
    /// </summary>
    string SelectedPath { set; get; }

    /// <summary>
    /// Domyślna nazwa nowego pliku ( wykorzystywana w trybie zapisywania plików )
    /// </summary>
    string DestinationFileName { set; get; }

    /// <summary>
    /// Indeks filtra plików (-1) jeśli nie wybrano
    /// </summary>
    int FileFilterIndex { get; }
  }
}
