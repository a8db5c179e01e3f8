/*
 * Names the kind of inactive value a rule deals with: None or FormaPlatnosci.
 */
namespace Optima.Common.View.WinForms.Components.Validation.Rule
{
  public enum InactiveValueType
  {
    None,
    FormaPlatnosci
  }
}
