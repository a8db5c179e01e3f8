using System;

namespace Optima.Common.View.JPK
{
  /// <summary>
  /// Rozszerzenie JPK_V7M o formatke do wpisania daty deklaracji.
  /// </summary>
  public interface IJpkV7DataDeklaracji
  {
    /// <summary>
    /// Data wypełnienia deklaracji.
    /// </summary>
    DateTime DataDeklaracji { get; set; }
  }
}
