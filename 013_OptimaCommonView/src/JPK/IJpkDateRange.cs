using System;

namespace Optima.Common.View.JPK
{
  /// <summary>
  /// Zakres dat.
  /// </summary>
  public interface IJpkDateRange
  {
    /// <summary>
    /// Data od.
    /// </summary>
    DateTime DataOd { get; }
    /// <summary>
    /// Data do.
    /// </summary>
    DateTime DataDo { get; }
  }
}
