/*
 * Lets a control say it needs a custom required-value rule and supply its own check.
 */
namespace Optima.Common.View.WinForms.Components.Validation
{
  public interface ICustomRequiredValidationRuleControl
  {
    bool NeedsCustomRequiredValidationRule { get; }
    bool CustomRequiredIntValidate();
  }
}
