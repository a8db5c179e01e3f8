using System;

namespace Optima.Common.View
{
  /// <summary>
  /// Interfejs widoku okna głównego aplikacji.
  /// </summary>
  public interface IRootView : IViewExtended
  {
    /// <summary>
    /// Raised when the session of the main window is ending, so subscribers can release their state
    /// first.
    /// </summary>
    event EventHandler SessionEnding;

    /// <summary>
    /// Inicjalizacja głównego okna aplikacji.
    /// </summary>
    void Initialize();
  }

}
