/*
 * Enter-sensitive control that can also be told to validate on Enter.
 */
namespace Optima.Common.View.WinForms.Controls
{
  public interface IEnterValidateControl : IEnterSensitiveControl
  {
    bool ValidateOnEnterKey { get; set; }
  }
}
