using System;

namespace Optima.Common.View
{
  /// <summary>
  /// Widok udostępniający wykrywalność momentu otwarcia okna.
  /// </summary>
  public interface IShowableView: IView
  {
    /// <summary>
    /// Zdarzenie występujące po otwarciu okna
    /// </summary>
    event EventHandler Shown;
    
    /// <summary>
    /// Właściwość informuje czy okno zostało już wyświetlone.
    /// </summary>
    bool IsShown { get; }
  }
}
