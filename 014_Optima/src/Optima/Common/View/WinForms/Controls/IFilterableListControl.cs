/*
 * List control exposing its active filter as an expression string.
 */
namespace Optima.Common.View.WinForms.Controls
{
  public interface IFilterableListControl : IListControl
  { 
    string ActiveFilterExpression { get; }
  }
}
