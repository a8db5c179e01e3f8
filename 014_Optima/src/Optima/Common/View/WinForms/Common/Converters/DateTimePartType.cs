/*
 * Selects either the date part or the time part of a date-time value.
 */
namespace Optima.Common.View.WinForms.Common.Converters
{
  public enum DateTimePartType
  {
    Date,
    
    Time
  }
}
