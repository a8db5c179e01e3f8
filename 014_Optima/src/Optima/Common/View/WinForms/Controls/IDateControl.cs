/*
 * Contract for a control holding a DateTime value with a change event.
 */
namespace Optima.Common.View.WinForms.Controls
{
  using System;

  public interface IDateControl
  {
    DateTime DateTime { get; set; }

    event EventHandler DateTimeChanged;
  }
}
