/*
 * Names which end of a range is meant: Lower or Higher.
 */
namespace Optima.Common.View.WinForms.Controls
{
  public enum Bound
  {
    Lower,
    Higher
  }
}
