/*
 * Contract for a control with a settable flag for processing the Enter key.
 */
namespace Optima.Common.View.WinForms.Controls
{
  public interface IEnterSensitiveControl
  {
    bool EnterProcess { get; set; }
  }
}
