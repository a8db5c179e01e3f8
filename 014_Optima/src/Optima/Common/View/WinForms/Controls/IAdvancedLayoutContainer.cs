namespace Optima.Common.View.WinForms.Controls
{
  using System;
  using System.Drawing;

  /// <summary>
  /// Container that an outer layout sizes through Bounds when it raises RefreshBounds.
  /// </summary>
  public interface IAdvancedLayoutContainer
  {
    /// <summary>
    /// Gets a value indicating whether the container is locked.
    /// </summary>
    bool Locked { get; }

    /// <summary>
    /// Occurs when the bounds of the container need to be refreshed.
    /// </summary>
    event EventHandler RefreshBounds;

    /// <summary>
    /// Sets the bounds of the container.
    /// </summary>
    Rectangle Bounds { set; }
  }
}
