/*
 * Contract for a rule exposing a Validate event that carries ValidateEventArgs.
 */
namespace Optima.Common.View.WinForms.Components.Validation
{
  using System;

  public interface ICancelValidateRule
  {
    event EventHandler<ValidateEventArgs> Validate;
  }
}
