/*
 * Extends IView with Activated, Deactivate and Shown events and an IntPtr Handle.
 */
using System;

namespace Optima.Common.View
{
  public interface IViewExtended : IView
  {
    event EventHandler Activated;
    event EventHandler Deactivate;
    event EventHandler Shown;
    IntPtr Handle { get; }
  }
}
