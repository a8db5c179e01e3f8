/*
 * Contract for a control reporting whether it processes the Escape key.
 */
namespace Optima.Common.View.WinForms.Controls
{
  public interface IEscapeSensitiveControl
  {
    bool EscProcess { get; }
  }
}
