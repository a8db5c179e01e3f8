/*
 * Group check modes, numbered from None (0) to CheckedButEnabledOnly (3).
 */
namespace Optima.Common.View.WinForms.Controls
{
  public enum CheckGroupMode
  {
    None,
    Editable,
    Checked,
    CheckedButEnabledOnly
  }
}
