/*
 * Contract for an object holding a settable, non-generic collection of columns.
 */
namespace Optima.Common.View.WinForms.Components.Validation
{
  using System.Collections;

  public interface IValidatingColumnCollection
  {
    ICollection Columns { get; set; }
  }
}
