/*
 * Component raising Enter and Leave events, as a WinForms control does.
 */
namespace Optima.Common.View.WinForms.Controls
{
  using System;
  using System.ComponentModel;

  public interface IEnterableComponent : IComponent
  {
    event EventHandler Enter;
    event EventHandler Leave;
  }
}
