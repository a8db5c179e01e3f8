/*
 * Contract for a control that formats cell display text through a supplied
 * GetDisplayValueDelegate.
 */
namespace Optima.Common.View.WinForms.Controls
{
  public interface ICustomDisplaySupport
  {
    void SetDisplayFormat(GetDisplayValueDelegate displayDelegate);
  }
}
