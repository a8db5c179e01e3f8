/*
 * Contract for an object that performs its default action and reports the outcome as a bool.
 */
namespace Optima.Common.View.WinForms.Controls
{
  public interface IDefaultActionPerformer
  {
    bool PerformDefaultAction();
  }
}
