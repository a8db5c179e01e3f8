/*
 * Date filter kinds numbered from 1, so Day is 1 and Range is 4, and 0 has no name.
 */
namespace Optima.Common.View.WinForms.Controls
{
  public enum DateFilterType
  {
    Day = 1,
    Month,
    Year,
    Range
  }
}
