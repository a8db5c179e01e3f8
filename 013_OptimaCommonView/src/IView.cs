using System;
using System.ComponentModel;

namespace Optima.Common.View
{
  /// <summary>
  /// Interfejs widoku
  /// </summary>
  public interface IView : IDisposable
  {
    #region Events
    /// <summary>
    /// Lifecycle events; handlers can stop closing by setting Cancel in ViewClosing, and ViewClosed
    /// is raised only when closing was not cancelled.
    /// </summary>
    event EventHandler Initialized;
    event EventHandler Load;
    event CancelEventHandler ViewClosing;
    event EventHandler ViewClosed;
    event EventHandler Disposed;
    #endregion Events

    #region Properties
    /// <summary>
    /// Właściwość określa czy widok jest widoczny.
    /// </summary>
    bool Visible { get; }
    #endregion Properties

    #region Methods
    /// <summary>
    /// Zamknięcie widoku.
    /// </summary>
    void Close();
    #endregion Methods
  }
}
