/*
 * Combines IEditValueView and INamedValue and adds an AfterEditValueChanged event.
 */
namespace Optima.Common.View.WinForms.Controls
{
  using System;

  public interface IEditValueControl : IEditValueView, INamedValue
  {
    event EventHandler AfterEditValueChanged;
  }
}
