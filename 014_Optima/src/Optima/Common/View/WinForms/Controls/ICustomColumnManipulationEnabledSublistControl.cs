/*
 * Sublist control that can add a hidden column for a field, with a sort order, when that column is
 * absent.
 */
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Controls
{
  public interface ICustomColumnManipulationEnabledSublistControl : ISublistControl
  {
    void AddHiddenColumnIfNotExist(string fieldName, SortOrder sortOrder);
  }
}
