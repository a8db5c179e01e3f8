using System;

namespace DesignSupport
{
  /// <summary>
  /// Определяет возможность изменения внутренних элементов во время проектирования.
  /// </summary>
  internal interface IDesignSupport
  {
    /// <summary>
    /// Get-only, so callers can query inner-control design support but cannot switch it.
    /// </summary>
    Boolean InnerControlsDesignSupport { get; }
  }
}
